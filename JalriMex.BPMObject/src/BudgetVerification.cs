/*
 * Carries one budget indicator's figures for a year and organization: the budget, the amount
 * already used, this form's amount, a running total and the remainder, plus a check flag. It is a
 * plain data contract with no methods. Nothing here derives one figure from another, so
 * BeyondBudge is not kept equal to BudgeValue minus DataValue unless the code that fills the
 * object does so.
 */
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// DataContractAttribute makes serialization opt-in, so only the DataMember properties cross
    /// the wire, under this XML namespace. Clients match on the namespace, so changing it breaks
    /// their deserialization.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class BudgetVerification
    {
        /// <summary>
        /// 预算指标
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BudgeIndicatorID { get; set; }
        /// <summary>
        /// 预算指标
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BudgeIndicatorName { get; set; }
        /// <summary>
        /// 预算年份
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BudgeYear { get; set; }
        /// <summary>
        /// 预算编制单
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgID { get; set; }
        /// <summary>
        /// 预算执行单位
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DeptID { get; set; }
        /// <summary>
        /// 预算执行单位
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgName { get; set; }
        /// <summary>
        /// 本次预算
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal FormDataValue { get; set; }
        /// <summary>
        /// 本次预算
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal TotalDataValue { get; set; }
        /// <summary>
        /// 已使用
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal DataValue { get; set; }
        /// <summary>
        /// 预算数
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal BudgeValue { get; set; }
        /// <summary>
        /// 预算剩余
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal BeyondBudge { get; set; }

        /// <summary>
        /// No member of this class reads or sets this flag.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsChecked { get; set; }
    }
}
