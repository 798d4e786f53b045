/*
 * A partial service class in which each method packs its inputs into DefaultParameter lists or an
 * XML string and runs a named stored procedure through DatabaseService. The contract settlement
 * part reads a bill header and its detail rows with one shared parameter list, saves both inside a
 * single transaction, and turns a saved bill into one invoice record by summing the detail
 * amounts. Dictionary lookups can be narrowed to the IDs listed in a form template item's Extends
 * field. Methods returning ResponseMsg report failures through success and msg. Most of the others
 * let database exceptions reach the caller.
 */
using LORROVAN.Model;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.FormObject;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Xml.Linq;

namespace LORROVAN.Manager
{
    public partial class RENREVANService : IRENREVANService
    {
        #region 获取职员列表

        /// <summary>
        /// Both identity values are passed unchanged to P1GetEmployee, and the rows are mapped to
        /// CYEmployee by ExecuteReader.
        /// </summary>
        public IEnumerable<CYEmployee> GetAllEmployes(string IdentityType, string IdentityID)
        {
            List<ParameterBase> config = new List<ParameterBase>()
                        {
                            new DefaultParameter() { Name = "@IdentityType", Value = IdentityType, Direction = Direction.Input}
                            ,new DefaultParameter() { Name = "@IdentityID", Value = IdentityID, Direction = Direction.Input}
                        };

            return DatabaseService.ExecuteReader<CYEmployee>("P1GetEmployee", config);
        }

        /// <summary>
        /// The whole list goes to the procedure in one call as a single XML document built by
        /// Utility.Serializer.
        /// </summary>
        public bool UpdateEmployeeSignature(IEnumerable<CYEmployee> list)
        {
            string xml = Utility.Serializer<CYEmployee>(list);
            List<ParameterBase> config = new List<ParameterBase>()
                             {
                                   new DefaultParameter(){ Name="@XML",Value=xml, Direction=Direction.Input}
                             };
            DatabaseService.ExecuteNonQuery("P1EmployeeSignatureUpdate", config);
            // The result is true whenever the call returns; a database error surfaces as an
            // exception, never as false.
            return true;
        }
        #endregion


        /// <summary>
        /// The dictionary entries become procedure parameters through BuildParameter, and any
        /// exception comes back as success = false with the exception message.
        /// </summary>
        public ResponseMsg<DataTable> GetBudgetQuery(IDictionary parameters)
        {
            try
            {
                IList<ParameterBase> config = BuildParameter(parameters);
                DataTable resultTable = DatabaseService.ExecuteDataTable("P1ReportGenerateBudgeSummary", config);
                // An empty result, with no columns and no rows, is named "table1". Any other
                // result keeps the name that ExecuteDataTable gave it.
                if (resultTable.Columns.Count == 0 && resultTable.Rows.Count == 0)
                {
                    resultTable.TableName = "table1";
                }
                return new ResponseMsg<DataTable>()
                {
                     Data = resultTable,
                     msg = "所在部门无分管的主责科目"
                };
            }
            catch(Exception ex)
            {
                return new ResponseMsg<DataTable>()
                {
                    success=false,
                    msg = ex.Message
                };
            }
        }

        /// <summary>
        /// This follows the same parameter and error pattern as GetBudgetQuery, but it runs the
        /// stage report procedure and leaves msg unset on success.
        /// </summary>
        public ResponseMsg<DataTable> SearchDepartMonthCostBudget(IDictionary parameters)
        {
            try
            {
                IList<ParameterBase> config = BuildParameter(parameters);

                DataTable resultTable = DatabaseService.ExecuteDataTable("P1ReportGenerateBudgeStage", config);
                return new ResponseMsg<DataTable>()
                {
                    Data = resultTable
                };
            }
            catch(Exception ex)
            {
                return new ResponseMsg<DataTable>()
                {
                    success = false,
                    msg = ex.Message
                };
            }
        }

