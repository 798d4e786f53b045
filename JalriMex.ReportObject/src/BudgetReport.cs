/*
 * Data contract that groups an organisation, an employee and a budget indicator, each by ID and
 * name. It adds a budget year, a month range and the execution and quota offset amounts.
 */
using System.Runtime.Serialization;
namespace JalriMex.ReportObject
{
    [DataContract(Namespace = "http://JalriMex.Services/ModelObject")]
    public class BudgetReport
    {
        [DataMember]
        public string OrgID { get; set; }

        [DataMember]
        public string OrgName { get; set; }
        [DataMember]
        public string EmployeeID { get; set; }
        [DataMember]
        public string EmployeeName { get; set; }
        [DataMember]
        public string BudgeIndicatorID { get; set; }
        [DataMember]
        public string BudgeIndicatorName { get; set; }
        /// <summary>
        /// BudgeYear, BeginMonth and EndMonth are plain ints with no range check, and an unset
        /// value reads as 0.
        /// </summary>
        [DataMember]
        public int BudgeYear { get; set; }

        [DataMember]
        public int BeginMonth { get; set; }

        [DataMember]
        public int EndMonth { get; set; }
        /// <summary>
        /// 执行冲减
        /// </summary>
        [DataMember]
        public decimal SpendPayMoney { get; set; }

        /// <summary>
        /// 额度冲减
        /// </summary>
        [DataMember]
        public decimal OccupyPayMoney { get; set; }

       
    }
}
