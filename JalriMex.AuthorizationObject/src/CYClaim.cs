/*
 * Describes one claim: a RightType right over a resource string under a resource type, tied to its
 * claim set by ClaimSetID.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.AuthorizationObject {
    [DataContract (Namespace = "http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot ("Claim")]
    public class CYClaim {
        [DataMember]
        public string ResourceTypeID { get; set; }

        [DataMember]
        public RightType ClaimRight { get; set; }

        [DataMember]
        public string Resources { get; set; }
        [DataMember]
        public string ClaimID { get; set; }

        [DataMember]
        public string ClaimSetID { get; set; }
    }
}
