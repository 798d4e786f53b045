/*
 * Carries a report result: the display type from EMReportType and three holders for the returned
 * data, which are an arbitrary object, a DataTable and a list of ReportData entries.
 * IBudgetReportManager.GetBudgetReport returns this type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System;
using System.Data;

namespace JalriMex.ReportObject
{
    [Serializable]
    public class Report
    {
        /// <summary>
        /// 报表类型（表格、表格与图、图）
        /// </summary>
        public EMReportType ReportType { get; set; }
        /// <summary>
        /// 返回对象
        /// </summary>
        public object ObjData { get; set; }

        /// <summary>
        /// 返回表格
        /// </summary>
        public DataTable TableData { get; set; }

        #region 返回列表值


        /// <summary>
        /// Each ReportData entry pairs a view's field names with their values.
        /// </summary>
        public List<ReportData> ListData { get; set; }

        #endregion
       
        public void GetReport()
        {
            switch (ReportType)
            {
                case EMReportType.Table:
                    break;
                case EMReportType.TableAndChart:
                    break;
                case EMReportType.Chart:
                    break;
                default:
                    break;
            }
        }
    }
}
