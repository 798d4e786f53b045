/*
 * Wraps a WFTaskOption in a CalnoRixBase; OriginalWFTaskOption returns the value the constructor
 * stored, and ObjectType reports WFTaskOption.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    public partial class WFTaskOptionWrapper : CalnoRixBase
    {
        private WFTaskOption wfTaskOption;

        /// <summary>
        /// Null is not rejected; it is stored and returned later.
        /// </summary>
        public WFTaskOptionWrapper(WFTaskOption wfTaskOption)
        { this.wfTaskOption = wfTaskOption; }

        /// <summary>
        /// 返回原始的WFTaskOption
        /// </summary>
        public WFTaskOption OriginalWFTaskOption
        {
            get { return wfTaskOption; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.WFTaskOption; }
        }
    }
}
