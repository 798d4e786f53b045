/*
 * Wraps an IdentityTypeEntity as a CalnoRixBase and returns it through OriginalIdentityTypeEntity.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 身份类型包装对象
    /// </summary>
    public partial class IdentityTypeEntityWrapper : CalnoRixBase
    {
        private IdentityTypeEntity identityType;

        /// <summary>
        /// The argument is kept without a null check, so null comes back out of the getter.
        /// </summary>
        public IdentityTypeEntityWrapper(IdentityTypeEntity pIdentityTypeEntity)
        {
            this.identityType = pIdentityTypeEntity;
        }

        /// <summary>
        /// 返回原始的IdentityTypeEntity
        /// </summary>
        public IdentityTypeEntity OriginalIdentityTypeEntity
        {
            get { return this.identityType; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Same CYIdentityObj code as IdentityListWrapper; tell them apart by wrapper class.
            get { return CalnoRixType.CYIdentityObj; }
        }
    }
}
