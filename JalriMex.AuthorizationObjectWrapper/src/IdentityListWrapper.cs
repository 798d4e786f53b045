/*
 * Wraps an IdentityList as a CalnoRixBase and returns it through OriginalIdentityList.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 身份包装对象
    /// </summary>
    public partial class IdentityListWrapper : CalnoRixBase
    {
        private IdentityList identity;

        /// <summary>
        /// Stored as given, null included.
        /// </summary>
        public IdentityListWrapper(IdentityList pIdentityList)
        {
            this.identity = pIdentityList;
        }

        /// <summary>
        /// 返回原始的IdentityList
        /// </summary>
        public IdentityList OriginalIdentityList
        {
            get { return this.identity; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // IdentityTypeEntityWrapper reports CYIdentityObj too, so this code covers both an
            // identity list and an identity type.
            get { return CalnoRixType.CYIdentityObj; }
        }
    }
}
