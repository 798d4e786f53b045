/*
 * Adapts a BudgeDuty to CalnoRixBase: the constructor stores it, OriginalBudgeDuty returns it, and
 * ObjectType reports BudgeDuty.
 */
using JalriMex.FormObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// BudgeDuty对象包装类
    /// </summary>
    public partial class BudgeDutyWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public BudgeDutyWrapper(JalriMex.FormObject.BudgeDuty pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.BudgeDuty OriginalBudgeDuty
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// This is a constant, so code that holds a CalnoRixBase learns through the override that
        /// this is a BudgeDuty wrapper without a type test.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.BudgeDuty; }
        }


        #endregion
    }
}
