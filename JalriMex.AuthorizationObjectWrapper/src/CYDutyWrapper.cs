/*
 * Wraps a CYDuty as a CalnoRixBase and returns it through OriginalDuty.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 职务包装对象
    /// </summary>
    public partial class CYDutyWrapper : CalnoRixBase
    {
        private CYDuty duty;

        /// <summary>
        /// A null argument is kept as is.
        /// </summary>
        public CYDutyWrapper(CYDuty pCYDuty)
        {
            this.duty = pCYDuty;
        }

        /// <summary>
        /// 返回原始的CYDuty
        /// </summary>
        public CYDuty OriginalDuty
        {
            get { return this.duty; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Shares CYRole with CYUserDutyWrapper, so check the wrapper class to know whether
            // OriginalDuty or OriginalItem holds the object.
            get { return CalnoRixType.CYRole; }
        }
    }
}
