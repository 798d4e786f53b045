/*
 * Adapts a WFTaskInstance to CalnoRixBase, keeps it for OriginalWFTaskInstance, and reports the
 * WorkFlowTaskInstance kind.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// WFTaskInstance对象的包装器类
    /// </summary>
    public partial class WFTaskInstanceWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// The argument is stored as passed, null included.
        /// </summary>
        public WFTaskInstanceWrapper(JalriMex.BPMObject.WFTaskInstance wfTaskInstance)
        {
            this.wfTaskInstance = wfTaskInstance;
        }

        public JalriMex.BPMObject.WFTaskInstance OriginalWFTaskInstance
        {
            get
            {
                return this.wfTaskInstance;
            }
        }


        /// <summary>
        /// This is a constant, so it holds even when the wrapped task instance is null.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.WorkFlowTaskInstance; }
        }
    }
}
