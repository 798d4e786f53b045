/*
 * Wraps a WFTaskInstance in a CalnoRixBase: the constructor stores the task instance,
 * OriginalWFTaskInstance returns it, and ObjectType reports WFTaskInstance so callers holding the
 * base type can recognise it.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 任务实例包装类
    /// </summary>
    /// <remarks>
    /// <p>为了能将WFTaskInstance对象应用ICYClientObject，ICalnoRixExecutor接口的实现类进行操作，需要使用包装类对WFTaskInstance对象进行包装。</p>
    /// </remarks>
    public partial class WFTaskInstanceWrapper : CalnoRixBase
    {
        private WFTaskInstance wfTaskInstance;

        /// <summary>
        /// The this. qualifier is needed since the parameter has the field's name, and a null
        /// argument is stored as is.
        /// </summary>
        public WFTaskInstanceWrapper(WFTaskInstance wfTaskInstance)
        { this.wfTaskInstance = wfTaskInstance; }

        /// <summary>
        /// 返回原始的WFTaskInstance
        /// </summary>
        public WFTaskInstance OriginalWFTaskInstance
        {
            get
            {
               return wfTaskInstance;
            }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.WFTaskInstance; }
        }
    }
}
