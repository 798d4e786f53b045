/*
 * Lets a BudgetAdjustmentQuery be passed around as a CalnoRixBase: the constructor keeps it,
 * OriginalBudgetAdjustmentQuery returns it, and ObjectType reports BUDGETQUERY.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// BudgetAdjustmentQuery的包装器
    /// </summary>
    public partial class BudgetAdjustmentQueryWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        public BudgetAdjustmentQueryWrapper(JalriMex.FormObject.BudgetAdjustmentQuery budgetAdjustmentQuery)
        {
            this.budgetAdjustmentQuery = budgetAdjustmentQuery;
        }

        public JalriMex.FormObject.BudgetAdjustmentQuery OriginalBudgetAdjustmentQuery
        {
            get
            {
                return this.budgetAdjustmentQuery;
            }
        }

        /// <summary>
        /// The kind is named BUDGETQUERY rather than after the wrapped class, so matching on the
        /// class name will miss it.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.BUDGETQUERY; }
        }
    }
}
