/*
 * Adapts a FormTemplateItem to CalnoRixBase: the constructor stores item, OriginalFormTemplateItem
 * reads it, and ObjectType reports FormTemplateItem.
 */
using JalriMex.FormObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// FormTemplateItem对象包装类
    /// </summary>
    public partial class FormTemplateItemWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public FormTemplateItemWrapper(JalriMex.FormObject.FormTemplateItem pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.FormTemplateItem OriginalFormTemplateItem
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// The kind is a constant, so the override through CalnoRixBase identifies this wrapper
        /// even when item is null.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.FormTemplateItem; }
        }


        #endregion
    }
}
