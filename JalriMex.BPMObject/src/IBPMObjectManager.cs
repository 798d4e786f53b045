using System;
using System.Collections;
using System.Collections.Generic;
using JalriMex.AuthorizationObject;
using JalriMex.FormObject;
using System.Data;
using JalriMex.ReportObject;
namespace JalriMex.BPMObject
{
	/// <summary>
	/// Contract for the workflow service: templates, running instances, tasks, participants,
	/// business types, vouchers, user and organisation mapping, holidays, print templates and
	/// settlement settings. Lookups return collections even when keyed by a single id, so callers
	/// must handle an empty result rather than null-check a single object.
	/// </summary>
	public interface IBPMObjectManager
	{
		/// <summary>
		/// 得到工作流模版
		/// </summary>
		/// <param name="userId">用户id</param>
		/// <param name="flag">1:返回所有工作流模板，0:工作流模版管理员</param>
		/// <returns>工作流模版集合</returns>
		IEnumerable<WFTemplate> GetWFTemplates(string userId, short flag);

		/// <summary>
		/// 根据当前用户获取有权访问的工作流模板
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		IEnumerable<WFTemplate> GetWFTemplatesByUserID(string userId);

		/// <summary>
		/// 根据工作流模板的主KEY获得工作流模板实例
		/// </summary>
		/// <param name="wfTemplateId"></param>
		/// <returns></returns>
		IEnumerable<WFTemplate> GetWFTemplatesByID(string wfTemplateId);


		/// <summary>
		/// 根据工作流模板的唯一编号获得工作流模板实例
		/// </summary>
		/// <param name="wfTemplateCode"></param>
		/// <returns></returns>
		IEnumerable<WFTemplate> GetWFTemplatesByCode(string wfTemplateCode);

		/// <summary>
		/// 根据工作流模板的Task的WFTaskInstanceID获得工作流模板实例
		/// </summary>
		/// <param name="taskId"></param>
		/// <returns></returns>
		IEnumerable<WFTemplate> GetWFTemplatesByTaskID(string taskId);

		/// <summary>
		/// 根据工作流模板的Instance的WFInstanceID获得工作流模板实例
		/// </summary>
		/// <param name="wfInstanceId"></param>
		/// <returns></returns>
		IEnumerable<WFTemplate> GetWFTemplatesByWFInstanceID(string wfInstanceId);

		/// <summary>
		/// 根据业务对象的id获得工作流模板
		/// </summary>
		/// <param name="wfBussinessTypeId"></param>
		/// <returns></returns>
		IEnumerable<WFTemplate> GetWFTemplatesByWBisID(string wfBussinessTypeId);

		/// <summary>
		/// 根据工作流模板的唯一编号获得工作流模板实例
		/// </summary>
		/// <param name="wfTemplateCode"></param>
		/// <param name="wfTemplateVer"></param>
		/// <returns></returns>
		IEnumerable<WFTemplate> GetWFTemplate(string wfTemplateCode, string wfTemplateVer);

		/// <summary>
		/// 工作流模板更新
		/// </summary>
		/// <param name="wfTasks"></param>
		/// <returns></returns>
		bool UpdateWFTemplate(IEnumerable<WFTemplate> wfTasks);

		/// <summary>
		/// 工作流模板添加
		/// </summary>
		/// <param name="newTasks"></param>
		/// <returns></returns>
		IEnumerable<WFTemplate> AddWFTemplates(IEnumerable<WFTemplate> newTasks);

		/// <summary>
		/// 工作流模板删除
		/// </summary>
		/// <param name="wfTasks"></param>
		/// <returns></returns>
		bool DeleteWFTemplates(IEnumerable<WFTemplate> wfTasks);

		/// <summary>
		/// Overload that takes the template ids packed into one string instead of template objects;
		/// callers must pack the ids in the same form the implementation splits.
		/// </summary>
		bool DeleteWFTemplates(string templateIds);


		/// <summary>
		/// Returns an int count rather than a bool, so callers can compare it with how many ids
		/// they passed; isValid selects which state the templates are set to.
		/// </summary>
		int ReleaseWFTemplate(string wfTemplateIds, bool isValid);

		/// <summary>
		/// Keyed by one template id; returns a count rather than the instances themselves.
		/// </summary>
		int GetWFInstanceWaitingCounts(string wfTemplateID);


		#region 流程实例操作

		/// <summary>
		/// 得到工作流实例
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		IEnumerable<WFInstance> GetWFInstances(string userId);

