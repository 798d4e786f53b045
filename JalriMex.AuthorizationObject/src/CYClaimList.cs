/*
 * Flattens one claim assignment into a single row. The row holds its claim set and identity, the
 * resource type and resource it covers with their codes and names, and the granted right, plus a
 * row number and an integer value.
 */
using System.Runtime.Serialization;

namespace JalriMex.AuthorizationObject
{
    [DataContract(Namespace = "http://JalriMex.Services/AuthorizationObject")]
    public class CYClaimList
    {
        [DataMember]
        public int RowID { get; set; }

        [DataMember]
        public string ClaimListID { get; set; }

        [DataMember]
        public string ClaimSetID { get; set; }

        [DataMember]
        public IdentityType IdentityType { get; set; }

        [DataMember]
        public string IdentityID { get; set; }

        [DataMember]
        public string ClaimID { get; set; }

        [DataMember]
        public string ResourceTypeID { get; set; }

        [DataMember]
        public string ResourceID { get; set; }
        [DataMember]
        public RightType ClaimRight { get; set; }

        [DataMember]
        public string ResourceTypeCode { get; set; }

        [DataMember]
        public string ResourceTypeName { get; set; }

        [DataMember]
        public string ResourceCode { get; set; }

        [DataMember]
        public string ResourceName { get; set; }

        /// <summary>
        /// A plain int kept separately from ClaimRight; nothing here derives one from the other.
        /// </summary>
        [DataMember]
        public int EnumValue { get; set; }
    }
}
