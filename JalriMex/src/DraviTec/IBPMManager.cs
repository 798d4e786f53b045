/*
 * Declares one contract for a workflow and form backend: workflow and task templates, workflow and
 * task instances, form templates, items and data, budget indicators, vouchers, reports, messaging,
 * user and org mapping, and paged inbox-style queries. Most members exchange wrapper types from
 * the BPMObjectWrapper namespace, while some take or return raw BPMObject, AuthorizationObject or
 * FormObject_V2 types directly. Several entity groups follow one shape: string-keyed getters, an
 * Add that takes and returns a collection, a bool Update, and two Delete overloads, one taking
 * wrappers and one taking identifiers packed into a single string. Paged queries return their
 * totals through out or ref parameters. The interface holds no state and imposes no call order.
 */
using System;
using System.Collections.Generic;
using JalriMex.BPMObjectWrapper;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.FormObject;
using JalriMex.ObjectBase;

namespace JalriMex.DraviTec
{
    public interface IBPMManager
    {
        #region WFTemplate Method
        /// <summary>
        /// The flag is a plain short rather than an enum, so any value from -32768 to 32767
        /// compiles, and the implementation decides which values it accepts.
        /// </summary>
        IEnumerable<WFTemplateWrapper> GetWFTemplates(string userId, short flag);

        IEnumerable<WFTemplateWrapper> GetWFTemplatesByWBisID(string wfBussinessTypeId);

        /// <summary>
        /// Although the name is singular, the result is a collection, so callers must handle zero
        /// or several templates for one code and version pair.
        /// </summary>
        IEnumerable<WFTemplateWrapper> GetWFTemplate(string wfTemplateCode, string wfTemplateVer);

        IEnumerable<WFTemplateWrapper> GetWFTemplatesByTaskID(string taskId);

        IEnumerable<WFTemplateWrapper> GetWFTemplatesByID(string wfTemplateId);

        IEnumerable<WFTemplateWrapper> GetWFTemplatesByUserID(string userId);

        IEnumerable<WFTemplateWrapper> GetWFTemplatesByCode(string wfTemplateCode);

        IEnumerable<WFTemplateWrapper> GetWFTemplatesByWFInstanceID(string wfInstanceId);

        /// <summary>
        /// Returns one bool for the whole batch, so a false result does not say which of the
        /// supplied templates failed.
        /// </summary>
        bool UpdateWFTemplate(IEnumerable<WFTemplateWrapper> wfTasks);

        /// <summary>
        /// Unlike the Update member, Add hands a collection of wrappers back to the caller instead
        /// of a flag.
        /// </summary>
        IEnumerable<WFTemplateWrapper> AddWFTemplates(IEnumerable<WFTemplateWrapper> newTasks);

        bool DeleteWFTemplates(IEnumerable<WFTemplateWrapper> newTasks);

        /// <summary>
        /// This overload receives its identifiers packed into one string rather than as wrapper
        /// objects; the same pattern recurs for most Delete pairs below.
        /// </summary>
        bool DeleteWFTemplates(string templateIds);

        /// <summary>
        /// Returns an int rather than a bool, and the single isValid value is passed once for every
        /// identifier in the packed string.
        /// </summary>
        int ReleaseWFTemplate(string wfTemplateIds, bool isValid);
        #endregion

        #region WFInstance Method
        IEnumerable<WFInstanceWrapper> GetWFInstances(string userId);

        IEnumerable<WFInstanceWrapper> GetWFInstancesBywfInstanceID(string wfInstanceIDs);

        IEnumerable<WFInstanceWrapper> GetWFInstanceAndWFtemplateData(string wfInstanceID);

        /// <summary>
        /// The paging object is passed by ref, so the callee can read the requested page from it
        /// and also write results back or replace the reference; callers must pass an assigned
        /// variable.
        /// </summary>
        IEnumerable<WFInstanceWrapper> GetWFInstancesWithPaging(string userId, ref PagingClass pc);

        IEnumerable<WFInstanceWrapper> GetTestWFInstanceList();

        bool UpdateWFInstances(IEnumerable<WFInstanceWrapper> wfInstances);

        /// <summary>
        /// Unlike the other Add members, this takes and returns a single raw BPMObject.WFInstance
        /// instead of a collection of wrappers.
        /// </summary>
        BPMObject.WFInstance AddWFInstance(BPMObject.WFInstance wfInstance);

        bool DeleteWFInstances(IEnumerable<WFInstanceWrapper> wfInstances);

        bool DeleteWFInstances(string wfInstanceIds);
        #endregion

        #region WFTaskInstance Method

        IEnumerable<WFTaskInstanceWrapper> GetWFTasks(string userId);

        IEnumerable<WFTaskInstanceExtWrapper> GetWFTasksExt(string userId);

        bool JumpPersonCHK(string wfTaskTemplateID, string wfInstanceID, string orgID, string dutyID, string userID);

        /// <summary>
        /// The out total must be assigned by any implementation before a normal return, so callers
        /// always receive a count alongside the page.
        /// </summary>
        IEnumerable<WFTaskInstanceExtWrapper> GetWFTasksExtByPage(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, out int total);

        /// <summary>
        /// This overload adds keyWords and returns raw BPMObject.WFTaskInstanceExt items instead of
        /// wrappers, so its results cannot be swapped with those of the overload above.
        /// </summary>
        IEnumerable<JalriMex.BPMObject.WFTaskInstanceExt> GetWFTasksExtByPage(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, string keyWords, out int total);

