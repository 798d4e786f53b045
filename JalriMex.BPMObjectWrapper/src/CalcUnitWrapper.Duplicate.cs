/*
 * Keeps a CalcUnit behind the CalnoRixBase type and reports the CalcUnit kind through the
 * ObjectType override.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// CalcUnit对象包装类
    /// </summary>
    public partial class CalcUnitWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// pItem is not checked, so OriginalCalcUnit can return null.
        /// </summary>
        public CalcUnitWrapper(JalriMex.FormObject.CalcUnit pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.CalcUnit OriginalCalcUnit
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.CalcUnit; }
        }


        #endregion
    }
}
