/*
 * Wraps a SubFormTemplate in a CalnoRixBase: the constructor records it, OriginalSubFormTemplate
 * returns it, and ObjectType reports SubFormTemplate.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 子表单对象包装类
    /// </summary>
    public partial class SubFormTemplateWrapper : CalnoRixBase
    {
        private SubFormTemplate item;

        public SubFormTemplateWrapper(SubFormTemplate pItem)
            : base()
        {
            this.item = pItem;
        }

        public SubFormTemplate OriginalSubFormTemplate
        {
            get { return (SubFormTemplate)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // This code, not FormTemplate, identifies instances of this wrapper.
            get { return CalnoRixType.SubFormTemplate; }
        }

    }
}
