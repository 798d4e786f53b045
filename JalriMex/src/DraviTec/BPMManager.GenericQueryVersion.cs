/*
 * Exposes workflow, budget, voucher, form-template, attachment, user-mapping, holiday and
 * accounting-department operations on BPMManager, and each method forwards its arguments to a
 * single remote operation through ExecuteGenericQuery. The first type argument of that call picks
 * the service contract, which is IBPMService everywhere except one GetUserCodeBYExternalUserCode
 * overload that uses IAuthorizationService, and the second fixes the result type. Wrapper inputs
 * are unwrapped to their Original... objects, and returned sequences are materialized with ToList
 * or ToArray, inside the lambda, so that work happens only when the lambda is run. Out and ref
 * results travel through locals that are copied back after the call, because a C# lambda cannot
 * capture out or ref parameters. Apart from two auto-properties, this part of the class keeps no
 * state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
using JalriMex.ApplicationServices;
using JalriMex.BPMObject;
using JalriMex.ReportObject;
using JalriMex.FormObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.Service.Utility;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// BPMManager.Designer,对工作流的业务封装
    /// </summary>
    public partial class BPMManager : IBPMManager
    {
        #region 预算
        /// <summary>
        /// 更新部门预算分配方案
        /// </summary>
        /// <returns></returns>
        public bool UpdateBudgeDuty(BudgeDutyWrapper budgeDuty)
        {
            // Unwraps the wrapper to OriginalBudgeDuty inside the lambda, so the service receives
            // the unwrapped object and not the wrapper; a null budgeDuty throws
            // NullReferenceException only when ExecuteGenericQuery runs the lambda. The service's
            // bool is returned unchanged.
            bool c = this.ExecuteGenericQuery<IBPMService, bool>(client => client.UpdateBudgeDuty(budgeDuty.OriginalBudgeDuty));
            return c;
        }

        /// <summary>
        /// 作废部门预算分配方案
        /// </summary>
        /// <returns></returns>
        public bool CancelBudgetMainDuty(string budgeDutyId)
        {
            // The id is forwarded as given, with no null or empty check in this method.
            bool c = this.ExecuteGenericQuery<IBPMService, bool>(client => client.CancelBudgetMainDuty(budgeDutyId));
            return c;
        }

        /// <summary>
        /// 未审批用户工单_预算(分页排序查询)
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="pageRow">当前页从第几条开始</param>
        /// <param name="orderField">排序字段</param>
        /// <param name="orderType">排序规则(True为升序，False为降序)</param>
        /// <param name="strWhere">自定义查询条件(输入格式为WorkflowTemplate.Name='年度财务预算表' AND PreTaskTempId IS NULL)</param>
        /// <param name="count">总记录数</param>
        /// <returns></returns>
        public List<WFTaskInstanceExt> GetWFTasksByWhere(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, out int count)
        {
            // Setting the out parameter first gives it a defined value of 0 even if the lambda
            // never assigns count1.
            count = 0;
            // Stands in for count because a C# lambda cannot capture an out parameter; the service
            // writes into this local, and it is copied to count after the call.
            int count1 = 0;
            // ToList runs inside the lambda so the service result becomes the
            // List<WFTaskInstanceExt> that the generic call is typed for. pageRow is a starting
            // row, so a caller paging by page index must work out the row from pageSize itself;
            // nothing here converts a page number.
            List<WFTaskInstanceExt> result = this.ExecuteGenericQuery<IBPMService, List<WFTaskInstanceExt>>(client => client.GetWFTasksExtByWhere(userId, pageSize, pageRow, orderField, orderType, strWhere, out count1).ToList());
            // Copied only after ExecuteGenericQuery returns; if the lambda was never run, count
            // remains 0.
            count = count1;
            return result;
        }

        /// <summary>
        /// 未审批用户工单_预算(分页排序包含查询)
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="pageRow">当前页从第几条开始</param>
        /// <param name="orderField">排序字段</param>
        /// <param name="orderType">排序规则(True为升序，False为降序)</param>
        /// <param name="strWhere">自定义查询条件(输入格式为WorkflowTemplate.Name='年度财务预算表' AND PreTaskTempId IS NULL)</param>
        /// <param name="keyWords">关键字在工单标题，流程名称，工单编码，功能模块中查询</param>
        /// <param name="count">总记录数</param>
        /// <returns></returns>
        public List<WFTaskInstanceExt> GetWFTasksByKeywords(
            string userId,
            int pageSize,
            int pageRow,
            string orderField,
            bool orderType,
            string strWhere,
            string keyWords,
            out int count)
        {
            // Same out-parameter pattern as GetWFTasksByWhere: count is defined up front and the
            // service fills count1.
            count = 0;
            int count1 = 0;
            // Same shape as GetWFTasksByWhere with keyWords added after strWhere. Both strings are
            // handed to the service exactly as given, and the argument order must stay aligned
            // with the service signature because all of them are strings.
            List<WFTaskInstanceExt> result = this.ExecuteGenericQuery<IBPMService, List<WFTaskInstanceExt>>(client => client.GetWFTasksByKeywords(userId, pageSize, pageRow, orderField, orderType, strWhere, keyWords, out count1).ToList());
            // Copies the total that the service wrote into count1.
            count = count1;
            return result;
        }

        /// <summary>
        /// 根据工作流模版ID查询绑定的所有单据模版
        /// </summary>
        /// <param name="wfTemplateID">条件-工作流模版ID</param>
        /// <returns></returns>
        public List<FormTemplate> GetFormTemplatesByWFTemlateID(string wfTemplateID)
        {
            // The id is forwarded unchanged, and ToList turns the returned sequence into a List.
            List<FormTemplate> result = this.ExecuteGenericQuery<IBPMService, List<FormTemplate>>(client => client.GetFormTemplatesByWFTemlateID(wfTemplateID).ToList());
            return result;
        }
        #endregion

        #region 生成凭证
        /// <summary>
        /// 创建凭证
        /// </summary>
        /// <param name="wfTaskInstanceID">条件-工作流任务模版ID</param>
        /// <param name="formInstanceID">表单实例ID</param>
        /// /// <param name="name">表格名</param>
        public bool CreateCertificate(string wfTaskInstanceID, string formInstanceID, string name)
        {
            // The three strings are passed positionally in the order wfTaskInstanceID,
            // formInstanceID, name; swapping two of them would still compile. The service's bool
            // is returned as is.
            bool result = this.ExecuteGenericQuery<IBPMService, bool>(client => client.CreateCertificate(wfTaskInstanceID, formInstanceID, name));
            return result;
        }

        /// <summary>
        /// 预览凭证
        /// </summary>
        /// <param name="formInstanceID">表单实例ID</param>
        /// <returns></returns>
        public List<Certificate> PreviewCertificate(string formInstanceID)
        {
            // ToList inside the lambda produces the List<Certificate> that the generic call is
            // typed for.
            List<Certificate> result = this.ExecuteGenericQuery<IBPMService, List<Certificate>>(client => client.PreviewCertificate(formInstanceID).ToList());
            return result;
        }
        #endregion

        #region 记账项目
        /// <summary>
        /// 批量添加单据模版与表明对应
        /// </summary>
        /// <param name="formTemplateVch">要添加的单据模版与表明对应</param>
        /// <returns></returns>
        public bool AddFormTemplateVch(IEnumerable<FormTemplateVchWrapper> formTemplateVch)
        {
            // Each wrapper is projected to its OriginalFormTemplateVch and collected into an array
            // inside the lambda, so formTemplateVch is enumerated only when the lambda runs. A
            // null sequence throws ArgumentNullException from Select at that point.
            bool result = this.ExecuteGenericQuery<IBPMService, bool>(client => client.AddFormTemplateVch(formTemplateVch.Select(s => s.OriginalFormTemplateVch).ToArray()));
            return result;
        }

        /// <summary>
        /// 批量删除表明
        /// </summary>
        /// <param name="formTemplateVchIDs">要删除单据模版与表明对应的Vch</param>
        /// <returns></returns>
        public bool DeleteFormTemplateVch(string formTemplateVchIDs)
        {
            // The ids arrive as one string, and this method does no splitting; the service gets
            // the string unchanged.
            bool result = this.ExecuteGenericQuery<IBPMService, bool>(client => client.DeleteFormTemplateVch(formTemplateVchIDs));
            return result;
        }

        /// <summary>
        /// 获取单据模版
        /// </summary>
        /// <param name="formTemplateIds">单据模版主键</param>
        /// <returns></returns>
        public FormTemplateEx[] GetFormTemplateEx(string formTemplateIds)
        {
            // The result type is already an array, so there is no ToList step; the array from the
            // service is returned directly.
            FormTemplateEx[] result = this.ExecuteGenericQuery<IBPMService, FormTemplateEx[]>(client => client.GetFormTemplateEx(formTemplateIds));
            return result;
        }

        /// <summary>
        /// 新建单据模版
        /// </summary>
        /// <param name="formTemplateExs">单据模版</param>
        /// <returns></returns>
        public bool AddFormTemplateEx(IEnumerable<FormTemplateEx> formTemplateExs)
        {
            // ToArray enumerates formTemplateExs once, when the lambda runs. Unlike
            // AddFormTemplateVch, the elements are not wrappers and are sent as they are.
            bool result = this.ExecuteGenericQuery<IBPMService, bool>(client => client.AddFormTemplateEx(formTemplateExs.ToArray()));
            return result;
        }

        /// <summary>
        /// 修改单据模版
        /// </summary>
        /// <param name="formTemplateExs">单据模版</param>
        /// <returns></returns>
        public bool UpdateFormTemplateEx(IEnumerable<FormTemplateEx> formTemplateExs)
        {
            // Same conversion as AddFormTemplateEx: the sequence is copied into an array inside
            // the lambda and sent whole.
            bool result = this.ExecuteGenericQuery<IBPMService, bool>(client => client.UpdateFormTemplateEx(formTemplateExs.ToArray()));
            return result;
        }

        /// <summary>
        /// 删除单据模版
        /// </summary>
        /// <param name="formTemplateExIds">单据模版ids</param>
        /// <returns></returns>
        public bool DeleteFormTemplateEx(string formTemplateExIds)
        {
            // The id string is passed through unchanged, and the service's bool is returned.
            bool result = this.ExecuteGenericQuery<IBPMService, bool>(client => client.DeleteFormTemplateEx(formTemplateExIds));
            return result;
        }
        #endregion

        #region 生成凭证条目记账项目明晰ForPrint
        /// <summary>
        /// 批量返回基础凭证分录列表
        /// </summary>
        /// <param name="formTemlateID">表单模选ID</param>
        /// <param name="taskTempalteID">工作流任务模版ID</param>
        /// <returns></returns>
        public List<FormTemplateVch> GetFormTemplateVchList(string formTemlateID, string taskTempalteID)
        {
            // Both ids are forwarded in the order formTemlateID, taskTempalteID, and the result is
            // converted with ToList.
            List<FormTemplateVch> result = this.ExecuteGenericQuery<IBPMService, List<FormTemplateVch>>(client => client.GetFormTemplateVchList(formTemlateID, taskTempalteID).ToList());
            return result;
        }

        #region 打印凭证
        /// <summary>
        /// 获取指定工单、表单绑定列的凭证(准备打印)
        /// </summary>
        public List<FormTemplateVch> GetCertificateItems(
            string workInstanceID,
            string formTemlateID,
            string taskTempalteID)
        {
            // Three string ids are passed positionally, workInstanceID first, and the returned
            // entries are materialized as a List.
            List<FormTemplateVch> result = this.ExecuteGenericQuery<IBPMService, List<FormTemplateVch>>(client => client.GetCertificateItems(workInstanceID, formTemlateID, taskTempalteID).ToList());
            return result;
        }
        #endregion

        #region 记账明细查询
        /// <summary>
        /// 返回基础凭证条目
        /// </summary>
        /// <param name="workInstanceID">工作流实例ID</param>
        /// <param name="wfTaskTemplateID">工作流任务模版ID</param>
        /// <returns></returns>
        public List<Journalizing> GetJournalizingList(string workInstanceID, string wfTaskTemplateID)
        {
            // ToList converts the service's sequence of Journalizing items.
            List<Journalizing> result = this.ExecuteGenericQuery<IBPMService, List<Journalizing>>(client => client.GetJournalizingList(workInstanceID, wfTaskTemplateID).ToList());
            return result;
        }

        /// <summary>
        /// 根据证件id查询基础凭证条目
        /// </summary>
        /// <param name="certificateID">凭证ID</param>
        /// <returns></returns>
        public List<Journalizing> GetCertificateJournalizingList(string certificateID)
        {
            // Only the certificate id narrows the query, and the result is converted with ToList.
            List<Journalizing> result = this.ExecuteGenericQuery<IBPMService, List<Journalizing>>(client => client.GetCertificateJournalizingList(certificateID).ToList());
            return result;
        }

        /// <summary>
        /// 更新凭证条目
        /// </summary>
        /// <param name="journalizing">凭证条目</param>
        /// <returns></returns>
        public bool UpdateJournalizing(Journalizing journalizing)
        {
            // Calls the service operation named UpdateJournalizing_, not one named
            // UpdateJournalizing; the entry object goes over directly, without any wrapper.
            bool result = this.ExecuteGenericQuery<IBPMService, bool>(client => client.UpdateJournalizing_(journalizing));
            return result;
        }
        #endregion
        #endregion

        #region 打印生产
        /// <summary>
        /// 生成会计凭证
        /// </summary>
        public bool CreateVoucher(String vchID)
        {
            // vchID is forwarded as given, and the service's bool is the result.
            bool result = this.ExecuteGenericQuery<IBPMService, bool>(client => client.CreateVoucher(vchID));
            return result;
        }

        #region 打印凭证
        /// <summary>
        /// 获取指定工单、表单绑定列的凭证
        /// </summary>
        public IEnumerable<Certificate> GetPrintCertificate(
            string workInstanceID,
            string taskTempalteID)
        {
            // Typed as IEnumerable<Certificate> with no ToList, so the sequence the service
            // returns is handed back without copying.
            IEnumerable<Certificate> result = this.ExecuteGenericQuery<IBPMService, IEnumerable<Certificate>>(client => client.GetPrintCertificate(workInstanceID, taskTempalteID));
            return result;
        }

        /// <summary>
        /// 获取指定工单、表单绑定列的基础凭证条目
        /// </summary>
        public IEnumerable<Journalizing> GetPrintJournalizing(
            string workInstanceID,
            string taskTempalteID)
        {
            // The generic call is typed Journalizing[], and on assignment the array converts
            // implicitly to IEnumerable<Journalizing>, so callers receive the array itself behind
            // the interface type.
            IEnumerable<Journalizing> result = this.ExecuteGenericQuery<IBPMService, Journalizing[]>(client => client.GetPrintJournalizing(workInstanceID, taskTempalteID));
            return result;
        }
        #endregion

        /// <summary>
        /// 获取指定工单、表单绑定列的基础凭证条目
        /// </summary>
        public IEnumerable<Journalizing> GetPrintJournalizing_(
            string workInstanceID,
            string taskTempalteID)
        {
            // Uses the same service operation, the same arguments and the same array typing as
            // GetPrintJournalizing, so both give equivalent results for the same inputs.
            IEnumerable<Journalizing> result = this.ExecuteGenericQuery<IBPMService, Journalizing[]>(client => client.GetPrintJournalizing(workInstanceID, taskTempalteID));
            return result;
        }
        #endregion

        #region 预算执行情况表
        /// <summary>
        /// 获取预算执行情况表
        /// </summary>
        public IEnumerable<BudgetReport> GetBudgetReport(String deptId, String budgetIndicatorId, string employeeId, Int16 year)
        {
            // year is Int16, and employeeId is third in the argument order; all four values pass
            // through unchanged.
            IEnumerable<BudgetReport> result = this.ExecuteGenericQuery<IBPMService, IEnumerable<BudgetReport>>(client => client.GetBudgetReport(deptId, budgetIndicatorId, employeeId, year));
            return result;
        }

        /// <summary>
        /// 根据工作流模版编码获取工作流模版
        /// </summary>
        /// <param name="wfTemplateCode">工作流模版编码</param>
        /// <returns></returns>
        public List<WFTemplate> GetWFTemplateByCode(string wfTemplateCode)
        {
            // The second argument to GetWFTemplate is fixed at null, so callers of this method can
            // narrow the lookup only by wfTemplateCode. ToList converts the result.
            List<WFTemplate> result = this.ExecuteGenericQuery<IBPMService, List<WFTemplate>>(client => client.GetWFTemplate(wfTemplateCode, null).ToList());
            return result;
        }
        #endregion

        #region
        /// <summary>
        /// 获取统计表
        /// </summary>
        public IEnumerable<BudgetCount> GetBudgetCount(string countType, string year, string orgIds, int limit, int startRow, string dir, string sort, out int _total)
        {
            // Local in place of _total because the lambda cannot capture an out parameter; it
            // starts at 0.
            int _total2 = 0;
            IEnumerable<BudgetCount> result = this.ExecuteGenericQuery<IBPMService, IEnumerable<BudgetCount>>(client => client.GetBudgetCount(countType, year, orgIds, limit, startRow, dir, sort, out _total2));
            // _total takes the service's count after the call, or stays 0 if the lambda was not
            // run.
            _total = _total2;
            return result;
        }
        #endregion

        #region
        /// <summary>
        /// 获取统计表
        /// </summary>
        public IEnumerable<BudgetRecord> GetBudgetRecord(string recordType, string year, string orgIds, int limit, int startRow, string dir, string sort, out int _total)
        {
            // Same out-local pattern as GetBudgetCount, with recordType in place of countType.
            int _total2 = 0;
            IEnumerable<BudgetRecord> result = this.ExecuteGenericQuery<IBPMService, IEnumerable<BudgetRecord>>(client => client.GetBudgetRecord(recordType, year, orgIds, limit, startRow, dir, sort, out _total2));
            // Copies the total written by the service.
            _total = _total2;
            return result;
        }

        /// <summary>
        /// 获取明细表
        /// </summary>
        public IEnumerable<BudgetDetail> GetBudgetDetail(string usersID, string startDate, string endDate, string orgIds, int limit, int startRow, string dir, string sort, out int _total)
        {
            // Same pattern; startDate and endDate are strings here, passed unparsed to the
            // service.
            int _total2 = 0;
            IEnumerable<BudgetDetail> result = this.ExecuteGenericQuery<IBPMService, IEnumerable<BudgetDetail>>(client => client.GetBudgetDetail(usersID, startDate, endDate, orgIds, limit, startRow, dir, sort, out _total2));
            // Copies the total written by the service.
            _total = _total2;
            return result;
        }
        #endregion

        #region
        /// <summary>
        /// 获取预算查询被冻结金额和已消耗金额
        /// </summary>
        public IEnumerable<BudgetQuery> GetBudgetQuery(string orgID, string year, string budget, int limit, int startRow, string dir, string sort, out int _total, string userId)
        {
            // The out parameter sits between sort and userId in both this signature and the
            // service call, so positional order must be kept the same if either one changes.
            int _total2 = 0;
            IEnumerable<BudgetQuery> result = this.ExecuteGenericQuery<IBPMService, IEnumerable<BudgetQuery>>(client => client.GetBudgetQuery(orgID, year, budget, limit, startRow, dir, sort, out _total2, userId));
            // Copies the total written by the service, or 0 if the lambda was not run.
            _total = _total2;
            return result;
        }
        #endregion

        #region
        /// <summary>
        /// 获取凭证查询信息
        /// </summary>
        public IEnumerable<BudgetQuery> SearchBudgetCost(string userId, short year)
        {
            // year is short here, while SearchDepartMonthCostBudget takes an int year; each is
            // forwarded as typed.
            IEnumerable<BudgetQuery> result = this.ExecuteGenericQuery<IBPMService, IEnumerable<BudgetQuery>>(client => client.SearchBudgetCost(userId, year));
            return result;
        }

        /// <summary>
        /// 部门月度预算查询
        /// </summary>
        /// <param name="userId">工作流用户编码</param>
        /// <param name="departIds">部门IDs URL-Code编码,使用逗号隔开</param>
        /// <param name="budgetIds">预算数据类型编码 URL-Code编码,使用逗号隔开</param>
        /// <param name="year">年份</param>
        /// <param name="dimensionTime">以时间为维度,值为"Month","Quarter","All"</param>
        /// <param name="dimensionEmployee">以经办人为维度为true,否则为false</param>
        /// <param name="beginMonth">查询开始月份,如果以时间为维度此参数无意义</param>
        /// <param name="endMonth">查询结束月份,如果以时间为维度此参数无意义</param>
        public IEnumerable<BudgetQuery> SearchDepartMonthCostBudget(
            string userId,
            string departIds,
            string budgetIds,
            int year,
            string dimensionTime,
            string dimensionEmployee,
            int? beginMonth,
            int? endMonth)
        {
            // beginMonth and endMonth are nullable and pass through as null when absent.
            // dimensionEmployee is typed as a string, so the caller's text reaches the service
            // unchanged. departIds and budgetIds stay encoded; nothing decodes them here.
            IEnumerable<BudgetQuery> result = this.ExecuteGenericQuery<IBPMService, IEnumerable<BudgetQuery>>(client => client.SearchDepartMonthCostBudget(
                userId, 
                departIds, 
                budgetIds, 
                year, 
                dimensionTime, 
                dimensionEmployee, 
                beginMonth, 
                endMonth));
            return result;
        }
        #endregion

        #region 单据模版
        /// <summary>
        /// 获取预算历史
        /// </summary>
        public IEnumerable<BudgetValue> GetBudgetHistory(String deptId, String budgetIndicatorId, Int16 year)
        {
            // year is Int16, and the returned sequence is handed back without materializing it.
            IEnumerable<BudgetValue> result = this.ExecuteGenericQuery<IBPMService, IEnumerable<BudgetValue>>(client => client.GetBudgetHistory(deptId, budgetIndicatorId, year));
            return result;
        }
        #endregion

        #region 布局
        /// <summary>
        /// 流程人员检查
        /// </summary>
        /// <param name="wfTaskTemplateID"></param>
        /// <param name="wfInstanceID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public bool JumpPersonCHK(string wfTaskTemplateID, string wfInstanceID, string orgID, string dutyID, string userID)
        {
            // All five ids are strings passed positionally in the order wfTaskTemplateID,
            // wfInstanceID, orgID, dutyID, userID, so swapping any two would compile silently. The
            // bool comes straight from the service.
            bool result = this.ExecuteGenericQuery<IBPMService, bool>(client => client.JumpPersonCHK(wfTaskTemplateID, wfInstanceID, orgID, dutyID, userID));
            return result;
        }
        #endregion

        #region 资产入库
        /// <summary>
        /// 根据凭证条目Id获取资产入库单
        /// </summary>
        /// <param name="id">凭证条目Id</param>
        /// <returns></returns>
        public DataTable GetAssetEntryByVchEntryID(string id)
        {
            // The DataTable is returned as the service produced it; no columns are read or
            // reshaped here.
            DataTable dt = ExecuteGenericQuery<IBPMService, DataTable>(client => client.GetAssetEntryByVchEntryID(id));
            return dt;
        }
        #endregion

        #region 任务信息
        /// <summary>
        /// 根据工作流任务ID获取当前工作流任务的下一个任务模版
        /// </summary>
        /// <param name="wfTaskInstanceID">工作流任务ID</param>
        /// <returns></returns>
        public List<WFTaskTemplate> GetWFTaskTemplates(string wfTaskInstanceID)
        {
            // The task instance id is forwarded, and the returned templates are converted to a
            // List.
            List<WFTaskTemplate> result = this.ExecuteGenericQuery<IBPMService, List<WFTaskTemplate>>(client => client.GetWFTaskTemplates(wfTaskInstanceID).ToList());
            return result;
        }
        #endregion

        #region 辅助核算

        /// <summary>
        /// 保存辅助核算
        /// </summary>
        /// <returns></returns>
        public bool SaveAsst(string asstEntryID, string colName, string asstItemID)
        {
            // The three strings go positionally as asstEntryID, colName, asstItemID, and the bool
            // result is passed back.
            bool result = this.ExecuteGenericQuery<IBPMService, bool>(client => client.SaveAsst(asstEntryID, colName, asstItemID));
            return result;
        }

        #endregion

        #region 附件管理
        /// <summary>
        /// Adds attachments for form instances: each wrapper is reduced to
        /// OriginalFormInstanceAttachment, the results are sent as an array, and the attachments
        /// returned by the service are materialized as a List.
        /// </summary>
        public List<FormInstanceAttachment> AddFormInstanceAttachment(IEnumerable<FormInstanceAttachmentWrapper> attachments)
        {
            // Select, ToArray and ToList all run inside the lambda, so attachments is enumerated
            // once when the call executes; a null attachments throws ArgumentNullException there.
            List<FormInstanceAttachment> result = this.ExecuteGenericQuery<IBPMService, List<FormInstanceAttachment>>(client => client.AddFormInstanceAttachment(attachments.Select(bi => bi.OriginalFormInstanceAttachment).ToArray()).ToList());
            return result;
        }

        /// <summary>
        /// Deletes one attachment by id and returns the service's int unchanged; this method does
        /// not interpret that value.
        /// </summary>
        public int DeleteFormInstanceAttachmentByID(string attachmentID)
        {
            int result = ExecuteGenericQuery<IBPMService, int>(client => client.DeleteFormInstanceAttachmentByID(attachmentID));
            return result;
        }

        /// <summary>
        /// Loads the attachments of a single form instance and converts the returned sequence to a
        /// List.
        /// </summary>
        public List<FormInstanceAttachment> GetFormInstanceAttachmentByFormInstance(string formInstanceId)
        {
            List<FormInstanceAttachment> result = ExecuteGenericQuery<IBPMService, List<FormInstanceAttachment>>(client => client.GetFormInstanceAttachmentByFormInstance(formInstanceId).ToList());
            return result;
        }

        #endregion

        #region 获取审批信息
        /// <summary>
        /// 根据工作流实例ID和工作流任务ID获取已审批人信息
        /// </summary>
        /// <param name="wfTaskTemplateID">工作流任务模版ID</param>
        /// <param name="wfInstanceID">工作流实例ID</param>
        /// <returns></returns>
        public List<CYUser> GetApprovalInfoByWFTaskTemplateID(string wfTaskTemplateID, string wfInstanceID)
        {
            // The template id comes before the instance id in both signatures, and the result is
            // converted with ToList.
            List<CYUser> result = ExecuteGenericQuery<IBPMService, List<CYUser>>(client => client.GetApprovalInfoByWFTaskTemplateID(wfTaskTemplateID, wfInstanceID).ToList());
            return result;
        }

        /// <summary>
        /// 返回批准人
        /// </summary>
        /// <param name="orgID">组织ID</param>
        /// <param name="dutyID">岗位ID</param>
        /// <param name="userID">人员ID</param>
        /// <returns></returns>
        public List<CYUser> GetApprover(string orgID, string dutyID, string userID)
        {
            // The org, duty and user ids go through in that order, and the users returned are
            // materialized as a List.
            List<CYUser> result = ExecuteGenericQuery<IBPMService, List<CYUser>>(client => client.GetApprover(orgID, dutyID, userID).ToList());
            return result;
        }

        /// <summary>
        /// 根据工作流实例获取工作流实例创建者信息
        /// </summary>
        /// <param name="wfInstanceID">工作流实例ID</param>
        /// <returns></returns>
        public CYUser GetStartUser(string wfInstanceID)
        {
            // A single CYUser is returned directly, with no conversion.
            CYUser result = ExecuteGenericQuery<IBPMService, CYUser>(client => client.GetStartUser(wfInstanceID));
            return result;
        }
        #endregion

        #region 获取外部用户编码
        /// <summary>
        /// 通过外部系统用户账号获取工作流用户编码
        /// </summary>
        /// <param name="externalUserCode"></param>
        /// <param name="userMappingTypeCode"></param>
        /// <param name="oaPlatID"></param>
        /// <returns></returns>
        public string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode, string oaPlatID)
        {
            // Unlike every other method here, this overload targets IAuthorizationService and
            // sends oaPlatID as a third argument.
            var result = ExecuteGenericQuery<IAuthorizationService, string>(client => client.GetUserCodeBYExternalUserCode(externalUserCode, userMappingTypeCode, oaPlatID));
            return result;
        }

        /// <summary>
        /// 通过外部系统用户账号获取工作流用户编码
        /// </summary>
        /// <param name="externalUserCode"></param>
        /// <param name="userMappingTypeCode"></param>
        /// <returns></returns>
        public string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode)
        {
            // The two-argument overload goes to IBPMService instead, so the two overloads are
            // served by different service contracts.
            var result = ExecuteGenericQuery<IBPMService, string>(client => client.GetUserCodeBYExternalUserCode(externalUserCode, userMappingTypeCode));
            return result;
        }

        /// <summary>
        /// 获取工单信息
        /// </summary>
        /// <param name="wfTaskInstanceID"></param>
        /// <returns></returns>
        public DataTable GetDoTaskInfo(string wfTaskInstanceID)
        {
            // The task instance id is forwarded, and the service's DataTable is returned as it is.
            var result = ExecuteGenericQuery<IBPMService, DataTable>(client => client.GetDoTaskInfo(wfTaskInstanceID));
            return result;
        }

        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pos"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public bool SaveFile(string path, int pos, byte[] buffer)
        {
            // The buffer goes to the service whole, together with pos; this method does not split,
            // copy or check it. A caller writing a file in pieces supplies each piece's pos
            // itself.
            var result = ExecuteGenericQuery<IBPMService, bool>(client => client.SaveFile(path, pos, buffer));
            return result;
        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool FileExist(string filePath)
        {
            // The path string is forwarded unchanged, and the existence check runs on the service
            // side.
            var result = ExecuteGenericQuery<IBPMService, bool>(client => client.FileExist(filePath));
            return result;
        }
        #endregion

        #region 单据费用承担者字典
        /// <summary>
        /// 根据工作流实例获取工单费用承担者中的部门
        /// </summary>
        /// <param name="wfInstanceID">工作流实例ID</param>
        /// <returns></returns>
        public List<Approver> GetAdvanceholderDept(string wfInstanceID)
        {
            // The instance id is forwarded, and the returned Approver items are converted to a
            // List.
            List<Approver> result = ExecuteGenericQuery<IBPMService, List<Approver>>(client => client.GetAdvanceholderDept(wfInstanceID).ToList());
            return result;
        }
        #endregion
                
        #region 用户映射

        /// <summary>
        /// 获取外部系统用户列表
        /// </summary>
        /// <param name="type">oa或erp</param>
        /// <param name="pId">父级Id</param>
        public IEnumerable<CYExosystemUser> GetExosystemUsers(ExosystemTypeCode type, string pId)
        {
            // The ExosystemTypeCode value and pId pass through; the sequence is returned without
            // materializing it.
            IEnumerable<CYExosystemUser> result = ExecuteGenericQuery<IBPMService, IEnumerable<CYExosystemUser>>(client => client.GetExosystemUsers(type, pId));
            return result;
        }

        /// <summary>
        /// 获取外部系统组织树
        /// </summary>
        /// <param name="pId">如果不输入获取根节点</param>
        /// <param name="code">外部系统类型</param>
        public IEnumerable<CYUserMapping> GetUserMappingTree(string pId, ExosystemTypeCode code)
        {
            // Parameter order here is pId then code, the reverse of GetExosystemUsers, and the
            // service call keeps that same order.
            IEnumerable<CYUserMapping> result = ExecuteGenericQuery<IBPMService, IEnumerable<CYUserMapping>>(client => client.GetUserMappingTree(pId, code));
            return result;
        }

        /// <summary>
        /// 获取外部系统映射列表
        /// </summary>
        /// <param name="unMappedOnly">为true表示获取未映射的外部系统用户</param>
        /// <param name="filter">关键字</param>
        /// <param name="code">外部系统类型</param>
        /// <param name="size">外部系统类型</param>
        /// <param name="start">记录开始位置</param>
        public IEnumerable<CYUserMapping> GetMappingUsers(
            bool unMappedOnly,
            string filter,
            ExosystemTypeCode code,
            int size,
            int start,
            string UserID,
            ref int total)
        {
            // Starts at 0 and is the variable passed by ref, so the value the caller puts in total
            // never reaches the service: a caller passing total = 50 still sends 0. The local is
            // needed because the lambda cannot capture a ref parameter.
            int total2 = 0;

            IEnumerable<CYUserMapping> result = ExecuteGenericQuery<IBPMService, IEnumerable<CYUserMapping>>(client => client.GetMappingUsers(unMappedOnly, filter, code, size, start, UserID, ref total2));
            // After the call, total takes whatever value the service left in total2.
            total = total2;
            return result;
        }

        /// <summary>
        /// 保存用户映射
        /// </summary>
        /// <param name="list">映射用户列表</param>
        public bool SaveUserMapping(IEnumerable<CYUserORM> list)
        {
            // The list goes to the client call as the same IEnumerable, without the ToArray step
            // that AddFormTemplateEx uses.
            bool result = ExecuteGenericQuery<IBPMService, bool>(client => client.SaveUserMapping(list));
            return result;
        }

        /// <summary>
        /// 获取父级组织（在ERP中获取父级核算部门）
        /// </summary>
        /// <param name="orgId">组织ID</param>
        /// <param name="orgSort">组织性质</param>
        public CYOrg GetParentOrg(string orgId, OrgNature orgSort)
        {
            // orgSort is the OrgNature enum, passed unchanged; the single CYOrg is returned
            // directly.
            CYOrg result = ExecuteGenericQuery<IBPMService, CYOrg>(client => client.GetParentOrg(orgId, orgSort));
            return result;
        }

        #endregion

        #region 公用字典

        /// <summary>
        /// 批量在公用字典中插入条目
        /// </summary>
        /// <param name="dictItems">插入的公用字典条目数组</param>
        public bool AddToCommonDictItem(CommonDictItem[] dictItems)
        {
            // The caller's array is passed straight through, with no copy.
            bool result = ExecuteGenericQuery<IBPMService, bool>(client => client.AddToCommonDictItem(dictItems));
            return result;
        }

        /// <summary>
        /// 根据条件查询资源字典
        /// </summary>
        /// <param name="resourceTypeId">资源类型Id必须输入</param>
        /// <param name="pid">父资源Id可以为空</param>
        /// <param name="identityId">身份Id可以为空</param>
        public IEnumerable<DictItemEx> GetResourceByResourceTypeIDEx(string resourceTypeId, string pid, string identityId)
        {
            // The three strings are forwarded positionally as resourceTypeId, pid, identityId.
            IEnumerable<DictItemEx> result = ExecuteGenericQuery<IBPMService, IEnumerable<DictItemEx>>(client => client.GetResourceByResourceTypeIDEx(resourceTypeId, pid, identityId));
            return result;
        }

        /// <summary>
        /// 根据外部系统类型获取用户
        /// </summary>
        /// <param name="id">外部系统Id</param>
        /// <param name="name">外部系统名</param>
        /// <param name="userId">工作流系统 用户ID</param>
        /// <param name="orgSort">组织性质</param>
        public string GetOrgIdByUserId(string userId, out string id, out string name, int orgSort)
        {
            // Locals stand in for the out parameters id and name because the lambda cannot capture
            // them; both start as null.
            string id2 = null;
            string name2 = null;
            string result = ExecuteGenericQuery<IBPMService, string>(client =>
            {
                // The call's out values land in id2 and name2, and any return value of its own is
                // discarded.
                client.GetOrgIdByUserId(userId, out id2, out name2, orgSort);
                // The lambda yields an empty string instead of anything from the service, so the
                // method's string result carries no service data; the outputs come only through id
                // and name.
                return "";
            });
            // Copied after ExecuteGenericQuery returns; if the lambda was never run, id and name
            // come back null.
            id = id2;
            name = name2;
            return result;
        }

        /// <summary>
        /// 根据客户代码获取是否已存在客户
        /// </summary>
        /// <param name="custCode">客户代码</param>
        /// <returns>提示信息</returns>
        public int CheckCustomer(string userId, string custCode, string custName, out string tempCustId, out string tempMsg)
        {
            // Same out-local pattern as GetOrgIdByUserId; both locals start as null.
            string tempCustId2 = null;
            string tempMsg2 = null;
            int result = ExecuteGenericQuery<IBPMService, int>(client =>
            {
                client.CheckCustomer(userId, custCode, custName, out tempCustId2, out tempMsg2);
                // The lambda's result is the constant 0, not a value from the service; the
                // customer id and message arrive only through the out parameters.
                return 0;
            });
            // Copied after the call; if the lambda did not run, both outputs are null.
            tempCustId = tempCustId2;
            tempMsg = tempMsg2;
            return result;
        }

        /// <summary>
        /// 根据人员和关键字获取有权限访问的客户
        /// </summary>
        public CustOrg[] GetUserCustOrg(string keyWord, string userId, string pId, string wfInstanceID)
        {
            // The four strings pass positionally in the order keyWord, userId, pId, wfInstanceID,
            // and the array is returned unchanged.
            CustOrg[] result = ExecuteGenericQuery<IBPMService, CustOrg[]>(client => client.GetUserCustOrg(keyWord, userId, pId, wfInstanceID));
            return result;
        }

        #endregion

        #region 员工管理

        /// <summary>
        /// 根据身份类型和身份ID得到员工列表
        /// </summary>
        /// <param name="IdentityType">身份类型：人员为A,部门O,岗位D</param>
        /// <param name="IdentityID">身份ID</param>
        /// <returns></returns>
        public IEnumerable<Employee> GetAllEmployesByIdentityID(string IdentityType, string IdentityID)
        {
            // Calls the service operation GetAllEmployes, which differs from this method's name;
            // IdentityType goes over as the raw code string.
            IEnumerable<Employee> result = ExecuteGenericQuery<IBPMService, IEnumerable<Employee>>(client => client.GetAllEmployes(IdentityType, IdentityID));
            return result;
        }

        /// <summary>
        /// 更新员工签名
        /// </summary>
        /// <param name="list">员工列表</param>
        /// <returns></returns>
        public bool UpdateEmployeeSignature(IEnumerable<Employee> list)
        {
            // The list object is handed to the service directly, with no copy or conversion.
            bool result = ExecuteGenericQuery<IBPMService, bool>(client => client.UpdateEmployeeSignature(list));
            return result;
        }
        #endregion
        /// <summary>
        /// 获取日期范围内的所有节假日(周六周日及某些工作日)
        /// </summary>
        /// <param name="orgId">组织</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns></returns>
        public IList<System.DateTime> GetHolidays(string orgId, System.DateTime startDate, System.DateTime endDate)
        {
            // Both DateTime values go through unchanged; nothing here checks that startDate comes
            // before endDate.
            IList<System.DateTime> result = ExecuteGenericQuery<IBPMService, IList<System.DateTime>>(client => client.GetHolidays(orgId, startDate, endDate));

            return result;
        }

        /// <summary>
        /// 设置节假日的状态(周六周日及某些工作日)
        /// </summary>
        /// <param name="orgId">组织</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="isWorkDay">是否为工作日</param>
        /// <returns>如果为0,则修改成功,其他则失败</returns>
        public int UpdateHolidays(string orgId, System.DateTime startDate, System.DateTime endDate, bool isWorkDay)
        {
            // The isWorkDay flag and the date range are forwarded, and the service's int comes
            // back unchanged.
            int result = ExecuteGenericQuery<IBPMService, int>(client => client.UpdateHolidays(orgId, startDate, endDate, isWorkDay));
            return result;
        }

        #region 超时任务查询

        /// <summary>
        /// 查询自动超时
        /// </summary>
        /// <param name="orgId">用户选择的组织</param>
        /// <param name="isChild">是否查询子组织</param>
        public DataTable GetTimeOutTask(string orgId, bool isChild)
        {
            // orgId and the isChild flag are forwarded, and the DataTable is returned as the
            // service built it.
            DataTable dataTable = ExecuteGenericQuery<IBPMService, DataTable>(client => client.GetTimeOutTask(orgId, isChild));
            return dataTable;
        }

        /// <summary>
        /// 超时任务查询
        /// </summary>
        /// <param name="OrgID">组织代码</param>
        /// <param name="p_StartDate">开始日期</param>
        /// <param name="p_EndDate">结束日期</param>
        /// <returns>返回表格</returns>
        public DataTable GetTimeOutTaskQuery(string OrgID, DateTime p_StartDate, DateTime p_EndDate)
        {
            // The date range is passed as given, and the service's DataTable is returned
            // unchanged.
            DataTable dataTable = ExecuteGenericQuery<IBPMService, DataTable>(client => client.GetTimeOutTaskQuery(OrgID, p_StartDate, p_EndDate));
            return dataTable;
        }

        #endregion

        #region 核算部门维护

        /// <summary>
        /// 保存新增的核算部门
        /// </summary>
        public bool SaveOrgAndAccOrgMap(AccOrg org)
        {
            // The AccOrg object is sent directly, and the bool result is passed back.
            bool result = ExecuteGenericQuery<IBPMService, bool>(client => client.SaveOrgAndAccOrgMap(org));
            return result;
        }

        /// <summary>
        /// 查询核算部门
        /// </summary>
        /// <param name="pId">父ID</param>
        /// <param name="keyWords">关键字</param>
        /// <returns>部门列表</returns>
        public IEnumerable<AccOrg> GetAccOrg(string pId, string keyWords)
        {
            // pId and keyWords go through in that order, and the sequence is not materialized
            // here.
            IEnumerable<AccOrg> accOrgs = ExecuteGenericQuery<IBPMService, IEnumerable<AccOrg>>(client => client.GetAccOrg(pId, keyWords));
            return accOrgs;
        }

        /// <summary>
        /// 根据核算部门Id查询核算部门
        /// </summary>
        /// <param name="orgId">核算部门Id</param>
        public IEnumerable<AccOrg> GetAccOrgByOrgId(string orgId)
        {
            // A single id still yields a sequence of AccOrg, returned as the service gives it.
            IEnumerable<AccOrg> accOrgs = ExecuteGenericQuery<IBPMService, IEnumerable<AccOrg>>(client => client.GetAccOrgByOrgId(orgId));
            return accOrgs;
        }

        /// <summary>
        /// 删除核算部门
        /// </summary>
        /// <param name="ids">需要删除的核算部门ID(用逗号“,”隔开)</param>
        public bool DeleteAccOrgMap(string ids)
        {
            // The comma-separated id string is forwarded without being split.
            bool result = ExecuteGenericQuery<IBPMService, bool>(client => client.DeleteAccOrgMap(ids));
            return result;
        }

        #endregion

        #region 单号

        /// <summary>
        /// 根据工单Id获取关联的编单号
        /// </summary>
        /// <param name="wfInstanceId">工单Id</param>
        public string GetBillNumber(string wfInstanceId)
        {
            // The work instance id is forwarded, and the service's string is the result.
            string result = ExecuteGenericQuery<IBPMService, string>(client => client.GetBillNumber(wfInstanceId));
            return result;
        }
        #endregion

        #region 费用统计
        /// <summary>
        /// 根据部门或项目获取所属核算部门
        /// </summary>
        public string GetLegalOrgByOrgID(string orgId)
        {
            // The org id is forwarded, and the service's string is returned as is.
            string result = ExecuteGenericQuery<IBPMService, string>(client => client.GetLegalOrgByOrgID(orgId));
            return result;
        }
        #endregion

        /// <summary>
        /// 查询项目
        /// </summary>
        public IEnumerable<CYOrg> GetProjectList(string orgId, string keyWord, int orgSort, int descendLevel)
        {
            // orgSort and descendLevel are plain ints here, whereas GetParentOrg takes an
            // OrgNature enum; all values pass through unchanged.
            IEnumerable<CYOrg> result = ExecuteGenericQuery<IBPMService, IEnumerable<CYOrg>>(c => c.GetProjectList(orgId, keyWord, orgSort, descendLevel));
            return result;
        }

        /// <summary>
        /// 根据工单ID得到中断环节
        /// </summary>
        public DataTable SettleMergeApprove(string wfTaskIds, string orgIds)
        {
            // Both id lists travel as single strings, and the DataTable comes back unchanged.
            DataTable result = ExecuteGenericQuery<IBPMService, DataTable>(client => client.SettleMergeApprove(wfTaskIds, orgIds));
            return result;
        }

        /// <summary>
        /// "获取组织"
        /// </summary>
        public string GetUserOrgSortGet(string userId, out string id, out string name, out int orgsort)
        {
            // Three locals stand in for the out parameters: id2 and name2 start as null and
            // orgsort2 starts at 0.
            string id2 = null;
            string name2 = null;
            int orgsort2 = 0;
            string result = ExecuteGenericQuery<IBPMService, string>(client =>
            {
                // The out values land in the locals, and any return value of the call itself is
                // discarded.
                client.GetUserOrgSortGet(userId, out id2, out name2, out orgsort2);
                // As in GetOrgIdByUserId, the lambda yields an empty string, so the useful results
                // are the three out values.
                return "";
            });
            // Copied after the call; if the lambda was not run, id and name are null and orgsort
            // is 0.
            id = id2;
            name = name2;
            orgsort = orgsort2;
            return result;
        }

        /// <summary>
        /// Auto-property stored on the manager instance, so its value is shared by every call made
        /// through the same BPMManager object.
        /// </summary>
        public string p_WFInstanceID { get; set; }

        #region 凭证生成
        /// <summary>
        /// Auto-property on the manager instance, with public get and set and no logic behind
        /// either accessor.
        /// </summary>
        public string pro { get; set; }
        #endregion
    }
}
