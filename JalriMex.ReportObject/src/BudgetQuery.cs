using System.Runtime.Serialization;

namespace JalriMex.ReportObject 
{
    /// <summary>
    /// Without a DataContract attribute the DataMember marks here have no effect for the data
    /// contract serializer. CountTypeColumn is still marked as ignored.
    /// </summary>
    public class BudgetQuery
    {
        /// <summary>
        /// 预算项目支出金额
        /// </summary>
        [DataMember]
        public decimal SpendMoney{ get; set; }
        /// <summary>
        /// 预算项目金额
        /// </summary>
        [DataMember]
        public decimal BudgeMoney { get; set; }
        /// <summary>
        /// 预算项目余额
        /// </summary>
        [DataMember]
        public decimal SurplusMoney { get; set; }
        /// <summary>
        /// 预算年度
        /// </summary>
        [DataMember]
        public int BudgeYear { get; set; }

        /// <summary>
        /// First month of the queried range within BudgeYear.
        /// </summary>
        [DataMember]
        public int BeginMonth { get; set; }

        /// <summary>
        /// Last month of the queried range; the spelling EndMontn is the wire name, so renaming it
        /// changes the contract.
        /// </summary>
        [DataMember]
        public int EndMontn { get; set; }
        /// <summary>
        /// 预算指标ID
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 预算指标名称
        /// </summary>
        [DataMember]
        public string BudgeIndicatorName { get; set; }

        /// <summary>
        /// 授权组织ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 授权组织名称
        /// </summary>
        [DataMember]
        public string OrgName { get; set; }

        /// <summary>
        /// 年初预算
        /// </summary>
        [DataMember]
        public decimal BudgeValueBeginning { get; set; }

        /// <summary>
        /// 调整预算
        /// </summary>
        [DataMember]
        public decimal BudgeValueAdjust { get; set; }

        /// <summary>
        /// 剩余预算
        /// </summary>
        [DataMember]
        public decimal BudgeValueRemain { get; set; }

        /// <summary>
        /// 执行（支出）冲减
        /// </summary>
        [DataMember]
        public decimal SpendPayMoney { get; set; }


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
        /// 查询类型
        /// </summary>
        [IgnoreDataMember]
        public string CountTypeColumn { get; set; }

        /// <summary>
        /// 是否是最小级科目
        /// </summary>
        [DataMember]
        public bool IsLowest { get; set; }
    }
}
