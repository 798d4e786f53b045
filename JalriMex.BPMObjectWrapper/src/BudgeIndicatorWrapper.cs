/*
 * Carries a BudgeIndicator as a CalnoRixBase: construction stores it, OriginalBudgeIndicator
 * returns it, and ObjectType reports the matching CalnoRixType member.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 预算项目明细对象包装类
    /// </summary>
    public partial class BudgeIndicatorWrapper : CalnoRixBase
    {
        private BudgeIndicator item;

        /// <summary>
        /// The explicit base() call runs the same parameterless base constructor that the wrappers
        /// without it invoke implicitly.
        /// </summary>
        public BudgeIndicatorWrapper(BudgeIndicator pItem)
            : base()
        {
            this.item = pItem;
        }

        ///<summary>
        ///原始的BudgeIndicator
        ///</summary>
        public BudgeIndicator OriginalBudgeIndicator
        {
            get { return (BudgeIndicator)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.BudgeIndicator; }
        }
    }
}
