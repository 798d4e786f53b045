/*
 * Wraps a CYUser as a CalnoRixBase and returns it through OriginalUser.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 用户包装对象
    /// </summary>
    public partial class CYUserWrapper : CalnoRixBase
    {
        private CYUser user;

        /// <summary>
        /// A null argument is kept, not rejected.
        /// </summary>
        public CYUserWrapper(CYUser pCYUser)
        {
            this.user = pCYUser;
        }

        /// <summary>
        /// 返回原始的CYUser
        /// </summary>
        public CYUser OriginalUser
        {
            get { return this.user; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // CYUserMappingWrapper and CYExosystemUserWrapper return this same code for other
            // classes.
            get { return CalnoRixType.CYUser; }
        }
    }
}
