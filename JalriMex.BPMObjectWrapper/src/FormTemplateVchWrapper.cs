/*
 * Wraps a FormTemplateVch from the BPMObject namespace in a CalnoRixBase, returning it from
 * OriginalFormTemplateVch and reporting FormTemplateVch from ObjectType.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 表单模板权限对象的包装类
    /// </summary>
    public partial class FormTemplateVchWrapper : CalnoRixBase
    {
        private FormTemplateVch item;

        public FormTemplateVchWrapper(FormTemplateVch pItem):base()
        {
            // Null is accepted and stored like any other value.
            this.item = pItem;
        }

        /// <summary>
        /// 返回原始的FormTemplateVch数据
        /// </summary>
        public FormTemplateVch OriginalFormTemplateVch
        {
            get { return (FormTemplateVch)this.item; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.FormTemplateVch; }
        }
    }
}
