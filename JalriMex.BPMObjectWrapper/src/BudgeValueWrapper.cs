/*
 * Wraps a BudgetValue in a CalnoRixBase; the constructor stores it and OriginalBudgeValue returns
 * it.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 包装类BudgetValue
    /// </summary>
    public partial class BudgeValueWrapper : CalnoRixBase
    {
        private BudgetValue item;

        public BudgeValueWrapper(BudgetValue pItem)
            : base()
        {
            this.item = pItem;
        }

        ///<summary>
        ///原始的BudgeValue
        ///</summary>
        public BudgetValue OriginalBudgeValue
        {
            get { return (BudgetValue)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Reports CalnoRixType.BudgetValue, which matches the wrapped type's name rather than
            // the class name BudgeValueWrapper.
            get { return CalnoRixType.BudgetValue; }
        }

    }

}
