/*
 * Wraps a WFInstance in a CalnoRixBase: the constructor stores the instance, OrginalWFInstance
 * returns it, and ObjectType reports WFInstance.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 工作流实例对象数据的包装类
    /// </summary>
    /// <remarks>
    /// <p>为了能使WFInstance对象应用ICYClientObject, ICalnoRixExecutor接口的实现类来进行操作，需要使用包装类对WFInstance对象进行包装。</p>
    /// </remarks>
    public partial class WFInstanceWrapper : CalnoRixBase
    {
        private WFInstance wfInstance;

        public WFInstanceWrapper(WFInstance wfInstance)
        { this.wfInstance = wfInstance; }

        /// <summary>
        /// The property is spelled OrginalWFInstance, so callers must use that exact name.
        /// </summary>
        public WFInstance OrginalWFInstance
        {
            get { return wfInstance; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.WFInstance; }
        }
    }
}
