/*
 * Wraps a FormInstanceAttachment in a CalnoRixBase; the constructor stores it and
 * OriginalFormInstanceAttachment returns it unchanged.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    public partial class FormInstanceAttachmentWrapper : CalnoRixBase
    {  
        private FormInstanceAttachment itsObj;

        public FormInstanceAttachmentWrapper(FormInstanceAttachment  itsObj)
        {
            // The parameter shares the field's name, so the this. qualifier is what makes the
            // assignment reach the field.
            this.itsObj = itsObj;
        }
        public FormInstanceAttachment OriginalFormInstanceAttachment
        {
            get { return itsObj; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.FormInstanceAttachment; }
        }
    }
     
}
