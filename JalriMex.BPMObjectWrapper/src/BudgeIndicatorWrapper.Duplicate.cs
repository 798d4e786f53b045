/*
 * Wraps a BudgeIndicator for code that works with CalnoRixBase; the constructor stores it and
 * OriginalBudgeIndicator hands it back.
 */
using JalriMex.FormObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// BudgeIndicator对象包装类
    /// </summary>
    public partial class BudgeIndicatorWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public BudgeIndicatorWrapper(JalriMex.FormObject.BudgeIndicator pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.BudgeIndicator OriginalBudgeIndicator
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// Reports BudgeIndicator no matter what the wrapped object holds, even when it is null.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.BudgeIndicator; }
        }


        #endregion
    }
}