		/// <summary>
		/// 根据WFInstanceID查询流程实例
		/// </summary>
		/// <param name="wfInstanceIDs">流程实例ID</param>
		/// <returns>返回WFInstance</returns>
		IEnumerable<WFInstance> GetWFInstancesBywfInstanceID(string wfInstanceIDs);

		/// <summary>
		/// 工作流表单
		/// </summary>
		/// <param name="wfInstanceID"></param>
		/// <returns>返回WFInstance</returns>
		IEnumerable<WFInstance> GetWFInstanceAndWFtemplateData(string wfInstanceID);

		/// <summary>
		/// 分页显示工作流实例
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="pc"></param>
		/// <returns></returns>
		IEnumerable<WFInstance> GetWFInstancesWithPaging(string userId, ref PagingClass pc);
		

		/// <summary>
		/// 测试函数勿用
		/// </summary>
		/// <returns></returns>
		IEnumerable<WFInstance> GetTestWFInstanceList();

		/// <summary>
		/// 工作流实例更新
		/// </summary>
		/// <param name="wfInstances"></param>
		/// <returns></returns>
		bool UpdateWFInstances(IEnumerable<WFInstance> wfInstances);


		/// <summary>
		/// 工作流实例添加
		/// </summary>
		/// <param name="wfInstance"></param>
		/// <returns></returns>
		WFInstance AddWFInstance(WFInstance wfInstance);


		/// <summary>
		/// 工作流实例删除
		/// </summary>
		/// <param name="wfInstances"></param>
		/// <returns></returns>
		bool DeleteWFInstances(IEnumerable<WFInstance> wfInstances);

		/// <summary>
		/// String-id overload of the collection-based delete above; both return only a bool, so a
		/// partial delete cannot be told apart from a total failure.
		/// </summary>
		bool DeleteWFInstances(string wfInstanceIds);

		#endregion

		#region 工作流任务实例操作

		/// <summary>
		/// 分别查询得到工作流任务实例
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		IEnumerable<WFTaskInstance> GetWFTasks(string userId);

		/// <summary>
		/// 根据ID，查询指定任务
		/// </summary>
		/// <param name="wfTaskInstanceId"></param>
		/// <returns></returns>
		IEnumerable<WFTaskInstance> GetWFTasksById(string wfTaskInstanceId);


		/// <summary>
		/// 根据ID，查询指定任务
		/// </summary>
		/// <param name="wfInstanceId"></param>
		/// <returns></returns>
		IEnumerable<WFTaskInstance> GetWFTasksByWFInstanceId(string wfInstanceId);
		/// <summary>
		/// 查询当前用户的工作流任务实例(包括启动的、待办的、已办的)
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		IEnumerable<WFTaskInstanceExt> GetWFTasksExt(string userId);

		/// <summary>
		/// 查询当前用户的工作流任务实例(包括启动的、待办的、已办的)
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		IEnumerable<WFTaskInstanceExt> GetWFTasksExt(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, out int total);

		/// <summary>
		/// 任务更新
		/// </summary>
		/// <param name="wfTasks"></param>
		/// <returns></returns>
		bool UpdateWFTasks(IEnumerable<WFTaskInstance> wfTasks);

		/// <summary>
		/// 工作流实例添加
		/// </summary>
		/// <param name="newTasks"></param>
		/// <returns></returns>
		IEnumerable<WFTaskInstance> AddTasks(IEnumerable<WFTaskInstance> newTasks, bool IsType);


		/// <summary>
		/// 任务删除
		/// </summary>
		/// <param name="wfTasks"></param>
		/// <returns></returns>
		bool DeleteWFTasks(IEnumerable<WFTaskInstance> wfTasks);

		/// <summary>
		/// Task ids arrive packed into one string, as in the other string-based delete overloads.
		/// </summary>
		bool DeleteWFTasks(string taskIds);

		//事件根据当前保存类型进行驱动工作流任务
		bool UpdateTaskInstanceStatus(string taskInsId, EnumWFStatus status);

		/// <summary>
		/// Returns the approval records for one task instance; an unknown id should yield an empty
		/// sequence.
		/// </summary>
		IEnumerable<ApproveHistory> GetApproveHistoryByTaskInstanceId(string taskInstanceId);
		#endregion

		#region 模板任务定义
		/// <summary>
		/// 任务模板查找
		/// </summary>
		/// <param name="wfTaskTemplateIds"></param>
		/// <returns></returns>
		IEnumerable<WFTaskTemplate> GetWFTaskTemplatesByIDs(string wfTaskTemplateIds);


