/*
 * Wraps a ResourceTypeEntity in a CalnoRixBase so it can be handled through that base type,
 * returning the stored entity from OriginalResourceTypeEntity and reporting ResourceTypeEntity
 * from ObjectType.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 预算包含明细实体类
    /// </summary>
    public partial class ResourceTypeEntityWrapper : CalnoRixBase
    {
        private ResourceTypeEntity item;

        public ResourceTypeEntityWrapper(ResourceTypeEntity pItem)
            : base()
        {
            this.item = pItem;
        }

        /// <summary>
        /// 返回原来的ResourceTypeEntity数据
        /// </summary>
        public ResourceTypeEntity OriginalResourceTypeEntity
        {
            // The cast targets the field's own type, so the returned value is the one the
            // constructor stored.
            get { return (ResourceTypeEntity)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.ResourceTypeEntity; }
        }
    }
}
