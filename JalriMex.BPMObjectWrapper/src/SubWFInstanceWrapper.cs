/*
 * Wraps a SubWFInstance in a CalnoRixBase: the constructor keeps the instance,
 * OriginalSubWFInstance returns it, and ObjectType reports SubWFInstance, which is separate from
 * the WFInstance code that WFInstanceWrapper uses.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 子工作流实例对象数据的包装类
    /// </summary>
    /// <remarks>
    /// <p>为了能使SubWFInstance对象应用ICYClientObject, ICalnoRixExecutor接口的实现类来进行操作，需要使用包装类对SubWFInstance对象
    /// 进行包装。</p>
    /// </remarks>
    public partial class SubWFInstanceWrapper : CalnoRixBase
    {
        private SubWFInstance subWFInstance;

        public SubWFInstanceWrapper(SubWFInstance subWFInstance)
        {
            // Stored without checks, so null comes back as null from the property.
            this.subWFInstance = subWFInstance;
        }

        /// <summary>
        /// 返回原始的SubWFInstance
        /// </summary>
        public SubWFInstance OriginalSubWFInstance
        {
            get { return subWFInstance; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.SubWFInstance; }
        }
    }
}
