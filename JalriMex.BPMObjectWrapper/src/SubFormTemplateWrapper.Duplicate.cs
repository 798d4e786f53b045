/*
 * Adapts a SubFormTemplate to CalnoRixBase; the constructor stores it and OriginalSubFormTemplate
 * returns it.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// SubFormTemplate对象包装类
    /// </summary>
    public partial class SubFormTemplateWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public SubFormTemplateWrapper(JalriMex.FormObject.SubFormTemplate pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.SubFormTemplate OriginalSubFormTemplate
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// Reports SubFormTemplate, which is separate from the FormTemplate kind of
        /// FormTemplateWrapper, so the two wrappers can be told apart.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.SubFormTemplate; }
        }


        #endregion
    }
}
