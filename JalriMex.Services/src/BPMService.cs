/*
 * Answers each IBPMService operation by passing its arguments to a manager and returning that
 * manager's result. The class has no fields, so nothing is kept between calls and the manager
 * accessor runs again on every call. Most sequence results are copied into a new array with
 * ToArray, which forces any deferred query to run inside the service method; IEnumerable, IList
 * and DataTable results go back as the manager built them. StartWorkflow, SubmitWorkflow and
 * WorkflowCancel first read a template's WFLoadXaml through BPMObjectManager and then call the
 * static WorkflowEngineManager. Five GetItem methods pick a generic type from a DataSource value.
 */
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.Engine;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObject;
using JalriMex.FormObject;
using JalriMex.ObjectBase;
using JalriMex.ReportObject;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalriMex.Services
{
    /// <summary>
    /// BPM服务（终结点BPMService和BusinessService）：每个操作交给持有其逻辑的管理类
    /// （BPMObjectManager、FormObjectManager、BudgetManagement、BudgetReportManagement、ContractManagement，
    /// 发起、提交和取消交给WorkflowEngineManager），列表以数组返回
    /// </summary>
    public class BPMService : IBPMService
    {
        /// <summary>
        /// Takes the same task-plus-values pair as SaveBudgetTaskAndValue below but reaches a
        /// different BudgetManagement method. A caller that picks the wrong one saves through the
        /// other path, and no error is raised here.
        /// </summary>
        public bool SaveBudgetAdjustTaskAndValue(BudgeTask bTask, BudgetValue[] bValues)
        {
            return BudgetManagement.Instance.SaveBudgetAdjustTaskAndValue(bTask, bValues);
        }

        /// <summary>
        /// Passes the task and its value rows in one call, so BudgetManagement decides whether they
        /// are written together. The bool result is returned as received.
        /// </summary>
        public bool SaveBudgetTaskAndValue(BudgeTask bTask, BudgetValue[] bValues)
        {
            return BudgetManagement.Instance.SaveBudgetTaskAndValue(bTask, bValues);
        }

        /// <summary>
        /// Unlike most list methods here, this returns the manager's sequence without copying it.
        /// If that sequence is deferred, it is enumerated only when it is read, after this method
        /// has returned.
        /// </summary>
        public IEnumerable<BudgeBook> GetBudgeBookFiscalYearOrg(int year, string orgId)
        {
            return BudgetManagement.Instance.GetBudgeBookFiscalYearOrg(year, orgId);
        }

        /// <summary>
        /// Accepts any IEnumerable, so a lazy sequence from the caller is enumerated inside
        /// BudgetManagement, not here.
        /// </summary>
        public bool SaveBudgeBook(IEnumerable<BudgeBook> budgeBooks)
        {
            return BudgetManagement.Instance.SaveBudgeBook(budgeBooks);
        }

        /// <summary>
        /// Fiscal years come back as short. GetBudgetTaskId and
        /// GetBudgetFiscalYearOrgBudgetIndicators take an int year, and GetBudgetReport and
        /// GetBudgetHistory take a short one, so callers move between the two types.
        /// </summary>
        public short[] GetBudgetFiscalYears()
        {
            // ToArray throws ArgumentNullException if the manager returns null instead of an empty
            // sequence. An empty sequence gives an empty array, and the same holds for every
            // ToArray call in this class.
            return BudgetManagement.Instance.GetBudgetFiscalYears().ToArray();
        }

        /// <summary>
        /// The int year and the org id are passed straight through, and the value rows found for
        /// that pair come back as a fresh array.
        /// </summary>
        public BudgetValue[] GetBudgetFiscalYearOrgBudgetIndicators(int year, string orgId)
        {
            return BudgetManagement.Instance.GetBudgetFiscalYearOrgBudgetIndicators(year, orgId).ToArray();
        }

        /// <summary>
        /// Unlike the other budget queries, the year arrives here as a string, alongside an
        /// indicator id and a department id, and is passed on without parsing.
        /// </summary>
        public BudgetAdjustmentQuery[] GetBudgeAdjustmentQuery(string year, string budgeIndicator, string deptId)
        {
            return BudgetManagement.Instance.GetBudgeAdjustmentQuery(year, budgeIndicator, deptId).ToArray();
        }

        /// <summary>
        /// Looks indicators up by org id, while the method below takes an indicator id instead.
        /// Both copy the manager's result into a new array.
        /// </summary>
        public BudgeIndicator[] GetBudgetIndicatorByOrgId(string orgId)
        {
            return BudgetManagement.Instance.GetBudgetIndicatorByOrgId(orgId).ToArray();
        }

        public BudgeIndicator[] GetBudgetIndicatorByPBudgetIndicator(string pBudgetIndicator)
        {
            return BudgetManagement.Instance.GetBudgetIndicatorByPBudgetIndicator(pBudgetIndicator).ToArray();
        }

        /// <summary>
        /// The task instance id comes before the department id, the reverse of the method name. It
        /// is forwarded in that same order, so positional callers must follow the parameter list.
        /// </summary>
        public BudgetValue[] GetBudgetValueByDeptIDWFTaskInstanceId(string wfTaskInstanceId, string deptId)
        {
            return BudgetManagement.Instance.GetBudgetValueByDeptIDWFTaskInstanceId(wfTaskInstanceId, deptId).ToArray();
        }

        /// <summary>
        /// Takes a workflow instance id, not a task instance id. The manager's bool is the only
        /// sign of success.
        /// </summary>
        public bool CreateBudgeValueVer(string wfInstanceID)
        {
            return BudgetManagement.Instance.CreateBudgeValueVer(wfInstanceID);
        }

        /// <summary>
        /// Returns an array even though a single task instance id is the key, so callers must
        /// handle zero or several tasks rather than assume exactly one.
        /// </summary>
        public BudgeTask[] GetBudgetTaskByWFTaskInstanceId(string wfTaskInstanceId)
        {
            return BudgetManagement.Instance.GetBudgetTaskByWFTaskInstanceId(wfTaskInstanceId).ToArray();
        }

        /// <summary>
        /// The whole array goes to the manager in one call, and the single bool cannot tell which
        /// row failed.
        /// </summary>
        public bool UpdateBudgeValue(BudgetValue[] budgetValues)
        {
            return BudgetManagement.Instance.UpdateBudgeValue(budgetValues);
        }

        /// <summary>
        /// Keyed by workflow instance id. The summary rows are whatever BudgetManagement computes,
        /// copied into a new array.
        /// </summary>
        public BudgetValue[] GetBudgetSummaryValue(string wfInstanceId)
        {
            return BudgetManagement.Instance.GetBudgetSummaryValue(wfInstanceId).ToArray();
        }

        /// <summary>
        /// Both ids go to the manager together, and the result is an array even for one instance
        /// and one indicator, so it may hold several rows or none.
        /// </summary>
        public BudgetValue[] GetBudgetValueByWFInstanceIDAndBudgetIndicatorID(string wfInstanceId, string budgetIndicatorID)
        {
            return BudgetManagement.Instance.GetBudgetValueByWFInstanceIDAndBudgetIndicatorID(wfInstanceId, budgetIndicatorID).ToArray();
        }

        /// <summary>
        /// Takes an int year and returns the manager's string as is; nothing is checked here.
        /// </summary>
        public string GetBudgetTaskId(int year)
        {
            return BudgetManagement.Instance.GetBudgetTaskId(year);
        }

        /// <summary>
        /// identityType is a plain string here, while GetWFBisTypes and GetResourceType take an
        /// IdentityType enum. This layer does no conversion between the two forms.
        /// </summary>
        public IndicatorPermission[] GetIndicatorPermission(string formTemplateID, string identityID, string identityType)
        {
            return FormObjectManager.ManagerInstance().GetIndicatorPermission(formTemplateID, identityID, identityType).ToArray();
        }

        /// <summary>
        /// Receives the form and task template ids plus the permission rows. Only a bool comes
        /// back, so the caller learns nothing about which rows were added.
        /// </summary>
        public bool AddFormIndicatorPermission(string formTemplateID, string taskTemplateID, IndicatorPermission[] indicatorPermissions)
        {
            return FormObjectManager.ManagerInstance().AddFormIndicatorPermission(formTemplateID, taskTemplateID, indicatorPermissions);
        }

        /// <summary>
        /// The lookup key is a workflow template id even though FormObjectManager serves it. type
        /// is a free string passed through.
        /// </summary>
        public Approver[] GetApproverList(string wfTemplateID, string type)
        {
            return FormObjectManager.ManagerInstance().GetApproverList(wfTemplateID, type).ToArray();
        }

        public FormTemplate[] GetFormTemplateByBisTypeID(string bisTypeID)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateByBisTypeID(bisTypeID).ToArray();
        }

        public IndicatorPermission[] GetIndicatorPermissionByTaskInstanceID(string wfTaskInstanceId, string formTemplateId)
        {
            return FormObjectManager.ManagerInstance().GetIndicatorPermissionByTaskInstanceID(wfTaskInstanceId, formTemplateId).ToArray();
        }

        public FormTemplate[] GetFromTemplateByWFTaskInstanceId(string wfTaskInstanceId)
        {
            return FormObjectManager.ManagerInstance().GetFromTemplateByWFTaskInstanceId(wfTaskInstanceId).ToArray();
        }

        /// <summary>
        /// This and the next method both take a workflow template id and return form templates, but
        /// they call distinct manager methods. A change behind one does not change what the other
        /// returns.
        /// </summary>
        public FormTemplate[] GetFormTemplateListByWFTemplateID(string wfTemplateId)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateListByWFTemplateID(wfTemplateId).ToArray();
        }

        public FormTemplate[] GetFormTemplatesByWFTemlateID(string wfTemplateID)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplatesByWFTemlateID(wfTemplateID).ToArray();
        }

        /// <summary>
        /// Keyed only by user id, with no organization or duty, unlike the BisType methods further
        /// down.
        /// </summary>
        public FormTemplate[] GetFormTemplate(string userId)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplate(userId).ToArray();
        }

        /// <summary>
        /// The plural-named id string is forwarded whole, so any list format it carries is parsed
        /// by the manager, not here. The result may hold several templates.
        /// </summary>
        public FormTemplate[] GetFormTemplateByID(string formTemplateIds)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateByID(formTemplateIds).ToArray();
        }

        public FormTemplate[] GetFormTemplateByFormInstanceID(string formInstanceId)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateByFormInstanceID(formInstanceId).ToArray();
        }

        public SubFormTemplate[] GetSubFormTemplateByFormTemplateID(string formTemplateId)
        {
            return FormObjectManager.ManagerInstance().GetSubFormTemplateByFormTemplateID(formTemplateId).ToArray();
        }

        /// <summary>
        /// Returns the manager's list as an array rather than the input array, so callers should
        /// take the returned elements as the manager's answer.
        /// </summary>
        public FormTemplate[] AddFormTemplate(FormTemplate[] formTemplates)
        {
            return FormObjectManager.ManagerInstance().AddFormTemplate(formTemplates).ToArray();
        }

        public bool UpdateFormTemplate(FormTemplate[] formTemplates)
        {
            return FormObjectManager.ManagerInstance().UpdateFormTemplate(formTemplates);
        }

        public bool UpdateFormTemplateName(string formtemplateId, string formtemplateName)
        {
            return FormObjectManager.ManagerInstance().UpdateFormTemplateName(formtemplateId, formtemplateName);
        }

        public bool DeleteFormTemplate(FormTemplate[] formTemplates)
        {
            return FormObjectManager.ManagerInstance().DeleteFormTemplate(formTemplates);
        }

        /// <summary>
        /// DeleteFormTemplate is overloaded in the manager. Passing a string picks the id-string
        /// overload, while the array method above picks the other, so the two service methods reach
        /// different overloads under distinct names.
        /// </summary>
        public bool DeleteFormTemplateByID(string formTemplatesIds)
        {
            return FormObjectManager.ManagerInstance().DeleteFormTemplate(formTemplatesIds);
        }

        public FormTemplateEx[] GetFormTemplateEx(string formTemplateIds)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateEx(formTemplateIds).ToArray();
        }

        public bool AddFormTemplateEx(FormTemplateEx[] formTemplateExs)
        {
            return FormObjectManager.ManagerInstance().AddFormTemplateEx(formTemplateExs);
        }

        public bool UpdateFormTemplateEx(FormTemplateEx[] formTemplateExs)
        {
            return FormObjectManager.ManagerInstance().UpdateFormTemplateEx(formTemplateExs);
        }

        public bool DeleteFormTemplateEx(string formTemplateExIds)
        {
            return FormObjectManager.ManagerInstance().DeleteFormTemplateEx(formTemplateExIds);
        }

        /// <summary>
        /// The table name goes to the manager unchanged as a string, and the column rows are copied
        /// into an array.
        /// </summary>
        public TableInfo[] GetTableColumns(string tableName)
        {
            return FormObjectManager.ManagerInstance().GetTableColumns(tableName).ToArray();
        }

        /// <summary>
        /// Form instances can be reached by user, by workflow instance, by workflow instance and
        /// form template together, by their own id, or by task instance. Each key goes to its own
        /// manager method, and each result is copied into an array.
        /// </summary>
        public FormInstance[] GetFormInstance(string userId)
        {
            return FormObjectManager.ManagerInstance().GetFormInstance(userId).ToArray();
        }

        public FormInstance[] GetFormInstanceByWFInstanceId(string wfInstanceId)
        {
            return FormObjectManager.ManagerInstance().GetFormInstanceByWFInstanceId(wfInstanceId).ToArray();
        }

        public FormInstance[] GetFormInstanceByWFInstanceIdAndFormTemplateId(string wfInstanceId, string formTemplateId)
        {
            return FormObjectManager.ManagerInstance().GetFormInstanceByWFInstanceIdAndFormTemplateId(wfInstanceId, formTemplateId).ToArray();
        }

        public FormInstance[] GetFormInstanceById(string fromInstanceId)
        {
            return FormObjectManager.ManagerInstance().GetFormInstanceById(fromInstanceId).ToArray();
        }

        public FormInstance[] GetFormInstanceByWFTaskInstanceId(string wfTaskInsId)
        {
            return FormObjectManager.ManagerInstance().GetFormInstanceByWFTaskInstanceId(wfTaskInsId).ToArray();
        }

        /// <summary>
        /// Returns what the manager gives back after adding, copied to an array. The update and
        /// delete methods below report only a bool for the whole batch.
        /// </summary>
        public FormInstance[] AddFormInstance(FormInstance[] formInstances)
        {
            return FormObjectManager.ManagerInstance().AddFormInstance(formInstances).ToArray();
        }

        public bool UpdateFormInstance(FormInstance[] formInstances)
        {
            return FormObjectManager.ManagerInstance().UpdateFormInstance(formInstances);
        }

        public bool DeleteFormInstance(FormInstance[] formInstances)
        {
            return FormObjectManager.ManagerInstance().DeleteFormInstance(formInstances);
        }

        /// <summary>
        /// Follows the same overload pattern as DeleteFormTemplateByID: the string argument selects
        /// the id-list overload of DeleteFormInstance.
        /// </summary>
        public bool DeleteFormInstanceByID(string formInstanceIds)
        {
            return FormObjectManager.ManagerInstance().DeleteFormInstance(formInstanceIds);
        }

        /// <summary>
        /// Takes no filter at all, while GetWFBisTypes below narrows by identity type and identity
        /// id.
        /// </summary>
        public WFBisType[] GetAllWFBisTypes()
        {
            return BPMObjectManager.ManagerInstance().GetAllWFBisTypes().ToArray();
        }

        /// <summary>
        /// The parameter IdentityType shares its name with its enum type. Inside this method the
        /// name in expression position refers to the parameter value, which is forwarded as is.
        /// </summary>
        public WFBisType[] GetWFBisTypes(IdentityType IdentityType, string IdentityID)
        {
            return BPMObjectManager.ManagerInstance().GetWFBisTypes(IdentityType, IdentityID).ToArray();
        }

        public bool UpdateWFBisTypes(WFBisType[] wfBisTypes)
        {
            return BPMObjectManager.ManagerInstance().UpdateWFBisTypes(wfBisTypes);
        }

        public WFBisType[] AddWFBisTypes(WFBisType[] newBisTypes)
        {
            return BPMObjectManager.ManagerInstance().AddWFBisTypes(newBisTypes).ToArray();
        }

        public bool DeleteWFBisTypes(WFBisType[] wfBisTypes)
        {
            return BPMObjectManager.ManagerInstance().DeleteWFBisTypes(wfBisTypes);
        }

        /// <summary>
        /// String ids reach DeleteWFBisTypesByIds, a separately named manager method, not an
        /// overload as with the form deletes.
        /// </summary>
        public bool DeleteWFBisTypesByIds(string wfBisIds)
        {
            return BPMObjectManager.ManagerInstance().DeleteWFBisTypesByIds(wfBisIds);
        }

        /// <summary>
        /// Arguments arrive and leave in the order userId, dutyId, orgId. That differs from the
        /// OrgID-then-DutyID order in the method name and from GetUserWFBisType below, so
        /// positional callers must follow the parameter list.
        /// </summary>
        public UserBisType[] GetUserBisTypeByUserIDAndOrgIDAndDutyID(string userId, string dutyId, string orgId)
        {
            return BPMObjectManager.ManagerInstance().GetUserBisTypeByUserIDAndOrgIDAndDutyID(userId, dutyId, orgId).ToArray();
        }

        public bool UpdateUserBizTypeAuthorize(UserBisType[] userBisType)
        {
            return BPMObjectManager.ManagerInstance().UpdateUserBizTypeAuthorize(userBisType);
        }

        /// <summary>
        /// Here the order is userId, orgId, dutyId, so the same three values travel in a different
        /// order than in GetUserBisTypeByUserIDAndOrgIDAndDutyID above.
        /// </summary>
        public UserBisType[] GetUserWFBisType(string userId, string orgId, string dutyId)
        {
            return BPMObjectManager.ManagerInstance().GetUserWFBisType(userId, orgId, dutyId).ToArray();
        }

        /// <summary>
        /// Although it updates task instance status, it takes a workflow instance id and one
        /// status. UpdateTaskInstanceStatus further down takes a task instance id instead.
        /// </summary>
        public bool UpdateWFTaskInstanceStatus(string wfInstanceID, EnumWFStatus status)
        {
            return BPMObjectManager.ManagerInstance().UpdateWFTaskInstanceStatus(wfInstanceID, status);
        }

        /// <summary>
        /// Passes both an old and a new status to the manager, which alone decides how the old one
        /// is used. Only a bool comes back.
        /// </summary>
        public bool UpdateWFInstanceStatus(string wfInstanceID, EnumWFStatus oldStatus, EnumWFStatus newStatus)
        {
            return BPMObjectManager.ManagerInstance().UpdateWFInstanceStatus(wfInstanceID, oldStatus, newStatus);
        }

        public SubWFInstance[] AddSubWFInstance(SubWFInstance[] subWFInstance)
        {
            return BPMObjectManager.ManagerInstance().AddSubWFInstance(subWFInstance).ToArray();
        }

        /// <summary>
        /// Runs in a fixed order: the template's XAML is looked up first. First throws
        /// InvalidOperationException when no template has the id, so an unknown id fails before the
        /// engine is touched; with several matches, the first returned one is used. The engine's
        /// Guid is returned unchanged.
        /// </summary>
        public Guid StartWorkflow(string wfTemplateID, WFInstance instance, WFStatus startStatus, WFStatus nextStatus, WFStatus[] otherStatusList, FormTemplateItem[] form)
        {
            // 引擎执行流程模板的WFLoadXaml
            string xamlString = BPMObjectManager.ManagerInstance().GetWFTemplatesByID(wfTemplateID).First().WFLoadXaml;
            // ToList copies each array into a new list for the engine. A null otherStatusList or
            // form throws ArgumentNullException here, so callers pass empty arrays when they have
            // no extra statuses or form items.
            return WorkflowEngineManager.StartWorkflowServer(xamlString, instance, startStatus, nextStatus, otherStatusList.ToList(), form.ToList());
        }

        /// <summary>
        /// Sends submitData to the engine for the instance named by instanceGuid and the bookmark
        /// named by bookmarkName. The XAML used is chosen by task instance id, a different key from
        /// the Guid.
        /// </summary>
        public bool SubmitWorkflow(string taskInstanceID, Guid instanceGuid, string bookmarkName, SubmitData submitData)
        {
            // First throws InvalidOperationException if the task id matches no template. When
            // several match, the first returned one supplies the XAML.
            string xamlString = BPMObjectManager.ManagerInstance().GetWFTemplatesByTaskID(taskInstanceID).First().WFLoadXaml;
            return WorkflowEngineManager.submitWorkflow(xamlString, instanceGuid, bookmarkName, submitData);
        }

        /// <summary>
        /// Unlike SubmitWorkflow, no template lookup happens in this layer. Only the workflow
        /// instance id and the data reach the engine.
        /// </summary>
        public bool SubmitWorkflowByWFInstanceID(string wfInstanceID, SubmitData submitData)
        {
            return WorkflowEngineManager.submitWorkflowByWFInstanceIDServer(wfInstanceID, submitData);
        }

        /// <summary>
        /// The same string serves twice: as the key for the template lookup and, once parsed, as
        /// the engine's instance Guid. The returned string is the engine's result as is.
        /// </summary>
        public string WorkflowCancel(string wfInstanceGuid)
        {
            // First throws InvalidOperationException if no template is found for the instance id.
            string xamlString = BPMObjectManager.ManagerInstance().GetWFTemplatesByWFInstanceID(wfInstanceGuid).First().WFLoadXaml;
            // Guid.Parse runs only after the template lookup. A value such as
            // 6f1c2a3b-0d4e-4f5a-8b9c-1a2b3c4d5e6f parses, but abc throws FormatException, and
            // that happens after the lookup has already run.
            return WorkflowEngineManager.WorkflowCancelServer(xamlString, Guid.Parse(wfInstanceGuid));
        }

        /// <summary>
        /// Takes only a task instance id and calls BPMObjectManager alone. WorkflowEngineManager is
        /// not involved here, unlike in StartWorkflow, SubmitWorkflow and WorkflowCancel.
        /// </summary>
        public bool BackWFTask(string wfTaskInstanceID)
        {
            return BPMObjectManager.ManagerInstance().BackWFTask(wfTaskInstanceID);
        }

        /// <summary>
        /// flag is a short passed through untouched; its meaning is decided in the manager.
        /// </summary>
        public WFTemplate[] GetWFTemplates(string userId, short flag)
        {
            return BPMObjectManager.ManagerInstance().GetWFTemplates(userId, flag).ToArray();
        }

        public WFTemplate[] GetWFTemplatesByUserID(string userId)
        {
            return BPMObjectManager.ManagerInstance().GetWFTemplatesByUserID(userId).ToArray();
        }

        /// <summary>
        /// Returns an array for a single id. StartWorkflow relies on the same manager method and
        /// uses only the first element.
        /// </summary>
        public WFTemplate[] GetWFTemplatesByID(string wfTemplateId)
        {
            return BPMObjectManager.ManagerInstance().GetWFTemplatesByID(wfTemplateId).ToArray();
        }

        public WFTemplate[] GetWFTemplatesByCode(string wfTemplateCode)
        {
            return BPMObjectManager.ManagerInstance().GetWFTemplatesByCode(wfTemplateCode).ToArray();
        }

        public WFTemplate[] GetWFTemplatesByWBisID(string wfBussinessTypeId)
        {
            return BPMObjectManager.ManagerInstance().GetWFTemplatesByWBisID(wfBussinessTypeId).ToArray();
        }

        /// <summary>
        /// Code and version are both strings, so a version value must be passed as text.
        /// </summary>
        public WFTemplate[] GetWFTemplate(string wfTemplateCode, string wfTemplateVer)
        {
            return BPMObjectManager.ManagerInstance().GetWFTemplate(wfTemplateCode, wfTemplateVer).ToArray();
        }

        /// <summary>
        /// SubmitWorkflow uses this manager lookup, and WorkflowCancel uses the one below. The
        /// first element of each array is the template those methods take their XAML from.
        /// </summary>
        public WFTemplate[] GetWFTemplatesByTaskID(string taskId)
        {
            return BPMObjectManager.ManagerInstance().GetWFTemplatesByTaskID(taskId).ToArray();
        }

        public WFTemplate[] GetWFTemplatesByWFInstanceID(string wfInstanceId)
        {
            return BPMObjectManager.ManagerInstance().GetWFTemplatesByWFInstanceID(wfInstanceId).ToArray();
        }

        public bool UpdateWFTemplate(WFTemplate[] wfTasks)
        {
            return BPMObjectManager.ManagerInstance().UpdateWFTemplate(wfTasks);
        }

        public WFTemplate[] AddWFTemplates(WFTemplate[] newTasks)
        {
            return BPMObjectManager.ManagerInstance().AddWFTemplates(newTasks).ToArray();
        }

        public bool DeleteWFTemplates(WFTemplate[] templates)
        {
            return BPMObjectManager.ManagerInstance().DeleteWFTemplates(templates);
        }

        /// <summary>
        /// String ids select the string overload of DeleteWFTemplates, while the array method above
        /// selects the other.
        /// </summary>
        public bool DeleteWFTemplatesByID(string templateIds)
        {
            return BPMObjectManager.ManagerInstance().DeleteWFTemplates(templateIds);
        }

        /// <summary>
        /// Returns an int rather than a bool. isValid is passed along with the id string, and the
        /// manager's int is handed back unchanged.
        /// </summary>
        public int ReleaseWFTemplate(string wfTemplateIds, bool isValid)
        {
            return BPMObjectManager.ManagerInstance().ReleaseWFTemplate(wfTemplateIds, isValid);
        }

        public WFInstance[] GetWFInstances(string userId)
        {
            return BPMObjectManager.ManagerInstance().GetWFInstances(userId).ToArray();
        }

        public WFInstance[] GetWFInstancesBywfInstanceID(string wfInstanceIDs)
        {
            return BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(wfInstanceIDs).ToArray();
        }

        public WFInstance[] GetWFInstanceAndWFtemplateData(string wfInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetWFInstanceAndWFtemplateData(wfInstanceID).ToArray();
        }

        public WFInstance[] GetTestWFInstanceList()
        {
            return BPMObjectManager.ManagerInstance().GetTestWFInstanceList().ToArray();
        }

        /// <summary>
        /// pc is passed by ref, so paging values the manager writes into it, or a new object it
        /// assigns, reach the caller. ToArray runs only after the manager has returned.
        /// </summary>
        public WFInstance[] GetWFInstancesWithPaging(string userId, ref PagingClass pc)
        {
            return BPMObjectManager.ManagerInstance().GetWFInstancesWithPaging(userId, ref pc).ToArray();
        }

        public bool UpdateWFInstances(WFInstance[] wfInstances)
        {
            return BPMObjectManager.ManagerInstance().UpdateWFInstances(wfInstances);
        }

        /// <summary>
        /// Returns the single instance the manager gives back, not the argument, so callers should
        /// use the returned object.
        /// </summary>
        public WFInstance AddWFInstance(WFInstance wfInstance)
        {
            return BPMObjectManager.ManagerInstance().AddWFInstance(wfInstance);
        }

        public bool DeleteWFInstances(WFInstance[] wfInstances)
        {
            return BPMObjectManager.ManagerInstance().DeleteWFInstances(wfInstances);
        }

        public bool DeleteWFInstancesByIDs(string wfInstanceIds)
        {
            // The string argument selects the id-list overload of DeleteWFInstances.
            return BPMObjectManager.ManagerInstance().DeleteWFInstances(wfInstanceIds);
        }

        public WFTaskInstance[] GetWFTasks(string userId)
        {
            return BPMObjectManager.ManagerInstance().GetWFTasks(userId).ToArray();
        }

        public WFTaskInstanceExt[] GetWFTasksExt(string userId)
        {
            return BPMObjectManager.ManagerInstance().GetWFTasksExt(userId).ToArray();
        }

        public WFTaskInstance[] GetWFTasksById(string wfTaskInstanceId)
        {
            return BPMObjectManager.ManagerInstance().GetWFTasksById(wfTaskInstanceId).ToArray();
        }

        public WFTaskInstance[] GetWFTasksByWFInstanceId(string wfInstanceId)
        {
            return BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(wfInstanceId).ToArray();
        }

        /// <summary>
        /// Forwards to a paging overload of GetWFTasksExt rather than to a method of its own name.
        /// total is an out value the manager must assign before returning, and the paging, ordering
        /// and strWhere arguments pass through as given.
        /// </summary>
        public WFTaskInstanceExt[] GetWFTasksExtByWhere(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, out int total)
        {
            return BPMObjectManager.ManagerInstance().GetWFTasksExt(userId, pageSize, pageRow, orderField, orderType, strWhere, out total).ToArray();
        }

        /// <summary>
        /// Adds keyWords to the same paging parameters and calls GetWFTasksExtByPage. The array is
        /// built after the manager has set total.
        /// </summary>
        public WFTaskInstanceExt[] GetWFTasksByKeywords(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, string keyWords, out int total)
        {
            return BPMObjectManager.ManagerInstance().GetWFTasksExtByPage(userId, pageSize, pageRow, orderField, orderType, strWhere, keyWords, out total).ToArray();
        }

        public bool UpdateWFTasks(WFTaskInstance[] wfTasks)
        {
            return BPMObjectManager.ManagerInstance().UpdateWFTasks(wfTasks);
        }

        /// <summary>
        /// Takes a task instance id, unlike UpdateWFTaskInstanceStatus above, which takes a
        /// workflow instance id.
        /// </summary>
        public bool UpdateTaskInstanceStatus(string taskInsId, EnumWFStatus status)
        {
            return BPMObjectManager.ManagerInstance().UpdateTaskInstanceStatus(taskInsId, status);
        }

        public ApproveHistory[] GetApproveHistoryByTaskInstanceId(string taskInstanceId)
        {
            return BPMObjectManager.ManagerInstance().GetApproveHistoryByTaskInstanceId(taskInstanceId).ToArray();
        }

        /// <summary>
        /// The five ids are forwarded in the order task template, workflow instance, org, duty,
        /// user. The bool is the manager's answer.
        /// </summary>
        public bool JumpPersonCHK(string wfTaskTemplateID, string wfInstanceID, string orgID, string dutyID, string userID)
        {
            return BPMObjectManager.ManagerInstance().JumpPersonCHK(wfTaskTemplateID, wfInstanceID, orgID, dutyID, userID);
        }

        /// <summary>
        /// IsType is forwarded with the tasks, and the returned array is built from the manager's
        /// list, not from the input.
        /// </summary>
        public WFTaskInstance[] AddTasks(WFTaskInstance[] newTasks, bool IsType)
        {
            return BPMObjectManager.ManagerInstance().AddTasks(newTasks, IsType).ToArray();
        }

        public bool DeleteWFTasks(WFTaskInstance[] wfTasks)
        {
            return BPMObjectManager.ManagerInstance().DeleteWFTasks(wfTasks);
        }

        /// <summary>
        /// The string argument selects the id-list overload of DeleteWFTasks.
        /// </summary>
        public bool DeleteWFTasksByID(string taskIds)
        {
            return BPMObjectManager.ManagerInstance().DeleteWFTasks(taskIds);
        }

        public WFTaskTemplate[] GetWFTaskTemplatesByIDs(string wfTaskTemplateIds)
        {
            return BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(wfTaskTemplateIds).ToArray();
        }

        /// <summary>
        /// Takes a task instance id but returns task templates. It uses a manager method distinct
        /// from GetWFTaskTemplatesByIDs, which takes template ids.
        /// </summary>
        public WFTaskTemplate[] GetWFTaskTemplate(string wfTaskInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetWFTaskTemplate(wfTaskInstanceID).ToArray();
        }

        public WFTaskTemplate[] GetWFTaskTemplatesByTemplateIDAndName(string wfTemplateId, string displayName)
        {
            return BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByTemplateIDAndName(wfTemplateId, displayName).ToArray();
        }

        public WFTaskTemplate[] GetWFTaskTemplates(string wfTemplateIds)
        {
            return BPMObjectManager.ManagerInstance().GetWFTaskTemplates(wfTemplateIds).ToArray();
        }

        public WFTaskTemplate[] GetIgnoreWFTaskTelates(string wfTaskInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetIgnoreWFTaskTelates(wfTaskInstanceID).ToArray();
        }

        public bool UpdateWFTaskTemplates(WFTaskTemplate[] wfTaskTemplates)
        {
            return BPMObjectManager.ManagerInstance().UpdateWFTaskTemplates(wfTaskTemplates);
        }

        /// <summary>
        /// Both update paths take the same task template, org, duty and user ids. This one also
        /// forwards dynamicOrgIds and calls a different manager method from
        /// UpdateWFTaskTemplateByID below.
        /// </summary>
        public bool UpdateNewWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID, string dynamicOrgIds)
        {
            return BPMObjectManager.ManagerInstance().UpdateNewWFTaskTemplateByID(wfTaskTemplateID, orgID, dutyID, userID, dynamicOrgIds);
        }

        public bool UpdateWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID)
        {
            return BPMObjectManager.ManagerInstance().UpdateWFTaskTemplateByID(wfTaskTemplateID, orgID, dutyID, userID);
        }

        public WFTaskTemplate[] AddWFTaskTemplates(WFTaskTemplate[] newTaskTemplates)
        {
            return BPMObjectManager.ManagerInstance().AddWFTaskTemplates(newTaskTemplates).ToArray();
        }

        public bool DeleteWFTaskTemplates(WFTaskTemplate[] wfTaskTemplates)
        {
            return BPMObjectManager.ManagerInstance().DeleteWFTaskTemplates(wfTaskTemplates);
        }

        public bool DeleteWFTaskTemplatesByID(string taskTemplateIds)
        {
            // The string argument selects the id-list overload of DeleteWFTaskTemplates.
            return BPMObjectManager.ManagerInstance().DeleteWFTaskTemplates(taskTemplateIds);
        }

        public WFTaskOption[] GetTaskOptions(string taskTempId)
        {
            return BPMObjectManager.ManagerInstance().GetTaskOptions(taskTempId).ToArray();
        }

        public WFTaskOption[] GetWFTaskOptionByWFTaskInstanceID(string taskInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetWFTaskOptionByWFTaskInstanceID(taskInstanceID).ToArray();
        }

        public bool UpdateTaskOptions(WFTaskOption[] wfTaskOptions)
        {
            return BPMObjectManager.ManagerInstance().UpdateTaskOptions(wfTaskOptions);
        }

        /// <summary>
        /// The task template id travels separately from the new options, and the manager decides
        /// how the two relate. The returned array is built from the manager's result.
        /// </summary>
        public WFTaskOption[] AddTaskOptions(string taskTempId, WFTaskOption[] newTaskOptions)
        {
            return BPMObjectManager.ManagerInstance().AddTaskOptions(taskTempId, newTaskOptions).ToArray();
        }

        public bool DeleteWFTaskOptions(WFTaskOption[] wfTaskOptions)
        {
            return BPMObjectManager.ManagerInstance().DeleteWFTaskOptions(wfTaskOptions);
        }

        public bool DeleteWFTaskOptionsByID(string taskOptionIds)
        {
            // The string argument selects the id-list overload of DeleteWFTaskOptions.
            return BPMObjectManager.ManagerInstance().DeleteWFTaskOptions(taskOptionIds);
        }

        /// <summary>
        /// Each event kind, task instance, workflow instance and extended task, has its own add
        /// method and bool result. None of them calls the workflow engine.
        /// </summary>
        public bool AddWFTaskInstanceEvent(WFTaskInstanceEvent wfTaskInstanceEvent)
        {
            return BPMObjectManager.ManagerInstance().AddWFTaskInstanceEvent(wfTaskInstanceEvent);
        }

        public bool AddWFInstanceEvent(WFInstanceEvent wfInstanceEvent)
        {
            return BPMObjectManager.ManagerInstance().AddWFInstanceEvent(wfInstanceEvent);
        }

        public bool AddExtendedTaskEvent(ExtendedTaskEvent extenedTaskEvent)
        {
            return BPMObjectManager.ManagerInstance().AddExtendedTaskEvent(extenedTaskEvent);
        }

        public WFTaskTemplate[] GetJumpTaskWFTemplate(string wfInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetJumpTaskWFTemplate(wfInstanceID).ToArray();
        }

        /// <summary>
        /// Both ids are forwarded in the given order, and the manager's string is returned
        /// untouched.
        /// </summary>
        public string GetSignSummaryResult(string pwfTaskInstanceID, string wfTaskTemplateID)
        {
            return BPMObjectManager.ManagerInstance().GetSignSummaryResult(pwfTaskInstanceID, wfTaskTemplateID);
        }

        /// <summary>
        /// This budget check lives in BPMObjectManager, not BudgetManagement. Budget work is spread
        /// over BudgetManagement, BudgetReportManagement, FormObjectManager and BPMObjectManager,
        /// so a change to budget handling may touch several of them.
        /// </summary>
        public BudgetVerification[] CheckFormBudget(string formInstanceId)
        {
            return BPMObjectManager.ManagerInstance().CheckFormBudget(formInstanceId).ToArray();
        }

        /// <summary>
        /// type is a bool flag forwarded unchanged. Approver arrays also come from GetApproverList
        /// and GetAdvanceholderDept.
        /// </summary>
        public Approver[] GetMainDepartmentDuty(string formInstanceId, bool type)
        {
            return BPMObjectManager.ManagerInstance().GetMainDepartmentDuty(formInstanceId, type).ToArray();
        }

        /// <summary>
        /// The path is returned as a string array copied from the manager's sequence.
        /// </summary>
        public string[] GetBudgetIndicatorPath(string budgetIndicatorId)
        {
            return BPMObjectManager.ManagerInstance().GetBudgetIndicatorPath(budgetIndicatorId).ToArray();
        }

        public bool GetIsLump(string wfInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetIsLump(wfInstanceID);
        }

        /// <summary>
        /// Takes a source workflow instance id and a destination form instance id, two different
        /// kinds of key, and leaves the copy itself to the manager.
        /// </summary>
        public bool CopyFormData(string sourceWFInstanceId, string destFormInstanceId)
        {
            return BPMObjectManager.ManagerInstance().CopyFormData(sourceWFInstanceId, destFormInstanceId);
        }

        /// <summary>
        /// GetSequenceNumber takes an org code, while GenerateContractNumber takes nothing. Both
        /// return the manager's string, and any numbering rule lives there.
        /// </summary>
        public string GetSequenceNumber(string orgCode)
        {
            return BPMObjectManager.ManagerInstance().GetSequenceNumber(orgCode);
        }

        public string GenerateContractNumber()
        {
            return BPMObjectManager.ManagerInstance().GenerateContractNumber();
        }

        /// <summary>
        /// identityType here is the IdentityType enum, unlike GetIndicatorPermission, which takes a
        /// string type.
        /// </summary>
        public ResourceTypeEntity[] GetResourceType(string userId, IdentityType identityType)
        {
            return FormObjectManager.ManagerInstance().GetResourceType(userId, identityType).ToArray();
        }

        public DictItem[] GetResourceByResourceTypeID(string resourceTypeID, string pid, string identityId)
        {
            return FormObjectManager.ManagerInstance().GetResourceByResourceTypeID(resourceTypeID, pid, identityId).ToArray();
        }

        public DictItem[] GetResourceByDictSortID(string dictSortId, string identityId)
        {
            return FormObjectManager.ManagerInstance().GetResourceByDictSortID(dictSortId, identityId).ToArray();
        }

        public DictItem[] GetResourceByResourceName(string resourceTypeId, string resourceName, string identityId, string formTemplateItemId)
        {
            // 字典项按名称搜索时不按表单项筛选，formTemplateItemId不用
            return FormObjectManager.ManagerInstance().GetResourceByResourceName(resourceTypeId, resourceName, identityId).ToArray();
        }

        /// <summary>
        /// DeleteResourceType and SaveResourceType return bool, while AddResourceType and
        /// UpdateResourceType return a string, so callers check each result in its own way.
        /// </summary>
        public bool DeleteResourceType(string ids)
        {
            return FormObjectManager.ManagerInstance().DeleteResourceType(ids);
        }

        public bool SaveResourceType(ResourceTypeEntity resourceType)
        {
            return FormObjectManager.ManagerInstance().SaveResourceType(resourceType);
        }

        public string AddResourceType(ResourceTypeEntity[] resourceType)
        {
            return FormObjectManager.ManagerInstance().AddResourceType(resourceType);
        }

        public string UpdateResourceType(ResourceTypeEntity[] resourceType)
        {
            return FormObjectManager.ManagerInstance().UpdateResourceType(resourceType);
        }

        /// <summary>
        /// The id string is forwarded whole. GetFormTemplateItemByFormTemplateID further down
        /// differs only in case, also takes identity arguments, and calls a different manager
        /// method.
        /// </summary>
        public FormTemplateItem[] GetFormTemplateItemByFormTemplateId(string formTemplateIds)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateItemByFormTemplateId(formTemplateIds).ToArray();
        }

        /// <summary>
        /// A1FormData rows go to the manager in one array, and the bool covers the whole batch.
        /// </summary>
        public bool AddFormData(A1FormData[] formDatas)
        {
            return FormObjectManager.ManagerInstance().AddFormData(formDatas);
        }

        public FormTemplateItem[] AddFormTemplateItem(FormTemplateItem[] formTemplateItems)
        {
            return FormObjectManager.ManagerInstance().AddFormTemplateItem(formTemplateItems).ToArray();
        }

        public bool UpdateFormTemplateItem(FormTemplateItem[] formTemplateItems)
        {
            return FormObjectManager.ManagerInstance().UpdateFormTemplateItem(formTemplateItems);
        }

        /// <summary>
        /// Item permission changes go through their own manager method, separate from
        /// UpdateFormTemplateItem, even though both take the same array type.
        /// </summary>
        public bool UpdateFormTemplateItemPermission(FormTemplateItem[] formTemplateItems)
        {
            return FormObjectManager.ManagerInstance().UpdateFormTemplateItemPermission(formTemplateItems);
        }

        public A1FormData[] GetImprestFormDataByUserID(string userId)
        {
            return FormObjectManager.ManagerInstance().GetImprestFormDataByUserID(userId).ToArray();
        }

        /// <summary>
        /// The current user id travels with the extension rows on add and update, but
        /// DeleteFormTemplateItemEx below takes no user id.
        /// </summary>
        public bool AddFormTemplateItemEx(FormTemplateItemEx[] formTemplateItemExs, string currentUserId)
        {
            return FormObjectManager.ManagerInstance().AddFormTemplateItemEx(formTemplateItemExs, currentUserId);
        }

        public bool UpdateFormTemplateItemEx(FormTemplateItemEx[] formTemplateItemExs, string currentUserId)
        {
            return FormObjectManager.ManagerInstance().UpdateFormTemplateItemEx(formTemplateItemExs, currentUserId);
        }

        public bool DeleteFormTemplateItemEx(FormTemplateItemEx[] formTemplateItemExs)
        {
            return FormObjectManager.ManagerInstance().DeleteFormTemplateItemEx(formTemplateItemExs);
        }

        public FormTemplateItemEx[] GetFormTemplateItemEx(string formTemplateItem)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateItemEx(formTemplateItem).ToArray();
        }

        /// <summary>
        /// Adds an identity id and an identity type as strings; GetFormTemplateItemByFormTemplateId
        /// above is the variant without them.
        /// </summary>
        public FormTemplateItem[] GetFormTemplateItemByFormTemplateID(string formTemplateId, string identityId, string identityType)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateItemByFormTemplateID(formTemplateId, identityId, identityType).ToArray();
        }

        public FormTemplateItem[] GetFormTemplateItemInWFByWFInstanceID(string wfInstanceID)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(wfInstanceID).ToArray();
        }

        /// <summary>
        /// The argument is passed to GetFormDataByFormInstanceId, so it is used as whatever id that
        /// manager method expects.
        /// </summary>
        public A1FormData[] GetFormDataByFormInstanceId(string wfInstanceIds)
        {
            return FormObjectManager.ManagerInstance().GetFormDataByFormInstanceId(wfInstanceIds).ToArray();
        }

        /// <summary>
        /// Both deletes take the same id string. The V2 method returns a CYResponse and the older
        /// one a bool, and each calls its own manager method.
        /// </summary>
        public CYResponse DeleteFormteplateItemV2(string formItemsID)
        {
            return FormObjectManager.ManagerInstance().DeleteFormteplateItemV2(formItemsID);
        }

        public bool DeleteFormteplateItem(string formItemsID)
        {
            return FormObjectManager.ManagerInstance().DeleteFormteplateItem(formItemsID);
        }

        public FormTemplateItem[] GetFormTemplateItemByTaskInstanceID(string wfTaskInstanceId)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateItemByTaskInstanceID(wfTaskInstanceId).ToArray();
        }

        /// <summary>
        /// Chooses the type argument from type: DataSource.BudgeIndicator asks for BudgeSort, and
        /// every other value asks for IndicatorType. Both results are copied with
        /// ToArray&lt;IndicatorBase&gt;, so elements are typed as the base class, and callers must
        /// check the runtime type to tell them apart.
        /// </summary>
        public IndicatorBase[] GetItemSortBySortId(string sortId, string userId, DataSource type)
        {
            return type == DataSource.BudgeIndicator
                ? FormObjectManager.ManagerInstance().GetItemSortBySortId<BudgeSort>(sortId, userId).ToArray<IndicatorBase>()
                : FormObjectManager.ManagerInstance().GetItemSortBySortId<IndicatorType>(sortId, userId).ToArray<IndicatorBase>();
        }

        /// <summary>
        /// Uses the same two-way dispatch as GetItemSortBySortId, keyed by parent sort id. For
        /// example, type set to DataSource.BudgeIndicator yields BudgeSort elements, and any other
        /// value yields IndicatorType elements.
        /// </summary>
        public IndicatorBase[] GetItemSortByPSortId(string sortId, string userId, DataSource type)
        {
            return type == DataSource.BudgeIndicator
                ? FormObjectManager.ManagerInstance().GetItemSortByPSortId<BudgeSort>(sortId, userId).ToArray<IndicatorBase>()
                : FormObjectManager.ManagerInstance().GetItemSortByPSortId<IndicatorType>(sortId, userId).ToArray<IndicatorBase>();
        }

        /// <summary>
        /// Item lookups switch between BudgeIndicator and Indicator rather than the sort types.
        /// ToArray&lt;IndicatorBase&gt; compiles only because both convert to IndicatorBase.
        /// </summary>
        public IndicatorBase[] GetItemByItemId(string itemId, string userId, DataSource type)
        {
            return type == DataSource.BudgeIndicator
                ? FormObjectManager.ManagerInstance().GetItemByItemId<BudgeIndicator>(itemId, userId).ToArray<IndicatorBase>()
                : FormObjectManager.ManagerInstance().GetItemByItemId<Indicator>(itemId, userId).ToArray<IndicatorBase>();
        }

        /// <summary>
        /// Uses the same two-way dispatch on type, keyed by sort id.
        /// </summary>
        public IndicatorBase[] GetItemBySortId(string sortId, string userId, DataSource type)
        {
            return type == DataSource.BudgeIndicator
                ? FormObjectManager.ManagerInstance().GetItemBySortId<BudgeIndicator>(sortId, userId).ToArray<IndicatorBase>()
                : FormObjectManager.ManagerInstance().GetItemBySortId<Indicator>(sortId, userId).ToArray<IndicatorBase>();
        }

        /// <summary>
        /// Uses the same two-way dispatch, keyed by the itemId argument passed to
        /// GetItemByParentId.
        /// </summary>
        public IndicatorBase[] GetItemByParentId(string itemId, string userId, DataSource type)
        {
            return type == DataSource.BudgeIndicator
                ? FormObjectManager.ManagerInstance().GetItemByParentId<BudgeIndicator>(itemId, userId).ToArray<IndicatorBase>()
                : FormObjectManager.ManagerInstance().GetItemByParentId<Indicator>(itemId, userId).ToArray<IndicatorBase>();
        }

        /// <summary>
        /// Indicators are deleted either by objects or by an id string, through two differently
        /// named manager methods that both return bool.
        /// </summary>
        public bool DeleteBudgetIndicator(BudgeIndicator[] indicators)
        {
            return FormObjectManager.ManagerInstance().DeleteBudgetIndicator(indicators);
        }

        public bool DeleteBudgetIndicatorByIds(string indicatorIds)
        {
            return FormObjectManager.ManagerInstance().DeleteBudgetIndicatorByIds(indicatorIds);
        }

        public BudgeIndicator[] AddBudgeIndicator(BudgeIndicator[] budgeIndicatorList)
        {
            return FormObjectManager.ManagerInstance().AddBudgeIndicator(budgeIndicatorList).ToArray();
        }

        /// <summary>
        /// The update returns the manager's indicator list as an array, unlike most updates here,
        /// which return bool.
        /// </summary>
        public BudgeIndicator[] UpdateBudgeIndicator(BudgeIndicator[] budgeIndicatorList)
        {
            return FormObjectManager.ManagerInstance().UpdateBudgeIndicator(budgeIndicatorList).ToArray();
        }

        public BudgeIndicator[] GetLeafIndicators(string pIndicatorIds)
        {
            return FormObjectManager.ManagerInstance().GetLeafIndicators(pIndicatorIds).ToArray();
        }

        public bool UpdateBudgeDuty(BudgeDuty budgeDuty)
        {
            return FormObjectManager.ManagerInstance().UpdateBudgeDuty(budgeDuty);
        }

        public bool CancelBudgetMainDuty(string budgeDutyId)
        {
            return FormObjectManager.ManagerInstance().CancelBudgetMainDuty(budgeDutyId);
        }

        /// <summary>
        /// Both sync methods take no arguments and return only a bool, so any detail of a partial
        /// sync stays inside FormObjectManager.
        /// </summary>
        public bool GetSyncBudgetData()
        {
            return FormObjectManager.ManagerInstance().GetSyncBudgetData();
        }

        public bool SyncBudgetDataToQMYS()
        {
            return FormObjectManager.ManagerInstance().SyncBudgetDataToQMYS();
        }

        public CalcUnit[] GetCalcUnitList()
        {
            return FormObjectManager.ManagerInstance().GetCalcUnitList().ToArray();
        }

        /// <summary>
        /// Creation needs a task instance id, a form instance id and a name, while
        /// PreviewCertificate below needs only the form instance id.
        /// </summary>
        public bool CreateCertificate(string wfTaskInstanceID, string formInstanceID, string name)
        {
            return BPMObjectManager.ManagerInstance().CreateCertificate(wfTaskInstanceID, formInstanceID, name);
        }

        public Certificate[] PreviewCertificate(string formInstanceID)
        {
            return BPMObjectManager.ManagerInstance().PreviewCertificate(formInstanceID).ToArray();
        }

        /// <summary>
        /// FormTemplateVch rows are added as an array and deleted by id string. The list is read by
        /// form template id and task template id together.
        /// </summary>
        public bool AddFormTemplateVch(FormTemplateVch[] formTemplateVch)
        {
            return BPMObjectManager.ManagerInstance().AddFormTemplateVch(formTemplateVch);
        }

        public bool DeleteFormTemplateVch(string formTemplateVchIDs)
        {
            return BPMObjectManager.ManagerInstance().DeleteFormTemplateVch(formTemplateVchIDs);
        }

        public FormTemplateVch[] GetFormTemplateVchList(string formTemlateID, string taskTempalteID)
        {
            return BPMObjectManager.ManagerInstance().GetFormTemplateVchList(formTemlateID, taskTempalteID).ToArray();
        }

        /// <summary>
        /// Adds a work instance id to the two template ids that GetFormTemplateVchList takes.
        /// </summary>
        public FormTemplateVch[] GetCertificateItems(string workInstanceID, string formTemlateID, string taskTempalteID)
        {
            return BPMObjectManager.ManagerInstance().GetCertificateItems(workInstanceID, formTemlateID, taskTempalteID).ToArray();
        }

        /// <summary>
        /// Journalizing rows are read either by work instance and task template or by certificate
        /// id, and both go through BPMObjectManager.
        /// </summary>
        public Journalizing[] GetJournalizingList(string workInstanceID, string wfTaskTemplateID)
        {
            return BPMObjectManager.ManagerInstance().GetJournalizingList(workInstanceID, wfTaskTemplateID).ToArray();
        }

        public Journalizing[] GetCertificateJournalizingList(string certificateID)
        {
            return BPMObjectManager.ManagerInstance().GetCertificateJournalizingList(certificateID).ToArray();
        }

        public bool UpdateJournalizing_(Journalizing journalizing)
        {
            return BPMObjectManager.ManagerInstance().UpdateJournalizing_(journalizing);
        }

        public bool CreateVoucher(string vchID)
        {
            return BPMObjectManager.ManagerInstance().CreateVoucher(vchID);
        }

        /// <summary>
        /// The two print methods take the same two keys and return certificates or journalizing
        /// rows, each copied into an array.
        /// </summary>
        public Certificate[] GetPrintCertificate(string workInstanceID, string taskTempalteID)
        {
            return BPMObjectManager.ManagerInstance().GetPrintCertificate(workInstanceID, taskTempalteID).ToArray();
        }

        public Journalizing[] GetPrintJournalizing(string workInstanceID, string taskTempalteID)
        {
            return BPMObjectManager.ManagerInstance().GetPrintJournalizing(workInstanceID, taskTempalteID).ToArray();
        }

        /// <summary>
        /// Returns an untyped DataTable whose columns are set by the manager, so callers read them
        /// by name or index with no compile-time check.
        /// </summary>
        public DataTable GetAssetEntryByVchEntryID(string id)
        {
            return BPMObjectManager.ManagerInstance().GetAssetEntryByVchEntryID(id);
        }

        public bool SaveAsst(string asstEntryID, string colName, string asstItemID)
        {
            return BPMObjectManager.ManagerInstance().SaveAsst(asstEntryID, colName, asstItemID);
        }

        public string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode)
        {
            return BPMObjectManager.ManagerInstance().GetUserCodeBYExternalUserCode(externalUserCode, userMappingTypeCode);
        }

        /// <summary>
        /// Another DataTable result, returned without conversion.
        /// </summary>
        public DataTable GetDoTaskInfo(string wfTaskInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetDoTaskInfo(wfTaskInstanceID);
        }

        /// <summary>
        /// The year is a short here, as in GetBudgetHistory, and this report comes from
        /// BPMObjectManager rather than BudgetReportManagement.
        /// </summary>
        public BudgetReport[] GetBudgetReport(string deptId, string budgetIndicatorId, string employeeId, short year)
        {
            return BPMObjectManager.ManagerInstance().GetBudgetReport(deptId, budgetIndicatorId, employeeId, year).ToArray();
        }

        /// <summary>
        /// The paging arguments limit, startRow, dir and sort pass through. total is an out value
        /// set by the manager, and the array is built after it has been assigned.
        /// </summary>
        public BudgetCount[] GetBudgetCount(string countType, string year, string orgIds, int limit, int startRow, string dir, string sort, out int total)
        {
            return BudgetReportManagement.Instance.GetBudgetCount(countType, year, orgIds, limit, startRow, dir, sort, out total).ToArray();
        }

        public BudgetRecord[] GetBudgetRecord(string recordType, string year, string orgIds, int limit, int startRow, string dir, string sort, out int total)
        {
            return BudgetReportManagement.Instance.GetBudgetRecord(recordType, year, orgIds, limit, startRow, dir, sort, out total).ToArray();
        }

        /// <summary>
        /// The dates arrive as strings, startDate and endDate, and are passed on without parsing
        /// here.
        /// </summary>
        public BudgetDetail[] GetBudgetDetail(string usersID, string startDate, string endDate, string orgIds, int limit, int startRow, string dir, string sort, out int total)
        {
            return BudgetReportManagement.Instance.GetBudgetDetail(usersID, startDate, endDate, orgIds, limit, startRow, dir, sort, out total).ToArray();
        }

        /// <summary>
        /// The out total comes eighth, before userId, in this signature, unlike the other report
        /// queries where it comes last.
        /// </summary>
        public BudgetQuery[] GetBudgetQuery(string orgID, string year, string budget, int limit, int startRow, string dir, string sort, out int total, string userId)
        {
            return BudgetReportManagement.Instance.GetBudgetQuery(orgID, year, budget, limit, startRow, dir, sort, out total, userId).ToArray();
        }

        /// <summary>
        /// Budget history is served by FormObjectManager, not BudgetManagement or
        /// BudgetReportManagement, and it takes a short year.
        /// </summary>
        public BudgetValue[] GetBudgetHistory(string deptId, string budgetIndicatorId, short year)
        {
            return FormObjectManager.ManagerInstance().GetBudgetHistory(deptId, budgetIndicatorId, year).ToArray();
        }

        public BudgetQuery[] SearchBudgetCost(string userId, short year)
        {
            return BudgetReportManagement.Instance.SearchBudgetCost(userId, year).ToArray();
        }

        /// <summary>
        /// year is an int here. beginMonth and endMonth are nullable ints passed through as is, so
        /// a null month reaches the manager as null, and dimensionTime and dimensionEmployee travel
        /// as strings.
        /// </summary>
        public BudgetQuery[] SearchDepartMonthCostBudget(string userId, string departIds, string budgetIds, int year, string dimensionTime, string dimensionEmployee, int? beginMonth, int? endMonth)
        {
            return BudgetReportManagement.Instance.SearchDepartMonthCostBudget(userId, departIds, budgetIds, year, dimensionTime, dimensionEmployee, beginMonth, endMonth).ToArray();
        }

        /// <summary>
        /// Contract paging uses the same limit, startRow, dir, sort and out total pattern as the
        /// budget report queries.
        /// </summary>
        public Contract[] GetPageContracts(int limit, int startRow, string dir, string sort, out int total)
        {
            return ContractManagement.Instance.GetPageContracts(limit, startRow, dir, sort, out total).ToArray();
        }

        public Contract GetContractByID(string id)
        {
            return ContractManagement.Instance.GetContractByID(id);
        }

        /// <summary>
        /// GetContractByCode also takes an int status, and GetContractsByCode below pages over code
        /// plus status, while GetContractByContractCode takes only a contract code. The three call
        /// separate manager methods.
        /// </summary>
        public Contract GetContractByCode(string code, int status)
        {
            return ContractManagement.Instance.GetContractByCode(code, status);
        }

        public Contract GetContractByContractCode(string contractCode)
        {
            return ContractManagement.Instance.GetContractByContractCode(contractCode);
        }

        public Contract[] GetContractsByCode(string code, int status, int limit, int startRow, string dir, string sort, out int total)
        {
            return ContractManagement.Instance.GetContractsByCode(code, status, limit, startRow, dir, sort, out total).ToArray();
        }

        public bool ExistCode(string code)
        {
            return ContractManagement.Instance.ExistCode(code);
        }

        /// <summary>
        /// The contract writes return the manager's int as is; this layer gives it no meaning.
        /// </summary>
        public int AddContract(Contract conract)
        {
            return ContractManagement.Instance.AddContract(conract);
        }

        public int DeleteContract(string ids)
        {
            return ContractManagement.Instance.DeleteContract(ids);
        }

        public int UpdateContract(Contract contract)
        {
            return ContractManagement.Instance.UpdateContract(contract);
        }

        /// <summary>
        /// Release takes an id string, like DeleteContract, and returns an int.
        /// </summary>
        public int ReleaseContract(string ids)
        {
            return ContractManagement.Instance.ReleaseContract(ids);
        }

        /// <summary>
        /// Contract items are paged the same way as contracts, under a contract id.
        /// </summary>
        public ContractItem[] GetContractItemByContractID(string id, int limit, int startRow, string dir, string sort, out int total)
        {
            return ContractManagement.Instance.GetContractItemByContractID(id, limit, startRow, dir, sort, out total).ToArray();
        }

        public int AddContractItem(ContractItem item)
        {
            return ContractManagement.Instance.AddContractItem(item);
        }

        public int DeleteContractItem(string ids)
        {
            return ContractManagement.Instance.DeleteContractItem(ids);
        }

        public int UpdateContractItem(ContractItem item)
        {
            return ContractManagement.Instance.UpdateContractItem(item);
        }

        /// <summary>
        /// The pay amount is a decimal, so money values keep exact decimal digits on the way to the
        /// manager.
        /// </summary>
        public bool PayMentContractItem(string contractItemID, decimal paymoney)
        {
            return ContractManagement.Instance.PayMentContractItem(contractItemID, paymoney);
        }

        /// <summary>
        /// AddPayment and ContractPayment both take a ContractPayment object and return an int, but
        /// they call different manager methods.
        /// </summary>
        public int AddPayment(ContractPayment payment)
        {
            return ContractManagement.Instance.AddPayment(payment);
        }

        public ContractPayment[] GetContractPayMents(string contractId)
        {
            return ContractManagement.Instance.GetContractPayMents(contractId).ToArray();
        }

        public ContractPaymentItem[] GetContractPayMentItems(string contractPayMentID)
        {
            return ContractManagement.Instance.GetContractPayMentItems(contractPayMentID).ToArray();
        }

        public int ContractPayment(ContractPayment payment)
        {
            return ContractManagement.Instance.ContractPayment(payment);
        }

        /// <summary>
        /// Payments and payment items are deleted separately, each by a single id string.
        /// </summary>
        public int DeletePayment(string id)
        {
            return ContractManagement.Instance.DeletePayment(id);
        }

        public int DeletePaymentItem(string id)
        {
            return ContractManagement.Instance.DeletePaymentItem(id);
        }

        /// <summary>
        /// These four lookups all take a workflow instance id and return arrays, so callers must
        /// allow for several contracts, payments or payment items per instance.
        /// </summary>
        public Contract[] GetContractByWFInstanceID(string wfInstanceId)
        {
            return ContractManagement.Instance.GetContractByWFInstanceID(wfInstanceId).ToArray();
        }

        public ContractPaymentItem[] GetPaymentItemsByContractID(string id)
        {
            return ContractManagement.Instance.GetPaymentItemsByContractID(id).ToArray();
        }

        public ContractPayment[] GetContractPaymentByWFInstanceID(string wfInstanceId)
        {
            return ContractManagement.Instance.GetContractPaymentByWFInstanceID(wfInstanceId).ToArray();
        }

        public ContractPaymentItem[] GetContractPaymentItemByWFInstanceID(string wfInstanceId)
        {
            return ContractManagement.Instance.GetContractPaymentItemByWFInstanceID(wfInstanceId).ToArray();
        }

        /// <summary>
        /// Returns the added attachments as the manager gives them back. The delete below takes one
        /// attachment id and returns an int.
        /// </summary>
        public FormInstanceAttachment[] AddFormInstanceAttachment(FormInstanceAttachment[] attachments)
        {
            return FormObjectManager.ManagerInstance().AddFormInstanceAttachment(attachments).ToArray();
        }

        public FormInstanceAttachment[] GetFormInstanceAttachmentByFormInstance(string formInstanceId)
        {
            return FormObjectManager.ManagerInstance().GetFormInstanceAttachmentByFormInstance(formInstanceId).ToArray();
        }

        public int DeleteFormInstanceAttachmentByID(string attachmentID)
        {
            return FormObjectManager.ManagerInstance().DeleteFormInstanceAttachmentByID(attachmentID);
        }

        /// <summary>
        /// Needs a task template id and a workflow instance id together, and the CYUser array is
        /// copied from the manager's result.
        /// </summary>
        public CYUser[] GetApprovalInfoByWFTaskTemplateID(string wfTaskTemplateID, string wfInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetApprovalInfoByWFTaskTemplateID(wfTaskTemplateID, wfInstanceID).ToArray();
        }

        /// <summary>
        /// The org, duty and user ids are forwarded in that order.
        /// </summary>
        public CYUser[] GetApprover(string orgID, string dutyID, string userID)
        {
            return BPMObjectManager.ManagerInstance().GetApprover(orgID, dutyID, userID).ToArray();
        }

        /// <summary>
        /// Returns one CYUser rather than an array, passed back exactly as the manager returns it.
        /// </summary>
        public CYUser GetStartUser(string wfInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetStartUser(wfInstanceID);
        }

        public Approver[] GetAdvanceholderDept(string wfInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetAdvanceholderDept(wfInstanceID).ToArray();
        }

        /// <summary>
        /// path, pos and buffer go to the manager unchanged, so any offset handling and file access
        /// happen there. Only a bool comes back.
        /// </summary>
        public bool SaveFile(string path, int pos, byte[] buffer)
        {
            return BPMObjectManager.ManagerInstance().SaveFile(path, pos, buffer);
        }

        public bool FileExist(string filePath)
        {
            return BPMObjectManager.ManagerInstance().FileExist(filePath);
        }

        /// <summary>
        /// The user-mapping methods return the manager's sequences directly, without ToArray.
        /// </summary>
        public IEnumerable<CYExosystemUser> GetExosystemUsers(ExosystemTypeCode type, string pId)
        {
            return BPMObjectManager.ManagerInstance().GetExosystemUsers(type, pId);
        }

        public IEnumerable<CYUserMappingType> GetUserMappingTypes()
        {
            return BPMObjectManager.ManagerInstance().GetUserMappingTypes();
        }

        public IEnumerable<CYUserMapping> GetUserMappingTree(string pId, ExosystemTypeCode code)
        {
            return BPMObjectManager.ManagerInstance().GetUserMappingTree(pId, code);
        }

        /// <summary>
        /// count is a ref int, so its value goes in and whatever the manager sets comes back. size
        /// and start are forwarded as given.
        /// </summary>
        public IEnumerable<CYUserMapping> GetMappingUsers(bool unMappedOnly, string filter, ExosystemTypeCode code, int size, int start, string UserID, ref int count)
        {
            return BPMObjectManager.ManagerInstance().GetMappingUsers(unMappedOnly, filter, code, size, start, UserID, ref count);
        }

        public bool SaveUserMapping(IEnumerable<CYUserORM> list)
        {
            return BPMObjectManager.ManagerInstance().SaveUserMapping(list);
        }

        /// <summary>
        /// orgSort is an OrgNature enum here, while GetOrgIdByUserId and GetProjectList take an int
        /// orgSort.
        /// </summary>
        public CYOrg GetParentOrg(string orgId, OrgNature orgSort)
        {
            return BPMObjectManager.ManagerInstance().GetParentOrg(orgId, orgSort);
        }

        public bool AddToCommonDictItem(CommonDictItem[] dictItems)
        {
            return BPMObjectManager.ManagerInstance().AddToCommonDictItem(dictItems);
        }

        /// <summary>
        /// FormObjectManager has GetResourceByResourceTypeID with the same three arguments, but
        /// this Ex variant goes to BPMObjectManager and returns DictItemEx.
        /// </summary>
        public DictItemEx[] GetResourceByResourceTypeIDEx(string resourceTypeId, string pid, string identityId)
        {
            return BPMObjectManager.ManagerInstance().GetResourceByResourceTypeIDEx(resourceTypeId, pid, identityId).ToArray();
        }

        /// <summary>
        /// orgId and orgName come back through out parameters, which the manager must assign before
        /// returning. orgSort is an int input.
        /// </summary>
        public void GetOrgIdByUserId(string userId, out string orgId, out string orgName, int orgSort)
        {
            BPMObjectManager.ManagerInstance().GetOrgIdByUserId(userId, out orgId, out orgName, orgSort);
        }

        /// <summary>
        /// custId and msgText are out values set by the manager. The method itself returns nothing,
        /// so the caller reads the outcome from them.
        /// </summary>
        public void CheckCustomer(string userId, string custCode, string custName, out string custId, out string msgText)
        {
            BPMObjectManager.ManagerInstance().CheckCustomer(userId, custCode, custName, out custId, out msgText);
        }

        public CustOrg[] GetUserCustOrg(string keyWord, string userId, string pId, string wfInstanceID)
        {
            return BPMObjectManager.ManagerInstance().GetUserCustOrg(keyWord, userId, pId, wfInstanceID).ToArray();
        }

        /// <summary>
        /// IdentityType is a string parameter here, unlike the enum used by GetWFBisTypes.
        /// </summary>
        public IEnumerable<Employee> GetAllEmployes(string IdentityType, string IdentityID)
        {
            return BPMObjectManager.ManagerInstance().GetAllEmployes(IdentityType, IdentityID);
        }

        public bool UpdateEmployeeSignature(IEnumerable<Employee> list)
        {
            return BPMObjectManager.ManagerInstance().UpdateEmployeeSignature(list);
        }

        /// <summary>
        /// Returns the IList of DateTime as the manager built it, not a copy.
        /// </summary>
        public IList<DateTime> GetHolidays(string orgId, DateTime startDate, DateTime endDate)
        {
            return BPMObjectManager.ManagerInstance().GetHolidays(orgId, startDate, endDate);
        }

        /// <summary>
        /// A single isWorkDay flag is sent with the whole startDate to endDate range, and the int
        /// result is the manager's.
        /// </summary>
        public int UpdateHolidays(string orgId, DateTime startDate, DateTime endDate, bool isWorkDay)
        {
            return BPMObjectManager.ManagerInstance().UpdateHolidays(orgId, startDate, endDate, isWorkDay);
        }

        /// <summary>
        /// Both time-out queries return DataTables. The second takes a date range instead of the
        /// isChild flag.
        /// </summary>
        public DataTable GetTimeOutTask(string orgId, bool isChild)
        {
            return BPMObjectManager.ManagerInstance().GetTimeOutTask(orgId, isChild);
        }

        public DataTable GetTimeOutTaskQuery(string OrgID, DateTime p_StartDate, DateTime p_EndDate)
        {
            return BPMObjectManager.ManagerInstance().GetTimeOutTaskQuery(OrgID, p_StartDate, p_EndDate);
        }

        public IEnumerable<AccOrg> GetAccOrg(string pId, string keyWords)
        {
            return BPMObjectManager.ManagerInstance().GetAccOrg(pId, keyWords);
        }

        public bool SynchroOrg()
        {
            return BPMObjectManager.ManagerInstance().SynchroOrg();
        }

        public bool SaveOrgAndAccOrgMap(AccOrg org)
        {
            return BPMObjectManager.ManagerInstance().SaveOrgAndAccOrgMap(org);
        }

        public IEnumerable<AccOrg> GetAccOrgByOrgId(string orgId)
        {
            return BPMObjectManager.ManagerInstance().GetAccOrgByOrgId(orgId);
        }

        public bool DeleteAccOrgMap(string ids)
        {
            return BPMObjectManager.ManagerInstance().DeleteAccOrgMap(ids);
        }

        public string GetBillNumber(string wfInstanceId)
        {
            return BPMObjectManager.ManagerInstance().GetBillNumber(wfInstanceId);
        }

        public string GetLegalOrgByOrgID(string orgId)
        {
            return BPMObjectManager.ManagerInstance().GetLegalOrgByOrgID(orgId);
        }

        public IEnumerable<CYOrg> GetProjectList(string orgId, string keyWord, int orgSort, int descendLevel)
        {
            return BPMObjectManager.ManagerInstance().GetProjectList(orgId, keyWord, orgSort, descendLevel);
        }

        /// <summary>
        /// Task ids and org ids arrive as two strings, and the DataTable result is passed back
        /// untouched.
        /// </summary>
        public DataTable SettleMergeApprove(string wfTaskIds, string orgIds)
        {
            return BPMObjectManager.ManagerInstance().SettleMergeApprove(wfTaskIds, orgIds);
        }

        /// <summary>
        /// All three results, including orgSort as an int, come back through out parameters.
        /// </summary>
        public void GetUserOrgSortGet(string userId, out string orgId, out string orgName, out int orgSort)
        {
            BPMObjectManager.ManagerInstance().GetUserOrgSortGet(userId, out orgId, out orgName, out orgSort);
        }

        public DataTable getPrintFooterGet(string p_WFInstanceID, string pro)
        {
            return BPMObjectManager.ManagerInstance().getPrintFooterGet(p_WFInstanceID, pro);
        }

        /// <summary>
        /// Print templates are read by project department id and template code, and they are added,
        /// updated or deleted with bool results.
        /// </summary>
        public PrintTemplate PrintTemplateGet(string projectDepId, string templateCode)
        {
            return BPMObjectManager.ManagerInstance().PrintTemplateGet(projectDepId, templateCode);
        }

        public bool PrintTemplateAdd(PrintTemplate template)
        {
            return BPMObjectManager.ManagerInstance().PrintTemplateAdd(template);
        }

        public bool PrintTemplateUpdate(PrintTemplate template)
        {
            return BPMObjectManager.ManagerInstance().PrintTemplateUpdate(template);
        }

        public bool PrintTemplateDelete(string templateId)
        {
            return BPMObjectManager.ManagerInstance().PrintTemplateDelete(templateId);
        }

        public int GetWFInstanceWaitingCounts(string wfTemplateID)
        {
            return BPMObjectManager.ManagerInstance().GetWFInstanceWaitingCounts(wfTemplateID);
        }

        /// <summary>
        /// currentCount and childCount are ref ints: their values go in and come back as the
        /// manager leaves them, alongside the bool result.
        /// </summary>
        public bool GetCurrentAndChildWFTaskCount(string wfTaskInstanceID, string parentWFTaskInstanceID, ref int currentCount, ref int childCount)
        {
            return BPMObjectManager.ManagerInstance().GetCurrentAndChildWFTaskCount(wfTaskInstanceID, parentWFTaskInstanceID, ref currentCount, ref childCount);
        }

        public bool ReStartWF(string oldWFInstanceID, string newWFInstanceID)
        {
            return BPMObjectManager.ManagerInstance().ReStartWF(oldWFInstanceID, newWFInstanceID);
        }

        /// <summary>
        /// The manager's IList is returned without copying. recTotal is an out value placed fourth,
        /// and the nullable wfInstanceStatus, startDT and endDT pass through, so a null filter
        /// reaches the manager as null.
        /// </summary>
        public IList<WFInstance> WFInstanceInitiatedGet(string userID, string orgID, string wfBisTypeID, out int recTotal, string dutyID, int? wfInstanceStatus, DateTime? startDT, DateTime? endDT, string keyWords, int pageIndex, int pageSize, string orderField, bool orderType)
        {
            return BPMObjectManager.ManagerInstance().WFInstanceInitiatedGet(userID, orgID, wfBisTypeID, out recTotal, dutyID, wfInstanceStatus, startDT, endDT, keyWords, pageIndex, pageSize, orderField, orderType);
        }

        /// <summary>
        /// The handled and to-do lists take the same arguments, with startOrgID in place of the
        /// wfInstanceStatus filter used by WFInstanceInitiatedGet.
        /// </summary>
        public IList<WFTaskInstanceExt> WFTaskInstanceHandledGet(string userID, string orgID, string wfBisTypeID, out int recTotal, string dutyID, string startOrgID, DateTime? startDT, DateTime? endDT, string keyWords, int pageIndex, int pageSize, string orderField, bool orderType)
        {
            return BPMObjectManager.ManagerInstance().WFTaskInstanceHandledGet(userID, orgID, wfBisTypeID, out recTotal, dutyID, startOrgID, startDT, endDT, keyWords, pageIndex, pageSize, orderField, orderType);
        }

        public IList<WFTaskInstanceExt> WFTaskInstanceTodoGet(string userID, string orgID, string wfBisTypeID, out int recTotal, string dutyID, string startOrgID, DateTime? startDT, DateTime? endDT, string keyWords, int pageIndex, int pageSize, string orderField, bool orderType)
        {
            return BPMObjectManager.ManagerInstance().WFTaskInstanceTodoGet(userID, orgID, wfBisTypeID, out recTotal, dutyID, startOrgID, startDT, endDT, keyWords, pageIndex, pageSize, orderField, orderType);
        }

        public AccOrg[] GetMappedAccOrg()
        {
            return BPMObjectManager.ManagerInstance().GetMappedAccOrg().ToArray();
        }

        public SettlementModeItem[] GetSettlementItem()
        {
            return BPMObjectManager.ManagerInstance().GetSettlementItem().ToArray();
        }

        /// <summary>
        /// fiscalYear is an int here, sent alongside the org id.
        /// </summary>
        public SettlementModeSet[] GetMappedSettlementModeSet(string orgId, int fiscalYear)
        {
            return BPMObjectManager.ManagerInstance().GetMappedSettlementModeSet(orgId, fiscalYear).ToArray();
        }

        public bool DeleteMappedSettlementMode(string id)
        {
            return BPMObjectManager.ManagerInstance().DeleteMappedSettlementMode(id);
        }

        public AccountTitle[] GetAccountTitle(string pid, int year, string orgnId)
        {
            return BPMObjectManager.ManagerInstance().GetAccountTitle(pid, year, orgnId).ToArray();
        }

        public bool SaveSettlementMode(SettlementModeSet[] settlementModeSets)
        {
            return BPMObjectManager.ManagerInstance().SaveSettlementMode(settlementModeSets);
        }

        /// <summary>
        /// The V2 form types are written with their full namespace, so they are separate from the
        /// unqualified FormTemplate and FormTemplateItem used above. V2 writes report back through
        /// CYResponse instead of bool.
        /// </summary>
        public CYResponse AddFormTemplateV2(JalriMex.FormObject_V2.FormTemplate template)
        {
            return FormObjectManager.ManagerInstance().AddFormTemplateV2(template);
        }

        public CYResponse AddFormTemplateItemGroups(IEnumerable<JalriMex.FormObject_V2.FormItemGroup> itemGroups)
        {
            return FormObjectManager.ManagerInstance().AddFormTemplateItemGroups(itemGroups);
        }

        public CYResponse AddFormTemplateItemsV2(IEnumerable<JalriMex.FormObject_V2.FormTemplateItem> templateItems)
        {
            return FormObjectManager.ManagerInstance().AddFormTemplateItemsV2(templateItems);
        }

        public JalriMex.FormObject_V2.FormTemplate GetFormTemplateByWFTemplateId(string wfTemplateId)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateByWFTemplateId(wfTemplateId);
        }

        public JalriMex.FormObject_V2.FormTemplate GetFormTemplateByFormTemplateId(string formTemplateID)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateByFormTemplateId(formTemplateID);
        }

        public IEnumerable<JalriMex.FormObject_V2.FormItemGroup> GetFormItemGroupsByFormTemplateId(string formTemplateID)
        {
            return FormObjectManager.ManagerInstance().GetFormItemGroupsByFormTemplateId(formTemplateID);
        }

        public IEnumerable<JalriMex.FormObject_V2.FormTemplateItem> GetFormTemplateItemsByFormTemplateId(string formTemplateID)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateItemsByFormTemplateId(formTemplateID);
        }

        public IEnumerable<JalriMex.FormObject_V2.FormTemplate> GetFormTemplateListByUserId(string userId)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateListByUserId(userId);
        }

        public JalriMex.FormObject_V2.FormInstance GetFormInstanceByWFInstanceIdV2(string wfInstanceId)
        {
            return FormObjectManager.ManagerInstance().GetFormInstanceByWFInstanceIdV2(wfInstanceId);
        }

        public IEnumerable<JalriMex.FormObject_V2.FormData> GetFormDataByFormInstanceIdV2(string formInstanceId)
        {
            return FormObjectManager.ManagerInstance().GetFormDataByFormInstanceIdV2(formInstanceId);
        }

        public CYResponse AddFormDataV2(IEnumerable<JalriMex.FormObject_V2.FormData> dataList, string userId)
        {
            return FormObjectManager.ManagerInstance().AddFormDataV2(dataList, userId);
        }

        /// <summary>
        /// paramDict is a non-generic IDictionary, so its keys and values are untyped and the
        /// manager reads them as it needs.
        /// </summary>
        public IEnumerable<DictItemEx> GetResourceDataV2(IDictionary paramDict)
        {
            return FormObjectManager.ManagerInstance().GetResourceDataV2(paramDict);
        }

        public CYResponse DeleteFormItemGroups(string groupIds)
        {
            return FormObjectManager.ManagerInstance().DeleteFormItemGroups(groupIds);
        }

        public JalriMex.FormObject_V2.FormTemplateItem GetFormTemplateItemByIDV2(string formTemplateItemId)
        {
            return FormObjectManager.ManagerInstance().GetFormTemplateItemByIDV2(formTemplateItemId);
        }

        /// <summary>
        /// Returns a decimal balance straight from the manager.
        /// </summary>
        public decimal GetDepositBalance(string orgId, string employeeId)
        {
            return FormObjectManager.ManagerInstance().GetDepositBalance(orgId, employeeId);
        }

        /// <summary>
        /// The V2 update takes an xml string instead of objects, and the caller gets the manager's
        /// CYResponse.
        /// </summary>
        public CYResponse UpdateFormTemplateV2(string xml)
        {
            return FormObjectManager.ManagerInstance().UpdateFormTemplateV2(xml);
        }

        public IEnumerable<CYOrg> GetOrgByUserDutyV2(string orgId, string userId, int orgSort)
        {
            return FormObjectManager.ManagerInstance().GetOrgByUserDutyV2(orgId, userId, orgSort);
        }

        public CYResponse DeleteFormtemplateV2(string formtemplateIds)
        {
            return FormObjectManager.ManagerInstance().DeleteFormtemplateV2(formtemplateIds);
        }

        /// <summary>
        /// The procedure name and paramDict both reach BPMObjectManager as given. The DataTable's
        /// columns are decided below this layer.
        /// </summary>
        public DataTable ExecuteProcedure(string procedure, IDictionary paramDict)
        {
            return BPMObjectManager.ManagerInstance().ExecuteProcedure(procedure, paramDict);
        }

        /// <summary>
        /// Route expressions are updated as a sequence, deleted by id string and read by task
        /// template id.
        /// </summary>
        public bool UpdateWFRouteExpressions(IEnumerable<WFRouteExpression> wfRouteExpressions)
        {
            return BPMObjectManager.ManagerInstance().UpdateWFRouteExpressions(wfRouteExpressions);
        }

        public bool DeleteWFRouteExpressions(string wfRouteExpressionIDs)
        {
            return BPMObjectManager.ManagerInstance().DeleteWFRouteExpressions(wfRouteExpressionIDs);
        }

        public IEnumerable<WFRouteExpression> GetWFRouteExpressions(string wfTaskTemplateID)
        {
            return BPMObjectManager.ManagerInstance().GetWFRouteExpressions(wfTaskTemplateID);
        }

        /// <summary>
        /// Served by BPMObjectManager, while most FormTemplateItem lookups go to FormObjectManager.
        /// isInWF is forwarded unchanged.
        /// </summary>
        public IEnumerable<FormTemplateItem> GetFormTemplateItemsByWFTaskTemplateID(string wfTaskTemplateId, bool isInWF)
        {
            return BPMObjectManager.ManagerInstance().GetFormTemplateItemsByWFTaskTemplateID(wfTaskTemplateId, isInWF);
        }
    }
}
