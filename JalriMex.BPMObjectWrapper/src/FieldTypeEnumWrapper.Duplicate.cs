/*
 * Adapts a FieldTypeEnum to CalnoRixBase; the constructor stores it and OriginalFieldTypeEnum
 * returns it.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// FieldTypeEnum对象包装类
    /// </summary>
    public partial class FieldTypeEnumWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public FieldTypeEnumWrapper(JalriMex.FormObject.FieldTypeEnum pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.FieldTypeEnum OriginalFieldTypeEnum
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// Reports the FieldTypeEnum kind, a constant that has nothing to do with the value that is
        /// stored.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.FieldTypeEnum; }
        }


        #endregion
    }
}