        IEnumerable<WFTaskInstanceWrapper> GetWFTasksById(string wfTaskInstanceId);

        IEnumerable<WFTaskInstanceWrapper> GetWFTasksByWFInstanceId(string wfInstanceId);

        bool UpdateWFTasks(IEnumerable<WFTaskInstanceWrapper> wfTasks);

        /// <summary>
        /// The IsType bool is applied once to the whole batch of new tasks.
        /// </summary>
        IEnumerable<WFTaskInstanceWrapper> AddTasks(IEnumerable<WFTaskInstanceWrapper> newTasks, bool IsType);

        bool DeleteWFTasks(IEnumerable<WFTaskInstanceWrapper> wfTasks);

        bool DeleteWFTasks(string taskIds);

        /// <summary>
        /// The target status is typed as the EnumWFStatus enum, so only the enum's members are
        /// named values, although C# still lets any cast integer through.
        /// </summary>
        bool UpdateTaskInstanceStatus(string taskInsId, JalriMex.BPMObject.EnumWFStatus status);

        IEnumerable<ApproveHistoryWrapper> GetApproveHistoryByTaskInstanceId(string taskInstanceId);
        #endregion

        #region WFTaskTemplate Method

        IEnumerable<WFTaskTemplateWrapper> GetWFTaskTemplatesByIDs(string wfTaskTemplateIds);

        IEnumerable<WFTaskTemplateWrapper> GetWFTaskTemplatesByTemplateIDAndName(string wfTemplateId, string displayName);

        IEnumerable<WFTaskTemplateWrapper> GetWFTaskTemplates(string wfTemplateIds);

        /// <summary>
        /// Despite the Get prefix, this returns only a bool for a task instance ID, not template
        /// data.
        /// </summary>
        bool GetWFTaskTemplate(string wfTaskInstanceID);

        IEnumerable<WFTaskTemplateWrapper> GetIgnoreWFTaskTelates(string wfTaskInstanceID);

        bool UpdateWFTaskTemplates(IEnumerable<WFTaskTemplateWrapper> wfTaskTemplates);

        /// <summary>
        /// Same shape as UpdateWFTaskTemplateByID below plus a dynamicOrgIds string; the two are
        /// separate members, not overloads.
        /// </summary>
        bool UpdateNewWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID, string dynamicOrgIds);

