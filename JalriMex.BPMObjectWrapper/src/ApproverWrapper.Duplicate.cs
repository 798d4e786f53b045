/*
 * Holds an Approver behind the CalnoRixBase type, returns it unchanged through OriginalApprover,
 * and reports the Approver kind.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// Approver类的包装类
    /// </summary>
    public partial class ApproverWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// Null is accepted without complaint, and the getter then returns null.
        /// </summary>
        public ApproverWrapper(JalriMex.FormObject.Approver approver)
        {
            this.approver = approver;
        }

        public JalriMex.FormObject.Approver OriginalApprover
        {
            get { 
                return this.approver; }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.Approver; }
        }
    }
}
