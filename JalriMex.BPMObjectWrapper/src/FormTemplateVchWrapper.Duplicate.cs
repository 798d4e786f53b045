/*
 * Wraps a FormTemplateVch, which comes from the BPMObject namespace rather than FormObject, so it
 * can be handled as a CalnoRixBase.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// FormTemplateVch对象包装类
    /// </summary>
    public partial class FormTemplateVchWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// pItem is stored without a null check and returned by OriginalFormTemplateVch.
        /// </summary>
        public FormTemplateVchWrapper(JalriMex.BPMObject.FormTemplateVch pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.BPMObject.FormTemplateVch OriginalFormTemplateVch
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.FormTemplateVch; }
        }


        #endregion
    }
}
