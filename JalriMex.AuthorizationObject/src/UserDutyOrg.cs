/*
 * Pairs one organization, given by ID, code, names and level code, with one duty, given by ID,
 * code and name, plus an IsCurrent flag and a BizOrgID. GetUserDutyOrg returns lists of it.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.AuthorizationObject
{
	/// <summary>
	/// XmlRoot keeps the element name UserDutyOrg. Data contract peers must use the same namespace
	/// to read it.
	/// </summary>
	[XmlRoot("UserDutyOrg")]
	[DataContract(Namespace = "http://JalriMex.Services/AuthorizationObject")]
    public class UserDutyOrg
    {
        [DataMember]
        public string OrgID { get; set; }
        [DataMember]
        public string OrgCode { get; set; }
        [DataMember]
        public string OrgName { get; set; }
        [DataMember]
        public string OrgSName { get; set; }
        [DataMember]
        public string LevelCode { get; set; }
        [DataMember]
        public string DutyID { get; set; }
        [DataMember]
        public string DutyCode { get; set; }
        [DataMember]
        public string DutyName { get; set; }
        [DataMember]
        public bool IsCurrent { get; set; }
        [DataMember]
        public string BizOrgID { get; set; }
    }
}
