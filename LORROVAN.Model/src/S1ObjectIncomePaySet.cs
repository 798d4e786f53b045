using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// The DataMember marks have no effect without a DataContract attribute, so all public
    /// properties are serialized.
    /// </summary>
    public class S1ObjectIncomePaySet
    {
        /// <summary>
        /// 账套
        /// </summary>
        [DataMember]
        public string SysBranch { get; set; }
        /// <summary>
        /// 对象ID
        /// </summary>
        [DataMember]
        public string ObjectID { get; set; }
        /// <summary>
        /// 生成凭证
        /// </summary>
        [DataMember]
        public bool IsCreateVch { get; set; }
        /// <summary>
        /// 收支模式
        /// </summary>
        [DataMember]
        public string IncomePayMode { get; set; }
        /// <summary>
        /// 标题名称
        /// </summary>
        [DataMember]
        public string TitleName { get; set; }
        /// <summary>
        /// 对象名称
        /// </summary>
        [DataMember]
        public string ObjectName { get; set; }
    }
}
