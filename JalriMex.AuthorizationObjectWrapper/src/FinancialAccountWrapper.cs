/*
 * Wraps a FinancialAccount as a CalnoRixBase and returns it through OriginalFinancialAccount.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 会计科目包装对象
    /// </summary>
    public partial class FinancialAccountWrapper : CalnoRixBase
    {
        private FinancialAccount financialAccount;

        /// <summary>
        /// No null check is made; the value passed in is what the getter later returns.
        /// </summary>
        public FinancialAccountWrapper(FinancialAccount pFinancialAccount)
        {
            this.financialAccount = pFinancialAccount;
        }

        /// <summary>
        /// 返回原始的FinancialAccount
        /// </summary>
        public FinancialAccount OriginalFinancialAccount
        {
            get { return this.financialAccount; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // FinancialAccount is reported by this wrapper alone, so the code maps back to one
            // class.
            get { return CalnoRixType.FinancialAccount; }
        }
    }
}
