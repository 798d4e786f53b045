/*
 * Wraps a SubmitData in a CalnoRixBase; the value given to the constructor is kept and returned by
 * OriginalSubmitData, and ObjectType reports SubmitData.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 工作流提交数据对象的包装类
    /// </summary>
    /// <remarks>
    /// <p>为了能使SubmitData对象应用ICYClientObject, ICalnoRixExecutor接口的实现类来进行操作，需要使用包装类对SubmitData对象进行包装。</p>
    /// </remarks>
    public partial class SubmitDataWrapper : CalnoRixBase
    {
        private SubmitData submit;

        public SubmitDataWrapper(SubmitData sd)
            : base()
        {
            // Null is accepted and stored unchanged, so OriginalSubmitData can return null.
            this.submit = sd;
        }

        public SubmitData OriginalSubmitData
        {
            get
            {
                return this.submit;
            }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.SubmitData; }
        }
    }
}
