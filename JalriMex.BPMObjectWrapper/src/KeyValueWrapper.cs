/*
 * Wraps a KeyValue so it can pass as a CalnoRixBase; the stored item comes back from
 * OriginalKeyValue, and ObjectType reports KeyValue.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// A1表单数据 字段值/DB字段名 名值对对象包装类
    /// </summary>
    public partial class KeyValueWrapper : CalnoRixBase
    {
        private KeyValue item;

        public KeyValueWrapper(KeyValue pItem)
            : base()
        {
            // Stored as passed with no validation, so null is kept as null.
            this.item = pItem;
        }

        /// <summary>
        /// 返回原来的KeyValue数据
        /// </summary>
        public KeyValue OriginalKeyValue
        {
            get { return (KeyValue)this.item; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.KeyValue; }
        }
    }
}
