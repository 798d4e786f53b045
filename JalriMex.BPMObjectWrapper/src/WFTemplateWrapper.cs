/*
 * Wraps a WFTemplate in a CalnoRixBase: the constructor stores the template, OriginalWFTemplate
 * returns it, and ObjectType reports WFTemplate for code that holds only the base type.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 工作流模板对象的包装类
    /// </summary>
    /// <remarks>
    /// <p>为了能使WFTemplate对象应用ICYClientObject, ICalnoRixExecutor接口的实现类来进行操作，需要使用包装类对WFTemplate对象进行包装。</p>
    /// </remarks>
    public partial class WFTemplateWrapper : CalnoRixBase
    {
        private WFTemplate template;

        public WFTemplateWrapper(WFTemplate template)
        {
            // The this. qualifier marks the field because the parameter shares its name, and a
            // null template is stored without complaint.
            this.template = template;
        }

        /// <summary>
        /// 返回原始的WFTemplate
        /// </summary>
        public WFTemplate OriginalWFTemplate
        {
            get
            {
                return template;
            }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.WFTemplate; }
        }
    }
}
