/*
 * Three directions numbered 1 to 3 with matching XML values. No member is 0, so an unset field of
 * this type, such as AssistSet.Direction, holds no named value.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace JalriMex.AuthorizationObject
{
    [DataContract]
    public enum MoneyFlowDirection
    {
        /// <summary>
        /// 本方
        /// </summary>
		[EnumMember]
        [XmlEnum("1")]
        本方=1,

        /// <summary>
        /// 对方
        /// </summary>
        [XmlEnum("2")]
		[EnumMember]
        对方=2,

        /// <summary>
        /// 双方
        /// </summary>
		[EnumMember]
        [XmlEnum("3")]
        双方=3
    }
}
