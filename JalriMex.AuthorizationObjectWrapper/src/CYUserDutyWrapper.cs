/*
 * Wraps a CYUserDuty as a CalnoRixBase; unlike most of these wrappers its getter is named
 * OriginalItem.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 用户职务包装对象
    /// </summary>
    public partial class CYUserDutyWrapper : CalnoRixBase
    {
        private CYUserDuty userDuty;

        /// <summary>
        /// No null check; a null argument is returned later as null.
        /// </summary>
        public CYUserDutyWrapper(CYUserDuty pCYUserDuty)
        {
            this.userDuty = pCYUserDuty;
        }

        /// <summary>
        /// 返回原始的CYUserDuty
        /// </summary>
        public CYUserDuty OriginalItem
        {
            get { return this.userDuty; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Reports CYRole, as CYDutyWrapper does.
            get { return CalnoRixType.CYRole; }
        }
    }
}
