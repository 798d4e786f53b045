/*
 * Wraps a FormTemplate in a CalnoRixBase: the constructor stores the template,
 * OriginalFormTemplate returns it, and ObjectType reports FormTemplate.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 表单模板包装类
    /// </summary>
    public partial class FormTemplateWrapper : CalnoRixBase
    {  
        private FormTemplate formTemplate;

        public FormTemplateWrapper(FormTemplate formTemplate)
        { this.formTemplate = formTemplate; }

        /// <summary>
        /// 原始的FormTemplate
        /// </summary>
        public FormTemplate OriginalFormTemplate
        {
            get { return formTemplate; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            // This code is distinct from SubFormTemplate, which SubFormTemplateWrapper reports for
            // its own wrapped type.
            get { return CalnoRixType.FormTemplate; }
        }
    }
}
