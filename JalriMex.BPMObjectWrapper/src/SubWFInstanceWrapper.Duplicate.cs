/*
 * Wraps a SubWFInstance behind CalnoRixBase, returns it through OriginalSubWFInstance, and reports
 * it as SubWorkFlowInstance.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// SubWFInstance对象的包装器
    /// </summary>
    public partial class SubWFInstanceWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        public SubWFInstanceWrapper(JalriMex.BPMObject.SubWFInstance subWFInstance)
        {
            this.subWFInstance = subWFInstance;
        }

        public JalriMex.BPMObject.SubWFInstance OriginalSubWFInstance
        {
            get
            {
                return this.subWFInstance;
            }
        }

        /// <summary>
        /// The kind is named SubWorkFlowInstance, not after the wrapped class, so matching on
        /// SubWFInstance will not find it.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.SubWorkFlowInstance; }
        }
    }
}
