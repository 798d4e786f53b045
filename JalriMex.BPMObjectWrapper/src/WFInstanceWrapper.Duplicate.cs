/*
 * Holds a WFInstance behind CalnoRixBase, returns it through the getter OrginalWFInstance, and
 * reports WorkFlowInstance as its kind.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// WFInstance对象的包装器
    /// </summary>
    public partial class WFInstanceWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// The argument is stored without a null check.
        /// </summary>
        public WFInstanceWrapper(JalriMex.BPMObject.WFInstance wfInstance)
        {
            this.wfInstance = wfInstance;
        }

        public JalriMex.BPMObject.WFInstance OrginalWFInstance
        {
            get {
                return this.wfInstance; }
        }

        /// <summary>
        /// This is a constant WorkFlowInstance, distinct from the SubWorkFlowInstance that
        /// SubWFInstanceWrapper reports.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {

            get
            {
                return JalriMex.ObjectBase.CalnoRixType.WorkFlowInstance;
            }
        }
    }
}
