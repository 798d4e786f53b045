/*
 * Defines a workflow business type: its code, name, owning department and organization, usage
 * value, and display hints such as group and icon. The same object serves WCF data contracts and
 * XmlSerializer. Every public property has a public setter and carries [DataMember], so both
 * serializers read and write all of them.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// The XML root element is named WFBisType, matching the class, whereas UserBisType renames its
    /// root.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/BPMObject"), XmlRoot("WFBisType")]
    public class WFBisType
    {
        [DataMember]
        public string WFBisTypeID
        { get; set; }
        [DataMember]
        public string WFBisTypeCode
        { get; set; }
        [DataMember]
        public string WFBisTypeName
        { get; set; }
        [DataMember]
        public string Description
        { get; set; }
        [DataMember]
        public bool IsValid
        { get; set; }
        [DataMember]
        public string DutyDeptID
        { get; set; }
        [DataMember]
        public string OrgName
        { get; set; }
        /// <summary>
        /// 业务类型用途：1：代办；2：列表查询；4：发起；8：特急；16：限办；32要件（为1时无法删除）
        /// </summary>
        [DataMember]
        public int Usage
        { get; set; }
        [DataMember]
        public string GroupName
        { get; set; }
        /// <summary>
        /// IsDutyWFBisType and IsUserWFBisType are independent flags, and nothing here stops both
        /// from being true or both false.
        /// </summary>
        [DataMember]
        public bool IsDutyWFBisType
        { get; set; }
        [DataMember]
        public bool IsUserWFBisType
        { get; set; }
        /// <summary>
        /// 是否已选择，用于程序设计器
        /// </summary>
        [DataMember]
        public bool Checked
        { get; set; }
        /// <summary>
        /// 是否已选择，用于程序设计器
        /// </summary>
        [DataMember]
        public bool NewChecked
        { get; set; }
        /// <summary>
        /// 图标路径
        /// </summary>
        [DataMember]
        public string IconPath
        { get; set; }
    }
}
