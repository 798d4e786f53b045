/*
 * Maps one item from an external system to a user ID, with the item's full name, code, name,
 * parent name, type and leaf flag.
 */
using System.Runtime.Serialization;

namespace JalriMex.AuthorizationObject
{
    [DataContract]
    public class CYExosystemUser
    {
        [DataMember]
        public string ItemFName { get; set; }

        [DataMember]
        public string ItemCode { get; set; }

        [DataMember]
        public string ItemName { get; set; }

        [DataMember]
        public string PItemName { get; set; }

        [DataMember]
        public string ItemType { get; set; }

        [DataMember]
        public string UserID { get; set; }

        [DataMember]
        public bool IsLowest { get; set; }
    }
}
