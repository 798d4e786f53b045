/*
 * Wraps a Report from the ReportObject namespace in a CalnoRixBase: the constructor stores it,
 * OriginalReport returns it, and ObjectType reports Report.
 */
using JalriMex.ObjectBase;
using JalriMex.ReportObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// Report的包装类
    /// </summary>
    public partial class ReportWrapper : CalnoRixBase
    {
        private Report _Report;

        public ReportWrapper(Report report)
        {
            // Null is accepted here and returned later by OriginalReport.
            this._Report = report;
        }

        /// <summary>
        /// 返回原始的Report数据
        /// </summary>
        public Report OriginalReport
        {
            get
            {
                return this._Report;
            }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.Report; }
        }
    }
}
