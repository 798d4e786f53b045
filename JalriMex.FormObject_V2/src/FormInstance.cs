using System;
using System.Runtime.Serialization;

namespace JalriMex.FormObject_V2
{
    /// <summary>
    /// 表单实例
    /// </summary>
    [DataContract]
    public class FormInstance
    {
        /// <summary>
        /// 表单实例Id
        /// </summary>
        [DataMember]
        public string FormInstanceID { get; set; }

        /// <summary>
        /// 表单模板Id
        /// </summary>
        [DataMember]
        public string FormTemplateID { get; set; }

        /// <summary>
        /// 流程实例Id
        /// </summary>
        [DataMember]
        public string WFInstanceID { get; set; }

        /// <summary>
        /// 表单实例编码
        /// </summary>
        [DataMember]
        public string FormInstanceCode { get; set; }

        /// <summary>
        /// 创建单位ID
        /// </summary>
        [DataMember]
        public string CreateDeptID { get; set; }

        /// <summary>
        /// 创建人员ID
        /// </summary>
        [DataMember]
        public string CreateUserID { get; set; }

        /// <summary>
        /// 创建人大名
        /// </summary>
        [DataMember]
        public string Creator { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        public DateTime CreateDT { get; set; }

    }
}
