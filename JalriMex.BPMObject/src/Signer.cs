/*
 * Carries one person's identity inside an organization as three ID-and-name pairs (user with
 * employee name, organization, duty), exchanged as a WCF data contract. Each property is a plain
 * string with no checks, so null or empty values pass through serialization unchanged.
 */
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    [DataContract(Namespace = "http://JalriMex.Services/BPMObject")]
    public class Signer
    {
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
        public string OrgID
        {
            get;
            set;
        }

         [DataMember]
        public string OrgName
        {
            get;
            set;
        }

         [DataMember]
        public string DutyID
        {
            get;
            set;
        }
         [DataMember]
         public string DutyName
         {
             get;
             set;
         }

    }
}
