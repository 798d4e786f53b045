/*
 * Wraps a BudgeTask as a CalnoRixBase; the constructor keeps it and OriginalBudgeTask returns it
 * unchanged.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 包装类BudgeTask
    /// </summary>
    public partial class BudgeTaskWrapper : CalnoRixBase
    {
        private BudgeTask budgetTask;

        public BudgeTaskWrapper(BudgeTask budgetTask)
        {
            this.budgetTask = budgetTask;
        }
        public BudgeTask OriginalBudgeTask
        {
            get { return budgetTask; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // The reported code is BudgetAdjustmentTask rather than a member named after
            // BudgeTask, so code branching on ObjectType must test for BudgetAdjustmentTask.
            get { return CalnoRixType.BudgetAdjustmentTask; }
           
        }
    }
}
