/*
 * Adapts a BudgeValueVer to CalnoRixBase: the constructor stores it, OriginalBudgeValueVer returns
 * it, and ObjectType reports the BudgeValueVer kind.
 */
using JalriMex.FormObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// BudgeValueVer对象包装类
    /// </summary>
    public partial class BudgeValueVerWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// pItem is not checked, so a null argument reaches callers of OriginalBudgeValueVer
        /// unchanged.
        /// </summary>
        public BudgeValueVerWrapper(JalriMex.FormObject.BudgeValueVer pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.BudgeValueVer OriginalBudgeValueVer
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.BudgeValueVer; }
        }


        #endregion
    }
}
