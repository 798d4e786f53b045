using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// Maps an object attribute to a voucher data item within one SysBranch. There is no
    /// DataContract, so all public properties serialize.
    /// </summary>
    public class ObjectAttrVchDataItem
    {
        /// <summary>
        /// 账套
        /// </summary>
        [DataMember]
        public string SysBranch { get; set; }
        /// <summary>
        /// 属性ID
        /// </summary>
        [DataMember]
        public string AttrID { get; set; }
        /// <summary>
        /// 对象ID
        /// </summary>
        [DataMember]
        public string ObjectID { get; set; }
        /// <summary>
        /// 凭证字段项ID
        /// </summary>
        [DataMember]
        public string VchDataItemID { get; set; }
        /// <summary>
        /// 凭证字段项名称
        /// </summary>
        [DataMember]
        public string VchDataItemname { get; set; }
        /// <summary>
        /// 对象属性
        /// </summary>
        [DataMember]
        public string AttrName { get; set; }
    }
}
