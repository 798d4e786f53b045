/*
 * Wraps a BudgeSort so it can travel as a CalnoRixBase, with OriginalBudgeSort returning the
 * stored item and ObjectType giving BudgeSort.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 预算类型明细对象包装类
    /// </summary>
    public partial class BudgeSortWrapper : CalnoRixBase
    {
        /// <summary>
        /// Assigned by the constructor and read back unchanged by OriginalBudgeSort.
        /// </summary>
        private BudgeSort item;

        public BudgeSortWrapper(BudgeSort pItem)
            : base()
        {
            this.item = pItem;
        }

        ///<summary>
        ///原始的BudgeSort
        ///</summary>
        public BudgeSort OriginalBudgeSort
        {
            get { return (BudgeSort)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.BudgeSort; }
        }
    }
}
