/*
 * Wraps a WFInstanceEvent in a CalnoRixBase; the constructor records the event and
 * OriginalWFInstanceEvent returns it.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 流程文件夹，关注中包装类
    /// </summary>
    public partial class WFInstanceEventWrapper : CalnoRixBase
    {
        private WFInstanceEvent item;

        public WFInstanceEventWrapper(WFInstanceEvent pItem)
            : base()
        {
            this.item = pItem;
        }

        /// <summary>
        /// 返回原始的WFInstanceEvent数据
        /// </summary>
        public WFInstanceEvent OriginalWFInstanceEvent
        {
            get { return (WFInstanceEvent)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // The code is WFProcessInstanceEvent, not a member named WFInstanceEvent, so callers
            // checking ObjectType must look for WFProcessInstanceEvent.
            get { return CalnoRixType.WFProcessInstanceEvent; }
        }
    }
}
