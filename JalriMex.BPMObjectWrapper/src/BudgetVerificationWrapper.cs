/*
 * Wraps a BudgetVerification, taken from the BPMObject namespace rather than FormObject, in a
 * CalnoRixBase; the stored value comes back through OriginalBudgetVerification and ObjectType
 * reports BudgetVerification.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// BudgetVerification的包装类
    /// </summary>
    public partial class BudgetVerificationWrapper : CalnoRixBase
    {
        private BudgetVerification budgetVerification;

        public BudgetVerificationWrapper(BudgetVerification pBudgetVerification)
        {
            // This is the only assignment of the field shown; the getter simply returns it.
            this.budgetVerification = pBudgetVerification;
        }

        /// <summary>
        /// 返回原始的BudgetVerification数据
        /// </summary>
        public BudgetVerification OriginalBudgetVerification
        {
            get
            {
                return this.budgetVerification;
            }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.BudgetVerification; }
        }
    }
}
