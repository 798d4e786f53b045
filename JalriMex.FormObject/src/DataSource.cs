/*
 * Enum used by FormTemplateItem.DataSource; XmlSerializer writes its members as "0" and "1"
 * instead of their names.
 */
using System.Xml.Serialization;

namespace JalriMex.FormObject
{  
    public enum DataSource
    {
        /// <summary>
        /// 表示数据来源于预算指标
        /// </summary>
        [XmlEnum("0")]
        BudgeIndicator,
        /// <summary>
        /// 表示数据来源于处室指标
        /// </summary>
        [XmlEnum("1")]
        Indicator
    }
}
