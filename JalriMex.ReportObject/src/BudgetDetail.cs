using System;
using System.Runtime.Serialization;

namespace JalriMex.ReportObject 
{
    /// <summary>
    /// Detail row for one voucher. DateTime has no DataMember, so it is never sent over the data
    /// contract, while OccupyDT and SpendDT are.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://JalriMex.Services/BudgetDetail")]
    public class BudgetDetail
    {
        /// <summary>
        /// 凭证日期 发生时间
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 制单人姓名
        /// </summary>
        [DataMember]
        public string EmployeeName { get; set; }

        /// <summary>
        /// 摘要
        /// </summary>
        [DataMember]
        public string Summary { get; set; }

        /// <summary>
        /// 组织名称
        /// </summary>
        [DataMember]
        public string OrgName { get; set; }

        /// <summary>
        /// 额度,可用数
        /// </summary>
        [DataMember]
        public decimal OccupyMoney { get; set; }

        /// <summary>
        /// 额度发生日期
        /// </summary>
        [DataMember]
        public DateTime OccupyDT { get; set; }

        /// <summary>
        /// 执行数
        /// </summary>
        [DataMember]
        public decimal SpendMoney { get; set; }

        /// <summary>
        /// 执行发生日期
        /// </summary>
        [DataMember]
        public DateTime SpendDT { get; set; }


        /// <summary>
        /// 额度（占用）收入
        /// </summary>
        [DataMember]
        public decimal OccupyIncomeMoney { get; set; }

        /// <summary>
        /// 额度（占用）冲减
        /// </summary>
        [DataMember]
        public decimal OccupyPayMoney { get; set; }


        /// <summary>
        /// 执行收入
        /// </summary>
        [DataMember]
        public decimal SpendIncomeMoney { get; set; }

        /// <summary>
        /// 执行冲减
        /// </summary>
        [DataMember]
        public decimal SpendPayMoney { get; set; }

        /// <summary>
        /// 预算指标名称
        /// </summary>
        [DataMember]
        public string BudgeIndicatorName { get; set; }
    }
}
