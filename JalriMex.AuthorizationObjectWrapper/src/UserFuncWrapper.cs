/*
 * Wraps a UserFunc as a CalnoRixBase and returns it through OriginalUserFunc.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 用户功能包装对象
    /// </summary>
    public partial class UserFuncWrapper : CalnoRixBase
    {
        private UserFunc userFunc;

        public UserFuncWrapper(UserFunc pUserFunc)
        {
            this.userFunc = pUserFunc;
        }

        /// <summary>
        /// 返回原始的UserFunc
        /// </summary>
        public UserFunc OriginalUserFunc
        {
            get { return this.userFunc; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Shares CYFunction with CYFuncWrapper, so the wrapper class, not this code, decides
            // whether the held object is a UserFunc.
            get { return CalnoRixType.CYFunction; }
        }
    }
}
