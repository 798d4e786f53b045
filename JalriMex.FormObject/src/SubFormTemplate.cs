/*
 * Pairs a SubFormTemplateID with a FormTemplateID, FormTemplateName and ListOrder.
 * FormTemplateItem has a SubFormTemplateID string of the same name.
 */
using System.Runtime.Serialization;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class SubFormTemplate
    {
        [DataMember]
        public string SubFormTemplateID
        {
            get;
            set;
        }

        [DataMember]
        public string FormTemplateID
        {
            get;
            set;
        }

        [DataMember]
        public string FormTemplateName
        {
            get;
            set;
        }

        [DataMember]
        public int ListOrder
        {
            get;
            set;
        }
    }
}
