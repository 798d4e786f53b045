/*
 * Enumerates standard classification types, each tied to a fixed XML text value.
 */
namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// 标准分类类型
    /// </summary>
    public enum StdSortEnum
    {
        /// <summary>
        /// XmlSerializer reads and writes these digit strings rather than member names, so renaming
        /// members leaves XML unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlEnum("0")]
        自定义类型 = 0, 

        [System.Xml.Serialization.XmlEnum("1")]
        国家标准 = 1, 

        [System.Xml.Serialization.XmlEnum("2")]
        行业标准 = 2,

        [System.Xml.Serialization.XmlEnum("3")]
        企业标准 = 3
    }
}
