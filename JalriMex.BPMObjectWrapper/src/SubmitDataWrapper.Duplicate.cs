/*
 * Holds a SubmitData object behind CalnoRixBase in the field submit, returns it through
 * OriginalSubmitData, and reports SUBMITDATA.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    ///调离页面的提交数据的包装器
    /// </summary>
    public partial class SubmitDataWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// sd is stored without a null check.
        /// </summary>
        public SubmitDataWrapper(JalriMex.BPMObject.SubmitData sd)
        {
            submit = sd;
        }

        public JalriMex.BPMObject.SubmitData OriginalSubmitData
        {
            get
            {
                return submit;
            }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.SUBMITDATA; }
        }
    }
}
