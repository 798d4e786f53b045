/*
 * Wraps a CYOrg as a CalnoRixBase and returns it through OriginalOrg.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 组织机构包装对象
    /// </summary>
    public partial class CYOrgWrapper : CalnoRixBase
    {
        private CYOrg org;

        /// <summary>
        /// The argument is kept without a null check.
        /// </summary>
        public CYOrgWrapper(CYOrg pCYOrg)
        {
            this.org = pCYOrg;
        }

        /// <summary>
        /// 返回原始的CYOrg
        /// </summary>
        public CYOrg OriginalOrg
        {
            get { return this.org; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // AccOrgWrapper and UserDutyOrgWrapper report CYOrg as well, each around a different
            // class.
            get { return CalnoRixType.CYOrg; }
        }
    }
}
