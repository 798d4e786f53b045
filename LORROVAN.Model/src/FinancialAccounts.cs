using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// Tree node keyed by FinancialAccountID with PID pointing at the parent. IsLowest marks leaf
    /// accounts. There is no DataContract attribute, so all public properties serialize.
    /// </summary>
    public class FinancialAccounts
    {
        /// <summary>
        /// 账户ID
        /// </summary>
        [DataMember]
        public string FinancialAccountID { get; set; }
        /// <summary>
        /// 账号
        /// </summary>
        [DataMember]
        public string FinancialAccountNO { get; set; }
        /// <summary>
        /// 账户名称
        /// </summary>
        [DataMember]
        public string FinancialAccountName { get; set; }
        /// <summary>
        /// 父ID
        /// </summary>
        [DataMember]
        public string PID { get; set; }
        /// <summary>
        /// 是否最底层
        /// </summary>
        [DataMember]
        public bool IsLowest { get; set; }
    }
}
