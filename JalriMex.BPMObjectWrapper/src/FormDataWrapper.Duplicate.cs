/*
 * Keeps a FormData behind CalnoRixBase, returns it through OriginalFormData, and reports FORMDATA
 * as its kind.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// FormData对象包装类
    /// </summary>
    public partial class FormDataWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public FormDataWrapper(JalriMex.FormObject.FormData pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.FormData OriginalFormData
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// The kind is FORMDATA in capitals, which is separate from the A1FormData kind that
        /// A1FormDataWrapper reports.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.FORMDATA; }
        }
        #endregion
    }
}
