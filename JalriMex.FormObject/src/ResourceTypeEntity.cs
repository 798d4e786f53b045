/*
 * Describes a resource type as stored metadata. It holds a table name and field names as strings
 * (TableName, PKeyField, CodeField, NameField, OrderField, ParentIDField, FullNameField), plus
 * flags and a ProcName. Nothing here validates those names or queries with them. XmlRoot makes the
 * root element ResourceType when an instance is serialized on its own.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    [XmlRoot("ResourceType")]
    public class ResourceTypeEntity
    {
        [DataMember]
        public string ResourceTypeID { get; set; }
        [DataMember]
        public string ResourceTypeCode { get; set; }
        [DataMember]
        public string ResourceTypeName { get; set; }
        [DataMember]
        public long EnumValue { get; set; }
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public string PKeyField { get; set; }
        [DataMember]
        public string CodeField { get; set; }
        [DataMember]
        public string NameField { get; set; }
        [DataMember]
        public bool IsSelfJoin { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public int ListOrder { get; set; }
        /// <summary>
        /// ClaimRight is an int here, while FormTemplateItem and IndicatorPermission use the
        /// RightType enum; no conversion is done in this class.
        /// </summary>
        [DataMember]
        public int ClaimRight { get; set; }

        [DataMember]
        public bool IsFirstHand { get; set; }

        [DataMember]
        public bool IsDict { get; set; }

        [DataMember]
        public string OrderField { get; set; }

        [DataMember]
        public bool IsDataRight { get; set; }

        [DataMember]
        public string ProcName { get; set; }

        [DataMember]
        public string ParentIDField { get; set; }

        [DataMember]
        public string FullNameField { get; set; }
       
    }
}
