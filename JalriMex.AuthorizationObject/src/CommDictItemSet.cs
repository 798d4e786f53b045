/*
 * Records a dictionary item assigned to an organisation's common set, once as a contract type and
 * once as a plain class.
 */
using System;
using System.Runtime.Serialization;

namespace JalriMex.AuthorizationObject
{
    [Serializable]
    [DataContract(Namespace = "http://JalriMex.Services/AuthorizationObject")]
    public class CommDictItemSet
    {
        [DataMember]
        public string CommDictItemSetID { get; set; }
        [DataMember]
        public string OrgID { get; set; }
        [DataMember]
        public string DictItemID { get; set; }
        [DataMember]
        public string Description { get; set; }
    }

    /// <summary>
    /// Has no contract attributes and adds ResourceTypeID; its set ID is named CommonDictItemSetID,
    /// not CommDictItemSetID, so mapping between the two is written by hand.
    /// </summary>
    public class CommonDictItem
    {
        public string CommonDictItemSetID { get; set; }
        public string OrgID { get; set; }
        public string DictItemID { get; set; }
        public string ResourceTypeID { get; set; }
        public string Description { get; set; }
    }
}
