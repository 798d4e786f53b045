using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// DataContract without a Namespace places the members in the default namespace derived from
    /// the CLR namespace LORROVAN.Model. Moving the class to another namespace changes the wire
    /// contract.
    /// </summary>
    [DataContract]
    public class BudgetApply
    {
        /// <summary>
        /// 组织ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 预算指标ID
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 预算年份
        /// </summary>
        [DataMember]
        public int BudgeYear { get; set; }

        /// <summary>
        /// 原始预算
        /// </summary>
        [DataMember]
        public decimal BudgeValueBeginning { get; set; }

        /// <summary>
        /// 预算调整
        /// </summary>
        [DataMember]
        public decimal BudgeValueAdjust { get; set; }

        /// <summary>
        /// 实际执行
        /// </summary>
        [DataMember]
        public decimal BudgeValueCost { get; set; }

        /// <summary>
        /// 预算剩余
        /// </summary>
        [DataMember]
        public decimal BudgeValueRemain { get; set; }

        /// <summary>
        /// 预算开始月份
        /// </summary>
        [DataMember]
        public int BeginMonth { get; set; }

        /// <summary>
        /// 预算结束月份
        /// </summary>
        [DataMember]
        public int EndMonth { get; set; }

        /// <summary>
        /// 当月预付的金额
        /// </summary>
        [DataMember]
        public decimal SpendPayMoney { get; set; }

        /// <summary>
        /// 占用对应月份预付的金额
        /// </summary>
        [DataMember]
        public decimal OccupyPayMoney { get; set; }
    }
}
