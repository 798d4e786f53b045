/*
 * Adapts a DictItem to CalnoRixBase: the constructor stores it, OriginalDictItem returns it, and
 * ObjectType reports DictItem.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// DictItem对象包装类
    /// </summary>
    public partial class DictItemWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// pItem is kept without checks, so callers of OriginalDictItem must handle null.
        /// </summary>
        public DictItemWrapper(JalriMex.FormObject.DictItem pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.DictItem OriginalDictItem
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.DictItem; }
        }


        #endregion
    }
}