        #region 合同结算单
        /// <summary>
        /// One parameter list feeds both procedures. Data[0] is the bill header and Data[1] holds
        /// its detail rows, and InsertContractInvoiceRecord depends on that order.
        /// </summary>
        public ResponseMsg<DataTable[]> GetContractBillFormInfo(IDictionary parameters)
        {
            try
            {
                IList<ParameterBase> config = BuildParameter(parameters);
                DataTable resultBaseInfo = DatabaseService.ExecuteDataTable("P1ContractSettleBillInvoiceGet", config);
                DataTable resultDetailsInfo = DatabaseService.ExecuteDataTable("P1ContractSettleBillInvoiceDtlGet", config);
                return new ResponseMsg<DataTable[]>()
                {
                    Data = new DataTable[] { resultBaseInfo, resultDetailsInfo }
                };
            }
            catch (Exception ex)
            {
                return new ResponseMsg<DataTable[]>() { success = false, msg = ex.Message };
            }
        }

        /// <summary>
        /// The header XML and the detail XML are written as one unit, so either both inserts commit
        /// or neither does.
        /// </summary>
        public ResponseMsg SaveContractBillFormInfo(string baseInfo, string detailsInfo)
        {
            // The scope is Required, so it joins an ambient transaction if one exists. Work is
            // read-committed and limited to 60 seconds.
            TransactionOptions options = new TransactionOptions() { Timeout = TimeSpan.FromSeconds(60), IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted };
            TransactionScope tran = new TransactionScope(TransactionScopeOption.Required, options);
            try
            {
                this.SaveContractBillFormBaseInfo(baseInfo);
                this.SaveContractBillFormDetailsInfo(detailsInfo);
                // Complete is reached only when both saves succeed. If either one throws, the
                // scope is disposed without Complete and the inserts roll back.
                tran.Complete();
                return new ResponseMsg();
            }
            catch (Exception ex)
            {
                return new ResponseMsg() { success = false, msg = ex.Message };
            }
            finally
            {
                // Disposing in finally ends the scope on every path, including the early return
                // inside the catch.
                tran?.Dispose();
            }
        }

        private void SaveContractBillFormBaseInfo(string xml)
        {
            IList<ParameterBase> config = new DefaultParameter[] 
            {
                new DefaultParameter() { Name = "@XML", Value = xml, Direction = Direction.Input }
            };
            DatabaseService.ExecuteNonQuery("P1ContractSettleBillInvoiceAdd", config);
        }

        /// <summary>
        /// This is the detail counterpart of SaveContractBillFormBaseInfo and runs second inside
        /// the same transaction scope.
        /// </summary>
        private void SaveContractBillFormDetailsInfo(string xml)
        {
            IList<ParameterBase> config = new DefaultParameter[] 
            {
                new DefaultParameter() { Name = "@XML", Value = xml, Direction = Direction.Input }
            };
            DatabaseService.ExecuteNonQuery("P1ContractSettleBillInvoiceDtlAdd", config);
        }

        /// <summary>
        /// 合同结算单-删除某合同结算单明细数据
        /// </summary>
        /// <param name="parameters">contractBillInvoiceDetailId:合同结算票据明细GUID</param>
        /// <returns></returns>
        public ResponseMsg DeleteContractBillDetailsInfo(IDictionary parameters)
        {
            try
            {
                // The dictionary is expected to carry the detail GUID named in the summary.
                // BuildParameter turns it into the procedure's parameters.
                IList<ParameterBase> config = BuildParameter(parameters);
                DatabaseService.ExecuteNonQuery("P1ContractSettleBillInvoiceDtlDelete", config);
                return new ResponseMsg();
            }
            catch (Exception ex)
            {
                return new ResponseMsg() { success = false, msg = ex.Message };
            }
        }


