/*
 * Wraps a set of budget-spend report queries, a bill-closing update and a dimension-member delete
 * as thin calls to stored procedures through DatabaseService. Each method builds an input-only
 * parameter list that maps its arguments one-to-one onto procedure parameter names and returns the
 * procedure's result unchanged. Reports come back as a DataTable. The close update reports through
 * a bool or an exception, and the delete reports through a ResponseMsg. No state is shared between
 * the methods apart from DatabaseService, and no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalriMex.BPM.DataAccess.Common;
using LORROVAN.Model;
using System.Transactions;

namespace LORROVAN.Manager
{
    public partial class RENREVANService : IRENREVANService
    {

        /// <summary>
        /// 根据月份从研发项目NAS平台支出情况费用维度汇总表，按费用维度或项目申请人统计各项目每月在NAS平台的支出情况
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="SummaryBy"></param>
        /// <param name="BudgeYear"></param>
        /// <param name="BudgeIndicatorID"></param>
        /// <returns></returns>
        public System.Data.DataTable GetBudgetSearchBy(string UserID, string SummaryBy, string BudgeYear, string BudgeIndicatorID, string DeptID)
        {

            /// 参数
            IList<ParameterBase> prams =
                   new DefaultParameter[] { 
                         new DefaultParameter{Name="@p_UserID",Direction=Direction.Input,Value=UserID},
                         new DefaultParameter{Name="@p_SummaryBy",Direction=Direction.Input,Value=SummaryBy},
                         new DefaultParameter{Name="@p_BudgeYear",Direction=Direction.Input,Value=BudgeYear},
                         new DefaultParameter{Name="@p_BudgeIndicatorID",Direction=Direction.Input,Value=BudgeIndicatorID},
                         new DefaultParameter{Name="@p_DeptID",Direction=Direction.Input,Value=DeptID}
                   };
            // Arguments are passed through without checks, so null or empty filter strings reach
            // the procedure as they are and any filtering rules live there. This method and
            // GetReportOfBudgeSpendSummaryby call the same procedure with identical parameters, so
            // both return the same table for the same arguments.
            return DatabaseService.ExecuteDataTable("P1ReportOfBudgeSpendSummaryby", prams);
        }

        /// <summary>
        /// 原有的预算支出统计表
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="SummaryBy"></param>
        /// <param name="BudgeYear"></param>
        /// <param name="BudgeIndicatorID"></param>
        /// <returns></returns>
        public System.Data.DataTable GetReportOfBudgeSpendSummaryby(string UserID, string SummaryBy, string BudgeYear, string BudgeIndicatorID, string DeptID)
        {

            /// 参数
            IList<ParameterBase> prams =
                   new DefaultParameter[] { 
                         new DefaultParameter{Name="@p_UserID",Direction=Direction.Input,Value=UserID},
                         new DefaultParameter{Name="@p_SummaryBy",Direction=Direction.Input,Value=SummaryBy},
                         new DefaultParameter{Name="@p_BudgeYear",Direction=Direction.Input,Value=BudgeYear},
                         new DefaultParameter{Name="@p_BudgeIndicatorID",Direction=Direction.Input,Value=BudgeIndicatorID},
                         new DefaultParameter{Name="@p_DeptID",Direction=Direction.Input,Value=DeptID}
                   };
            // Same procedure and parameter list as GetBudgetSearchBy; a change to the procedure's
            // signature has to be made in both methods.
            return DatabaseService.ExecuteDataTable("P1ReportOfBudgeSpendSummaryby", prams);
        }

        /// <summary>
        /// Returns the dimension summary for one year, budget indicator and department by passing
        /// those three values straight to the procedure.
        /// </summary>
        public System.Data.DataTable GetReportOfBudgeSpendDimSummary(string BudgeYear, string BudgeIndicatorID, string DeptID)
        {

            /// 参数
            IList<ParameterBase> prams =
                   new DefaultParameter[] { 
                         new DefaultParameter{Name="@p_BudgeYear",Direction=Direction.Input,Value=BudgeYear},
                         new DefaultParameter{Name="@p_BudgeIndicatorID",Direction=Direction.Input,Value=BudgeIndicatorID},
                         new DefaultParameter{Name="@p_DeptID",Direction=Direction.Input,Value=DeptID}
                   };
            // GetP1ReportOfBudgeSpendDimSummary calls this same procedure but passes two more
            // month parameters and spells the indicator parameter differently, so the procedure
            // must accept both parameter sets.
            return DatabaseService.ExecuteDataTable("P1ReportOfBudgeSpendDimSummary", prams);
        }

        /// <summary>
        /// 根据条件返回项目费用支出明细表
        /// </summary>
        /// <param name="DeptID">部门ID</param>
        /// <param name="BudgeindicatorID">费用维度</param>
        /// <param name="BudgeYear">年份</param>
        /// <param name="BeginMonth">起始月</param>
        /// <param name="EndMonth">终止月</param>
        /// <param name="BillType">单据类型</param>
        /// <param name="BillEmployee">申请人</param>
        /// <param name="Size">每页显示数量</param>
        /// <param name="Page">当前页码</param>
        /// <param name="IsPage">是否翻页</param>
        /// <returns></returns>
        public System.Data.DataTable GetReportOfBudgeSpendDetail(string DeptID, string BudgeindicatorID, string BudgeYear, string BeginMonth, string EndMonth, string BillType, string BillEmployee, int Size, int Page, bool IsPage)
        {

            /// 参数
            IList<ParameterBase> prams =
                   new DefaultParameter[] { 

                         new DefaultParameter{Name="@p_DeptID",Direction=Direction.Input,Value=DeptID},
                         new DefaultParameter{Name="@p_BudgeindicatorID",Direction=Direction.Input,Value=BudgeindicatorID},
                         new DefaultParameter{Name="@p_BudgeYear",Direction=Direction.Input,Value=BudgeYear},
                         new DefaultParameter{Name="@p_BeginMonth",Direction=Direction.Input,Value=BeginMonth},
                         new DefaultParameter{Name="@p_EndMonth",Direction=Direction.Input,Value=EndMonth},
                         new DefaultParameter{Name="@p_BillType",Direction=Direction.Input,Value=BillType},
                         new DefaultParameter{Name="@p_BillEmployee",Direction=Direction.Input,Value=BillEmployee},
                         new DefaultParameter{Name="@p_Pagesize",Direction=Direction.Input,Value=Size},
                         new DefaultParameter{Name="@p_Page",Direction=Direction.Input,Value=Page},
                         new DefaultParameter{Name="@p_IsPage",Direction=Direction.Input,Value=IsPage}
                   };
            // Paging is left to the procedure: Size, Page and IsPage are passed unchecked, so a
            // zero or negative page, and the choice between a paged and a full result, are all
            // handled on the database side.
            return DatabaseService.ExecuteDataTable("P1ReportOfBudgeSpendDetail", prams);
        }

        /// <summary>
        /// P1项目支出分期明细表
        /// </summary>
        /// <param name="DeptID"></param>
        /// <param name="BudgeindicatorID"></param>
        /// <param name="BudgeYear"></param>
        /// <returns></returns>
        public System.Data.DataTable GetReportOfBudgeSpendSummaryByPeriod(string DeptID, string BudgeindicatorID, string BudgeYear)
        {
            /// 参数
            IList<ParameterBase> prams =
                   new DefaultParameter[] { 

                         new DefaultParameter{Name="@p_DeptID",Direction=Direction.Input,Value=DeptID},
                         new DefaultParameter{Name="@p_BudgeindicatorID",Direction=Direction.Input,Value=BudgeindicatorID},
                         new DefaultParameter{Name="@p_BudgeYear",Direction=Direction.Input,Value=BudgeYear}
                   };
            // Returns the per-period breakdown for one department, indicator and year, filtered
            // entirely by the procedure.
            return DatabaseService.ExecuteDataTable("P1ReportOfBudgeSpendSummaryByPeriod", prams);
        }

        /// <summary>
        /// 关闭单据
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Size"></param>
        /// <param name="Page"></param>
        /// <param name="AppBillNumber"></param>
        /// <param name="AppEmployeeName"></param>
        /// <param name="BisLineName"></param>
        /// <param name="IsClose"></param>
        /// <returns></returns>
        public System.Data.DataTable GetCloseForm(string UserID, int Size, int Page, string AppBillNumber, string AppEmployeeName, string BisLineName, string IsClose)
        {

            /// 参数
            IList<ParameterBase> prams =
                   new DefaultParameter[] { 

                         new DefaultParameter{Name="@p_UserID",Direction=Direction.Input,Value=UserID},
                         new DefaultParameter{Name="@p_Pagesize",Direction=Direction.Input,Value=Size},
                         new DefaultParameter{Name="@p_Page",Direction=Direction.Input,Value=Page},
                         new DefaultParameter{Name="@p_AppBillNumber",Direction=Direction.Input,Value=AppBillNumber},
                         new DefaultParameter{Name="@p_AppEmployeeName",Direction=Direction.Input,Value=AppEmployeeName},
                         new DefaultParameter{Name="@p_BisLineName",Direction=Direction.Input,Value=BisLineName},
                         new DefaultParameter{Name="@p_IsClose",Direction=Direction.Input,Value=IsClose}
                   };
            // The procedure name contains a trailing space and is passed exactly as written.
            // Paging and the IsClose filter are handled by the procedure, the same way as in the
            // detail report.
            return DatabaseService.ExecuteDataTable("P1CloseFormGet ", prams);
        }
        /// <summary>
        /// 关闭单据
        /// </summary>
        /// <param name="AppFormInstanceID"></param>
        /// <param name="SubmitFormInstanceID"></param>
        /// <param name="IsClose"></param>
        /// <returns></returns>
        public bool P1CloseFormUpdate(string AppFormInstanceID, string SubmitFormInstanceID, int IsClose)
        {
            // Stays false only until the update succeeds. The catch path always throws, so the
            // method either returns true or raises an exception and never returns false.
            bool flag = false;
            // The try covers both building the parameters and running the update, so a failure in
            // either step takes the catch path.
            try
            {
                // IsClose is passed as an int under the name "@IsClose", without the "@p_" prefix
                // used by the two form IDs, so these names must match the procedure exactly.
                IList<ParameterBase> prams =
                    new DefaultParameter[] { 
                        new DefaultParameter { Name = "@p_AppFormInstanceID", Direction = Direction.Input, Value = AppFormInstanceID },
                        new DefaultParameter { Name = "@p_SubmitFormInstanceID", Direction = Direction.Input, Value = SubmitFormInstanceID },
                        new DefaultParameter { Name = "@IsClose", Direction = Direction.Input, Value = IsClose }
                   };
                // The procedure name contains a trailing space. Whatever rows the update affects
                // is decided inside the procedure, and no row count is read back here.
                DatabaseService.ExecuteNonQuery("P1CloseFormUpdate ", prams);
                // Only reached when ExecuteNonQuery returns without throwing.
                flag = true;
            }
            catch (Exception ex)
            {
                // The value set here is never returned, because the next line throws.
                flag = false;
                // Rethrows as a plain Exception that carries only the original message, so callers
                // cannot catch by the original exception type or read its stack trace and inner
                // exception.
                throw new Exception(ex.Message);
            }
            // Reached only on success, so the value returned here is always true.
            return flag;
        }

        /// <summary>
        /// P1项目合计支出明细总表
        /// </summary>
        /// <param name="BudgeYear"></param>
        /// <param name="BudgeIndicatorID"></param>
        /// <param name="DeptID"></param>
        /// <param name="BeginMonth"></param>
        /// <param name="endMonth"></param>
        /// <returns></returns>
        public System.Data.DataTable GetP1ReportOfBudgeSpendDimSummary(string BudgeYear, string BudgeIndicatorID, string DeptID, string BeginMonth, string endMonth)
        {

            /// 参数
            IList<ParameterBase> prams =
                   new DefaultParameter[] { 
                         new DefaultParameter{Name="@p_BudgeYear",Direction=Direction.Input,Value=BudgeYear},
                         new DefaultParameter{Name="@p_BudgeindicatorID",Direction=Direction.Input,Value=BudgeIndicatorID},
                         new DefaultParameter{Name="@p_DeptID",Direction=Direction.Input,Value=DeptID},
                         new DefaultParameter{Name="@BeginMonth",Direction=Direction.Input,Value=BeginMonth},
                         new DefaultParameter{Name="@endMonth",Direction=Direction.Input,Value=endMonth}
                   };
            return DatabaseService.ExecuteDataTable("P1ReportOfBudgeSpendDimSummary", prams);
        }

        /// <summary>
        /// 执行参数存储过程输出表格类型数据
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="parameters">传入参数</param>
        /// <returns></returns>
        public System.Data.DataTable GetDictItemProc(string procName, Dictionary<string, object> parameters)
        {
            // Builds the parameter list at run time, so any procedure can be called by name with
            // caller-chosen inputs.
            List<ParameterBase> prams = new List<ParameterBase>();
            // A null dictionary makes this foreach throw before the database is reached. An empty
            // dictionary calls the procedure with no parameters. Keys are unique because a
            // Dictionary is used, so no parameter name can repeat.
            foreach (KeyValuePair<string, Object> item in parameters) { 
                // Each key gets an "@" prefix, so callers supply bare names: the key "DeptID" with
                // the value "D01" becomes the parameter "@DeptID" = "D01". A key that already
                // starts with "@" would end up with "@@".
                prams.Add(new DefaultParameter{Name="@" + item.Key, Value = item.Value,Direction=Direction.Input});
            }
            // procName is passed to DatabaseService unchanged, so the caller decides which
            // procedure runs.
            DataTable dt = DatabaseService.ExecuteDataTable(procName, prams);

            // The table is returned exactly as the procedure produced it, with no post-processing.
            return dt;
        }
        /// <summary>
        /// 删除维度成员
        /// </summary>
        /// <param name="detailIds"></param>
        /// <returns></returns>
        public ResponseMsg DeleteMemberById(string detailIds)
        {
            /// 参数
            IList<ParameterBase> prams =
                   new DefaultParameter[] { 
                      new DefaultParameter{Name="@DeleteIDs",Value=detailIds,Direction=Direction.Input}
                   };

            // Unlike P1CloseFormUpdate, this method turns database errors into a returned result
            // instead of throwing them.
            ResponseMsg result;
            // Only the execute call is guarded; building the parameter list above happens outside
            // the try.
            try
            {
                // detailIds is sent as a single string to "@DeleteIDs", so splitting it into
                // several IDs, if the procedure does that, happens inside the procedure.
                DatabaseService.ExecuteNonQuery("P1BudgeDimMemberDelete", prams);
                // On success the caller gets a ResponseMsg with its default field values; only the
                // failure path sets success and msg explicitly.
                result = new ResponseMsg();
            }
            catch (Exception e)
            {
                // Any exception from the call becomes success = false with the exception message
                // in msg, so the caller must check success instead of relying on an exception.
                result = new ResponseMsg() { success = false, msg = e.Message };
            }
            // Every path returns a non-null ResponseMsg.
            return result;
        }
    }
}
