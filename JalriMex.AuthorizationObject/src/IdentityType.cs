/*
 * Identity kinds that rights attach to, with XML values equal to the numbers. UserDuty = 3 is
 * declared last even though it falls between Org and TaskTemplate.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace JalriMex.AuthorizationObject
{
	[DataContract]
    public enum IdentityType
    {
		[EnumMember]
        [XmlEnum("0")]
        User = 0,

		[EnumMember]
        [XmlEnum("1")]
        Duty = 1,

        [XmlEnum("2")]
		[EnumMember]
		Org = 2,

		[EnumMember]
        [XmlEnum("4")]
        TaskTemplate = 4,

		[EnumMember]
        [XmlEnum("8")]
        WFTemplate = 8,

		[EnumMember]
        [XmlEnum("3")]
        UserDuty = 3
    }
}