        /// <summary>
        /// The bill is loaded by workflow instance ID, and one ContractInvoice record is built from
        /// its header and the total of its details.
        /// </summary>
        public ResponseMsg InsertContractInvoiceRecord(string wfInsId)
        {
            IDictionary parameters = new Hashtable();
            parameters.Add("WFInstanceID", wfInsId);
            var getRef = this.GetContractBillFormInfo(parameters);
            // A record is created only when the read succeeds, returns both tables, has exactly
            // one header row and at least one detail row. Every other case falls through to the
            // bare failure below.
            if (getRef.success)
            {
                if (getRef.Data != null && getRef.Data.Length == 2)
                {
                    if (getRef.Data[0].Rows.Count == 1)
                    {
                        if (getRef.Data[1].Rows.Count > 0)
                        {
                            // A fresh GUID is generated on each call, so calling twice for the
                            // same workflow builds two records with different IDs.
                            var invoiceId = Guid.NewGuid().ToString();
                            object invoiceItem = getRef.Data[0].Rows[0]["InvoiceItem"];
                            object contractId = getRef.Data[0].Rows[0]["ContractID"];
                            object bllingDt = getRef.Data[0].Rows[0]["InvoiceDT"];
                            // Every detail row's InvoiceMoney is summed. For example, rows of
                            // 100.50 and 20 give an InvoiceMoney of 120.50.
                            decimal invoiceAmt = 0M;
                            foreach (DataRow row in getRef.Data[1].Rows)
                            {
                                invoiceAmt += (decimal)row.Field<decimal>("InvoiceMoney");
                            }
                            // This produces <root><ContractInvoice>…</ContractInvoice></root>.
                            // SetElementValue adds one child per field, named as written here.
                            XElement xe = new XElement("root");
                            {
                                XElement element = new XElement("ContractInvoice");
                                element.SetElementValue("ContractInvoiceID", invoiceId);                    //合同结算ID
                                element.SetElementValue("InvoiceItem", invoiceItem);                        //专业类型
                                element.SetElementValue("ContractID", contractId);
                                element.SetElementValue("BillingDT", bllingDt);
                                element.SetElementValue("InvoiceMoney", invoiceAmt);            //本次金额
                                xe.Add(element);
                            }
                            string xml = xe.ToString();
                            // The result of SaveContractBillInfo becomes this method's result.
                            return this.SaveContractBillInfo(xml);
                        }
                    }
                }
            }
            // This failure carries no msg, so callers cannot tell which precondition was not met.
            return new ResponseMsg() { success = false };
        }
        #endregion
        #region 将数据记录到数据字典
        /// <summary>
        /// The organisation nature defaults to 法人单位 and is sent as its integer value.
        /// </summary>
        public CYOrg GetParentOrg(string orgId, OrgNature orgSort = OrgNature.法人单位)
        {
            List<ParameterBase> config = new List<ParameterBase>() 
            {
                new DefaultParameter(){ Name="@OrgSort", Value = (int) orgSort, Direction = Direction.Input }, 
                new DefaultParameter(){ Name="@OrgID", Value = (object) orgId, Direction = Direction.Input } 
            };

            var data = DatabaseService.ExecuteReader<CYOrg>("P1GetParentOrg", config);

            // This returns the first matching organisation, or null when the procedure returns no
            // rows.
            return data.FirstOrDefault();
        }

