using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.FormObject_V2
{
    /// <summary>
    /// 表单模板执行状态
    /// </summary>
    public enum TemplateStatus
    {
        /// <summary>
        /// XmlEnum maps each status to "0", "1" or "2" in XML, so the member names can change
        /// without breaking stored XML, but the numbers cannot.
        /// </summary>
        [XmlEnum("0")]未发布,
        [XmlEnum("1")]已发布,
        [XmlEnum("2")]已使用
    }

    /// <summary>
    /// 表单模板
    /// </summary>
    [DataContract]
    public class FormTemplate
    {
        /// <summary>
        /// 表单类型-外部表单
        /// </summary>
        [DataMember]
        public bool IsExternalForm { get; set; }
        /// <summary>
        /// 表单单位 -是否当前单位
        /// </summary>
        [DataMember]
        public bool IsCurrentOrg { get; set; }
        /// <summary>
        /// 主键Id
        /// </summary>
        [DataMember]
        public string FormTemplateID { get; set; }

        /// <summary>
        /// 模板名称
        /// </summary>
        [DataMember]
        public string FormTemplateName { get; set; }

        /// <summary>
        /// 模板编码
        /// </summary>
        [DataMember]
        public string FormTemplateCode { get; set; }

        /// <summary>
        /// 模版版本
        /// </summary>
        [DataMember]
        public string FormTemplateVer { get; set; }

        /// <summary>
        /// 表单模板状态
        /// </summary>
        [DataMember]
        public TemplateStatus FormTemplateStatus { get; set; }

        /// <summary>
        /// 执行状态
        /// </summary>
        public string TemplateStatus { get { return FormTemplateStatus.ToString(); } }
        /// <summary>
        /// 表单URL
        /// </summary>
        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// 创建人员Id
        /// </summary>
        [DataMember]
        public string CreateUserID { get; set; }

        /// <summary>
        /// 创建单位Id
        /// </summary>
        [DataMember]
        public string CreateDeptID { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        [DataMember]
        public string Creator { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public DateTime CreateDT { get; set; }

        [XmlElement(ElementName = "CreateDT")]
        public string CreateDateTime
        {
            // Uses the current culture's calendar, e.g. 2:05:09 PM on 3 Jan 2020 becomes
            // "2020-01-03 14:05:09"; seconds are the finest unit kept.
            get { return CreateDT.ToString("yyyy-MM-dd HH:mm:ss"); }
            set
            {
                DateTime dt;
                // A value that cannot be parsed is dropped silently and CreateDT keeps its prior
                // value, DateTime.MinValue on a new object.
                if (DateTime.TryParse(value, out dt))
                {
                    CreateDT = dt;
                }
            }
        }
        /// <summary>
        /// 表单描述
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// 布局数据
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 界面区域数据
        /// </summary>
        public string Regions { get; set; }
        /// <summary>
        /// 实体组数据
        /// </summary>
        public string EntityGroups { get; set; }
        /// <summary>
        /// 附件信息
        /// </summary>
        public string AttachInfo { get; set; }

        /// <summary>
        /// 界面展现联动数据
        /// </summary>
        public string LinkageJson { get; set; }

        /// <summary>
        /// 单据页面JS方法
        /// </summary>
        [DataMember]
        public string JSFunction { get; set; }
    }
}
