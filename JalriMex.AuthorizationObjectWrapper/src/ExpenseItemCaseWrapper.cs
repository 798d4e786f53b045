/*
 * Wraps an ExpenseItemCase as a CalnoRixBase; the held object is read back through Item rather
 * than an Original-prefixed property.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 报销项目条件包装对象
    /// </summary>
    public partial class ExpenseItemCaseWrapper : CalnoRixBase
    {
        private ExpenseItemCase expenseItemCase;

        /// <summary>
        /// The argument is stored as given, with no null check.
        /// </summary>
        public ExpenseItemCaseWrapper(ExpenseItemCase pExpenseItemCase)
        {
            this.expenseItemCase = pExpenseItemCase;
        }

        /// <summary>
        /// 返回原始的ExpenseItemCase
        /// </summary>
        public ExpenseItemCase Item
        {
            get { return this.expenseItemCase; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Only this wrapper reports ExpenseItemCase.
            get { return CalnoRixType.ExpenseItemCase; }
        }
    }
}
