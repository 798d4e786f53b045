/*
 * Wraps a Journalizing in a CalnoRixBase: the constructor records it, OriginalJournalizing returns
 * it, and ObjectType labels the wrapper Journalizing.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// Journalizing的包装类
    /// </summary>
    public partial class JournalizingWrapper : CalnoRixBase
    {
        private Journalizing item;

        public JournalizingWrapper(Journalizing pItem) : base()
        {
            this.item = pItem;
        }

        /// <summary>
        /// 返回原始的Journalizing数据
        /// </summary>
        public Journalizing OriginalJournalizing
        {
            // The cast matches the field's declared type, so the getter returns the stored value
            // as is.
            get { return (Journalizing)this.item; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.Journalizing; }
        }
    }
}
