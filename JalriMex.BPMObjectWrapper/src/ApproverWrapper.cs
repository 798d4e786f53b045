/*
 * Adapts an Approver to CalnoRixBase by keeping the constructor argument in one private field and
 * returning it unchanged from OriginalApprover.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// Approver的包装类
    /// </summary>
    public partial class ApproverWrapper : CalnoRixBase
    {
        private Approver approver;

        public ApproverWrapper(Approver approver)
        {
            this.approver = approver;
        }

        /// <summary>
        /// 返回原始的Approver
        /// </summary>
        public Approver OriginalApprover
        {
            get { return approver; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Read through a CalnoRixBase reference, this override yields Approver, so a caller
            // holding only the base type can check it before casting to ApproverWrapper.
            get { return CalnoRixType.Approver; }
        }
    }
}
