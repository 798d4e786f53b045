/*
 * Wraps a WFTaskInstanceExt in a CalnoRixBase: the constructor keeps it, OriginalWFTaskInstanceExt
 * returns it, and ObjectType reports WFTaskInstanceExt.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 办理中任务实例包装类
    /// </summary>
    public partial class WFTaskInstanceExtWrapper : CalnoRixBase
    {  
        private WFTaskInstanceExt wfTaskInstanceExt;

        public WFTaskInstanceExtWrapper(WFTaskInstanceExt wfTaskInstanceExt)
        { this.wfTaskInstanceExt = wfTaskInstanceExt; }

        /// <summary>
        /// 返回原始的WFTaskInstanceExt
        /// </summary>
        public WFTaskInstanceExt OriginalWFTaskInstanceExt
        {
            get { return wfTaskInstanceExt; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            // This code is separate from WFTaskInstance, the code WFTaskInstanceWrapper reports,
            // so the two wrappers can be told apart.
            get { return CalnoRixType.WFTaskInstanceExt; }
        }
    }
}
