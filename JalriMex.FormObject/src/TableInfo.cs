/*
 * Two string data members, 列编码 and 列名, whose member names are also their serialized element names.
 */
using System.Runtime.Serialization;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class TableInfo
    {
        [DataMember]
        public string 列编码 { get; set; }

        [DataMember]
        public string 列名 { get; set; }
    }
}
