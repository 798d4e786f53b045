/*
 * Holds a ResourceTypeEntity behind CalnoRixBase: the constructor stores it,
 * OriginalResourceTypeEntity returns it, and ObjectType reports ResourceTypeEntity.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// ResourceTypeEntity对象包装类
    /// </summary>
    public partial class ResourceTypeEntityWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// pItem is not checked, so OriginalResourceTypeEntity returns null for a null argument.
        /// </summary>
        public ResourceTypeEntityWrapper(JalriMex.FormObject.ResourceTypeEntity pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.FormObject.ResourceTypeEntity OriginalResourceTypeEntity
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.ResourceTypeEntity; }
        }


        #endregion
    }
}
