/*
 * Wraps an ExtendedTaskEvent from the BPMObject namespace so it can be handled as a CalnoRixBase
 * and unwrapped again through OriginalExtendedTaskEvent.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// ExtendedTaskEvent包装类
    /// </summary>
    public partial class ExtendedTaskEventWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        public ExtendedTaskEventWrapper(JalriMex.BPMObject.ExtendedTaskEvent pExtendedTaskEvent)
        {
            this.extendedTaskEvent = pExtendedTaskEvent;
        }

        public JalriMex.BPMObject.ExtendedTaskEvent OriginalExtendedTaskEvent
        {
            get {

                return this.extendedTaskEvent;
            }
        }

        /// <summary>
        /// This is a fixed ExtendedTaskEvent value that does not depend on the wrapped event, even
        /// when that event is null.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.ExtendedTaskEvent; }
        }
    }
}
