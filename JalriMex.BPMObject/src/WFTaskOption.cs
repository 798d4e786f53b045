using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// 工作流任务选项对象
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/BPMObject")]
    public class WFTaskOption
    {
        /// <summary>
        /// 任务选项是否选中
        /// </summary>
        private bool isCheck;

        /// <summary>
        /// 任务选项是否选中
        /// </summary>
        [IgnoreDataMember, XmlIgnore]
        public bool IsChecked
        {
            // IsChecked is UI-only state. It is ignored by both serializers, so it always reads
            // back false after a round trip.
            get { return this.isCheck; }
            set { this.isCheck = value; }
        }

        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public String WFTaskOptionID { get; set; }

        /// <summary>
        /// 任务模板ID
        /// </summary>
        [DataMember]
        public String WFTaskTemplateID { get; set; }
        /// <summary>
        /// 选项类型
        /// </summary>
        [DataMember]
        public String WFTaskOptionType { get; set; }

        /// <summary>
        /// 选项值
        /// </summary>
        [DataMember]
        public String WFTaskOptionValue { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        [DataMember]
        public String Description { get; set; }

        /// <summary>
        /// 是否有效
        /// </summary>
        [DataMember]
        public bool IsValid { get; set; }
    }
}
