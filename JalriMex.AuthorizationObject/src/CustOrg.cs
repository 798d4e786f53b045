/*
 * Holds one customer record within an organisation: ID, code, name, combined code-name, parent ID,
 * leaf flag and sort order.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// Its contract namespace is ModelObject rather than the AuthorizationObject namespace of the
    /// other types, so clients must match it.
    /// </summary>
    [DataContractAttribute (Namespace = "http://JalriMex.Services/ModelObject")]    
    public class CustOrg
    {
        [DataMemberAttribute]
        public string CustCodeName { get; set; }
        [DataMemberAttribute]
        public string CustID { get; set; }
        [DataMemberAttribute]
        public string CustCode { get; set; }
        [DataMemberAttribute]
        public string CustName { get; set; }
        [DataMemberAttribute]
        public string PID { get; set; }
        [DataMemberAttribute]
        public bool IsLowest { get; set; }
        [DataMemberAttribute]
        public long ListOrder { get; set; }
        [DataMemberAttribute]
        public string OrgID { get; set; }
    }
}
