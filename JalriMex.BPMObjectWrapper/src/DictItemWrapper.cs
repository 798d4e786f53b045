/*
 * Wraps a DictItem so it can be handled as a CalnoRixBase, storing it at construction and
 * returning it from OriginalDictItem.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// A2数据字典项目包装类
    /// </summary>
    public partial class DictItemWrapper : CalnoRixBase
    {
        private DictItem item;

        /// <param name="pItem">数据项实体</param>
        public DictItemWrapper(DictItem pItem)
            : base()
        {
            this.item = pItem;
        }

        /// <summary>
        /// 返回原来的A2DictItem数据
        /// </summary>
        public DictItem OriginalDictItem
        {
            get { return (DictItem)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // The code is A2DictItem, not a member named DictItem, so checks on ObjectType for
            // this wrapper must use A2DictItem.
            get { return CalnoRixType.A2DictItem; }
        }
    }
}
