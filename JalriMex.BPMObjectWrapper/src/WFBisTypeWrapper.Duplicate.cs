/*
 * Wraps a WFBisType behind CalnoRixBase, returns it through OriginalWFBusinessType, and reports
 * WorkFlowBusinessType as its kind.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// WFBisType的包装类
    /// </summary>
    public partial class WFBisTypeWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        public WFBisTypeWrapper(JalriMex.BPMObject.WFBisType wfBisType)
        {
            this.wfBisType = wfBisType;
        }

        public JalriMex.BPMObject.WFBisType OriginalWFBusinessType
        {
            get {
                return this.wfBisType;
            }
        }

        /// <summary>
        /// The reported name is WorkFlowBusinessType, so matching on WFBisType will miss this
        /// wrapper.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.WorkFlowBusinessType; }
        }
    }
}
