using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// No DataContract attribute here, so the DataMember marks are ignored and every public
    /// property is serialized. The int flags look like 0/1 values, but nothing here limits them to
    /// that range.
    /// </summary>
    public class S1Object
    {
        /// <summary>
        /// 组织机构ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }
        /// <summary>
        /// 对象ID
        /// </summary>
        [DataMember]
        public string ObjectID { get; set; }
        /// <summary>
        /// 对象名称
        /// </summary>
        [DataMember]
        public string ObjectName { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string TitleName { get; set; }
        /// <summary>
        /// 业务类别
        /// </summary>
        [DataMember]
        public string BisType { get; set; }
        /// <summary>
        /// 是否有范围控制
        /// </summary>
        [DataMember]
        public int Is_Scope_Control { get; set; }
        /// <summary>
        /// 是否引用元数据对象
        /// </summary>
        [DataMember]
        public int Is_Ref_Obj { get; set; }
        /// <summary>
        /// 是否有最后浏览过的情况
        /// </summary>
        [DataMember]
        public int Has_Last_View { get; set; }
        /// <summary>
        /// 对象大图标ID
        /// </summary>
        [DataMember]
        public int Obj_Large_Img_ID { get; set; }
        /// <summary>
        /// 对象图标ID
        /// </summary>
        [DataMember]
        public int Obj_Img_ID { get; set; }
        /// <summary>
        /// 清单排序
        /// </summary>
        [DataMember]
        public int ListOrder { get; set; }
        /// <summary>
        /// 是否用户定义对象
        /// </summary>
        [DataMember]
        public int Is_User_Define { get; set; }
        /// <summary>
        /// 是否已创建表
        /// </summary>
        [DataMember]
        public int Is_Created { get; set; }
    }
}
