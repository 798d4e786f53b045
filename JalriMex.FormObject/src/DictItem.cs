/*
 * A data-contract carrier for one dictionary entry made of string IDs, names and an IsLowest flag.
 * Every property is a DataMember, so all seven are written by DataContractSerializer.
 * XmlSerializer also writes them, because they are public and read/write.
 */
using System.Runtime.Serialization;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class DictItem
    {
        [DataMember]
        public string DictItemID { get; set; }
        [DataMember]
        public string DictItemName { get; set; }
        [DataMember]
        public string DictItemCode { get; set; }
        [DataMember]
        public string PDictItemID { get; set; }
        [DataMember]
        public bool IsLowest { get; set; }
        [DataMember]
        public string DictItemFullName { get; set; }
        [DataMember]
        public string SummaryName { get; set; }
    }
}
