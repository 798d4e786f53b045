/*
 * Wraps a WFTaskTemplate in a CalnoRixBase: the constructor keeps the template,
 * OriginalWFTaskTemplate returns it, and ObjectType reports WFTaskTemplate, distinct from the
 * WFTemplate code of WFTemplateWrapper.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 任务模板包装类
    /// </summary>
    /// <remarks>
    /// <p>为了能使WFTaskTemplate对象应用ICYClientObject, ICalnoRixExecutor接口的实现类来进行操作，需要使用包装类对WFTaskTemplate对象进行包装。</p>
    /// </remarks>
    public partial class WFTaskTemplateWrapper : CalnoRixBase
    {
        private WFTaskTemplate wfTaskTemplate;

        /// <summary>
        /// The parameter hides the field of the same name, so the this. qualifier is what makes the
        /// assignment reach the field.
        /// </summary>
        public WFTaskTemplateWrapper(WFTaskTemplate wfTaskTemplate)
        { this.wfTaskTemplate = wfTaskTemplate; }

        /// <summary>
        /// 返回原始的WFTaskTemplate
        /// </summary>
        public WFTaskTemplate OriginalWFTaskTemplate
        {
            get { return wfTaskTemplate; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.WFTaskTemplate; }
        }
    }
}
