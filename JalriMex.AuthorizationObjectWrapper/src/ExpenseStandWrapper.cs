/*
 * Wraps an ExpenseStand as a CalnoRixBase and returns it through Item, the same property name
 * ExpenseItemCaseWrapper uses for its own class.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 报销标准包装对象
    /// </summary>
    public partial class ExpenseStandWrapper : CalnoRixBase
    {
        private ExpenseStand expenseStand;

        /// <summary>
        /// A null argument is kept and returned as null.
        /// </summary>
        public ExpenseStandWrapper(ExpenseStand pExpenseStand)
        {
            this.expenseStand = pExpenseStand;
        }

        /// <summary>
        /// 返回原始的ExpenseStand
        /// </summary>
        public ExpenseStand Item
        {
            get { return this.expenseStand; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // This code is unique to this wrapper.
            get { return CalnoRixType.ExpenseStand; }
        }
    }
}
