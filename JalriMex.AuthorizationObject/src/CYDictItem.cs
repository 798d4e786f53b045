/*
 * Holds one item of a hierarchical dictionary for both data-contract and XML serialization. It
 * carries its codes and names, a parent ID, a level and level code, and flags for leaf, enabled
 * and membership in a common item set.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.AuthorizationObject {
    [DataContract (Namespace = "http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot ("DictItem")]
    public class CYDictItem {
        public CYDictItem () {
        }
        [DataMember]
        public string DictItemID { get; set; }
        [DataMember]
        public string DictItemCode { get; set; }
        [DataMember]
        public string DictSortID { get; set; }
        [DataMember]
        public string DictItemName { get; set; }
        [DataMember]
        public string DictItemSName { get; set; }
        [DataMember]
        public string DispName { get; set; }
        [DataMember]
        public string PID { get; set; }
        [DataMember]
        public int? ListOrder { get; set; }
        /// <summary>
        /// Under the ShouldSerialize pattern that XmlSerializer honours, ListOrder is written only
        /// when it has a value; data-contract output still includes it.
        /// </summary>
        public bool ShouldSerializeListOrder()
        {
            return ListOrder != null;
        }
        [DataMember]
        public bool IsLowest { get; set; }
        [DataMember]
        public int Level { get; set; }
        [DataMember]
        public string LevelCode { get; set; }
        [DataMember]
        public bool IsEnable { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public bool IsInCommDictItemSet { get; set; }


    }
}
