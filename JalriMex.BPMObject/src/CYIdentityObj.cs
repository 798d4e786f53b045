/*
 * Names an organization or user by ID and name, plus an integer type and a resources string, all
 * serialized as data members.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// 组织/用户的标识信息。
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class CYIdentityObj
    {
        /// <summary>
        /// 身份标识的编码。
        /// </summary>
        [DataMember]
        public string IdentityID { get; set; }
        /// <summary>
        /// 身份标识的名称。
        /// </summary>
        [DataMember]
        public string IdentityName { get; set; }
        /// <summary>
        /// A raw int with no enum or range check here.
        /// </summary>
        [DataMember]
        public int IdentityType { get; set; }

        [DataMember]
        public string Resources { get; set; }
    }
}
