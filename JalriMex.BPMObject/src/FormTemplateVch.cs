/*
 * Maps a form template item to a voucher data item for a given workflow task template, using
 * foreign-key IDs plus display names. DataValue holds the fill mode as text, documented as "0" for
 * manual and "1" for automatic, so checks on it must compare strings.
 */
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class FormTemplateVch
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FormTemplateVchID { get; set; }
        /// <summary>
        /// FK:任务定义ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WFTaskTemplateID { get; set; }
        /// <summary>
        /// FK：业务的原始编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FormTemplateID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FormTemplateItemID { get; set; }
        /// <summary>
        /// An int, unlike the string IDs around it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int VchDataItemID { get; set; }
        /// <summary>
        /// 表单项名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VchDataItemName { get; set; }

        /// <summary>
        /// 填值方式 0 手填 1 自动填  手填为0，用户可录入和修改
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataValue { get; set; }
        /// <summary>
        /// 表单项编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VchDataItemCode { get; set; }

        /// <summary>
        /// 表单项名称，Excel导出字段协议带出
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemName { get; set; }
    }
}
