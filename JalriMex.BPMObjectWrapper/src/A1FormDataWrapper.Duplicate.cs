/*
 * Adapts an A1FormData to the CalnoRixBase type: the constructor stores it, OriginalA1FormData
 * hands it back, and ObjectType reports a fixed kind.
 */
using JalriMex.FormObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// A1FormData对象包装类
    /// </summary>
    public partial class A1FormDataWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// There is no null check here, so a null argument shows up only later, as a null
        /// OriginalA1FormData.
        /// </summary>
        public A1FormDataWrapper(JalriMex.FormObject.A1FormData pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.A1FormData OriginalA1FormData
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.A1FormData; }
        }


        #endregion
    }
}
