/*
 * Wraps a WFTaskInstanceEvent in a CalnoRixBase: the constructor stores the event,
 * OriginalWFTaskInstanceEvent returns it, and ObjectType reports WFTaskInstanceEvent.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 任务事件包装类
    /// </summary>
    public partial class WFTaskInstanceEventWrapper : CalnoRixBase
    {
        private WFTaskInstanceEvent item;

        public WFTaskInstanceEventWrapper(WFTaskInstanceEvent pItem)
            : base()
        {
            this.item = pItem;
        }

        /// <summary>
        /// 返回原始的WFTaskInstanceEvent数据
        /// </summary>
        public WFTaskInstanceEvent OriginalWFTaskInstanceEvent
        {
            // The cast matches the field's declared type, leaving the returned value unchanged.
            get { return (WFTaskInstanceEvent)this.item; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.WFTaskInstanceEvent; }
        }
    }
}
