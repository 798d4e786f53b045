/*
 * Adapts a FormTemplate to CalnoRixBase, keeps it for OriginalFormTemplate, and reports the
 * FormTemplate kind.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// FormTemplate的包装器
    /// </summary>
    public partial class FormTemplateWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// There is no validation, so a null formTemplate is stored and later returned unchanged.
        /// </summary>
        public FormTemplateWrapper(JalriMex.FormObject.FormTemplate formTemplate)
        {
            this.formTemplate = formTemplate;
        }

        public JalriMex.FormObject.FormTemplate OriginalFormTemplate
        {
            get
            {
                return this.formTemplate;
            }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.FormTemplate; }
        }
    }
}
