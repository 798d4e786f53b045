/*
 * Holds a FormTemplateIndicator behind CalnoRixBase, returns it through
 * OriginalFormTemplateIndicator, and reports the FormTemplateIndicator kind.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// FormTemplateIndicator的包装类
    /// </summary>
    public partial class FormTemplateIndicatorWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// Stores the argument without checking it, so a null reaches OriginalFormTemplateIndicator
        /// unchanged.
        /// </summary>
        public FormTemplateIndicatorWrapper(JalriMex.FormObject.FormTemplateIndicator formTemplateIndicator)
        {
            this.formTemplateIndicator =formTemplateIndicator;
        }

        public JalriMex.FormObject.FormTemplateIndicator OriginalFormTemplateIndicator
        {
            get {
                return this.formTemplateIndicator; }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.FormTemplateIndicator; }
        }
    }
}
