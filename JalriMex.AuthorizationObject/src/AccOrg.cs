/*
 * Carries an organisation record together with its linked accounting organisation as a plain
 * serializable object. The accounting side has its own ID, code, name, combined code-name and sort
 * value, and the record also holds a parent ID and fiscal year.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// No Namespace is given here, so the data-contract serializer uses its default namespace
    /// derived from the CLR namespace for these members.
    /// </summary>
    [DataContractAttribute]    
    public class AccOrg
    {
        [DataMemberAttribute]
        public string OrgID { get; set; }
        [DataMemberAttribute]
        public string OrgCode { get; set; }
        [DataMemberAttribute]
        public string OrgName { get; set; }
        [DataMemberAttribute]
        public Int16 OrgSort { get; set; }
        [DataMemberAttribute]
        public string AccOrgID { get; set; }
        [DataMemberAttribute]
        public string AccOrgName { get; set; }
        [DataMemberAttribute]
        public string AccOrgCode { get; set; }
        [DataMemberAttribute]
        public string AccOrgCodeName { get; set; }
        [DataMemberAttribute]
        public Int32 AccOrgSort { get; set; }
        [DataMemberAttribute]
        public string POrgID { get; set; }
        [DataMemberAttribute]
        public int? ListOrder { get; set; }
        /// <summary>
        /// XmlSerializer honours this ShouldSerialize pattern and omits ListOrder when it is null;
        /// the data-contract serializer ignores the method.
        /// </summary>
        public bool ShouldSerializeListOrder()
        {
            return this.ListOrder != null;
        }
        [DataMemberAttribute]
        public bool IsLowest { get; set; }
        [DataMemberAttribute]
        public string FiscalYear { get; set; }
    }
}
