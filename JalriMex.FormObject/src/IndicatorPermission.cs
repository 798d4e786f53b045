/*
 * Groups display names with per-item flags for one FormTemplateItemID: IsFill, IsInWF,
 * IsInWFEnable and ClaimRight. FormTemplateItem carries flags of the same names.
 */
using System.Runtime.Serialization;
using JalriMex.AuthorizationObject;
using System.Xml.Serialization;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class IndicatorPermission
    {

        [DataMember]
        public string FormTemplateName { get; set; }

        [DataMember]
        public string IndicatorName { get; set; }

        [DataMember]
        public string IndicatorTypeName { get; set; }

        [DataMember]
        public string FormTemplateItemID { get; set; }

        [DataMember]
        public bool IsFill { get; set; }

        [DataMember]
        public bool IsInWF { get; set; }

        [DataMember]
        public bool IsInWFEnable { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ItemName { get; set; }

        /// <summary>
        /// RightType comes from the JalriMex.AuthorizationObject namespace, as for
        /// FormTemplateItem.ClaimRight.
        /// </summary>
        [DataMember]
        public RightType ClaimRight { get; set; }

        /// <summary>
        /// Excluded from both serializers, so a checked state set before transfer is lost and reads
        /// false afterwards.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public bool IsChecked { get; set; }

        [DataMember]
        public string CountrolID { get; set; }

        [DataMember]
        public bool IsDept { get; set; }

        [DataMember]
        public bool IsBizOrg { get; set; }
    }
}
