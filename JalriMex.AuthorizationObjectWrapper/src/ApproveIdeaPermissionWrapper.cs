/*
 * Wraps an ApproveIdeaPermission as a CalnoRixBase; the constructor stores the argument without a
 * null check, so a null input comes back as null from OriginalApproveIdeaPermission.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 审批意见权限包装对象
    /// </summary>
    public partial class ApproveIdeaPermissionWrapper : CalnoRixBase
    {
        private ApproveIdeaPermission approveIdeaPermission;

        public ApproveIdeaPermissionWrapper(ApproveIdeaPermission pApproveIdeaPermission)
        {
            this.approveIdeaPermission = pApproveIdeaPermission;
        }

        /// <summary>
        /// 返回原始的ApproveIdeaPermission
        /// </summary>
        public ApproveIdeaPermission OriginalApproveIdeaPermission
        {
            get { return this.approveIdeaPermission; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Shares CYPrivilege with CYClaimListWrapper, so the type code alone does not identify
            // which object is wrapped.
            get { return CalnoRixType.CYPrivilege; }
        }
    }
}
