/*
 * Maps one reference attribute to a form template item under a form reference. It names the
 * attribute's data and display fields and carries a list order and two int flags.
 */
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    public class S1Ref_FormRefAttr
    {
        [DataMember]
        public string FormRefAttrID { get; set; }

        [DataMember]
        public string FormRefID { get; set; }

        [DataMember]
        public string RefID { get; set; }

        [DataMember]
        public string FormTemplateItemID { get; set; }

        [DataMember]
        public string FormTemplateItemName { get; set; }

        [DataMember]
        public string RefAttrID { get; set; }

        [DataMember]
        public string RefAttrName { get; set; }

        [DataMember]
        public string DataValueFld { get; set; }

        [DataMember]
        public string DispValueFld { get; set; }

        [DataMember]
        public int ListOrder { get; set; }

        /// <summary>
        /// An int rather than a bool, so nothing here limits it to 0 or 1. IsTreeIDFld below works
        /// the same way.
        /// </summary>
        [DataMember]
        public int IsDisp { get; set; }

        [DataMember]
        public int IsTreeIDFld { get; set; }

        [DataMember]
        public string Remark { get; set; }
    }
}
