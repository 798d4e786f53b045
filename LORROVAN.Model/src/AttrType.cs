using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// Without DataContract, every public property is serialized. max_length is a plain int and is
    /// not validated here.
    /// </summary>
    public class AttrType
    {
        /// <summary>
        /// 属性类型ID
        /// </summary>
        [DataMember]
        public int AttrTypeID { get; set; }
        /// <summary>
        /// 属性类型名
        /// </summary>
        [DataMember]
        public string AttrTypeName { get; set; }
        /// <summary>
        /// 长度
        /// </summary>
        [DataMember]
        public int max_length { get; set; }
    }
}
