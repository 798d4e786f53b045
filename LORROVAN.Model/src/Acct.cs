using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// Account tree keyed by AcctID with PID pointing at the parent. IsLowest marks leaves. The
    /// DataMember marks are ignored because there is no DataContract.
    /// </summary>
    public class Acct
    {
        /// <summary>
        /// 科目代码
        /// </summary>
        [DataMember]
        public string AcctCode { get; set; }
        /// <summary>
        /// 科目名称
        /// </summary>
        [DataMember]
        public string AcctName { get; set; }
        /// <summary>
        /// 科目全名
        /// </summary>
        [DataMember]
        public string AcctFullName { get; set; }

        /// <summary>
        /// 科目ID
        /// </summary>
        [DataMember]
        public string AcctID { get; set; }
        /// <summary>
        /// 科目代码名称
        /// </summary>
        [DataMember]
        public string AcctCodeName { get; set; }
        /// <summary>
        /// 父级ID
        /// </summary>
        [DataMember]
        public string PID { get; set; }
        /// <summary>
        /// 是否为最底层
        /// </summary>
        [DataMember]
        public bool IsLowest { get; set; }
    }
}