        bool UpdateWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID);

        IEnumerable<WFTaskTemplateWrapper> AddWFTaskTemplates(IEnumerable<WFTaskTemplateWrapper> newTaskTemplates);

        bool DeleteWFTaskTemplates(IEnumerable<WFTaskTemplateWrapper> wfTaskTemplates);

        bool DeleteWFTaskTemplates(string taskTemplateIds);
        #endregion
        #region WFTaskOption Method

        IEnumerable<WFTaskOptionWrapper> GetTaskOptions(string taskTempId);

        IEnumerable<WFTaskOptionWrapper> GetWFTaskOptionByWFTaskInstanceID(string taskInstanceID);

        bool UpdateTaskOptions(IEnumerable<WFTaskOptionWrapper> wfTaskOptions);

        /// <summary>
        /// The task template ID travels separately from the option wrappers rather than being read
        /// from each of them.
        /// </summary>
        IEnumerable<WFTaskOptionWrapper> AddTaskOptions(string taskTempId, IEnumerable<WFTaskOptionWrapper> newTaskOptions);

        bool DeleteWFTaskOptions(IEnumerable<WFTaskOptionWrapper> wfTaskOptions);

        bool DeleteWFTaskOptions(string taskOptionIds);
        #endregion

        #region WFBisType Method

        IEnumerable<WFBisTypeWrapper> GetAllWFBisTypes();

        /// <summary>
        /// The parameter shares its name with the IdentityType enum type; the identity kind is an
        /// enum here, whereas some members further down take it as a string.
        /// </summary>
        IEnumerable<WFBisTypeWrapper> GetWFBisTypes(IdentityType IdentityType, string IdentityID);

        bool UpdateWFBisTypes(IEnumerable<WFBisTypeWrapper> wfBisTypes);

        IEnumerable<WFBisTypeWrapper> AddWFBisTypes(IEnumerable<WFBisTypeWrapper> newBisTypes);

        bool DeleteWFBisTypes(IEnumerable<WFBisTypeWrapper> wfBisTypes);

        /// <summary>
        /// Uses a distinct ByIds name instead of overloading DeleteWFBisTypes, unlike the other
        /// Delete pairs.
        /// </summary>
        bool DeleteWFBisTypesByIds(string wfBisIds);

        /// <summary>
        /// Parameter order is userId, dutyId, orgId, while GetUserWFBisType below takes userId,
        /// orgId, dutyId; positional calls that swap the two strings still compile, so named
        /// arguments are the safer choice.
        /// </summary>
        IEnumerable<UserBisTypeWrapper> GetUserBisTypeByUserIDAndOrgIDAndDutyID(string userId, string dutyId, string orgId);


        /// <summary>
        /// Takes a concrete List of raw UserBisType rather than wrapper enumerables.
        /// </summary>
        bool UpdateUserBizTypeAuthorize(List<JalriMex.BPMObject.UserBisType> userBisType);
        #endregion
        /// <summary>
        /// The default for dutyId is a compile-time constant that C# writes into each call site, so
        /// callers that omit it pass an empty string.
        /// </summary>
        IEnumerable<UserBisTypeWrapper> GetUserWFBisType(string userId, string orgId, string dutyId = "");

        /// <summary>
        /// Despite the TaskInstance in its name, the key passed is a workflow instance ID, unlike
        /// UpdateTaskInstanceStatus above, which takes a task instance ID.
        /// </summary>
        bool UpdateWFTaskInstanceStatus(string wfInstanceID, JalriMex.BPMObject.EnumWFStatus status);

        IEnumerable<SubWFInstanceWrapper> AddSubWFInstance(IEnumerable<SubWFInstanceWrapper> subWFInstance);

        /// <summary>
        /// Takes both an old and a new status for one workflow instance and returns a bool.
        /// </summary>
        bool UpdateWFInstanceStatus(string wfInstanceID, JalriMex.BPMObject.EnumWFStatus oldStatus, JalriMex.BPMObject.EnumWFStatus newStatus);

        /// <summary>
        /// Both counts are ref parameters, so callers must initialise them before the call and read
        /// the values written back afterwards.
        /// </summary>
        bool GetCurrentAndChildWFTaskCount(string wfTaskInstanceID, string parentWFTaskInstanceID,ref int currentCount, ref int childCount);

        /// <summary>
        /// Returns a Guid for the started workflow and takes the start, next and remaining statuses
        /// together with the form template items in one call.
        /// </summary>
        Guid StartWorkflow(string wfTemplateID, WFInstanceWrapper instance,WFStatusWrapper startStatus,WFStatusWrapper nextStatus,IEnumerable<WFStatusWrapper> otherStatusList, IEnumerable<FormTemplateItemWrapper> form);

        #region 启动，提交，
        /// <summary>
        /// Identifies the target by both a task instance ID and a Guid, plus a bookmark name.
        /// </summary>
        bool SubmitWorkflow(string taskInstanceID, Guid instanceGuid, string bookmarkName, SubmitDataWrapper submitData);

        /// <summary>
        /// An alternative submit keyed only by the workflow instance ID, with the same submit
        /// payload type as SubmitWorkflow.
        /// </summary>
        bool submitWorkflowByWFInstanceID(string wfInstanceID, SubmitDataWrapper submitData);

        /// <summary>
        /// Takes the instance guid as a string, whereas SubmitWorkflow takes a Guid value, so a
        /// caller holding a Guid must convert it to text first.
        /// </summary>
        string WorkflowCancel(string wfInstanceGuid);

        bool BackWFTask(string wfTaskInstanceID);
        #endregion
        /// <summary>
        /// Each event-add member takes one wrapper and returns a bool, unlike the collection-based
        /// Add members.
        /// </summary>
        bool AddWFTaskInstanceEvent(WFTaskInstanceEventWrapper wfTaskInstanceEvent);

        bool AddWFInstanceEvent(WFInstanceEventWrapper wfInstanceEvent);

        bool AddExtendedTaskEvent(ExtendedTaskEventWrapper extenedTaskEvent);

        IEnumerable<WFTaskTemplateWrapper> GetJumpTaskWFTemplate(string wfInstanceID);

        //pwfTaskInstanceID 主流程任务实例ID
        //wfTaskTemplateID 汇审任务模板ID
        string GetSignSummaryResult(string pwfTaskInstanceID, string wfTaskTemplateID);

        /// <summary>
        /// Returns one verification wrapper per result for a form instance rather than a single
        /// pass or fail flag.
        /// </summary>
        IEnumerable<BudgetVerificationWrapper> CheckFormBudget(string formInstanceId);

        /// <summary>
        /// The bool named type is passed through unchanged; its meaning lives in the
        /// implementation.
        /// </summary>
        IEnumerable<ApproverWrapper> GetMainDepartmentDuty(string formInstanceId, bool type);

        /// <summary>
        /// Returns the path as a List of strings for one budget indicator ID.
        /// </summary>
        List<string> GetBudgetIndicatorPath(string budgetIndicatorId);

        bool GetIsLump(string wfInstanceID);

        /// <summary>
        /// Mixes identifier kinds: the source is a workflow instance ID while the destination is a
        /// form instance ID.
        /// </summary>
        bool CopyFormData(string sourceWFInstanceId, string destFormInstanceId);

        string GetSequenceNumber(string orgCode);

        /// <summary>
        /// Takes no input, so any inputs for the contract number come from the implementation's own
        /// sources.
        /// </summary>
        string GenerateContractNumber();

        #region 资源数据配置 Manage--------------------------------
        /// <summary>
        /// Here the identity kind is the IdentityType enum, in the same way as GetWFBisTypes.
        /// </summary>
        IEnumerable<ResourceTypeEntityWrapper> GetResourceType(string userId, IdentityType identityType);

        IEnumerable<DictItemWrapper> GetResourceByResourceTypeID(string resourceTypeID, string pid, string identityId);

        IEnumerable<DictItemWrapper> GetResourceByDictSortID(string dictSortId, string identityId);

        /// <summary>
        /// formTemplateItemId defaults to an empty string at each call site when omitted.
        /// </summary>
        IEnumerable<DictItemWrapper> GetResourceByResourceName(string resourceTypeId, string resourceName, string identityId, string formTemplateItemId="");

        bool DeleteResourceType(string ids);

        /// <summary>
        /// Takes a single raw ResourceTypeEntity and returns a bool, while the Add and Update
        /// members below take wrapper collections and return a string.
        /// </summary>
        bool SaveResourceType(ResourceTypeEntity resourceType);

        string AddResourceType(IEnumerable<ResourceTypeEntityWrapper> resourceType);

        string UpdateResourceType(IEnumerable<ResourceTypeEntityWrapper> resourceType);
        #endregion

        #region FormTemplate Method
        IEnumerable<FormTemplateWrapper> GetFormTemplate(string userId);

        /// <summary>
        /// The identifiers arrive packed into one string, so one call can ask for several
        /// templates.
        /// </summary>
        IEnumerable<FormTemplateWrapper> GetFormTemplateByID(string formTemplateIds);

        IEnumerable<FormTemplateWrapper> GetFormTemplateByFormInstanceID(string formInstanceId);

        IEnumerable<FormTemplateWrapper> GetFormTemplatesByWFTemlateID(string wfTemplateID);

        IEnumerable<SubFormTemplateWrapper> GetSubFormTemplateByFormTemplateID(string formTemplateId);

        IEnumerable<FormTemplateWrapper> AddFormTemplate(IEnumerable<FormTemplateWrapper> formTemplates);

        bool UpdateFormTemplate(IEnumerable<FormTemplateWrapper> formTemplates);

        /// <summary>
        /// A narrower update that changes only the name of one form template by ID.
        /// </summary>
        bool UpdateFormTemplateName(string formtemplateId, string formtemplateName);

        bool DeleteFormTemplate(IEnumerable<FormTemplateWrapper> formTemplates);

        bool DeleteFormTemplate(string formTemplatesIds);
        #endregion
        #region FormTemplateEx Method

        IEnumerable<FormTemplateEx> GetFormTemplateEx(string formTemplateIds);

        /// <summary>
        /// Unlike AddFormTemplate, these Ex members take raw FormTemplateEx objects and return only
        /// a bool.
        /// </summary>
        bool AddFormTemplateEx(IEnumerable<FormTemplateEx> formTemplateExs);

        bool UpdateFormTemplateEx(IEnumerable<FormTemplateEx> formTemplateExs);

        bool DeleteFormTemplateEx(string formTemplateExIds);


        #endregion

        /// <summary>
        /// Looks up column information by table name and returns TableInfo objects rather than
        /// wrappers.
        /// </summary>
        IEnumerable<TableInfo> GetTableColumns(string tableName);

        #region FormInstance Method
        IEnumerable<FormInstanceWrapper> GetFormInstance(string userId);

        IEnumerable<FormInstanceWrapper> GetFormInstanceByWFInstanceId(string wfInstanceId);

        IEnumerable<FormInstanceWrapper> GetFormInstanceByWFInstanceIdAndFormTemplateId(string wfInstanceId, string formTemplateId);

        /// <summary>
        /// Returns a collection even for one form instance ID, so callers must handle an empty
        /// result.
        /// </summary>
        IEnumerable<FormInstanceWrapper> GetFormInstanceById(string fromInstanceId);

        IEnumerable<FormInstanceWrapper> GetFormInstanceByWFTaskInstanceId(string wfTaskInsId);

        IEnumerable<FormInstanceWrapper> AddFormInstance(IEnumerable<FormInstanceWrapper> formInstances);

        bool UpdateFormInstance(IEnumerable<FormInstanceWrapper> formInstances);

        bool DeleteFormInstance(IEnumerable<FormInstanceWrapper> formInstances);

        bool DeleteFormInstance(string formInstanceIds);
        #endregion

        /// <summary>
        /// Permissions are read per pairing of a task instance and a form template.
        /// </summary>
        IEnumerable<IndicatorPermissionWrapper> GetIndicatorPermissionByTaskInstanceID(string wfTaskInstanceId, string formTemplateId);

        IEnumerable<FormTemplateWrapper> GetFormTemplateByBisTypeID(string bisTypeID);

        IEnumerable<ApproverWrapper> GetApproverList(string wfTemplateID, string type);

        /// <summary>
        /// The identity type is a string here, unlike the IdentityType enum used by GetWFBisTypes
        /// and GetResourceType.
        /// </summary>
        IEnumerable<IndicatorPermissionWrapper> GetIndicatorPermission(string formTemplateID, string identityID, string identityType);

        /// <summary>
        /// The form template ID and task template ID are passed alongside the permission wrappers
        /// rather than being read from each of them.
        /// </summary>
        bool AddFormIndicatorPermission(string formTemplateID,string taskTemplateID, IEnumerable<IndicatorPermissionWrapper> indicatorPermissions);

        IEnumerable<FormTemplateWrapper> GetFromTemplateByWFTaskInstanceId(string wfTaskInstanceId);

        IEnumerable<FormTemplateWrapper> GetFormTemplateListByWFTemplateID(string wfTemplateId);

        /// <summary>
        /// Takes several form template IDs packed into one string.
        /// </summary>
        IEnumerable<FormTemplateItemWrapper> GetFormTemplateItemByFormTemplateId(string formTemplateIds);

        #region FormData 纯表单数据
        /// <summary>
        /// Adds a batch of form data wrappers and reports only a bool for the whole batch.
        /// </summary>
        bool AddFormData(IEnumerable<A1FormDataWrapper> formDatas);
        #endregion

        IEnumerable<FormTemplateItemWrapper> GetFormTemplateItemInWFByWFInstanceID(string wfInstanceID);

        IEnumerable<A1FormDataWrapper> GetFormDataByFormInstanceId(string wfInstanceIds);

        bool DeleteFormteplateItem(string formItemsID);

        /// <summary>
        /// A V2 counterpart of DeleteFormteplateItem that returns a CYResponse instead of a bool.
        /// </summary>
        CYResponse DeleteFormteplateItemV2(string formItemsID);

        IEnumerable<FormTemplateItemWrapper> AddFormTemplateItem(IEnumerable<FormTemplateItemWrapper> formTemplateItems);

        bool UpdateFormTemplateItem(IEnumerable<FormTemplateItemWrapper> formTemplateItems);

        /// <summary>
        /// A separate entry point from UpdateFormTemplateItem, taking the same wrapper type.
        /// </summary>
        bool UpdateFormTemplateItemPermission(IEnumerable<FormTemplateItemWrapper> formTemplateItems);

        IEnumerable<FormTemplateItemWrapper> GetFormTemplateItemByTaskInstanceID(string wfTaskInstanceId);

        IEnumerable<A1FormDataWrapper> GetImprestFormDataByUserID(string userId);

        /// <summary>
        /// currentUserId defaults to an empty string when the caller omits it;
        /// UpdateFormTemplateItemEx below has the same default.
        /// </summary>
        bool AddFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx, string currentUserId = "");

        bool UpdateFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx, string currentUserId = "");

        bool DeleteFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx);

        IEnumerable<FormTemplateItemEx> GetFormTemplateItemEx(string formTemplateItem);
        /// <summary>
        /// Returns raw FormTemplateItem objects filtered by identity, whereas
        /// GetFormTemplateItemByFormTemplateId above returns wrappers.
        /// </summary>
        IEnumerable<FormTemplateItem> GetFormTemplateItemByFormTemplateID(string formTemplateId, string identityId, string identityType);

        #region BudgetIndicator Method
        /// <summary>
        /// The caller chooses T, which must derive from IndicatorBase; there is no new()
        /// constraint, so an implementation cannot build results with new T() and must produce them
        /// another way.
        /// </summary>
        IEnumerable<T> GetItemSortBySortId<T>(string sortId, string userId)
            where T : IndicatorBase;

        IEnumerable<T> GetItemSortByPSortId<T>(string sortId, string userId)
            where T : IndicatorBase;

        IEnumerable<T> GetItemByItemId<T>(string itemId, string userId)
            where T : IndicatorBase;

        IEnumerable<T> GetItemBySortId<T>(string sortId, string userId)
            where T : IndicatorBase;

        IEnumerable<T> GetItemByParentId<T>(string itemId, string userId)
            where T : IndicatorBase;

        bool DeleteBudgetIndicator(IEnumerable<BudgeIndicatorWrapper> indicators);

        bool DeleteBudgetIndicatorByIds(string indicatorIds);

        IEnumerable<BudgeIndicatorWrapper> AddBudgeIndicator(IEnumerable<BudgeIndicatorWrapper> budgeIndicatorList);

        /// <summary>
        /// Unlike most Update members, this returns the updated indicators as a collection of
        /// wrappers instead of a bool.
        /// </summary>
        IEnumerable<BudgeIndicatorWrapper> UpdateBudgeIndicator(IEnumerable<BudgeIndicatorWrapper> budgeIndicatorList);

        IEnumerable<BudgeIndicatorWrapper> GetLeafIndicators(string pIndicatorIds);

        bool UpdateBudgeDuty(BudgeDutyWrapper budgeDuty);

        /// <summary>
        /// Takes one budget duty ID and returns a bool.
        /// </summary>
        bool CancelBudgetMainDuty(string budgeDutyId);

        /// <summary>
        /// Despite the Get prefix, this returns only a bool and takes no arguments.
        /// </summary>
        bool GetSyncBudgetData();

        bool SyncBudgetDataToQMYS();

        #endregion

        #region

        IEnumerable<CalcUnitWrapper> GetCalcUnitList();

        #endregion

        #region Certificate Method

        /// <summary>
        /// Returns only a bool, while PreviewCertificate below returns certificate wrappers for a
        /// form instance.
        /// </summary>
        bool CreateCertificate(string wfTaskInstanceID, string formInstanceID, string name);

        #endregion

        #region Voucher Method

        bool CreateVoucher(string vchID);

        #endregion

        #region Preview

        IEnumerable<CertificateWrapper> PreviewCertificate(string formInstanceID);

        #endregion

        bool AddFormTemplateVch(IEnumerable<FormTemplateVchWrapper> formTemplateVch);

        bool DeleteFormTemplateVch(string formTemplateVchIDs);

        /// <summary>
        /// Both filters are plain strings: a form template ID and a task template ID.
        /// </summary>
        IEnumerable<FormTemplateVchWrapper> GetFormTemplateVchList(string formTemlateID, string taskTempalteID);

        IEnumerable<FormTemplateVchWrapper> GetCertificateItems(string workInstanceID, string formTemlateID, string taskTempalteID);

        IEnumerable<JournalizingWrapper> GetJournalizingList(string workInstanceID, string wfTaskTemplateID);

        IEnumerable<JournalizingWrapper> GetCertificateJournalizingList(string certificateID);

        /// <summary>
        /// Takes one raw BPMObject.Journalizing rather than a wrapper collection.
        /// </summary>
        bool UpdateJournalizing_(JalriMex.BPMObject.Journalizing journalizing);

        /// <summary>
        /// Returns an untyped DataTable, so callers read its columns by name.
        /// </summary>
        System.Data.DataTable GetAssetEntryByVchEntryID(string id);

        /// <summary>
        /// Saves one value identified by an entry ID, a column name and an item ID.
        /// </summary>
        bool SaveAsst(string asstEntryID, string colName, string asstItemID);

        IEnumerable<JalriMex.BPMObject.Certificate> GetPrintCertificate(string workInstanceID, string taskTempalteID);

        IEnumerable<JalriMex.BPMObject.Journalizing> GetPrintJournalizing(string workInstanceID, string taskTempalteID);

        /// <summary>
        /// The year is a short here, while SearchDepartMonthCostBudget takes it as an int and
        /// GetBudgetCount takes it as a string.
        /// </summary>
        IEnumerable<JalriMex.ReportObject.BudgetReport> GetBudgetReport(string deptId, string budgetIndicatorId, string employeeId, short year);

        /// <summary>
        /// Paging here uses limit and startRow with sort direction and field passed as strings,
        /// unlike the pageIndex and pageSize pairs further down.
        /// </summary>
        IEnumerable<JalriMex.ReportObject.BudgetCount> GetBudgetCount(string countType, string year, string orgIds, int limit, int startRow, string dir, string sort, out int total);

        IEnumerable<JalriMex.ReportObject.BudgetRecord> GetBudgetRecord(string recordType, string year, string orgIds, int limit, int startRow, string dir, string sort, out int total);

        IEnumerable<JalriMex.ReportObject.BudgetDetail> GetBudgetDetail(string usersID, string startDate, string endDate, string orgIds, int limit, int startRow, string dir, string sort, out int total);

        /// <summary>
        /// userId is optional and placed after the out total; C# allows this because optional
        /// parameters only need to come after every required one.
        /// </summary>
        IEnumerable<JalriMex.ReportObject.BudgetQuery> GetBudgetQuery(string orgID, string year, string budget, int limit, int startRow, string dir, string sort, out int total, string userId = "");

        IEnumerable<BudgetValue> GetBudgetHistory(string deptId, string budgetIndicatorId, short year);

        IEnumerable<JalriMex.ReportObject.BudgetQuery> SearchBudgetCost(string userId, short year);

        /// <summary>
        /// dimensionTime defaults to the string Year; dimensionEmployee and the month bounds
        /// default to null when omitted.
        /// </summary>
        IEnumerable<JalriMex.ReportObject.BudgetQuery> SearchDepartMonthCostBudget(string userId, string departIds,
            string budgetIds, int year, string dimensionTime = "Year", string dimensionEmployee = null,
            int? beginMonth = null, int? endMonth = null);

        #region Callback
        /// <summary>
        /// 参与外调用接口（如OA）
        /// </summary>
        IEnumerable<FormInstanceAttachmentWrapper> AddFormInstanceAttachment(IEnumerable<FormInstanceAttachmentWrapper> attachments);

        IEnumerable<FormInstanceAttachmentWrapper> GetFormInstanceAttachmentByFormInstance(string formInstanceId);

        /// <summary>
        /// Returns an int rather than a bool for a single attachment ID.
        /// </summary>
        int DeleteFormInstanceAttachmentByID(string attachmentID);

        /// <summary>
        /// Recipients are passed as an array of user codes, unlike SendOAMsg, which takes CYUser
        /// objects.
        /// </summary>
        bool SendOAMessage(string[] ToUserCode, string Message);

        bool SendOAMsg(List<CYUser> user, string taskID);


        bool SendIMMsg(List<CYUser> user, string taskID);

        /// <summary>
        /// Recipients are plain strings here together with a workflow name, unlike the CYUser-based
        /// send members.
        /// </summary>
        bool SendEndWFIMMsg(string[] user, string wfName);

        bool SendResultMsg(List<CYUser> user, string taskID, string msg);

        bool SendIMResultMsg(List<CYUser> user, string taskID, string msg);

        /// <summary>
        /// Reports integration state as a plain bool, separately from the results returned by the
        /// send members.
        /// </summary>
        bool IsOAIntegrated();

        bool IsIMIntegrated();

        IEnumerable<CYUserWrapper> GetApprovalInfoByWFTaskTemplateID(string wfTaskTemplateID, string wfInstanceID);

        IEnumerable<CYUserWrapper> GetApprover(string orgID, string dutyID, string userID);

        CYUser GetStartUser(string wfInstanceID);

        /// <summary>
        /// Same inputs as GetUserCodeBYExternalUserCode plus an oaPlatID.
        /// </summary>
        string GetUserCodeBYExternalUserCodeLK6(string externalUserCode, string userMappingTypeCode, string oaPlatID);

        string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode);

        /// <summary>
        /// Returns an untyped DataTable for one task instance ID.
        /// </summary>
        System.Data.DataTable GetDoTaskInfo(string wfTaskInstanceID);

        /// <summary>
        /// The write position is an int, so offsets stop at 2,147,483,647 bytes; larger files
        /// cannot be addressed through this parameter.
        /// </summary>
        bool SaveFile(string path, int pos, byte[] buffer);
        bool FileExist(string filePath);

        IEnumerable<Approver> GetAdvanceholderDept(string wfInstanceID);
        #endregion

        /// <summary>
        /// The isInWF flag is passed alongside the task template ID.
        /// </summary>
        IEnumerable<FormTemplateItem> GetFormTemplateItemsByWFTaskTemplateID(string wfTaskTemplateId, bool isInWF);

        #region from V1
        IEnumerable<CYExosystemUserWrapper> GetExosystemUsers(ExosystemTypeCode type, string pId);

        IEnumerable<CYUserMappingWrapper> GetUserMappingTree(string pId, ExosystemTypeCode code);

        IEnumerable<CYUserMappingType> GetUserMappingTypes();

        /// <summary>
        /// Pages with size and start, and returns the total through a ref int that the caller must
        /// initialise first.
        /// </summary>
        IEnumerable<CYUserMapping> GetMappingUsers(bool unMappedOnly, string filter, ExosystemTypeCode code, int size, int start, string UserID,ref int count);

        bool SaveUserMapping(IEnumerable<CYUserORM> list);

        /// <summary>
        /// orgSort defaults to OrgNature.法人单位 when the caller omits it.
        /// </summary>
        CYOrg GetParentOrg(string orgId, OrgNature orgSort = OrgNature.法人单位);
        /// <summary>
        /// Takes a plain array of CommonDictItem rather than an enumerable.
        /// </summary>
        bool AddToCommonDictItem(CommonDictItem[] dictItems);
        IEnumerable<DictItemExWrapper> GetResourceByResourceTypeIDEx(string resourceTypeId, string pid, string identityId);
        /// <summary>
        /// Returns nothing directly; the org ID and name come back through out parameters, and
        /// orgSort is an int defaulting to 0 rather than the OrgNature enum used by GetParentOrg.
        /// </summary>
        void GetOrgIdByUserId(string userId, out string orgId, out string orgName, int orgSort = 0);
        /// <summary>
        /// Both outcomes come back through out parameters: a customer ID and a message text.
        /// </summary>
        void CheckCustomer(string userId, string custCode, string custName, out string custId, out string msgText);
        IEnumerable<CustOrg> GetUserCustOrg(string keyWord, string userId, string pId, string wfInstanceID);
        /// <summary>
        /// The identity type is a string here, unlike the enum used elsewhere.
        /// </summary>
        IEnumerable<EmployeeWrapper> GetAllEmployes(string IdentityType, string IdentityID);
        bool UpdateEmployeeSignature(IEnumerable<Employee> list);
        IList<DateTime> GetHolidays(string orgId, DateTime startDate, DateTime endDate);
        /// <summary>
        /// Applies one isWorkDay value to the whole date range and returns an int.
        /// </summary>
        int UpdateHolidays(string orgId, DateTime startDate, DateTime endDate, bool isWorkDay);
        /// <summary>
        /// isChild is passed with the org ID; the result is an untyped DataTable.
        /// </summary>
        System.Data.DataTable GetTimeOutTask(string orgId, bool isChild);
        System.Data.DataTable GetTimeOutTaskQuery(string OrgID, DateTime p_StartDate, DateTime p_EndDate);

        IEnumerable<AccOrgWrapper> GetAccOrg(string pId, string keyWords);

        IEnumerable<AccOrgWrapper> GetAccOrgByOrgId(string orgId);

        bool DeleteAccOrgMap(string ids);

        bool SynchroOrg();

        bool SaveOrgAndAccOrgMap(AccOrg org);

        string GetBillNumber(string wfInstanceId);

        string GetLegalOrgByOrgID(string orgId);

        /// <summary>
        /// orgSort defaults to 2 and descendLevel to -1 when omitted.
        /// </summary>
        IEnumerable<CYOrg> GetProjectList(string orgId, string keyWord, int orgSort = 2, int descendLevel = -1);

        /// <summary>
        /// All three results, including the int orgSort, come back through out parameters.
        /// </summary>
        void GetUserOrgSortGet(string userId, out string orgId, out string orgName, out int orgSort);

        System.Data.DataTable getPrintFooterGet(string p_WFInstanceID, string pro);
        /// <summary>
        /// Looks up one print template by a project department ID and a template code; the
        /// following Add, Update and Delete members operate on single templates.
        /// </summary>
        PrintTemplate PrintTemplateGet(string projectDepId, string templateCode);
        bool PrintTemplateAdd(PrintTemplate template);
        bool PrintTemplateUpdate(PrintTemplate template);
        bool PrintTemplateDelete(string templateId);
        /// <summary>
        /// Task IDs and org IDs each arrive packed into one string.
        /// </summary>
        System.Data.DataTable SettleMergeApprove(string wfTaskIds, string orgIds);
        #endregion
        int GetWFInstanceWaitingCounts(string wfTemplateID);

        /// <summary>
        /// Takes an old and a new workflow instance ID together.
        /// </summary>
        bool ReStartWF(string oldWFInstanceID, string newWFInstanceID);

        /// <summary>
        /// The out recTotal sits between the required filters and the optional ones; pageIndex
        /// defaults to 1, pageSize to 20, orderField to WFInstanceName and orderType to true.
        /// </summary>
        IList<JalriMex.BPMObject.WFInstance> WFInstanceInitiatedGet(string userID, string orgID, string wfBisTypeID,
                    out int recTotal,
                    string dutyID = null,
                    int? wfInstanceStatus = null,
                    DateTime? startDT = null,
                    DateTime? endDT = null,
                    string keyWords = "",
                    int pageIndex = 1, int pageSize = 20,
                    string orderField = "WFInstanceName", bool orderType = true);
        /// <summary>
        /// Same paging and ordering defaults as WFInstanceInitiatedGet, but filters by startOrgID
        /// instead of workflow instance status.
        /// </summary>
        IList<JalriMex.BPMObject.WFTaskInstanceExt> WFTaskInstanceHandledGet(string userID, string orgID, string wfBisTypeID,
                    out int recTotal,
                    string dutyID = null,
                    string startOrgID = null,
                    DateTime? startDT = null,
                    DateTime? endDT = null,
                    string keyWords = "",
                    int pageIndex = 1, int pageSize = 20,
                    string orderField = "WFInstanceName", bool orderType = true);

        /// <summary>
        /// Shares its whole signature with WFTaskInstanceHandledGet, so only the member name tells
        /// the two calls apart.
        /// </summary>
        IList<JalriMex.BPMObject.WFTaskInstanceExt> WFTaskInstanceTodoGet(string userID, string orgID, string wfBisTypeID,
                    out int recTotal,
                    string dutyID = null,
                    string startOrgID = null,
                    DateTime? startDT = null,
                    DateTime? endDT = null,
                    string keyWords = "",
                    int pageIndex = 1, int pageSize = 20,
                    string orderField = "WFInstanceName", bool orderType = true);
        #region 会计科目的扩展。按项目预算科目ID过滤

        /// <summary>
        /// 所有项目预算科目
        /// </summary>
        IEnumerable<JalriMex.AuthorizationObject.AccOrg> GetMappedAccOrg();

        /// <summary>
        /// 所有会计科目（物料）
        /// </summary>
        IEnumerable<JalriMex.BPMObject.SettlementModeItem> GetSettlementItem();

        /// <summary>
        /// 根据项目预算科目ID，年度，查询已经映射的会计科目
        /// </summary>
        IEnumerable<JalriMex.BPMObject.SettlementModeSet> GetMappedSettlementModeSet(string orgId, int fiscalYear);

        /// <summary>
        /// 删除会计科目的映射
        /// </summary>
        bool DeleteMappedSettlementMode(string id);

        /// <summary>
        /// 查询会计科目
        /// </summary>
        IEnumerable<JalriMex.BPMObject.AccountTitle> GetAccountTitle(string pid, int year, string orgnId);

        /// <summary>
        /// 保存会单科目与资金计划单的映射
        /// </summary>
        bool SaveSettlementMode(IEnumerable<JalriMex.BPMObject.SettlementModeSet> settlementModeSets);
        #endregion
        
        /// <summary>
        /// Works on FormObject_V2 types and returns a CYResponse instead of a bool.
        /// </summary>
        CYResponse AddFormTemplateV2(JalriMex.FormObject_V2.FormTemplate template);

        CYResponse AddFormTemplateItemGroups(IEnumerable<JalriMex.FormObject_V2.FormItemGroup> itemGroups);

        CYResponse AddFormTemplateItemsV2(IEnumerable<JalriMex.FormObject_V2.FormTemplateItem> templateItems);

        JalriMex.FormObject_V2.FormTemplate GetFormTemplateByWFTemplateId(string wfTemplateId);

        JalriMex.FormObject_V2.FormTemplate GetFormTemplateByFormTemplateId(string formTemplateID);

        IEnumerable<JalriMex.FormObject_V2.FormItemGroup> GetFormItemGroupsByFormTemplateId(string formTemplateID);

        IEnumerable<JalriMex.FormObject_V2.FormTemplateItem> GetFormTemplateItemsByFormTemplateId(string formTemplateID);

        JalriMex.FormObject_V2.FormTemplateItem GetFormTemplateItemByIDV2(string formTemplateItemId);

        IEnumerable<JalriMex.FormObject_V2.FormTemplate> GetFormTemplateListByUserId(string userId);

        JalriMex.FormObject_V2.FormInstance GetFormInstanceByWFInstanceIdV2(string wfInstanceId);

        IEnumerable<JalriMex.FormObject_V2.FormData> GetFormDataByFormInstanceIdV2(string formInstanceId);

        /// <summary>
        /// The userId is passed once for the whole data batch.
        /// </summary>
        CYResponse AddFormDataV2(IEnumerable<JalriMex.FormObject_V2.FormData> dataList, string userId);

        /// <summary>
        /// Parameters arrive in a non-generic IDictionary, so keys and values are typed as object
        /// and an implementation has to cast them.
        /// </summary>
        IEnumerable<JalriMex.AuthorizationObject.DictItemEx> GetResourceDataV2(System.Collections.IDictionary paramDict);

        CYResponse DeleteFormItemGroups(string groupIds);

        #region 预存款父账户余额
        /// <summary>
        /// The balance comes back wrapped in a CYResponse of decimal for one org and employee pair.
        /// </summary>
        CYResponse<decimal> GetDepositBalance(string orgId, string employeeId);
        #endregion
        /// <summary>
        /// Takes the template as one XML string rather than as a FormTemplate object, unlike
        /// AddFormTemplateV2.
        /// </summary>
        CYResponse UpdateFormTemplateV2(string xml);

        IEnumerable<CYOrg> GetOrgByUserDutyV2(string orgId, string userId, int orgSort);

        CYResponse DeleteFormtemplateV2(string formtemplateIds);

        /// <summary>
        /// Runs a procedure named by string; the parameter dictionary defaults to null when
        /// omitted, and the result is a CYResponse wrapping a DataTable.
        /// </summary>
        CYResponse<System.Data.DataTable> ExecuteProcedure(string procedure, System.Collections.IDictionary paramDict = null);

        bool UpdateWFRouteExpressions(IEnumerable<JalriMex.BPMObject.WFRouteExpression> wfRouteExpressions);

        bool DeleteWFRouteExpressions(string wfRouteExpressionIDs);

        /// <summary>
        /// Reads the route expressions for one task template ID; the Update and Delete members
        /// above take expressions and packed IDs.
        /// </summary>
        IEnumerable<JalriMex.BPMObject.WFRouteExpression> GetWFRouteExpressions(string wfTaskTemplateID);
    }
}
