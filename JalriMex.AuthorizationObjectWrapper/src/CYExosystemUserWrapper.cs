/*
 * Wraps a CYExosystemUser as a CalnoRixBase and returns it through OriginalExosystemUser.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 外部系统用户包装对象
    /// </summary>
    public partial class CYExosystemUserWrapper : CalnoRixBase
    {
        private CYExosystemUser exosystemUser;

        /// <summary>
        /// Null is stored as is.
        /// </summary>
        public CYExosystemUserWrapper(CYExosystemUser pCYExosystemUser)
        {
            this.exosystemUser = pCYExosystemUser;
        }

        /// <summary>
        /// 返回原始的CYExosystemUser
        /// </summary>
        public CYExosystemUser OriginalExosystemUser
        {
            get { return this.exosystemUser; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // CYUser is also reported by CYUserWrapper and CYUserMappingWrapper, so ObjectType
            // does not tell this wrapper from the other two.
            get { return CalnoRixType.CYUser; }
        }
    }
}
