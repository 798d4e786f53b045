using System;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// Inherits from System.Object explicitly. No DataContract attribute is applied, so under
    /// DataContractSerializer the DataMember marks on these properties are not honoured and all
    /// public members are serialized instead.
    /// </summary>
    public class ObjectGlbBizElemAttr : Object {
        /// <summary>
        /// 全局字段ID
        /// </summary>
        [DataMember]
        public string GlbBizElemID { get; set; }
        /// <summary>
        /// 全局字段名称
        /// </summary>
        [DataMember]
        public string GlbBizElemName { get; set; }
        /// <summary>
        /// 对象ID
        /// </summary>
        [DataMember]
        public string ObjectID { get; set; }
        /// <summary>
        /// 表ID
        /// </summary>
        [DataMember]
        public string TableID { get; set; }
        /// <summary>
        /// 属性ID
        /// </summary>
        [DataMember]
        public string AttrID { get; set; }
        /// <summary>
        /// 属性名称
        /// </summary>
        [DataMember]
        public string AttrName { get; set; }
        /// <summary>
        /// 账套
        /// </summary>
        [DataMember]
        public string sysbranch {get;set;}
        /// <summary>
        /// 对象名称
        /// </summary>
        [DataMember]
        public string TitleName { get; set; }
    }
}
