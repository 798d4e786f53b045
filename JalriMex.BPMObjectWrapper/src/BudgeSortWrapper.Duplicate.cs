/*
 * Adapts a BudgeSort to CalnoRixBase: OriginalBudgeSort returns what the constructor stored, and
 * ObjectType reports BudgeSort.
 */
using JalriMex.FormObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// BudgeSort对象包装类
    /// </summary>
    public partial class BudgeSortWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// There is no validation, so a null pItem is kept and later returned by OriginalBudgeSort.
        /// </summary>
        public BudgeSortWrapper(JalriMex.FormObject.BudgeSort pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.BudgeSort OriginalBudgeSort
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.BudgeSort; }
        }

        #endregion
    }
}
