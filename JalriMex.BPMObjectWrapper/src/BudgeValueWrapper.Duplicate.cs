/*
 * Wraps a BudgetValue object, while the wrapper, its getter and its reported kind all use the name
 * BudgeValue.
 */
using JalriMex.FormObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// BudgeValue对象包装类
    /// </summary>
    public partial class BudgeValueWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public BudgeValueWrapper(JalriMex.FormObject.BudgetValue pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.BudgetValue OriginalBudgeValue
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// Code that switches on CalnoRixType must look for BudgeValue, not BudgetValue, to find
        /// this wrapper.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.BudgeValue; }
        }


        #endregion
    }
}
