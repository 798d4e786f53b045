/*
 * Groups a list of CYClaim items under a claim set ID and ties the set to one identity by type and
 * ID.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace JalriMex.AuthorizationObject {
    /// <summary>
    /// Registers CYClaim as a known type for the data-contract serializer inside ClaimCollection.
    /// </summary>
    [KnownType (typeof (CYClaim))]
    [DataContract (Namespace = "http://JalriMex.Services/AuthorizationObject")]
    public class CYClaimSet {
        [DataMember]
        public string ClaimSetId { get; set; }

        [DataMember]
        public List<CYClaim> ClaimCollection { get; set; }

        [DataMember]
        public IdentityType Identity { get; set; }

        [DataMember]
        public string IdentityID { get; set; }
    }

}
