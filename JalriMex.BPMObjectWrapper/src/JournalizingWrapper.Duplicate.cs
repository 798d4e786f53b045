/*
 * Adapts a BPMObject Journalizing to CalnoRixBase: the constructor stores it, OriginalJournalizing
 * returns it, and ObjectType reports Journalizing.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// Journalizing对象包装类
    /// </summary>
    public partial class JournalizingWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// pItem is kept without validation, so a null argument reaches callers of
        /// OriginalJournalizing.
        /// </summary>
        public JournalizingWrapper(JalriMex.BPMObject.Journalizing pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.BPMObject.Journalizing OriginalJournalizing
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.Journalizing; }
        }
        #endregion
    }
}
