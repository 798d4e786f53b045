/*
 * Wraps an AccOrg so it can be handled as a CalnoRixBase, giving back the same object through
 * OriginalAccOrg.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 核算单位包装对象
    /// </summary>
    public partial class AccOrgWrapper : CalnoRixBase
    {
        private AccOrg accOrg;

        public AccOrgWrapper(AccOrg pAccOrg)
        {
            this.accOrg = pAccOrg;
        }

        /// <summary>
        /// 返回原始的AccOrg
        /// </summary>
        public AccOrg OriginalAccOrg
        {
            get { return this.accOrg; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Same type code as CYOrgWrapper and UserDutyOrgWrapper, so callers must check the
            // wrapper class to tell them apart.
            get { return CalnoRixType.CYOrg; }
        }
    }
}
