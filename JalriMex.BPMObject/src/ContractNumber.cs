/*
 * Wraps a single SheetNo string; no numbering or formatting logic lives here.
 */
namespace JalriMex.BPMObject
{
    /// <summary>
    /// 合同编号规则
    /// </summary>
    public class ContractNumber
    {
        public string SheetNo { get; set; }
    }
}
