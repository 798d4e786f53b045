/*
 * One row of a role's authorization for a workflow business type within an organization. Besides
 * the keys, it carries organization names and codes, group and list ordering, a level code and two
 * booleans for the UI. XmlRoot makes XmlSerializer name the root element DutyBizTypeAuthorize
 * instead of the class name, so the XML uses a spelling that differs from the type name.
 */
using System.Xml.Serialization;

using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// 业务类型权限
    /// </summary>
    [XmlRoot("DutyBizTypeAuthorize")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class DutyBisType
    { 
        /// <summary>
        /// Row key for this authorization record, separate from the role, organization and business
        /// type IDs below.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DutyBizTypeID { get; set; }
        /// <summary>
        /// 角色ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DutyID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgID { get; set; }
        /// <summary>
        /// 业务类型编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WFBisTypeID { get; set; }
        /// <summary>
        /// 业务类型编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WFBisTypeCode { get; set; }

        /// <summary>
        /// 业务类型名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WFBisTypeName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgCode { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgSName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int GroupOrder { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroupName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LevelCode { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ListOrder { get; set; }
        /// <summary>
        /// Checked and NewChecked are two independent flags. The class stores both and never
        /// compares or syncs them, so any old-versus-new meaning comes from whoever sets them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Checked { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NewChecked { get; set; }
    }
}
