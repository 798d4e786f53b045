/*
 * Wraps an A1FormData value in a CalnoRixBase so it can be passed where that base type is
 * expected, and tags it with a fixed object-type code.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// A1表单数据的包装类
    /// </summary>
    public partial class A1FormDataWrapper : CalnoRixBase
    {
        private A1FormData item;

        public A1FormDataWrapper(A1FormData pItem)
            : base()
        {
            // Stored as given with no null check, so a null argument comes back as null from
            // OriginalA1FormData.
            this.item = pItem;
        }

        public A1FormData OriginalA1FormData
        {
            get { return (A1FormData)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.A1FormData; }
        }

    }
}
