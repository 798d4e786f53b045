/*
 * One settlement-mode dictionary entry with ID, code, name, list order and per-level code. Nothing
 * here sorts by ListOrder or parses LevelCode, so any ordering or hierarchy is applied by whoever
 * uses these values.
 */
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// All five properties are data members, so the whole entry serializes.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class SettlementModeItem
    {
        /// <summary>
        /// 字典项ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DictItemID { get; set; }
        /// <summary>
        /// 字典项编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DictItemCode { get; set; }
        /// <summary>
        /// 字典项名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DictItemName { get; set; }

        /// <summary>
        /// 字典项顺序号
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ListOrder { get; set; }

        /// <summary>
        /// 字典项每级编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LevelCode { get; set; }
    }
}
