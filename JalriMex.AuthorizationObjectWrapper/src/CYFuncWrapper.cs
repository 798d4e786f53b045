/*
 * Wraps a CYFunc as a CalnoRixBase and returns it through OriginalFunc.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 功能包装对象
    /// </summary>
    public partial class CYFuncWrapper : CalnoRixBase
    {
        private CYFunc func;

        public CYFuncWrapper(CYFunc pCYFunc)
        {
            this.func = pCYFunc;
        }

        /// <summary>
        /// 返回原始的CYFunc
        /// </summary>
        public CYFunc OriginalFunc
        {
            get { return this.func; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Same CYFunction code as UserFuncWrapper; the wrapper class decides whether the held
            // object is a CYFunc or a UserFunc.
            get { return CalnoRixType.CYFunction; }
        }
    }
}
