/*
 * Holds a BudgeTask behind CalnoRixBase and reports it as BUDGETTASK, a type name that differs
 * from the wrapped class name.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// BudgeTask类的包装类
    /// </summary>
    public partial class BudgeTaskWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// The argument is kept as is, null included.
        /// </summary>
        public BudgeTaskWrapper(JalriMex.FormObject.BudgeTask budgetTask)
        {
            this.budgetTask = budgetTask;
        }

        public JalriMex.FormObject.BudgeTask OriginalBudgeTask
        {
            get {
                return this.budgetTask; }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.BUDGETTASK; }
        }
    }
}
