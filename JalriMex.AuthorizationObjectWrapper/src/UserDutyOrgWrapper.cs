/*
 * Wraps a UserDutyOrg as a CalnoRixBase and returns it through OriginalUserDutyOrg.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 用户职务组织包装对象
    /// </summary>
    public partial class UserDutyOrgWrapper : CalnoRixBase
    {
        private UserDutyOrg userDutyOrg;

        /// <summary>
        /// Null is stored as given.
        /// </summary>
        public UserDutyOrgWrapper(UserDutyOrg pUserDutyOrg)
        {
            this.userDutyOrg = pUserDutyOrg;
        }

        /// <summary>
        /// 返回原始的UserDutyOrg
        /// </summary>
        public UserDutyOrg OriginalUserDutyOrg
        {
            get { return this.userDutyOrg; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Reports CYOrg, not CYRole as CYUserDutyWrapper does, and shares that code with
            // CYOrgWrapper and AccOrgWrapper.
            get { return CalnoRixType.CYOrg; }
        }
    }
}
