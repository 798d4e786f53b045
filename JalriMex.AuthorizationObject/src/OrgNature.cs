namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// The first five members get 0 to 4 by position, matching their XmlEnum strings, and 临时机构 is
    /// fixed at 9. Inserting a member before it shifts the implicit values.
    /// </summary>
    public enum OrgNature
    {

        /// <summary>
        /// 机构
        /// </summary>
        [System.Xml.Serialization.XmlEnum("0")]
        法人单位,

        /// <summary>
        /// 机关
        /// </summary>
        [System.Xml.Serialization.XmlEnum("1")]
        职能部门,

        /// <summary>
        /// 项目机构
        /// </summary>
        [System.Xml.Serialization.XmlEnum("2")]
        项目部,

        /// <summary>
        /// 核算
        /// </summary>
        [System.Xml.Serialization.XmlEnum("3")]
        责任部门,

        /// <summary>
        /// 科室
        /// </summary>
        [System.Xml.Serialization.XmlEnum("4")]
        科室,


        /// <summary>
        /// 临时机构
        /// </summary>
        [System.Xml.Serialization.XmlEnum("9")]
        临时机构 = 9
    }
}
