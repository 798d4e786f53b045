/*
 * Seventeen mapping targets numbered 0 to 16. XmlSerializer writes each one as its number, while
 * DataContractSerializer writes the member name because EnumMember is given no Value.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// Because DataContract is on the enum, DataContractSerializer serializes only the members
    /// marked EnumMember, and all seventeen carry it.
    /// </summary>
    [DataContract]
     public enum EnumAccreditationItem
    {
        /// <summary>
        /// 无映射 is 0, so a default or never-set value of this type reads as 无映射; keep 0 bound to it.
        /// </summary>
        [XmlEnum("0")]
        [EnumMember]
        无映射 =0,
        [XmlEnum("1")]
        [EnumMember]
        业务部门 =1,
        [XmlEnum("2")]
        [EnumMember]
        凭证制证日期 = 2,
        [XmlEnum("3")]
        [EnumMember]
        结算方式 = 3,
        [XmlEnum("4")]
        [EnumMember]
        凭证附件张数 = 4,
        [XmlEnum("5")]
        [EnumMember]
        凭证制证人 = 5,
        [XmlEnum("6")]
        [EnumMember]
        凭证类别 = 6,
        [XmlEnum("7")]
        [EnumMember]
        摘要 = 7,
        [XmlEnum("8")]
        [EnumMember]
        汇率 = 8,
        [XmlEnum("9")]
        [EnumMember]
        币种 = 9,
        [XmlEnum("10")]
        [EnumMember]
        借方原币金额 = 10,
        [XmlEnum("11")]
        [EnumMember]
        贷方原币金额 = 11,
        [XmlEnum("12")]
        [EnumMember]
        借方本币金额 = 12,
        [XmlEnum("13")]
        [EnumMember]
        贷方本币金额 = 13,
        [XmlEnum("14")]
        [EnumMember]
        人员核算 = 14,
        [XmlEnum("15")]
        [EnumMember]
        客户往来 = 15,
        [XmlEnum("16")]
        [EnumMember]
        银行和账号 = 16
      
    }
}
