/*
 * Wraps a FormTemplateItem in a CalnoRixBase: the constructor records it, OriginalFormTemplateItem
 * returns it, and ObjectType labels the wrapper FormTemplateItem.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 表单模板项对象包装类
    /// </summary>
    public partial class FormTemplateItemWrapper : CalnoRixBase
    {
        private FormTemplateItem item;

        public FormTemplateItemWrapper(FormTemplateItem pItem)
            : base()
        {
            this.item = pItem;
        }

        /// <summary>
        /// 原始的FormTemplateItem
        /// </summary>
        public FormTemplateItem OriginalFormTemplateItem
        {
            // The field already has type FormTemplateItem, so the cast leaves the value as it is.
            get { return (FormTemplateItem)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.FormTemplateItem; }
        }
    }
}
