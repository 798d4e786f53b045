/*
 * Holds an ApproveHistory inside a CalnoRixBase subclass: the constructor stores it,
 * OriginalApproveHistory hands it back, and ObjectType reports CalnoRixType.ApproveHistory for
 * code that sees only the base type.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// ApproveHistory的包装类
    /// </summary>
    public partial class ApproveHistoryWrapper : CalnoRixBase
    {
        private ApproveHistory itsData;

        /// <param name="approveHistory">ApproveHistory实体</param>
        public ApproveHistoryWrapper(ApproveHistory approveHistory)
        {
            itsData = approveHistory;
        }
     
        /// <summary>
        /// 返回原来的ApproveHistory数据
        /// </summary>
        public ApproveHistory OriginalApproveHistory
        {
            // The cast matches the field's declared type, so it has no effect on the returned
            // value.
            get { return (ApproveHistory)itsData; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.ApproveHistory; }
        }
    }
}
