/*
 * Describes a duty within an organisation, serializable as a Duty XML element or as a data
 * contract. It holds code, name, remark, public and manager flags, and its claim set both as an ID
 * and as a nested CYClaimSet.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace JalriMex.AuthorizationObject
{
    [DataContract (Namespace = "http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot ("Duty")]
    public class CYDuty
    {
        /// <summary>
        ///  角色ID
        /// </summary>
        [DataMember]
        public string DutyID { get; set; }
        /// <summary>
        /// 角色编码
        /// </summary>
        [DataMember]
        public string DutyCode { get; set; }
        /// <summary>
        /// 单位ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }
        /// <summary>
        /// 单位名称
        /// </summary>
        [DataMember]
        public string OrgName { get; set; }
        /// <summary>
        /// 角色名称
        /// </summary>
        [DataMember]
        public string DutyName { get; set; }
        /// <summary>
        ///  排序
        /// </summary>
        [DataMember]
        public int? ListOrder { get; set; }
        /// <summary>
        /// XmlSerializer calls this ShouldSerialize method and omits ListOrder when it is null.
        /// </summary>
        public bool ShouldSerializeListOrder()
        {
            return ListOrder!=null;
        }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// 是否公共的角色
        /// </summary>
        [DataMember]
        public bool IsPub { get; set; }

        [DataMember]
        public string ClaimSetID { get; set; }

        /// <summary>
        /// The nested set travels with the duty in full; it is assigned separately from ClaimSetID
        /// and nothing here keeps the two IDs equal.
        /// </summary>
        [DataMember]
        public CYClaimSet ClaimSet { get; set; }

        [DataMember]
        public bool IsManager { get; set; }             
    }
}
