/*
 * Adapts a FormInstance to CalnoRixBase; the constructor stores it and OriginalFormInstance hands
 * it back.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// FormInstance类的包装类
    /// </summary>
    public partial class FormInstanceWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// A null formInstance is kept as is and later returned as null.
        /// </summary>
        public FormInstanceWrapper(JalriMex.FormObject.FormInstance formInstance)
        {
            this.formInstance = formInstance;
        }

        public JalriMex.FormObject.FormInstance OriginalFormInstance
        {
            get {
                return this.formInstance; }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.FormInstance; }
        }
    }
}