        /// <summary>
        /// The OrgID and ResourceTypeID of the first item stand for the whole batch, and the first
        /// item's OrgID is mapped to its parent organisation.
        /// </summary>
        public bool AddToCommonDictItem(IEnumerable<CommonDictItem> dictItems)
        {
            //将数据插入到数据字典之前必须对部门的ID进行处理
            //处理规则假设为和编辑为例：
            //例如当前登录用户部门为编辑，而所有的自定义选项都是插入到流程公司
            //因此我们必须先根据部门ID查找到上一级的公司ID，将公式ID存储到数据字典的表格之中
            //这样才可以正常显示
            string orgId = dictItems.First().OrgID;
            // First throws on an empty sequence, and this happens before the try, so the exception
            // reaches the caller instead of turning into false.
            string resourceTypeId=dictItems.First().ResourceTypeID;
            string dictItemId = string.Empty;
            CYOrg org = this.GetParentOrg(orgId);
            // Every item's ID is joined with a trailing comma. IDs "a" and "b" give "a,b,".
            foreach (var item in dictItems)
            {
                dictItemId += item.DictItemID + ",";
            }
            // org.OrgID is read outside the try, so a null from GetParentOrg also throws to the
            // caller.
            List<ParameterBase> configs = new List<ParameterBase>()
                {
                        new DefaultParameter(){  Name = "@p_OrgID", Value = org.OrgID, Direction = Direction.Input},
                        new DefaultParameter(){  Name = "@p_ResourceTypeID", Value = resourceTypeId, Direction = Direction.Input},
                        new DefaultParameter(){  Name = "@p_DictItemID", Value = dictItemId, Direction = Direction.Input}
                };
            // Only the procedure call is guarded. Any database error becomes false and the
            // exception itself is dropped.
            try
            {
                DatabaseService.ExecuteNonQuery("P1AddCommDictItem", configs);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region 共用服务接口
        /// <summary>
        /// 添加了过滤选项
        /// </summary>
        /// <param name="resourceTypeId"></param>
        /// <returns></returns>
        public IEnumerable<DictItemEx> GetResourceByResourceTypeIDEx(string resourceTypeId, string pid, string identityId, string formTemplateItemId)
        {
            //我们希望的机制是，如果有formTemplateItemId那么就按照这样的方法从数据库获取数据，如果为空就获取全部
            IList<ParameterBase> config = new DefaultParameter[]
            {
                    new DefaultParameter(){  Name="@p_ResourceTypeID", Direction=Direction.Input, Value=resourceTypeId},
                    new DefaultParameter(){  Name="@p_IdentityID", Direction=Direction.Input, Value=identityId},
                    new DefaultParameter(){  Name="@p_PDictItemID", Direction=Direction.Input, Value=pid}
            };
            // The parent item ID, the identity and the resource type go to the procedure. The form
            // template item ID is used only afterwards, in memory.
            var list = DatabaseService.ExecuteReader<DictItemEx>("P1GetResourceByResourceTypeIDEx", config);
            // A null, empty or whitespace-only formTemplateItemId returns the full list
            // unfiltered.
            if (!string.IsNullOrWhiteSpace(formTemplateItemId))
            {
                return this.FilterDictItemEx(list, formTemplateItemId);
            }
            else
            {
                return list;
            }
        }
        #endregion

        #region 获取员工的所有出差任务
        /// <summary>
        /// The employee ID is the only input, and the rows are mapped to TravelRequestInfo.
        /// </summary>
        public IEnumerable<TravelRequestInfo> GetTravelRequestCodeByEmployeeId(string employeeId)
        {
            IList<ParameterBase> config = new DefaultParameter[]
            {
                    new DefaultParameter(){  Name = "@EmployeeID", Direction = Direction.Input, Value = employeeId }
            };

            var result = DatabaseService.ExecuteReader<TravelRequestInfo>("P1GetTravelRequestCode", config);
            return result;
        }
        #endregion

        #region 获取员工的所有会议
        /// <summary>
        /// These rows are also mapped to TravelRequestInfo, filtered by department ID.
        /// </summary>
        public IEnumerable<TravelRequestInfo> GetMeetingAskRequest(string DeptID)
        {
            IList<ParameterBase> config = new DefaultParameter[]
            {
                    new DefaultParameter(){  Name = "@DeptID", Direction = Direction.Input, Value = DeptID}
            };
            return DatabaseService.ExecuteReader<TravelRequestInfo>("P1GetMeetingAskRequest", config);
        }
        /// <summary>
        /// The procedure is called with no parameters and returns every row it produces as
        /// MeetingAsk.
        /// </summary>
        public IEnumerable<MeetingAsk> GetZbhysqWF()
        {
            return DatabaseService.ExecuteReader<MeetingAsk>("P1GetZbhysqWF");
        }
        #endregion

        #region 关闭会议审批流程
        /// <summary>
        /// Both the instance ID and the isClose flag go to the procedure. The result is always
        /// true, and failures arrive as exceptions.
        /// </summary>
        public bool CloseWorkFlow(string wfInsId, bool isClose)
        {
            IList<ParameterBase> config = new DefaultParameter[]
            {
                    new DefaultParameter(){  Name = "@wfInsId",Direction = Direction.Input,Value = wfInsId},
                    new DefaultParameter(){  Name="@isClose", Direction=Direction.Input, Value=isClose}
            };

            DatabaseService.ExecuteNonQuery("P1CloseWorkFlow", config);
            return true;
        }
        #endregion

        #region 获取员工的所有出国任务
        /// <summary>
        /// The procedure is called with no parameters and returns every row it produces as
        /// TravelRequestInfo.
        /// </summary>
        public IEnumerable<TravelRequestInfo> GetAbroadAskRequest()
        {
            return DatabaseService.ExecuteReader<TravelRequestInfo>("P1GetAbroadAskRequest");
        }
        #endregion

        /// <summary>
        /// The given list is changed in place and also returned, so the caller's list loses the
        /// filtered items too.
        /// </summary>
        private IList<DictItemEx> FilterDictItemEx(IList<DictItemEx> list, string formTemplateItemId)
        {            
            //首先获取到符合formTemplateItemId条件的目标数据项
            var sets = this.GetFormTemplateItemExs(formTemplateItemId);
            // An empty ID set, meaning no template item had any Extends values, leaves the list
            // untouched rather than emptying it.
            if (sets.Count > 0)
            {
                // Items to drop are collected first and removed afterwards, because removing from
                // a List while a foreach is enumerating it throws InvalidOperationException.
                IList<DictItemEx> toRemove = new List<DictItemEx>();
                foreach (var item in list)
                {
                    // Matching uses the HashSet's default string comparer, which is ordinal and
                    // case-sensitive.
                    if (!sets.Contains(item.DictItemID))
                    {
                        toRemove.Add(item);
                    }
                }
                if (toRemove.Count > 0)
                {
                    foreach (var rm in toRemove)
                    {
                        list.Remove(rm);
                    }
                }
            }
            return list;
        } 

        /// <summary>
        /// This builds the set of allowed dictionary item IDs from the Extends text of every
        /// template item the lookup returns.
        /// </summary>
        private HashSet<string> GetFormTemplateItemExs(string formTemplateItemId)
        {
            HashSet<string> sets = new HashSet<string>();
            var query = this.GetFormTemplateItemById(formTemplateItemId);
            foreach (var item in query)
            {
                //根据域中的配置来进行处理
                if (!string.IsNullOrWhiteSpace(item.Extends))
                {
                    //将其中的值进行分割                        
                    var parts = item.Extends.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // Duplicates across items are stored once. Extends "a;b" and "b,c" give {a, b,
                    // c}, and empty pieces such as those in "a;;b" are skipped.
                    foreach (var p in parts)
                    {
                        if (!sets.Contains(p))
                        {
                            sets.Add(p);
                        }
                    }
                }
            }
            return sets;
        }

        #region 获取数据项列表接口
        public IEnumerable<FormTemplateItemEx> GetFormTemplateItemById(string formTemplateItemId)
        {
            IList<ParameterBase> config = new DefaultParameter[] 
            {
                new DefaultParameter()
                {
                    Name = "@p_FormTemplateItemIDs",
                    Direction =  Direction.Input,
                    Value = formTemplateItemId
                }
            };
            var list = DatabaseService.ExecuteReader<FormTemplateItemEx>("P1GetFormTemplateItemEx", config);
            return list;
        }
        #endregion

        /// <summary>
        /// 根据国家类型和费用类型获取相关的定额
        /// </summary>
        /// <param name="countryId">国家ID</param>
        /// <param name="costTypeId">费用类别ID</param>
        /// <returns>费用定额标准集合</returns>
        public IEnumerable<CostStandardEntity> GetCostStandard(string countryId, string costTypeId)
        {
            // Both IDs are passed as given, and ExecuteReader maps the rows to CostStandardEntity.
            IList<ParameterBase> config = new DefaultParameter[] 
            {
                new DefaultParameter()
                {
                    Name = "@p_CountryID",
                    Direction =  Direction.Input,
                    Value = countryId
                },
                new DefaultParameter()
                {
                    Name = "@p_CostTypeID",
                    Direction =  Direction.Input,
                    Value = costTypeId
                }
            };
            var list = DatabaseService.ExecuteReader<CostStandardEntity>("P1CostStandardGet", config);
            return list;
        }

        /// <summary>
        /// The employee ID goes to P1GetUserDutyByEmployeeID, and the rows are mapped to CYDuty.
        /// </summary>
        public IEnumerable<CYDuty> GetEmployeeDuties(string employeeId){
	        IList<ParameterBase> config = new DefaultParameter[] {
		        new DefaultParameter(){  Name="@EmployeeId", Direction=Direction.Input, Value=employeeId}
	        };
	        var list= DatabaseService.ExecuteReader<CYDuty>("P1GetUserDutyByEmployeeID", config);

	        return list;
        }
    }
}
