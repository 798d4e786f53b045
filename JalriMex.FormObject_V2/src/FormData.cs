using System.Runtime.Serialization;

namespace JalriMex.FormObject_V2
{
    /// <summary>
    /// 表单数据
    /// </summary>
    [DataContract]
    public class FormData
    {
        /// <summary>
        /// 表单数据ID
        /// </summary>
        [DataMember]
        public string FormDataID { get; set; }

        /// <summary>
        /// 表单实例ID
        /// </summary>
        [DataMember]
        public string FormInstanceID { get; set; }

        /// <summary>
        /// 数据行号
        /// </summary>
        [DataMember]
        public int RowNum { get; set; }

        /// <summary>
        /// 表单项Id
        /// </summary>
        [DataMember]
        public string FormTemplateItemID { get; set; }

        /// <summary>
        /// 数据值
        /// </summary>
        [DataMember]
        public string DataValue { get; set; }

        /// <summary>
        /// 数据名称
        /// </summary>
        [DataMember]
        public string DataName { get; set; }

        /// <summary>
        /// 数据全名
        /// </summary>
        [DataMember]
        public string DataFullName { get; set; }

        /// <summary>
        /// 表单组Id
        /// </summary>
        [DataMember]
        public string FormItemGroupID { get; set; }

        /// <summary>
        /// 组名称
        /// </summary>
        [DataMember]
        public string GroupName { get; set; }
        /// <summary>
        /// 表单组排序号
        /// </summary>
        [DataMember]
        public int GroupOrder { get; set; }
        /// <summary>
        /// 表单项排序号
        /// </summary>
        [DataMember]
        public int ListOrder { get; set; }
        /// <summary>
        /// 表单项名称
        /// </summary>
        [DataMember]
        public string ItemName { get; set; }

        /// <summary>
        /// 控件类型
        /// </summary>
        [DataMember]
        public string ControlType { get; set; }

        /// <summary>
        /// 表单项公式
        /// </summary>
        [DataMember]
        public string Formula { get; set; }
        
    }
}