		/// <summary>
		/// Looks up task templates by template id plus display name, so two task templates with the
		/// same name in one template both come back.
		/// </summary>
		IEnumerable<WFTaskTemplate> GetWFTaskTemplatesByTemplateIDAndName(string wfTemplateId, string displayName);


		/// <summary>
		/// 任务模板查找
		/// </summary>
		/// <param name="wfTemplateIds"></param>
		/// <returns></returns>
		IEnumerable<WFTaskTemplate> GetWFTaskTemplates(string wfTemplateIds);


		/// <summary>
		/// isInWF is passed through to the implementation and changes which form items are returned
		/// for the same task template.
		/// </summary>
		IEnumerable<FormTemplateItem> GetFormTemplateItemsByWFTaskTemplateID(string wfTaskTemplateId, bool isInWF);

		/// <summary>
		/// Keyed by a task instance id, not a template id, although it returns task templates.
		/// </summary>
		IEnumerable<WFTaskTemplate> GetIgnoreWFTaskTelates(string wfTaskInstanceID);

		/// <summary>
		/// 任务模板查找
		/// </summary>
		/// <param name="wfTaskInstanceID"></param>
		/// <returns></returns>
		IEnumerable<WFTaskTemplate> GetWFTaskTemplate(string wfTaskInstanceID);

		/// <summary>
		/// 任务模板更新
		/// </summary>
		/// <param name="wfTaskTemplates"></param>
		/// <returns></returns>
		bool UpdateWFTaskTemplates(IEnumerable<WFTaskTemplate> wfTaskTemplates);

		/// <summary>
		///根据任务模板ID更新任务模板内容branch
		/// </summary>
		/// <param name="wfTaskTemplateID"></param>
		/// <returns></returns>
		bool UpdateNewWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID, string dynamicOrgIds);


