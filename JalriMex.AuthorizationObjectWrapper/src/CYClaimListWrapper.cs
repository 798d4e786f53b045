/*
 * Wraps a CYClaimList as a CalnoRixBase, handing the stored object back through
 * OriginalCYClaimList.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 权限列表包装对象
    /// </summary>
    public partial class CYClaimListWrapper : CalnoRixBase
    {
        private CYClaimList claimList;

        /// <summary>
        /// The argument is stored as given, null included.
        /// </summary>
        public CYClaimListWrapper(CYClaimList pCYClaimList)
        {
            this.claimList = pCYClaimList;
        }

        /// <summary>
        /// 返回原始的CYClaimList
        /// </summary>
        public CYClaimList OriginalCYClaimList
        {
            get { return this.claimList; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Reports CYPrivilege, the same code as ApproveIdeaPermissionWrapper, so ObjectType
            // alone cannot separate the two.
            get { return CalnoRixType.CYPrivilege; }
        }
    }
}
