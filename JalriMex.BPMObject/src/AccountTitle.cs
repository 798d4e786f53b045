using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// 科目
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class AccountTitle
    {
        /// <summary>
        /// 科目ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AcctID { get; set; }
        /// <summary>
        /// 单位ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgnID { get; set; }
        /// <summary>
        /// 科目编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AcctNO { get; set; }
        /// <summary>
        /// 科目名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AcctFullName { get; set; }
        /// <summary>
        /// 科目单位名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgnName { get; set; }
        /// <summary>
        /// 父级科目
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PID { get; set; }
        /// <summary>
        /// 是否最明细
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsLowest { get; set; }
    }
}
