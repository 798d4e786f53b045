/*
 * Flat row for one duty holder: duty name, organization, employee name, phone and e-mail, all
 * strings, written under the XML root element DutyUserRelation.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORROVAN.Model
{
    [XmlRoot("DutyUserRelation")]
    [DataContract]
    public class DutyUserRelation
    {
        [DataMember]
        public string DutyName { get; set; }

        [DataMember]
        public string OrgName { get; set; }

        [DataMember]
        public string EmployeeName { get; set; }

        [DataMember]
        public string PhoneCode { get; set; }

        [DataMember]
        public string EMail { get; set; }
    }
}
