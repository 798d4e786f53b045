/*
 * Wraps a FormInstanceAttachment behind CalnoRixBase; itsObj is set from the constructor argument
 * and returned unchanged by OriginalFormInstanceAttachment.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// FormInstanceAttachment类型的包装类
    /// </summary>
    public partial class FormInstanceAttachmentWrapper : JalriMex.ObjectBase.CalnoRixBase 
    {

        /// <summary>
        /// Null is accepted and stored.
        /// </summary>
        public FormInstanceAttachmentWrapper(JalriMex.FormObject.FormInstanceAttachment itsObj)
        {
            this.itsObj = itsObj;
        }

        public JalriMex.FormObject.FormInstanceAttachment OriginalFormInstanceAttachment
        {
            get
            {
                return itsObj;
            }
        }


        /// <summary>
        /// Reports FORMINSTANCEATTACHMENT, which is distinct from the FormInstance kind of
        /// FormInstanceWrapper.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.FORMINSTANCEATTACHMENT; }
        }
    }
}
