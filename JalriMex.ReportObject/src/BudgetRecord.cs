using System;
using System.Runtime.Serialization;

namespace JalriMex.ReportObject 
{
    /// <summary>
    /// Budget record for one accounting month, identified by AcctYM as a string.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://JalriMex.Services/BudgetRecord")]
    public class BudgetRecord : Budget
    {
        /// <summary>
        /// 查询类型
        /// </summary>
        [DataMember]
        public string RecordTypeColumn { get; set; }

        /// <summary>
        /// 凭证日期 发生时间
        /// </summary>
        [DataMember]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Overridden only so the base value is serialized under this contract's namespace.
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
        /// 预算核算月
        /// </summary>
        [DataMember]
        public string AcctYM { get; set; }

        /// <summary>
        /// 可用数
        /// </summary>
        [DataMember]
        public decimal OccupyMoney { get; set; }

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
