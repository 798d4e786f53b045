/*
 * Pairs a person's identity (user, employee name, organization, duty) with the template and
 * instance IDs of a workflow and of one of its tasks, all as strings. It has no behaviour and
 * serves only as the shape of a WCF data contract under the shared BPMObject namespace.
 */
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    [DataContract(Namespace = "http://JalriMex.Services/BPMObject")]
    public class WFStatus
    {
        [DataMember]
        public string DutyID
        {
            get;
            set;
        }
        [DataMember]
        public string OrgID
        {
            get;
            set;
        }
        [DataMember]
        public string UserID
        {
            get;
            set;
        }
        [DataMember]
        public string EmployeeName
        {
            get;
            set;
        }
        [DataMember]
        public string TaskTemplateID
        {
            get;
            set;
        }
        [DataMember]
        public string WFTemplateID
        {
            get;
            set;
        }
        [DataMember]
        public string TaskInstanceID
        {
            get;
            set;
        }
        [DataMember]
        public string WFInstanceID
        {
            get;
            set;
        }
    }
}
