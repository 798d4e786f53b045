/*
 * Pairs a currency ID and name with a decimal cost standard.
 */
namespace LORROVAN.Model
{
    public class CostStandardEntity
    {
        public string CurrencyID { get; set; }

        public string CurrencyName { get; set; }

        public decimal CostStandard { get; set; }
    }
}
