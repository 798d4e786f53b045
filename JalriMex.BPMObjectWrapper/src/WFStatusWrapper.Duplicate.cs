/*
 * Wraps a WFStatus behind CalnoRixBase, returns it through OrginalWFStatus, and reports the
 * WorkFlowStatus kind.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// WFStatus状态对象的包装器
    /// </summary>
    public partial class WFStatusWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// The argument wFStatus is kept in wfStatus without a null check.
        /// </summary>
        public WFStatusWrapper(JalriMex.BPMObject.WFStatus wFStatus)
        {
            this.wfStatus = wFStatus;
        }

        public JalriMex.BPMObject.WFStatus OrginalWFStatus
        {
            get {
                return this.wfStatus; }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.WorkFlowStatus; }
        }
    }
}
