/*
 * Wraps a WFTaskOption behind CalnoRixBase, returns it through OriginalWFTaskOption, and reports
 * WorkFlowTaskOption as its kind.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// WFTaskOption对象的包装类
    /// </summary>
    public partial class WFTaskOptionWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// There is no validation, so a null wfTaskOption is kept and returned as null.
        /// </summary>
        public WFTaskOptionWrapper(JalriMex.BPMObject.WFTaskOption wfTaskOption)
        {
            this.wfTaskOption = wfTaskOption;
        }

        public JalriMex.BPMObject.WFTaskOption OriginalWFTaskOption
        {
            get {
                return this.wfTaskOption;
            }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.WorkFlowTaskOption; }
        }
    }
}
