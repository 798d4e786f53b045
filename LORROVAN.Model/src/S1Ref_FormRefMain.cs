/*
 * Binds a form template item to a reference, by ID and name, under a named form reference. It adds
 * a detail-reference flag and ID, an order and a remark.
 */
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    public class S1Ref_FormRefMain
    {
        [DataMember]
        public string FormRefID { get; set; }

        [DataMember]
        public string FormRefName { get; set; }

        [DataMember]
        public string FormTemplateID { get; set; }

        [DataMember]
        public string FormTemplateItemID { get; set; }

        [DataMember]
        public string FormTemplateItemName { get; set; }

        [DataMember]
        public string RefID { get; set; }

        [DataMember]
        public string RefName { get; set; }

        /// <summary>
        /// An int flag stored apart from DetailRefID, and nothing here keeps the two in step. For
        /// example, 0 paired with a non-null DetailRefID is accepted.
        /// </summary>
        [DataMember]
        public int Has_DetailRef { get; set; }

        [DataMember]
        public string DetailRefID { get; set; }

        [DataMember]
        public int ListOrder { get; set; }

        [DataMember]
        public string Remark { get; set; }
    }
}
