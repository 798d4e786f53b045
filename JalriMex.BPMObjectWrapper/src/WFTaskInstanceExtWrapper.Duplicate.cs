/*
 * Holds a WFTaskInstanceExt behind CalnoRixBase, returns it through OriginalWFTaskInstanceExt, and
 * reports WorkFlowTaskInstanceExt as its kind.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// WFTaskInstanceExt对象的包装类
    /// </summary>
    public partial class WFTaskInstanceExtWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// There is no null check, so a null argument is stored and returned unchanged.
        /// </summary>
        public WFTaskInstanceExtWrapper(JalriMex.BPMObject.WFTaskInstanceExt wfTaskInstanceExt)
        {
            this.wfTaskInstanceExt = wfTaskInstanceExt;
        }

        public JalriMex.BPMObject.WFTaskInstanceExt OriginalWFTaskInstanceExt
        {
            get {

                return this.wfTaskInstanceExt;
            }
        }


        /// <summary>
        /// This differs from WorkFlowTaskInstance, which WFTaskInstanceWrapper reports.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.WorkFlowTaskInstanceExt; }
        }
    }
}
