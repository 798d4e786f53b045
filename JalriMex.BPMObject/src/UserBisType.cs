/*
 * Describes a business type as it applies to a chosen user, role or duty, for both WCF data
 * contracts and XmlSerializer. It repeats every WFBisType field except IconPath and adds
 * UserDutyID to tie the entry to whoever selected it. The two classes share no code, so a field
 * added to one has to be added to the other by hand.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// XmlRoot makes the XML root element UserBizTypeAuthorize, which differs from the class name,
    /// while the data contract name stays UserBisType.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/BPMObject"), XmlRoot("UserBizTypeAuthorize")]
    public class UserBisType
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
        [DataMember]
        public int Usage
        { get; set; }
        [DataMember]
        public string GroupName
        { get; set; }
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
        [DataMember]
        public bool NewChecked
        { get; set; }
        /// <summary>
        /// 业务布局的编号，（选择此布局（业务类型）的用户、角色或岗位）
        /// </summary>
        [DataMember]
        public string UserDutyID
        { get; set; }
    }
}
