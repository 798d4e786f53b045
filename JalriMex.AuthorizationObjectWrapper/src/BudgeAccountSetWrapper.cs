/*
 * Wraps a BudgeAccountSet as a CalnoRixBase; it holds only the object passed in and exposes it
 * through OriginalBudgeAccountSet.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 预算科目对照包装对象
    /// </summary>
    public partial class BudgeAccountSetWrapper : CalnoRixBase
    {
        private BudgeAccountSet budgeAccountSet;

        /// <summary>
        /// No null check: a null argument is kept and later returned as null.
        /// </summary>
        public BudgeAccountSetWrapper(BudgeAccountSet pBudgeAccountSet)
        {
            this.budgeAccountSet = pBudgeAccountSet;
        }

        /// <summary>
        /// 返回原始的BudgeAccountSet
        /// </summary>
        public BudgeAccountSet OriginalBudgeAccountSet
        {
            get { return this.budgeAccountSet; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Only this wrapper reports BudgeAccountSet.
            get { return CalnoRixType.BudgeAccountSet; }
        }
    }
}
