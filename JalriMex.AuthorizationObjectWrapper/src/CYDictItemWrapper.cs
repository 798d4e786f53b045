/*
 * Wraps a CYDictItem as a CalnoRixBase and returns it through OriginalDictItem.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 字典项目包装对象
    /// </summary>
    public partial class CYDictItemWrapper : CalnoRixBase
    {
        private CYDictItem dictItem;

        /// <summary>
        /// Stores the argument as given; a null item is not rejected.
        /// </summary>
        public CYDictItemWrapper(CYDictItem pCYDictItem)
        {
            this.dictItem = pCYDictItem;
        }

        /// <summary>
        /// 返回原始的CYDictItem
        /// </summary>
        public CYDictItem OriginalDictItem
        {
            get { return this.dictItem; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // A2DictItem is reported by no other wrapper in this set.
            get { return CalnoRixType.A2DictItem; }
        }
    }
}
