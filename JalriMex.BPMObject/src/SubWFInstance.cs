/*
 * Ties a sub-workflow instance ID to a workflow instance ID, with a callback flag, a callback tag
 * and a description. Its [DataContract] sets no Namespace, so the serializer derives one from the
 * CLR namespace instead of using the explicit URI of the sibling types.
 */
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    [DataContract]
    public class SubWFInstance
    {
        [DataMember]
        public string SubWFInstanceID
        {
            get;
            set;
        }
        [DataMember]
        public string WFInstanceID
        {
            get;
            set;
        }
        [DataMember]
        public bool IsCallBack
        {
            get;
            set;
        }
        [DataMember]
        public string CallBackTag
        {
            get;
            set;
        }
        [DataMember]
        public string Description
        {
            get;
            set;
        }
    }
}
