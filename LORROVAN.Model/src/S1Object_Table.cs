/*
 * Record for one table of an object: its keys, a parent ID, list order, an attribute prefix, table
 * and title names, the names of related history, enum and attachment tables, and an int IsLowest
 * field.
 */
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// The class is not a DataContract, so DataContractSerializer writes every public property.
    /// </summary>
    public class S1Object_Table
    {
        [DataMember]
        public string OrgID { get; set; }

        [DataMember]
        public string TableID { get; set; }

        [DataMember]
        public string ObjectID { get; set; }

        [DataMember]
        public string ObjectName { get; set; }

        [DataMember]
        public string PID { get; set; }

        [DataMember]
        public int ListOrder { get; set; }

        [DataMember]
        public string AttrPrefix { get; set; }

        [DataMember]
        public string TableName { get; set; }

        [DataMember]
        public string TitleName { get; set; }

        [DataMember]
        public string HisTable { get; set; }

        [DataMember]
        public string EnumTable { get; set; }

        [DataMember]
        public string AttachTable { get; set; }

        [DataMember]
        public int IsLowest { get; set; }
    }
}