		/// <summary>
		/// 任务模板更新
		/// </summary>
		/// <param name="wfTaskTemplateID"></param>
		/// <returns></returns>
		bool UpdateWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID);

		/// <summary>
		/// 任务模板添加
		/// </summary>
		/// <param name="newTaskTemplates"></param>
		/// <returns></returns>
		IEnumerable<WFTaskTemplate> AddWFTaskTemplates(IEnumerable<WFTaskTemplate> newTaskTemplates);

		/// <summary>
		/// 任务模板删除
		/// </summary>
		/// <param name="wfTaskTemplates"></param>
		/// <returns></returns>
		bool DeleteWFTaskTemplates(IEnumerable<WFTaskTemplate> wfTaskTemplates);

		bool DeleteWFTaskTemplates(string taskTemplateIds);
		#endregion


		#region 获得任务参与者

		/// <summary>
		/// 获得某个任务中所有的参与者的任务参与者
		/// </summary>
		/// <param name="taskTempId"></param>
		/// <returns></returns>
		IEnumerable<WFTaskOption> GetTaskOptions(string taskTempId);

		/// <summary>
		///根据任务实例ID获得任务参与者
		/// </summary>
		/// <param name="taskInstanceID"></param>
		/// <returns></returns>
		IEnumerable<WFTaskOption> GetWFTaskOptionByWFTaskInstanceID(string taskInstanceID);

		/// <summary>
		/// 参与者更新
		/// </summary>
		/// <param name="wfTaskOptions"></param>
		/// <returns></returns>
		bool UpdateTaskOptions(IEnumerable<WFTaskOption> wfTaskOptions);

		/// <summary>
		/// 参与者添加
		/// </summary>
		/// <param name="taskTempId"></param>
		/// <param name="newTaskOptions"></param>
		/// <returns></returns>
		IEnumerable<WFTaskOption> AddTaskOptions(string taskTempId, IEnumerable<WFTaskOption> newTaskOptions);


		/// <summary>
		/// 参与者删除
		/// </summary>
		/// <param name="wfTaskOptions"></param>
		/// <returns></returns>
		bool DeleteWFTaskOptions(IEnumerable<WFTaskOption> wfTaskOptions);

		bool DeleteWFTaskOptions(string taskOptionIds);
		#endregion


		#region 流程业务类型
		/// <summary>
		/// 获得所有的工作流业务类型
		/// </summary>
		/// <returns></returns>
		IEnumerable<WFBisType> GetAllWFBisTypes();

		/// <summary>
		/// 获得某个用户组织DutyID对应的流程业务类型列表
		/// </summary>
		/// <param name="IdentityType"></param>
		/// <param name="IdentityID"></param>
		/// <returns></returns>                           
		IEnumerable<WFBisType> GetWFBisTypes(IdentityType IdentityType, string IdentityID);

		/// <summary>
		/// 更新流程业务类型
		/// </summary>
		/// <param name="wfBisTypes"></param>
		/// <returns></returns>
		bool UpdateWFBisTypes(IEnumerable<WFBisType> wfBisTypes);

		/// <summary>
		/// 保存流程业务类型
		/// </summary>
		/// <param name="newBisTypes"></param>
		/// <returns></returns>
		IEnumerable<WFBisType> AddWFBisTypes(IEnumerable<WFBisType> newBisTypes);


		/// <summary>
		/// 删除流程业务类型
		/// </summary>
		/// <param name="wfBisTypes"></param>
		/// <returns></returns>
		bool DeleteWFBisTypes(IEnumerable<WFBisType> wfBisTypes);

		bool DeleteWFBisTypesByIds(string wfBisIds);


		/// <summary>
		/// 获得某个用户组织DutyID对应的流程业务类型列表
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="dutyId"></param>
		/// <param name="orgId"></param>
		/// <returns></returns> 
		IEnumerable<UserBisType> GetUserBisTypeByUserIDAndOrgIDAndDutyID(string userId, string dutyId, string orgId);
		/// <summary>
		/// 按用户设置 流程授权
		/// </summary>
		/// <param name="userBisTypes">数组 对象</param>
		/// <returns></returns>
		bool UpdateUserBizTypeAuthorize(IEnumerable<UserBisType> userBisTypes);


		/// <summary>
		/// 获得某个用户组织对应的流程业务类型列表
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="dutyId"></param>
		/// <param name="orgId"></param>
		/// <returns></returns>
		IEnumerable<UserBisType> GetUserWFBisType(string userId, string orgId, string dutyId = "");


	


		#endregion
		/// <summary>
		/// 通过工作流实例ID改变工作流任务实例的状态
		/// </summary>
		/// <param name="wfInstanceID"></param>
		/// <param name="status"></param>
		bool UpdateWFTaskInstanceStatus(string wfInstanceID, EnumWFStatus status);

		/// <summary>
		/// 更新工作流实例状态
		/// </summary>
		/// <param name="wfInstanceID"></param>
		/// <param name="oldStatus"></param>
		/// <param name="newStatus"></param>
		/// <returns></returns>
		bool UpdateWFInstanceStatus(string wfInstanceID, EnumWFStatus oldStatus, EnumWFStatus newStatus);

		/// <summary>
		/// 1.3.1、增加子流程实例
		/// </summary>
		/// <param name="subWFInstance"></param>
		/// <returns></returns>
		IEnumerable<SubWFInstance> AddSubWFInstance(IEnumerable<SubWFInstance> subWFInstance);

		/// <summary>
		/// 1.3.2、获取指标值
		/// </summary>
		/// <param name="wfInstanceID"></param>
		IEnumerable<IndicatorValues> GetIndicatorValueList(string wfInstanceID);
		/// <summary>
		/// 1.3.3、跳转校验
		/// </summary>
		/// <param name="wfTaskTemplateID">跳转任务模板的ID</param>
		/// <param name="wfInstanceID">流程实例ID</param>
		/// <param name="orgID">组织ID</param>
		/// <param name="dutyID">职务ID</param>
		/// <param name="userID">用户ID</param>
		/// <returns></returns>
		bool JumpPersonCHK(string wfTaskTemplateID, string wfInstanceID, string orgID, string dutyID, string userID);
		/// <summary>
		/// 1.3.4、获取当前任务和子任务的完成统计量
		/// </summary>
		/// <param name="wfTaskInstanceID"></param>
		/// <param name="parentWFTaskInstanceID"></param>
		/// <param name="currentCount"></param>
		/// <param name="childCount"></param>
		/// <returns></returns>
		bool GetCurrentAndChildWFTaskCount(string wfTaskInstanceID, string parentWFTaskInstanceID, ref int currentCount, ref int childCount);
		/// <summary>
		/// 1.3.5、子流程创建校验
		/// </summary>
		/// <param name="wfInstanceID"></param>
		/// <param name="taskTemplateID"></param>
		/// <returns></returns>
		bool IsCreateChildWF(string wfInstanceID, string taskTemplateID);
		/// <summary>
		/// 1.3.6、重启工作流
		/// </summary>
		bool ReStartWF(string oldWFInstanceID, string newWFInstanceID);


		/// <summary>
		/// 维护表单列表
		/// </summary>
		/// <param name="wfInstanceName">表单名称</param>
		/// <param name="wfType">运行中 ，或已经结束</param>
		/// <returns></returns>
		IEnumerable<WFInstance> GetWFInstancesByMaintain(string wfInstanceName, bool wfType);

		/// <summary>
		/// 维护使流程表单待办
		/// </summary>
		/// <param name="wfInstanceIDs"></param>
		/// <returns></returns>
		bool RemainWFTaskInstanceByWFInstanceIDs(string wfInstanceIDs);


		/// <summary>
		/// 维护使流程表单待办均废流程
		/// </summary>
		/// <param name="wfInstanceIDs"></param>
		/// <returns></returns>
		bool RemainWFInstanceStatus(string wfInstanceIDs, EnumWFStatus newWFStatus, string cmd);


		/// <summary>
		/// 退回任务
		/// </summary>
		/// <param name="wfTaskInstanceID"></param>
		/// <returns></returns>
		bool BackWFTask(string wfTaskInstanceID);

		/// <summary>
		/// 增加工作流任务事件
		/// </summary>
		/// <param name="wfTaskInstanceEvent"></param>
		/// <returns></returns>
		bool AddWFTaskInstanceEvent(WFTaskInstanceEvent wfTaskInstanceEvent);

		/// <summary>
		/// 增加工作流实例事件
		/// </summary>
		/// <param name="wfInstanceEvent"></param>
		/// <returns></returns>
		bool AddWFInstanceEvent(WFInstanceEvent wfInstanceEvent);

		/// <summary>
		/// 增加扩展的流程任务事件
		/// </summary>
		/// <param name="extenedTaskEvent"></param>
		/// <returns></returns>
		bool AddExtendedTaskEvent(ExtendedTaskEvent extenedTaskEvent);
		/// <summary>
		/// 工作流完成后复制相应信息到历史表中
		/// </summary>
		/// <param name="wfInstanceID"></param>
		/// <returns></returns>
		bool WFInstanceEndAfter(string wfInstanceID);

		/// <summary>
		///获取工作流模板中的跳转任务集合
		/// </summary>
		/// <param name="wfInstanceID"></param>
		/// <returns></returns>
		IEnumerable<WFTaskTemplate> GetJumpTaskWFTemplate(string wfInstanceID);


		/// <summary>
		///获取会签审批意见
		/// </summary>
		/// <param name="pwfTaskInstanceID"></param>
		/// <param name="wfTaskTemplateID"></param>
		/// <returns></returns>
		string GetSignSummaryResult(string pwfTaskInstanceID, string wfTaskTemplateID);

		///<summary>
		///初始化表单BudgetVerification
		///</summary>
		IEnumerable<BudgetVerification> CheckFormBudget(string formInstanceId);


		/// <summary>
		/// The bool type switches the lookup mode for the same form instance; the result is a list
		/// of approvers, possibly empty.
		/// </summary>
		IEnumerable<Approver> GetMainDepartmentDuty(string formInstanceId, bool type);

		/// <summary>
		/// Returns the path as a list of strings; its order is set by the implementation.
		/// </summary>
		List<string> GetBudgetIndicatorPath(string budgetIndicatorId);

		/// <summary>
		/// Reports a yes/no flag for one workflow instance.
		/// </summary>
		bool GetIsLump(string wfInstanceID);

		/// <summary>
		/// Copies from a workflow instance to a form instance; the two ids name different kinds of
		/// record and must not be swapped.
		/// </summary>
		bool CopyFormData(string sourceWFInstanceId, string destFormInstanceId);

		/// <summary>
		/// Number is generated per organisation code, so two organisations can receive equal
		/// numbers.
		/// </summary>
		string GetSequenceNumber(string orgCode);

		/// <summary>
		/// Takes no input; every call is expected to produce a new number.
		/// </summary>
		string GenerateContractNumber();

		/// <summary>
		/// Needs the task instance and the form instance together; the name is stored with the
		/// generated voucher.
		/// </summary>
		bool CreateCertificate(string wfTaskInstanceID, string formInstanceID, string name); //生成凭证

		/// <summary>
		/// Works from an existing voucher id rather than from a form.
		/// </summary>
		bool CreateVoucher(string vchID); //生成凭证

		/// <summary>
		/// Preview returns voucher objects built for the form instance.
		/// </summary>
		IEnumerable<Certificate> PreviewCertificate(string formInstanceID);  //预览凭证

		/// <summary>
		/// Adds a batch; the single bool does not say which item failed.
		/// </summary>
		bool AddFormTemplateVch(IEnumerable<FormTemplateVch> formTemplateVchs);

		/// <summary>
		/// Ids arrive packed into one string, as in the other string-based deletes.
		/// </summary>
		bool DeleteFormTemplateVch(string formTemplateVchIDs);

		/// <summary>
		/// Filtered by both form template and task template; both are required to narrow the list.
		/// </summary>
		IEnumerable<FormTemplateVch> GetFormTemplateVchList(string formTemlateID, string taskTempalteID);

		/// <summary>
		/// Same filter as the list above plus a workflow instance id.
		/// </summary>
		IEnumerable<FormTemplateVch> GetCertificateItems(string workInstanceID, string formTemlateID, string taskTempalteID);

		/// <summary>
		/// Entry lines for a workflow instance at a given task template.
		/// </summary>
		IEnumerable<Journalizing> GetJournalizingList(string workInstanceID, string wfTaskTemplateID);

		/// <summary>
		/// Entry lines of one existing voucher, keyed by voucher id.
		/// </summary>
		IEnumerable<Journalizing> GetCertificateJournalizingList(string certificateID);

		/// <summary>
		/// Updates a single entry line; returns only success or failure.
		/// </summary>
		bool UpdateJournalizing_(Journalizing journalizing);

		/// <summary>
		/// Returns a raw DataTable, so callers read columns by name and a schema change breaks them
		/// at run time.
		/// </summary>
		DataTable GetAssetEntryByVchEntryID(string id);

		/// <summary>
		/// colName picks which column receives asstItemID, so it must name a real column of the
		/// assisting-entry record.
		/// </summary>
		bool SaveAsst(string asstEntryID, string colName, string asstItemID);

		/// <summary>
		/// Print variant keyed like the list queries above.
		/// </summary>
		IEnumerable<Certificate> GetPrintCertificate(string workInstanceID, string taskTempalteID);

		/// <summary>
		/// Print variant of the entry lines, same keys as the voucher print method.
		/// </summary>
		IEnumerable<Journalizing> GetPrintJournalizing(string workInstanceID, string taskTempalteID);

        /// <summary>
        /// 查询预算指标
        /// </summary>
        /// <param name="year">预算年份</param>
        /// <param name="budgetIndicatorId">预算指标</param>
        /// <returns></returns>
        IEnumerable<BudgetReport> GetBudgetReport(string deptId, string budgetIndicatorId, string employeeId, short year);


		/// <summary>
		/// 获取当前工作流的审批人
		/// </summary>
		/// <param name="wfTaskTemplateID"></param>
		/// <returns></returns>
		IEnumerable<CYUser> GetApprovalInfoByWFTaskTemplateID(string wfTaskTemplateID, string wfInstanceID);


		/// <summary>
		/// Any of organisation, duty or user may narrow the approver list; which combinations apply
		/// is up to the implementation.
		/// </summary>
		IEnumerable<CYUser> GetApprover(string orgID, string dutyID, string userID);

		/// <summary>
		/// Single user, not a collection; callers must handle a missing start user.
		/// </summary>
		CYUser GetStartUser(string wfInstanceID);

		/// <summary>
		/// Returns approver records for one workflow instance.
		/// </summary>
		IEnumerable<Approver> GetAdvanceholderDept(string wfInstanceID);

	
		/// <summary>
		/// 根据外部用户编码得到平台里的编码
		/// </summary>
		string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode);

		/// <summary>
		/// Raw DataTable keyed by one task instance id.
		/// </summary>
		DataTable GetDoTaskInfo(string wfTaskInstanceID);

		/// <summary>
		/// Writes the buffer at offset pos of the file, so large files can be sent in chunks with
		/// increasing pos.
		/// </summary>
		bool SaveFile(string path, int pos, byte[] buffer);

		/// <summary>
		/// Checks a path on the server side, not on the caller's machine.
		/// </summary>
		bool FileExist(string filePath);

		/// <summary>
		/// 查询当前用户的工作流任务实例(包括启动的、待办的、已办的)
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		IEnumerable<WFTaskInstanceExt> GetWFTasksExtByPage(string userId, int pageSize, int pageRow,
			string orderField, bool orderType, string strWhere,string keyWords, out int total);

		/// <summary>
		/// Lists users of an external system of the given type under parent pId.
		/// </summary>
		IEnumerable<CYExosystemUser> GetExosystemUsers(ExosystemTypeCode type, string pId);

		/// <summary>
		/// Lists all user mapping types; takes no filter.
		/// </summary>
		IEnumerable<CYUserMappingType> GetUserMappingTypes();

		/// <summary>
		/// Tree node children under pId for one external system type.
		/// </summary>
		IEnumerable<CYUserMapping> GetUserMappingTree(string pId, ExosystemTypeCode code);

		/// <summary>
		/// Paged: size rows starting at start; count is passed by ref and receives the total, so it
		/// must be initialised before the call. unMappedOnly limits the result to users without a
		/// mapping.
		/// </summary>
		IEnumerable<CYUserMapping> GetMappingUsers(bool unMappedOnly, string filter, ExosystemTypeCode code,
			int size, int start, string UserID, ref int count);

		/// <summary>
		/// Saves a batch of mappings; one bool for the whole batch.
		/// </summary>
		bool SaveUserMapping(IEnumerable<CYUserORM> list);

		/// <summary>
		/// orgSort defaults to OrgNature.法人单位 (the parent company), which decides the kind of parent that is looked
		/// for.
		/// </summary>
		CYOrg GetParentOrg(string orgId, OrgNature orgSort = OrgNature.法人单位);

		/// <summary>
		/// Adds a batch of dictionary items with one bool result.
		/// </summary>
		bool AddToCommonDictItem(IEnumerable<CommonDictItem> dictItems);
		
		/// <summary>
		/// Children under pid for a resource type, scoped by identityId.
		/// </summary>
		IEnumerable<DictItemEx> GetResourceByResourceTypeIDEx(string resourceTypeId, string pid, string identityId);

		/// <summary>
		/// Results come back through out parameters; orgSort 0 is the default level.
		/// </summary>
		void GetOrgIdByUserId(string userId, out string orgId, out string orgName, int orgSort = 0);

		/// <summary>
		/// Reports through out parameters; callers should read msgText when custId does not come
		/// back.
		/// </summary>
		void CheckCustomer(string userId, string custCode, string custName, out string custId, out string msgText);

		/// <summary>
		/// keyWord filters, pId gives the parent node and wfInstanceID adds workflow context.
		/// </summary>
		IEnumerable<CustOrg> GetUserCustOrg(string keyWord, string userId, string pId, string wfInstanceID);

		/// <summary>
		/// IdentityType is taken here as a string, unlike GetWFBisTypes which takes the enum.
		/// </summary>
		IEnumerable<Employee> GetAllEmployes(string IdentityType, string IdentityID);

		/// <summary>
		/// Updates signatures for a batch of employees; one bool for all.
		/// </summary>
		bool UpdateEmployeeSignature(IEnumerable<Employee> list);

		/// <summary>
		/// 查找指定时间段内的假日
		/// </summary>
		/// <param name="orgId"></param>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <returns></returns>
		IList<DateTime> GetHolidays(string orgId, DateTime startDate, DateTime endDate);

		/// <summary>
		/// 保存或删除假日
		/// </summary>
		/// <param name="orgId"></param>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <param name="isWorkDay"></param>
		/// <returns></returns>
		int UpdateHolidays(string orgId, DateTime startDate, DateTime endDate, bool isWorkDay);

		/// <summary>
		/// 查找超时任务
		/// </summary>
		/// <param name="orgId"></param>
		/// <param name="isChild"></param>
		/// <returns></returns>
		DataTable GetTimeOutTask(string orgId, bool isChild);

		/// <summary>
		/// 时间段查超期任务
		/// </summary>
		/// <param name="OrgID"></param>
		/// <param name="p_StartDate"></param>
		/// <param name="p_EndDate"></param>
		/// <returns></returns>
		DataTable GetTimeOutTaskQuery(string OrgID, DateTime p_StartDate, DateTime p_EndDate);

		/// <summary>
		/// 取业财对应单位
		/// </summary>
		/// <param name="pId"></param>
		/// <returns></returns>
		IEnumerable<AccOrg> GetAccOrg(string pId, string keyWords);

		/// <summary>
		/// 根据业财平台ID，取业财对应单位
		/// </summary>
		/// <param name="orgId"></param>
		/// <returns></returns>
		IEnumerable<AccOrg> GetAccOrgByOrgId(string orgId);

		/// <summary>
		/// 删除业财对应关系
		/// </summary>
		/// <param name="ids"></param>
		/// <returns></returns>
		bool DeleteAccOrgMap(string ids);

		/// <summary>
		/// 业财接口获取组织机构
		/// </summary>
		/// <returns></returns>
		bool SynchroOrg();

		/// <summary>
		/// 组织机构管理模块新增及修改专用
		/// </summary>
		/// <param name="org"></param>
		/// <returns></returns>
		bool SaveOrgAndAccOrgMap(AccOrg org);

        /// <summary>
        /// 取流水号
        /// </summary>
        /// <param name="wfInstanceId">Wf实例ID</param>
        /// <returns></returns>
		string GetBillNumber(string wfInstanceId);

		/// <summary>
		/// 根据平台组织ID取对应的公司组织平台ID
		/// </summary>
		/// <param name="orgId"></param>
		/// <returns></returns>
		string GetLegalOrgByOrgID(string orgId);

		/// <summary>
		/// 获取组织名称列表
		/// </summary>
		/// <param name="orgId"></param>
		/// <param name="descendLevel"></param>
		/// <returns></returns>
		IEnumerable<CYOrg> GetProjectList(string orgId, string keyWord, int orgSort, int descendLevel);


		/// <summary>
		/// 合并审批
		/// </summary>
		/// <param name="wfTaskIds">任务IDs</param>
		/// <param name="orgIds">单位Ids</param>
		/// <returns></returns>
		DataTable SettleMergeApprove(string wfTaskIds, string orgIds);

		/// <summary>
		/// Same as GetOrgIdByUserId but also returns the organisation sort through an out
		/// parameter.
		/// </summary>
		void GetUserOrgSortGet(string userId, out string orgId, out string orgName,out int orgSort);

		/// <summary>
		/// 获取打印页脚
		/// </summary>
		/// <param name="p_WFInstanceID"></param>
		/// <returns></returns>
		DataTable getPrintFooterGet(string p_WFInstanceID,string pro);

		/// <summary>
		/// 打印模板
		/// </summary>
		/// <param name="projectDepId"></param>
		/// <param name="templateCode"></param>
		/// <returns></returns>
		PrintTemplate PrintTemplateGet(string projectDepId, string templateCode);

		/// <summary>
		/// 打印模板
		/// </summary>
		/// <param name="template"></param>
		/// <returns></returns>
		bool PrintTemplateAdd(PrintTemplate template);

		/// <summary>
		/// 打印模板
		/// </summary>
		/// <param name="template"></param>
		/// <returns></returns>
		bool PrintTemplateUpdate(PrintTemplate template);
		/// <summary>
		/// 打印模板
		/// </summary>
		/// <param name="templateId"></param>
		/// <returns></returns>
		bool PrintTemplateDelete(string templateId);

		/// <summary>
		/// 获取制单单位
		/// </summary>
		/// <returns></returns>
		IEnumerable<AccOrg> GetMappedAccOrg();


		/// <summary>
		/// 获取结算方式
		/// </summary>
		/// <returns></returns>
		IEnumerable<SettlementModeItem> GetSettlementItem();

		/// <summary>
		/// 获取人员结算配置信息
		/// </summary>
		/// <returns></returns>
		IEnumerable<SettlementModeSet> GetMappedSettlementModeSet(string orgId, int fiscalYear);

		/// <summary>
		/// 删除结算配置
		/// </summary>
		/// <returns></returns>
		bool DeleteMappedSettlementMode(string id);

		/// <summary>
		/// 获取会计科目
		/// </summary>
		/// <returns></returns>
		IEnumerable<AccountTitle> GetAccountTitle(string pid,int year, string orgnId);

		/// <summary>
		/// 保存结算配置
		/// </summary>
		/// <returns></returns>
		bool SaveSettlementMode(IEnumerable<SettlementModeSet> settlementModeSets);

		/// <summary>
		/// 执行存储过程
		/// </summary>
		/// <param name="procedure"></param>
		/// <returns></returns>
		DataTable ExecuteProcedure(string procedure, IDictionary paramDict = null);

		/// <summary>
		/// 更新工作流条件
		/// </summary>
		/// <param name="wfRouteExpressions"></param>
		/// <returns></returns>
		bool UpdateWFRouteExpressions(IEnumerable<WFRouteExpression> wfRouteExpressions);

		/// <summary>
		/// 删除工作流条件
		/// </summary>
		/// <param name="wfRouteExpressionIDs"></param>
		/// <returns></returns>
		bool DeleteWFRouteExpressions(string wfRouteExpressionIDs);

		/// <summary>
		/// 取工作流条件
		/// </summary>
		/// <param name="wfTaskTemplateID"></param>
		/// <returns></returns>
		IEnumerable<WFRouteExpression> GetWFRouteExpressions(string wfTaskTemplateID);
	}
}
