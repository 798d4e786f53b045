/*
 * Wraps stored procedure calls for contracts, contract invoices, settlement bills, budget figures
 * and several reports. Each method builds a list of named parameters and hands it to
 * DatabaseService. Every public method that returns ResponseMsg or ResponseMsg<DataTable> catches
 * exceptions from its database call and returns success = false with the exception message.
 * Methods returning a DataTable, a DataTable array, an IEnumerable or a string let exceptions
 * reach the caller. Only SaveContractSettleBillInfo combines calls: it runs its two private save
 * helpers, base info first and then details, inside one TransactionScope.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using LORROVAN.Model;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.FormObject;

namespace LORROVAN.Manager
{
    public partial class RENREVANService : IRENREVANService
    {
        /// <summary>
        /// 获取合同列表
        /// </summary>
        /// <param name="parameters">查询参数</param>
        /// <returns></returns>
        public ResponseMsg<DataTable> GetContractList(Hashtable parameters)
        {
            try
            {
                // Unlike the other methods, the parameter list is not written here; BuildParameter
                // derives it from the caller's Hashtable, so the keys the caller supplies must
                // match what P1ContractListGet expects.
                IList<ParameterBase> p = this.BuildParameter(parameters);
                var dt = DatabaseService.ExecuteDataTable("P1ContractListGet", p);
                return new ResponseMsg<DataTable>() { Data = dt };
            }
            catch (Exception ex)
            {
                // Data is left unset on failure, so callers should check success before reading
                // Data.
                return new ResponseMsg<DataTable>()
                {
                    success = false,
                    msg = ex.Message
                };
            }
        }

        /// <summary>
        /// 获取公司一级的客户列表
        /// </summary>
        /// <returns></returns>
        public ResponseMsg<DataTable> GetGsCustomerList(string userOrOrgId, string pId, string keyWords, string wfInsId)
        {
            try
            {
                // All four values are passed as given, including null or empty ones; whether an
                // empty keyword means "no filter" is decided by P2OrgnCustGet.
                IList<ParameterBase> p = new DefaultParameter[] 
                {
                    new DefaultParameter(){Name ="@UserID",Value=userOrOrgId},
                    new DefaultParameter(){Name ="@PID",Value=pId},
                    new DefaultParameter(){Name ="@KeyWords",Value=keyWords},
                    new DefaultParameter(){Name = "@WFInstanceID",Value = wfInsId}
                };
                DataTable roleTable = DatabaseService.ExecuteDataTable("P2OrgnCustGet", p);
                return new ResponseMsg<DataTable>() { Data = roleTable };
            }
            catch (Exception ex)
            {
                return new ResponseMsg<DataTable>()
                {
                    success = false,
                    msg = ex.Message
                };
            }
        }
        /// <summary>
        /// No try/catch here, so a database error reaches the caller as an exception rather than as
        /// a failed ResponseMsg.
        /// </summary>
        public DataTable GetGSAssItem(int year, string orgId, string assItemPId, string AsstSortNO)
        {
            IList<ParameterBase> p = new DefaultParameter[] 
                {
                    new DefaultParameter(){Name ="@FiscalYear",Value=year},
                    new DefaultParameter(){Name ="@BPMOrgID",Value=orgId},
                    new DefaultParameter(){Name ="@PID",Value=assItemPId},
                    new DefaultParameter(){Name ="@AsstSortNO",Value=AsstSortNO}
                };
            return DatabaseService.ExecuteDataTable("P1GetCY02AsstItemNew ", p);
        }
        public DataTable GetContractFormInfo(string contractId)
        {
            IList<ParameterBase> p = new DefaultParameter[]{
                new DefaultParameter(){Name ="@p_ContractID",Value=contractId}
            };
            return DatabaseService.ExecuteDataTable("P1ContractInfoGet", p);
        }

        public DataTable GetContractBillInfo(string contractId)
        {
            IList<ParameterBase> p = new DefaultParameter[]{
                new DefaultParameter(){Name ="@p_ContractID",Value=contractId}
            };
            return DatabaseService.ExecuteDataTable("P1ContractInvoiceGet", p);
        }

        public ResponseMsg SaveContractBillInfo(string xml)
        {
            IList<ParameterBase> p = new DefaultParameter[]{
                new DefaultParameter(){Name ="@xml",Value=xml}
            };
            try
            {
                DatabaseService.ExecuteNonQuery("P1ContractInvoiceAddUpdate", p);
                return new ResponseMsg();
            }
            catch(Exception ex)
            {
                // Any failure, including one raised inside the stored procedure, comes back as
                // success = false with the exception message and no rethrow.
                return new ResponseMsg(){ success = false,msg=ex.Message};
            }
        }

        public ResponseMsg DeleteContractBillInfo(string billIds)
        {
            IList<ParameterBase> p = new DefaultParameter[]{
                new DefaultParameter(){Name ="@DeleteIDs",Value=billIds}
            };
            try
            {
                DatabaseService.ExecuteNonQuery("P1ContractInvoiceDelete", p);
                return new ResponseMsg();
            }
            catch (Exception ex)
            {
                return new ResponseMsg() { success = false, msg = ex.Message };
            }
        }

        /// <summary>
        /// The same parameter list is used for both queries, so both are filtered by the same
        /// workflow instance.
        /// </summary>
        public DataTable[] GetContractSettleBillInfo(string wfInstanceId)
        {
            IList<ParameterBase> p = new DefaultParameter[]{
                new DefaultParameter(){Name ="@WFInstanceID",Value=wfInstanceId}
            };
            var billTable = DatabaseService.ExecuteDataTable("P1ContractSettleBillGet", p);
            var detailTable = DatabaseService.ExecuteDataTable("P1ContractSettleBillDtlGet", p);
            // Callers rely on the order: index 0 is the bill header table and index 1 is the
            // detail table.
            return new DataTable[] { billTable, detailTable };  
        }

        public ResponseMsg SaveContractSettleBillInfo(string billBaseInfo, string billDetails)
        {
            TransactionOptions opt = new TransactionOptions();
            // The scope times out after 60 seconds, so a slow pair of saves aborts instead of
            // holding the transaction open.
            opt.Timeout = TimeSpan.FromSeconds(60);
            opt.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
            // Required joins an ambient transaction if the caller already has one; otherwise it
            // starts a new one.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, opt))
            {
                try
                {
                    // The base info is saved before the details; both helpers throw on error
                    // instead of returning a status, which is what lets the catch below skip
                    // Complete.
                    this.SaveContractSettleBillBaseInfo(billBaseInfo);
                    this.SaveContractSettleBillDetailsInfo(billDetails);
                    // Complete is reached only when both saves succeed; if it is not called,
                    // disposing the scope aborts the transaction, so a failed detail save leaves
                    // the base-info write uncommitted.
                    scope.Complete();
                    return new ResponseMsg();
                }
                catch (Exception ex)
                {
                    // This return runs inside the using block, so the scope is disposed without
                    // Complete and the transaction is rolled back before the message reaches the
                    // caller.
                    return new ResponseMsg() { success = false, msg = ex.Message };
                }
            }
        }

        /// <summary>
        /// Private and without error handling, so any exception propagates to
        /// SaveContractSettleBillInfo, which must see it to avoid completing the transaction.
        /// </summary>
        private void SaveContractSettleBillBaseInfo(string xml)
        {
            IList<ParameterBase> p = new DefaultParameter[]{
                new DefaultParameter(){Name ="@xml",Value=xml}
            };
            DatabaseService.ExecuteNonQuery("P1ContractSettleBillUpdate", p);
        }

        /// <summary>
        /// Same pattern as the base-info helper, but sends the detail XML to
        /// P1ContractSettleBillDtlUpdate; it must be called within the same scope to share the
        /// transaction.
        /// </summary>
        private void SaveContractSettleBillDetailsInfo(string xml)
        {
            IList<ParameterBase> p = new DefaultParameter[]{
                new DefaultParameter(){Name ="@xml",Value=xml}
            };
            DatabaseService.ExecuteNonQuery("P1ContractSettleBillDtlUpdate", p);
        }

        /// <summary>
        /// Runs outside any TransactionScope the method creates itself, so the deletion stands
        /// alone unless the caller already has an ambient transaction.
        /// </summary>
        public ResponseMsg DeleteContractSettleBillDetails(string detailIds)
        {
            IList<ParameterBase> p = new DefaultParameter[]{
                new DefaultParameter(){Name ="@DeleteIDs",Value=detailIds}
            };
            try
            {
                DatabaseService.ExecuteNonQuery("P1ContractSettleBillDtlDelete", p);
                return new ResponseMsg();
            }
            catch (Exception ex)
            {
                return new ResponseMsg() { success = false, msg = ex.Message };
            }
        }


        /// <summary>
        /// 获取年度表内补助明细表《5商审公司文件修改意见》
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public DataTable GSBankAssist(string orgId, string date)
        {
            // date is passed as a string, so its format must be one that P9GetOrgnAcct_1002_01_Bln
            // can interpret as @ReportDate.
            IList<ParameterBase> p = new DefaultParameter[]{
                new DefaultParameter(){Name ="@OrgID", Value=orgId},
                new DefaultParameter(){Name ="@ReportDate", Value=date}
            };
            return DatabaseService.ExecuteDataTable("P9GetOrgnAcct_1002_01_Bln", p); 
        }

        /// <summary>
        /// 获取预算指标值
        /// </summary>
        /// <param name="year"></param>
        /// <param name="orgId"></param>
        /// <returns></returns>
        public IEnumerable<BudgetValue> GetBudgetFiscalYearOrgBudgetIndicators(int year, string orgId)
        {
            IList<ParameterBase> p = new DefaultParameter[]
            {
                new DefaultParameter(){Name ="@p_BudgeYear",Value=year},
                new DefaultParameter(){Name ="@p_OrgID",Value=orgId},
            };

            // The result is typed as IEnumerable<BudgetValue>, so rows are mapped to BudgetValue
            // by ExecuteReader rather than returned as a DataTable.
            return DatabaseService.ExecuteReader<BudgetValue>("P1GetBudgeValueByBudgeYear", p);
        }

        /// <summary>
        /// 出差人员日常报销明细查询表 
        /// </summary>
        /// <param name="startDT">开始日期</param>
        /// <param name="endDT">结束日期</param>
        /// <param name="orgIds">分公司组织ID</param>
        /// <returns></returns>
        public ResponseMsg<DataTable> TravelExpenseSearch(DateTime startDT, DateTime endDT, string orgIds)
        {
            try
            {
                // The organisation IDs are sent as one string in @p_OrgIDs, so several branches
                // can be queried in a single call.
                IList<ParameterBase> p = new DefaultParameter[]
                {
                    new DefaultParameter(){Name ="@p_StartDT",Value=startDT},
                    new DefaultParameter(){Name ="@p_EndDT",Value=endDT},
                    new DefaultParameter(){Name ="@p_OrgIDs",Value=orgIds},
                };

                var result = DatabaseService.ExecuteDataTable("P1Report_1141_chailvfei", p);
                return new ResponseMsg<DataTable>() { Data = result };
            }
            catch (Exception ex)
            {
                return new ResponseMsg<DataTable>()
                {
                    success = false,
                    msg = ex.Message
                };
            }
        }

        /// <summary>
        /// 员工工资资金真实性审核查询表
        /// </summary>
        /// <param name="startDT">开始日期</param>
        /// <param name="endDT">结束日期</param>
        /// <param name="orgIds">分公司组织ID</param>
        /// <returns></returns>
        public ResponseMsg<DataTable> StaffSalarySearch(DateTime startDT, DateTime endDT, string orgIds)
        {
            try
            {
                // Same inputs as TravelExpenseSearch, but sent under the names @BDate, @EDate and
                // @OrgID that P9GetOrgnAcct_2211_Bln_Detail uses.
                IList<ParameterBase> p = new DefaultParameter[]
                {
                    new DefaultParameter(){Name ="@BDate",Value=startDT},
                    new DefaultParameter(){Name ="@EDate",Value=endDT},
                    new DefaultParameter(){Name ="@OrgID",Value=orgIds},
                };

                var result = DatabaseService.ExecuteDataTable("P9GetOrgnAcct_2211_Bln_Detail", p);
                return new ResponseMsg<DataTable>() { Data = result };
            }
            catch (Exception ex) 
            {
                return new ResponseMsg<DataTable>()
                {
                    success = false,
                    msg = ex.Message
                };
            }
        }

        /// <summary>
        /// 根据预算年度获取任务ID
        /// </summary>
        /// <param name="year"></param>
        /// <returns>任务ID</returns>
        public string GetBudgetTaskId(int year)
        {
            IList<ParameterBase> p = new DefaultParameter[]
            {
                new DefaultParameter(){Name ="@p_BudgeYear",Direction= JalriMex.BPM.DataAccess.Common.Direction.Input ,Value=year},
                new DefaultParameter(){Name ="@p_BudgeTaskType",Direction= JalriMex.BPM.DataAccess.Common.Direction.Input,Value=0},
            };
            var result = DatabaseService.ExecuteDataTable("P1GetBudgeTaskInfo", p);
            // A null table and an empty table are treated alike and fall through to the
            // empty-string return.
            if (result != null && result.Rows.Count>0)
            {
                // Only the first row is used; if several tasks match, the rest are ignored, and a
                // DBNull BudgeTaskID comes back as null rather than as an empty string.
                return result.AsEnumerable().First().Field<string>("BudgeTaskID");
            }
            // An empty string means "no task found", so callers should test for it rather than for
            // null.
            return string.Empty;
        }

        /// <summary>
        /// 根据单位获取单位下系统角色和岗位的信息
        /// </summary>
        /// <param name="orgId"></param>
        /// <returns></returns>
        public ResponseMsg<DataTable> GetUserByDuty(string orgId)
        {
            try
            {
                // This is the only input; the role and post information comes entirely from
                // P1GetUserByOrg.
                IList<ParameterBase> p = new DefaultParameter[]
                {
                    new DefaultParameter(){Name ="@orgid ",Value=orgId},
                };

                var result = DatabaseService.ExecuteDataTable("P1GetUserByOrg", p);
                return new ResponseMsg<DataTable>() { Data = result };
            }
            catch (Exception ex)
            {
                return new ResponseMsg<DataTable>()
                {
                    success = false,
                    msg = ex.Message
                };
            }
        }
    }
}
