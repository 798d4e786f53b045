namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// Backed by short, so the stored value is 16-bit. 2 means unknown.
    /// </summary>
    public enum SexType : short
    {
        /// <summary>
        /// 男
        /// </summary>
        [System.Xml.Serialization.XmlEnum("0")]
        Male = 0,
    
        /// <summary>
        /// 女
        /// </summary>
        [System.Xml.Serialization.XmlEnum("1")]
        Female = 1,

        /// <summary>
        /// 未知
        /// </summary>
        [System.Xml.Serialization.XmlEnum("2")]
        Unknown = 2
    }
}
