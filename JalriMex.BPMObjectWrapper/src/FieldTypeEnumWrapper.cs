using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// A1属性字段的枚举类
    /// </summary>
    public partial class FieldTypeEnumWrapper : CalnoRixBase
    {
        private FieldTypeEnum item;

        public FieldTypeEnumWrapper(FieldTypeEnum pItem)
            : base()
        {
            // The value is stored untyped in the base field, and a value-type enum would be boxed
            // at this point.
            this.item = pItem;
        }

        /// <summary>
        /// 返回原来的FieldTypeEnum数据
        /// </summary>
        public FieldTypeEnum OriginalFieldTypeEnum
        {
            // The cast back needs the stored value to be a FieldTypeEnum, or else it throws
            // InvalidCastException.
            get { return (FieldTypeEnum)this.item; }
        }
        #region ICalnoRix 成员
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // This override provides the type code that the ICalnoRix members, as this region
            // names them, expose to callers.
            get{ return CalnoRixType.FieldTypeEnum; }
        }
        #endregion
    }
}
