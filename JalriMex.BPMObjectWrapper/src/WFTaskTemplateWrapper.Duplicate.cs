/*
 * Holds a WFTaskTemplate behind CalnoRixBase, returns it through OriginalWFTaskTemplate, and
 * reports the WorkFlowTaskTemplate kind.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// WFTaskTemplate的对象包装器
    /// </summary>
    public partial class WFTaskTemplateWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// The argument is stored without a null check.
        /// </summary>
        public WFTaskTemplateWrapper(JalriMex.BPMObject.WFTaskTemplate wfTaskTemplate)
        {
            this.wfTaskTemplate = wfTaskTemplate;
        }

        public JalriMex.BPMObject.WFTaskTemplate OriginalWFTaskTemplate
        {
            get
            {
                return this.wfTaskTemplate;
            }
        }

        /// <summary>
        /// This is distinct from WorkFlowTemplate, which WFTemplateWrapper reports.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.WorkFlowTaskTemplate; }
        }
    }
}
