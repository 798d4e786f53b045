/*
 * Wraps a FormInstance in a CalnoRixBase: the constructor keeps the instance, OriginalFormInstance
 * returns it, and ObjectType reports FormInstance so the wrapper can be identified through the
 * base type.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 表单EDM对象的包装类
    /// </summary>
    /// <remarks>
    /// <p>为了能使FormInstance对象应用ICYClientObject, ICalnoRixExecutor接口的实现类来进行操作，需要使用包装类对FormInstance对象进行包装。</p>
    /// </remarks>
    public partial class FormInstanceWrapper : CalnoRixBase
    {
        private FormInstance formInstance;

        /// <summary>
        /// The this. qualifier is needed because the parameter hides the field of the same name.
        /// </summary>
        public FormInstanceWrapper(FormInstance formInstance)
        { this.formInstance = formInstance; }

        /// <summary>
        /// 返回包装的FormInstance实例
        /// </summary>
        public FormInstance OriginalFormInstance
        {
            get { return formInstance; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.FormInstance; }
        }
    }
}
