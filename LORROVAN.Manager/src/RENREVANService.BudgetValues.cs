/*
 * Wraps a set of budget stored procedures behind service methods. Each method builds an array of
 * named input parameters and makes one DatabaseService call. Reads return either typed entities
 * through ExecuteReader or an untyped DataTable through ExecuteDataTable. Writes and deletes turn
 * entities into one XML string with Utility.Serializer and pass it to ExecuteNonQuery. Every
 * CYResponse method catches any exception and returns its message in the response instead of
 * throwing, while DeleteFormTemplateInfo rethrows. The methods share no state besides
 * DatabaseService and need no particular call order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.AuthorizationObject;
using LORROVAN.Model;
using JalriMex.ObjectBase;

namespace LORROVAN.Manager
{
    /// <summary>
    /// 对接相关NAS服务
    /// </summary>
    public partial class RENREVANService : IRENREVANService
    {
        /// <summary>
        /// 获取指标维度关系
        /// </summary>
        /// <param name="budgeDimID">指标维度ID</param>
        /// <param name="pID">父ID</param>
        /// <returns></returns>
        public IEnumerable<BudgeDimMember> GetBudgeDimMember(string budgeDimID, string pID)
        {
            // Neither argument is checked here. Whatever the caller passes, including null or
            // empty strings, goes straight to the procedure as @PID and @BudgeDimID.
            IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@PID",Direction=Direction.Input,Value=pID},
                    new DefaultParameter(){ Name="@BudgeDimID",Direction=Direction.Input,Value=budgeDimID}
            };

            // Each row the procedure returns becomes a BudgeDimMember. This method does no
            // filtering or sorting of its own.
            return DatabaseService.ExecuteReader<BudgeDimMember>("P1GetBudgeDimMemberByBudgeDimID", parmList);
        }


        /// <summary>
        /// 获取预算填报（收支总表）实体
        /// </summary>
        /// <param name="pBudgeIndicatorID">指标ID</param>
        /// <param name="deptID">部门ID</param>
        /// <param name="budgeYear">预算年度</param>
        /// <param name="queryDim">查询类型</param>
        /// <returns></returns>
        public IEnumerable<BudgeIndicatorEA2> GetBudgeIndicatorEA2S(string pBudgeIndicatorID, string deptID, string budgeYear, string queryDim)
        {
            // The four values are paired with their procedure parameter names here, so the order
            // of this array does not have to match the method's argument order.
            IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@PBudgeIndicatorID",Direction=Direction.Input,Value=pBudgeIndicatorID},
                    new DefaultParameter(){ Name="@DeptID",Direction=Direction.Input,Value=deptID},
                    new DefaultParameter(){ Name="@BudgeYear",Direction=Direction.Input,Value=budgeYear},
                    new DefaultParameter(){ Name="@QueryDim",Direction=Direction.Input,Value=queryDim}
            };

            // Result rows are mapped onto BudgeIndicatorEA2. GetBudgeDimData takes the same four
            // inputs but calls a different procedure and returns a DataTable instead.
            return DatabaseService.ExecuteReader<BudgeIndicatorEA2>("P1GetBudgeValueBeginning", parmList);
        }

        /// <summary>
        /// 根据多种维度保存预算值
        /// </summary>
        /// <param name="budgetValues">预算值实体</param>
        /// <param name="queryDim">查询维度</param>
        /// <returns></returns>
        public CYResponse SaveBudgetValue(IEnumerable<BudgetValueEA2> budgetValues, string queryDim)
        {
            try
            {

                // The whole collection is serialized into a single XML string, so the procedure
                // receives every row in one call rather than one call per value. If serialization
                // throws, the catch below turns it into a failure response.
                string xmlObj = Utility.Serializer<BudgetValueEA2>(budgetValues);
                IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@xml",Direction=Direction.Input,Value = xmlObj},
                    new DefaultParameter(){ Name="@QueryDim",Direction=Direction.Input,Value=queryDim}
                };

                // Any result from ExecuteNonQuery is not read. A returned response therefore only
                // means that no exception was raised, not that any rows changed.
                DatabaseService.ExecuteNonQuery("P1BudgeValueUpdate", parmList);
                return new CYResponse();
            }
            catch (Exception ex)
            {
                // Only the exception's Message is kept. The exception type, stack trace and inner
                // exceptions are dropped, so callers must inspect success and msg instead of
                // catching anything.
                return new CYResponse() { success = false, msg = ex.Message };
            }
        }

        /// <summary>
        /// 清除指定删除的方案
        /// </summary>
        /// <param name="deptID">部门ID</param>
        /// <param name="budgeYear">预算年度</param>
        /// <param name="queryDim">查询维度</param>
        /// <returns></returns>
        public CYResponse ClearBudgetValue(string deptID, string budgeYear, string queryDim)
        {
            try
            {
                // The delete is scoped by department, year and query dimension rather than by a
                // row ID. One call can therefore remove every budget value matching those three
                // values.
                IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@DeptID",Direction=Direction.Input,Value=deptID},
                    new DefaultParameter(){ Name="@BudgeYear",Direction=Direction.Input,Value=budgeYear},
                    new DefaultParameter(){ Name="@QueryDim",Direction=Direction.Input,Value=queryDim}
                };

                DatabaseService.ExecuteNonQuery("P1BudgeValueDelete", parmList);
                return new CYResponse();
            }
            catch (Exception ex)
            {
                return new CYResponse() { success = false, msg = ex.Message };
            }
        }
        /// <summary>
        /// 获取公司下的部门预算
        /// </summary>
        /// <param name="budgeIndicatorID"></param>
        /// <returns></returns>
        public System.Data.DataTable GetBudgeDimData(string budgeIndicatorID, string deptID, string budgeYear, string queryDim)
        {
            // This matches the parameter set of GetBudgeIndicatorEA2S except that the indicator is
            // sent as @BudgeIndicatorID instead of @PBudgeIndicatorID. The budgeIndicatorID
            // argument is placed under that name.
            IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@BudgeIndicatorID",Direction=Direction.Input,Value=budgeIndicatorID},
                    new DefaultParameter(){ Name="@DeptID",Direction=Direction.Input,Value=deptID},
                    new DefaultParameter(){ Name="@BudgeYear",Direction=Direction.Input,Value=budgeYear},
                    new DefaultParameter(){ Name="@QueryDim",Direction=Direction.Input,Value=queryDim}
                };
            // The columns of the returned DataTable come from the procedure's result set, so
            // callers must read fields by the column names it produces.
            return DatabaseService.ExecuteDataTable("P1GetBudgeDimValueBeginning", parmList);

        }

        /// <summary>
        /// 保存预算维度
        /// </summary>
        /// <param name="budgetDimValues"></param>
        /// <param name="budgeIndicatorID"></param>
        /// <param name="queryDim"></param>
        /// <returns></returns>
        public CYResponse SaveBudgetDimValue(IEnumerable<BudgetDimValue> budgetDimValues, string budgeIndicatorID, string queryDim)
        {
            try
            {
                // The collection goes to the procedure as XML, while budgeIndicatorID and queryDim
                // travel as separate scalar parameters. The procedure therefore gets the indicator
                // once, not inside each XML item.
                string xmlObj = Utility.Serializer<BudgetDimValue>(budgetDimValues);
                IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@xml",Direction=Direction.Input,Value=xmlObj},
                    new DefaultParameter(){ Name="@BudgeIndicatorID",Direction=Direction.Input,Value=budgeIndicatorID},
                    new DefaultParameter(){ Name="@QueryDim",Direction=Direction.Input,Value=queryDim}
                };

                // Failures from this call follow the same path as SaveBudgetValue: they become a
                // CYResponse with success false and the exception message.
                DatabaseService.ExecuteNonQuery("P1BudgeDimValueUpdate", parmList);
                return new CYResponse();
            }
            catch (Exception ex)
            {
                return new CYResponse() { success = false, msg = ex.Message };
            }
        }

        /// <summary>
        /// 删除预算独立维度信息
        /// </summary>
        /// <param name="budgetDimValue"></param>
        /// <param name="queryDim"></param>
        /// <returns></returns>
        public CYResponse DeleteBudgetDimValue(BudgetDimValue budgetDimValue, string queryDim)
        {
            try
            {

                // A single BudgetDimValue, not a collection, is handed to the serializer. The XML
                // sent to the delete procedure therefore describes exactly one item.
                string xmlObj = Utility.Serializer<BudgetDimValue>(budgetDimValue);
                IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@xml",Direction=Direction.Input,Value = xmlObj},
                    new DefaultParameter(){ Name="@QueryDim",Direction=Direction.Input,Value=queryDim}
                };

                DatabaseService.ExecuteNonQuery("P1BudgeDimValueDelete", parmList);
                return new CYResponse();
            }
            catch (Exception ex)
            {
                return new CYResponse() { success = false, msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取预算辅助表
        /// </summary>
        /// <param name="budgeYear">预算年度</param>
        /// <param name="deptID">部门ID</param>
        /// <param name="pBudgeIndicatorID">预算指标ID</param>
        /// <param name="isDim">维度标识</param>
        /// <returns></returns>
        public System.Data.DataTable GetBudgeBookEA2(string budgeYear, string deptID,string isDim,string pBudgeIndicatorID)
        {
            // The signature takes budgeYear, deptID, isDim, pBudgeIndicatorID in that order, which
            // differs from this array. Callers must follow the signature order. Passing the
            // indicator third would send it as @IsDim.
            IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@PBudgeIndicatorID",Direction=Direction.Input,Value=pBudgeIndicatorID},
                    new DefaultParameter(){ Name="@DeptID",Direction=Direction.Input,Value=deptID},
                    new DefaultParameter(){ Name="@BudgeYear",Direction=Direction.Input,Value=budgeYear},
                    new DefaultParameter(){ Name="@IsDim",Direction=Direction.Input,Value=isDim}
                };
            // Unlike the other dimension reads, this one passes the isDim flag rather than
            // queryDim.
            return DatabaseService.ExecuteDataTable("P1BudgeInitSpendGet", parmList);
        }

        /// <summary>
        /// 保存预算辅助表格
        /// </summary>
        /// <param name="budgeBookEA2s">保存实体</param>
        /// <param name="isDim"></param>
        /// <returns></returns>
        public CYResponse SaveBudgeBookEA2(IEnumerable<BudgeBookEA2> budgeBookEA2s,string isDim)
        {
            try
            {
                // This parameter is named @XML in upper case, while the budget value methods use
                // @xml. Each name is kept exactly as written for its procedure.
                string xmlObj = Utility.Serializer<BudgeBookEA2>(budgeBookEA2s);
                IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@XML",Direction=Direction.Input,Value = xmlObj},
                    new DefaultParameter(){ Name="@IsDim",Direction=Direction.Input,Value=isDim}
                };

                // isDim is passed alongside the XML. The same rows can be saved under either
                // setting of that flag, depending on what the caller passes.
                DatabaseService.ExecuteNonQuery("P1BudgeInitSpendUpdate", parmList);
                return new CYResponse();
            }
            catch (Exception ex)
            {
                return new CYResponse() { success = false, msg = ex.Message };
            }
        }


        /// <summary>
        /// 删除预算辅助表（维度）
        /// </summary>
        /// <param name="budgeBookEA2">删除实体</param>
        /// <returns></returns>
        public CYResponse DeleteBudgeBookEA2Dim(BudgeBookEA2 budgeBookEA2)
        {
            try
            {
                // Only the XML parameter is sent, with no isDim value, even though
                // SaveBudgeBookEA2 sends one to the matching update procedure.
                string xmlObj = Utility.Serializer<BudgeBookEA2>(budgeBookEA2);
                IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@XML",Direction=Direction.Input,Value = xmlObj }
                };

                DatabaseService.ExecuteNonQuery("P1BudgeInitSpendDelete", parmList);
                return new CYResponse();
            }
            catch (Exception ex)
            {
                return new CYResponse() { success = false, msg = ex.Message };
            }
        }
        /// <summary>
        /// 删除表单数据
        /// </summary>
        /// <param name="FormItemGroupID">表单ID</param>
        /// <param name="User">当前用户</param>
        /// <param name="ID">当前删除的行的ID</param>
        /// <returns>成功或失败</returns>
        public bool DeleteFormTemplateInfo(string FormItemGroupID, string User,string ID)
        {
            // Sign only changes inside the try block.
            bool Sign = false;
            try
            {
                IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@p_FormItemGroupID",Direction=Direction.Input,Value = FormItemGroupID},
                    new DefaultParameter(){ Name="@P_User",Direction=Direction.Input,Value = User},
                    new DefaultParameter(){ Name="@p_ID",Direction=Direction.Input,Value = ID}
                };
                // The delete targets one row, picked by FormItemGroupID and ID together. The user
                // value is passed along too.
                DatabaseService.ExecuteNonQuery("P1DeleteFormDataDtl", parmList);
                // This is reached only when ExecuteNonQuery returns without throwing.
                Sign = true;
            }
            catch (Exception err)
            {
                Sign = false;
                // A new plain Exception carrying only the message is thrown. The original type and
                // stack trace are lost, and the false set just above is never returned.
                throw new Exception(err.Message);
            }
            // Execution only gets here after the try block succeeds, so the method returns true or
            // throws and never returns false.
            return Sign;

        }


        /// <summary>
        /// 获取职位下的用户信息
        /// </summary>
        /// <param name="dutyName">职位名称</param>
        /// <param name="userID">用户ID</param>
        /// <returns></returns>
        public IEnumerable<DutyUserRelation> GetDutyUserRelation(string dutyName, string userID)
        {


            // Parameter names here are @dutyName and @UserID. Their spelling and casing are kept
            // exactly as written for this procedure.
            IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@dutyName",Direction=Direction.Input,Value=dutyName},
                    new DefaultParameter(){ Name="@UserID",Direction=Direction.Input,Value=userID}
                };
            // Each result row becomes a DutyUserRelation. An empty enumerable is expected when the
            // procedure finds no match.
            return DatabaseService.ExecuteReader<DutyUserRelation>("P1GetEmployeeByDutyID", parmList);
        }


        /// <summary>
        /// 获取预算统计
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="SummaryBy">维度</param>
        /// <param name="BudgeYear">年度</param>
        /// <param name="BudgeIndicatorID">预算ID</param>
        /// <param name="DeptID">部门ID</param>
        /// <returns></returns>
        public System.Data.DataTable GetBudgetSearch(string UserID, string SummaryBy, string BudgeYear, string BudgeIndicatorID, string DeptID)
        {

            // This procedure uses a @p_ prefix on every parameter. SummaryBy selects the grouping
            // and is passed through as given.
            IList<ParameterBase> parmList = new DefaultParameter[] { 
                    new DefaultParameter(){ Name="@p_UserID",Direction=Direction.Input,Value = UserID},
                    new DefaultParameter(){ Name="@p_SummaryBy",Direction=Direction.Input,Value = SummaryBy},
                    new DefaultParameter(){ Name="@p_BudgeYear",Direction=Direction.Input,Value = BudgeYear},
                    new DefaultParameter(){ Name="@p_BudgeIndicatorID",Direction=Direction.Input,Value = BudgeIndicatorID},
                    new DefaultParameter(){ Name="@p_DeptID",Direction=Direction.Input,Value = DeptID}
                };
            // The summary DataTable's columns come from P1ReportOfBudgeSpendSummary and may vary
            // with SummaryBy. Callers should not assume a fixed column set.
            return DatabaseService.ExecuteDataTable("P1ReportOfBudgeSpendSummary", parmList);
        }
    }
}
