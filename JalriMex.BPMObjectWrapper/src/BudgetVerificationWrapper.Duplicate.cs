/*
 * Wraps a BudgetVerification from the BPMObject namespace behind CalnoRixBase and returns it
 * unchanged through OriginalBudgetVerification.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// BudgetVerification类的包装器
    /// </summary>
    public partial class BudgetVerificationWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// Stores the argument without a null check, and OriginalBudgetVerification simply returns
        /// whatever was passed in here, null included.
        /// </summary>
        public BudgetVerificationWrapper(JalriMex.BPMObject.BudgetVerification pBudgetVerification)
        {
            this.budgetVerification = pBudgetVerification;
        }

        public JalriMex.BPMObject.BudgetVerification OriginalBudgetVerification
        {
            get
            {
                return this.budgetVerification;
            }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.BudgetVerification; }
        }
    }
}
