/*
 * Wraps an ExtendedTaskEvent in a CalnoRixBase: the constructor stores the event,
 * OriginalExtendedTaskEvent returns it, and ObjectType reports ExtendedTaskEvent.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 代办事项提醒包含类
    /// </summary>
    public partial class ExtendedTaskEventWrapper : CalnoRixBase
    {
        private ExtendedTaskEvent extendedTaskEvent;

        public ExtendedTaskEventWrapper(ExtendedTaskEvent pExtendedTaskEvent)
        {
            // Stored as given, so a null event is neither rejected nor replaced.
            this.extendedTaskEvent = pExtendedTaskEvent;
        }
        public ExtendedTaskEvent OriginalExtendedTaskEvent
        {
            get { return extendedTaskEvent; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.ExtendedTaskEvent; }
        }
    }
}
