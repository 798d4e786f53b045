/*
 * XmlSerializer writes these two members as 0 and 1.
 */
using System.Xml.Serialization;
namespace JalriMex.AuthorizationObject
{
    public enum CollType
    {
            [XmlEnum("0")]
        平级汇总,

              [XmlEnum("1")]
        向上汇总
    }
}
