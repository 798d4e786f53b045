/*
 * Wraps a BudgeDuty in the CalnoRixBase hierarchy: the constructor records the item,
 * OriginalBudgeDuty returns it, and ObjectType identifies the wrapper as BudgeDuty.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 预算处室明细对象包装类
    /// </summary>
    public partial class BudgeDutyWrapper : CalnoRixBase
    {
        private BudgeDuty item;

        public BudgeDutyWrapper(BudgeDuty pItem)
            : base()
        {
            // There is no validation here, so whatever the caller passes, null included, is what
            // the property later returns.
            this.item = pItem;
        }

        ///<summary>
        ///原始的BudgeDuty
        ///</summary>
        public BudgeDuty OriginalBudgeDuty
        {
            get { return (BudgeDuty)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.BudgeDuty; }
        }
    }
}
