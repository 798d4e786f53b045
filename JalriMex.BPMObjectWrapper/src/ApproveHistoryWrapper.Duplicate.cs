/*
 * Lets an ApproveHistory record be passed around as a CalnoRixBase: the constructor keeps it in
 * itsData, OriginalApproveHistory returns it, and ObjectType names its kind.
 */
using JalriMex.FormObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// ApproveHistory对象包装类
    /// </summary>
    public partial class ApproveHistoryWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public ApproveHistoryWrapper(JalriMex.FormObject.ApproveHistory approveHistory)
        {
            itsData = approveHistory;
        }

        #region 公有属性

        public JalriMex.FormObject.ApproveHistory OriginalApproveHistory
        {
            get
            {

                return itsData;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// The value is fixed at ApproveHistory whatever the wrapped data holds, so even a null
        /// itsData still reports this type.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.ApproveHistory; }
        }


        #endregion
    }
}
