using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// Values 0, 1, 2 and 4, with 3 unused. Each XmlEnum string equals its value.
    /// </summary>
    public enum RightType
    {
        /// <summary>
        /// 查看功能
        /// </summary>
        [XmlEnum("0")]
        [EnumMember]
        只读 = 0,

        /// <summary>
        /// 查看、增加、修改功能
        /// </summary>
        [EnumMember]
        [XmlEnum("1")]
        读写 = 1,

        /// <summary>
        /// 拥有全部功能
        /// </summary>
        [XmlEnum("2")]
        [EnumMember]
        拥有 = 2,

        /// <summary>
        /// 不可见功能
        /// </summary>
        [XmlEnum("4")]
        [EnumMember]
        隐藏 = 4
    }
}
