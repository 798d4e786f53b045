/*
 * Wraps a WFBisType in a CalnoRixBase, storing it at construction and returning it from
 * OriginalWFBusinessType.
 */
using JalriMex.ObjectBase;
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 工作流业务类型对象的包装类
    /// </summary>
    public partial class WFBisTypeWrapper : CalnoRixBase
    {
        private WFBisType wfBisType;

        public WFBisTypeWrapper(WFBisType wfBisType)
        {
            this.wfBisType = wfBisType;
        }

        /// <summary>
        /// 返回原始的WFBusinessType数据
        /// </summary>
        public WFBisType OriginalWFBusinessType
        {
            get
            {
                return this.wfBisType;
            }
        }


        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Reports WFBusinessType rather than a member named after WFBisType, so code branching
            // on ObjectType must test that member.
            get { return CalnoRixType.WFBusinessType; }
        }
    }
}
