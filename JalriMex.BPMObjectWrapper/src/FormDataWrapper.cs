/*
 * Wraps a FormData in a CalnoRixBase, keeping it in one field that OriginalFormData returns, while
 * ObjectType reports FormData.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// A2包装类
    /// </summary>
    public partial class FormDataWrapper : CalnoRixBase
    {
        private FormData item;

        /// <param name="pItem">A2表单数据的实体</param>
        public FormDataWrapper(FormData pItem)
            : base()
        {
            item = pItem;
        }

        /// <summary>
        /// 返回原来的FormData数据
        /// </summary>
        public FormData OriginalFormData
        {
            get { return (FormData)item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // FormData is a separate code from A1FormData, which A1FormDataWrapper reports, so the
            // two wrappers can be told apart.
            get { return CalnoRixType.FormData; }
        }
    }
}
