/*
 * Links a budget indicator to a financial account for one fiscal year and organisation, as a plain
 * data contract. Each side carries its ID, code or number, and name, and the record also holds a
 * contrast-system number and name.
 */
using System.Runtime.Serialization;

namespace JalriMex.AuthorizationObject
{
    [DataContract(Namespace = "http://JalriMex.Services/AuthorizationObject")]
    public class BudgeAccountSet
    {
        [DataMember]
        public string BudgeAccountSetID { get; set; }
        [DataMember]
        public string BudgeIndicatorID { get; set; }
        [DataMember]
        public string BudgeIndicatorCode { get; set; }
        [DataMember]
        public string BudgeIndicatorName { get; set; }
        [DataMember]
        public string FinancialAccountID { get; set; }
        [DataMember]
        public string FinancialAccountNO { get; set; }
        [DataMember]
        public string FinancialAccountName { get; set; }
        /// <summary>
        /// FiscalYear is an int here, while AccOrg holds it as a string, so values must be
        /// converted when moving between the two.
        /// </summary>
        [DataMember]
        public int FiscalYear { get; set; }
        [DataMember]
        public string OrgID { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ContrastSysNO { get; set; }
        [DataMember]
        public string ContrastSysName { get; set; }
        [DataMember]
        public bool IsLowest { get; set; }
       
    }
}
