/*
 * Stores an extension record holding a FormTemplateItemID string, an ExtendType, Extends text and
 * a LastUpdateTime. Its data contract namespace ends in ModelObject, unlike the FormObject
 * namespace of every other class in the document. Its data-contract XML therefore uses a different
 * element namespace.
 */
using System;
using System.Runtime.Serialization;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/ModelObject")]
    public class FormTemplateItemEx
    {
        [DataMember]
        public string FormTemplateItemExID
        {
            get;
            set;
        }

        [DataMember]
        public string FormTemplateItemID
        {
            get;
            set;
        }

        [DataMember]
        public string ExtendType
        {
            get;
            set;
        }

        [DataMember]
        public string Extends
        {
            get;
            set;
        }

        [DataMember]
        public DateTime LastUpdateTime
        {
            get;
            set;
        }
    }
}
