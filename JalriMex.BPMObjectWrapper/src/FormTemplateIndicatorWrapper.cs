/*
 * Adapts a FormTemplateIndicator to CalnoRixBase: the indicator passed in is returned by
 * OriginalFormTemplateIndicator, and the wrapper reports FormTemplateIndicator from ObjectType.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    public partial class FormTemplateIndicatorWrapper: CalnoRixBase
    {
        private FormTemplateIndicator formTemplateIndicator;

        /// <summary>
        /// Stores the argument without checking it, so a null indicator is returned as null later.
        /// </summary>
        public FormTemplateIndicatorWrapper(FormTemplateIndicator formTemplateIndicator)
        { this.formTemplateIndicator = formTemplateIndicator; }

        /// <summary>
        /// 返回原始的表单模板指标
        /// </summary>
        public FormTemplateIndicator OriginalFormTemplateIndicator
        {
            get { return formTemplateIndicator; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.FormTemplateIndicator; }
        }
    }
}
