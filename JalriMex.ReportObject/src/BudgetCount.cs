/*
 * Serializable row of a budget count result. It extends Budget with the spent amount, balance,
 * available amount, the quota and execution income and offset figures, and the count type column.
 * IBudgetReportManager.GetBudgetCount returns these rows.
 */
using System;
using System.Runtime.Serialization;

namespace JalriMex.ReportObject 
{
    /// <summary>
    /// The contract namespace here is not the one Budget uses.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://JalriMex.Services/BudgetObject")]
    public class BudgetCount : Budget
    {
        /// <summary>
        /// The override is an auto-property with its own storage, so reads and writes through a
        /// Budget reference also reach this value.
        /// </summary>
        [DataMember]
        public override decimal BudgetMoney { get; set; }

        /// <summary>
        /// 支出
        /// </summary>
        [DataMember]
        public decimal SpendMoney { get; set; }

        /// <summary>
        /// 余额
        /// </summary>
        [DataMember]
        public decimal SurplusMoney { get; set; }

        /// <summary>
        /// 查询类型
        /// </summary>
        [DataMember]
        public string CountTypeColumn { get; set; }

        /// <summary>
        /// 可用数
        /// </summary>
        [DataMember]
        public decimal OccupyMoney{ get; set; }

        #region 额度收入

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

        #endregion

    }
}
