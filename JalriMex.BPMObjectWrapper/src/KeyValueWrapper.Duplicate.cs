/*
 * Wraps a FormObject KeyValue behind CalnoRixBase; the constructor stores it and OriginalKeyValue
 * returns it.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// KeyValue对象包装类
    /// </summary>
    public partial class KeyValueWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public KeyValueWrapper(JalriMex.FormObject.KeyValue pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.KeyValue OriginalKeyValue
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// This is a constant KeyValue kind, so code that holds a CalnoRixBase can identify this
        /// wrapper without a cast.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.KeyValue; }
        }


        #endregion
    }
}
