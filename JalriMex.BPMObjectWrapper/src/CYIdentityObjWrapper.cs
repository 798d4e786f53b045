/*
 * Wraps a CYIdentityObj in a CalnoRixBase subclass, keeping it in a private field, returning it
 * from OriginalCYIdentityObj and labelling the wrapper CYIdentityObj through ObjectType.
 */
using JalriMex.ObjectBase;
using JalriMex.BPMObject;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 流程权限对象包装对象
    /// </summary>
    public partial class CYIdentityObjWrapper : CalnoRixBase
    {
        private CYIdentityObj identityObj;

        public CYIdentityObjWrapper(CYIdentityObj pCYIdentityObj)
        {
            // Kept without checks, so OriginalCYIdentityObj returns null if null was passed.
            this.identityObj = pCYIdentityObj;
        }

        /// <summary>
        /// 返回原始的CYIdentityObj
        /// </summary>
        public CYIdentityObj OriginalCYIdentityObj
        {
            get
            {
                return this.identityObj;
            }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.CYIdentityObj; }
        }
    }
}
