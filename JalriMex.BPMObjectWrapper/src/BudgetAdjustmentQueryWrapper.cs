/*
 * Lets a BudgetAdjustmentQuery be handled as a CalnoRixBase: the constructor keeps the query,
 * OriginalBudgetAdjustmentQuery returns it, and ObjectType labels it BudgetAdjustmentQuery.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 包装类BudgetAdjustmentQuery
    /// </summary>
    public partial class BudgetAdjustmentQueryWrapper : CalnoRixBase
    {
        private BudgetAdjustmentQuery budgetAdjustmentQuery;

        public BudgetAdjustmentQueryWrapper(BudgetAdjustmentQuery budgetAdjustmentQuery)
        {
            // The query is held as passed, and a null argument is accepted and later returned by
            // the property.
            this.budgetAdjustmentQuery = budgetAdjustmentQuery;
        }
        public BudgetAdjustmentQuery OriginalBudgetAdjustmentQuery
        {
            get { return budgetAdjustmentQuery; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.BudgetAdjustmentQuery; }

        }
    }
}
