/*
 * Adapts a Report from the ReportObject namespace to CalnoRixBase, keeps it in _Report for
 * OriginalReport, and reports the Report kind.
 */
using JalriMex.ReportObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 报表包装类
    /// </summary>
    public partial class ReportWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// The report argument is stored without a null check.
        /// </summary>
        public ReportWrapper(JalriMex.ReportObject.Report report)
        {
            _Report = report;
        }

        #region 公有属性

        public JalriMex.ReportObject.Report OriginalReport
        {
            get {

                return _Report;
            }
        }
        #endregion

        #region 公共方法

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.Report; }
        }


        #endregion
    }
}
