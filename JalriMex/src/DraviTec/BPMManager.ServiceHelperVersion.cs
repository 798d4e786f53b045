/*
 * Forwards workflow, form-template, form-instance, permission and task operations of BPMManager to
 * a remote IBPMService client. Each public method wraps one client call in a lambda and hands it
 * to the private BPMServicePoxy helper, which passes it on to ServiceHelper.BPMServicePoxy. Before
 * the call, wrapper objects are turned back into their underlying service objects through their
 * Original… properties. Array results are copied into lists on the way back. No fields are read or
 * written in this file, so calls are independent of each other and need no particular order here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.FormObject;
using JalriMex.Service.Utility;
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;


namespace JalriMex.DraviTec
{
    public partial class BPMManager : IBPMManager
    {
        /// <summary>
        /// 用于更新角色的业务类型权限
        /// </summary>
        /// <param name="userBisType"></param>
        /// <returns></returns>
        public bool UpdateUserBisTypeAuthorize(List<UserBisType> userBisType)
        {
            // The list is copied into an array inside the lambda, so it is only read when the
            // helper invokes the delegate. A null list makes ToArray throw ArgumentNullException
            // at that point.
            return BPMServicePoxy<bool>(client => client.UpdateUserBizTypeAuthorize(userBisType.ToArray()));
        }

        #region 角色业务类型访问控制
        /// <summary>
        /// 获取角色的业务类型权限
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="orgId">部门ID</param>
        /// <param name="dutyId">职务ID</param>
        /// <returns></returns>
        public List<UserBisType> GetUserWFBisType(string userId, string orgId, string dutyId)
        {
            // The client's array result is copied into a new List. If the client returned null,
            // Enumerable.ToList would throw ArgumentNullException rather than return an empty
            // list.
            return BPMServicePoxy<List<UserBisType>>(client => client.GetUserWFBisType(userId, orgId, dutyId).ToList());
        }

        #endregion
        #region 任务实例

        /// <summary>
        /// 更新任务状态
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool UpdateWFTaskInstanceStatus(string wfInstanceID, EnumWFStatus status)
        {
            // Status is passed through as the EnumWFStatus value unchanged. The boolean result
            // comes straight from the client call.
            return BPMServicePoxy<bool>(client => client.UpdateWFTaskInstanceStatus(wfInstanceID, status));
        }

        #endregion

        #region 子工作流实例
        /// <summary>
        /// 新建子工作流
        /// </summary>
        /// <param name="subWFInstance"></param>
        /// <returns></returns>
        public List<SubWFInstance> AddSubWFInstance(IEnumerable<SubWFInstanceWrapper> subWFInstance)
        {
            // Each wrapper is reduced to its OriginalSubWFInstance before sending, because the
            // client takes the underlying objects. The returned array is copied into a list, so
            // the order of the result follows the client's array.
            return BPMServicePoxy<List<SubWFInstance>>(client => client.AddSubWFInstance(subWFInstance.Select(temp => temp.OriginalSubWFInstance).ToArray()).ToList());
        }
        #endregion

        #region 工作流实例

        /// <summary>
        /// 开始流程。获取点击“启动流程”的人指派的任务列表，并将发起人作为抄送信息人，进行抄送表记录
        /// </summary>
        /// <param name="wfTemplateID">工作流模板ID</param>
        /// <param name="instance">工作流实例</param>
        /// <param name="startStatus">工作流开始状态</param>
        /// <param name="nextStatus">下一级状态</param>
        /// <param name="otherStatusList">所有状态列表</param>
        /// <param name="form">工作流对应的表单</param>
        /// <returns>新建的工作流实例ID</returns>
        public Guid StartWorkflow(string wfTemplateID, WFInstanceWrapper instance, WFStatusWrapper startStatus, WFStatusWrapper nextStatus, IEnumerable<WFStatusWrapper> otherStatusList, IEnumerable<FormTemplateItemWrapper> form)
        {
            // All four wrapper arguments and both sequences are unwrapped inside the lambda. A
            // null wrapper or sequence therefore fails only when the helper runs the delegate, not
            // when StartWorkflow is entered. The Guid returned by the client is passed back
            // unchanged as the new instance ID.
            return BPMServicePoxy<Guid>(client => client.StartWorkflow(wfTemplateID, instance.OrginalWFInstance, startStatus.OrginalWFStatus,
                nextStatus.OrginalWFStatus, otherStatusList.Select(status => status.OrginalWFStatus).ToArray(), form.Select(temp => temp.OriginalFormTemplateItem).ToArray()));
        }

        /// <summary>
        /// 提交工作流。
        /// </summary>
        /// <param name="taskInstanceID">当前任务实例</param>
        /// <param name="instanceGuid">工作流实例ID</param>
        /// <param name="bookmarkName">书签名</param>
        /// <param name="submitData">提交的数据</param>
        /// <returns></returns>
        public bool SubmitWorkflow(string taskInstanceID, Guid instanceGuid, string bookmarkName, SubmitDataWrapper submitData)
        {
            // Only the SubmitData wrapper is unwrapped; the task ID, instance Guid and bookmark
            // name go to the client as given.
            return BPMServicePoxy<bool>(client => client.SubmitWorkflow(taskInstanceID, instanceGuid, bookmarkName, submitData.OriginalSubmitData));
        }

        /// <summary>
        /// 提交工作流。
        /// </summary>
        /// <param name="wfInstanceID">工作流实例ID</param>
        /// <param name="submitData">提交数据</param>
        /// <returns></returns>
        public bool SubmitWorkflowByWFInstanceID(string wfInstanceID, SubmitDataWrapper submitData)
        {
            // T is inferred as bool from the client's return type. Because the lambda yields a
            // value, the generic Func overload of BPMServicePoxy is chosen, not the Action one.
            return BPMServicePoxy(client => client.SubmitWorkflowByWFInstanceID(wfInstanceID, submitData.OriginalSubmitData));
        }

        /// <summary>
        /// 工作流取消。
        /// </summary>
        /// <param name="wfInstanceGuid">工作流实例ID</param>
        /// <returns></returns>
        public string WorkflowCancel(string wfInstanceGuid)
        {
            // Returns whatever string the client produces for the cancel request; no
            // interpretation of that string is done here.
            return BPMServicePoxy(client => client.WorkflowCancel(wfInstanceGuid));
        }
        #endregion

        #region 表单模板

        /// <summary>
        /// 通过人员ID（网络平台ID）查询表单模板
        /// </summary>
        /// <param name="userId">人员ID</param>
        /// <returns></returns>
        public List<FormTemplate> GetFormTemplate(string userId)
        {
            // Lookup by user ID; the client's array is copied into a list for the caller.
            return BPMServicePoxy(client => client.GetFormTemplate(userId).ToList());
        }

        /// <summary>
        /// 通过表单模板ID查询表单模板
        /// </summary>
        /// <param name="formTemplateIds">表单模板ID</param>
        /// <returns></returns>
        public List<FormTemplate> GetFormTemplateByID(string formTemplateIds)
        {
            // The ID string is passed through untouched, so any splitting of several IDs happens
            // on the client side, not here.
            return BPMServicePoxy(client => client.GetFormTemplateByID(formTemplateIds).ToList());
        }

        /// <summary>
        /// 通过表单实例ID获取表单模板
        /// </summary>
        /// <param name="formInstanceId">表单实例ID</param>
        /// <returns>表单模板</returns>
        public List<FormTemplate> GetFormTemplateByFormInstanceID(string formInstanceId)
        {
            // Returns a list even though a single form instance is looked up, because the client
            // returns an array.
            return BPMServicePoxy(client => client.GetFormTemplateByFormInstanceID(formInstanceId).ToList());
        }

        /// <summary>
        /// 添加表单模板
        /// </summary>
        /// <param name="formTemplates"></param>
        /// <returns></returns>
        public List<FormTemplate> AddFormTemplate(IEnumerable<FormTemplateWrapper> formTemplates)
        {
            // Wrappers are unwrapped to OriginalFormTemplate before sending. The result is the
            // list of templates returned by the client, copied from its array.
            return BPMServicePoxy(client => client.AddFormTemplate(formTemplates.Select(temp => temp.OriginalFormTemplate).ToArray()).ToList());
        }

        /// <summary>
        /// 更新表单模板
        /// </summary>
        /// <param name="formTemplates"></param>
        /// <returns></returns>
        public bool UpdateFormTemplate(IEnumerable<FormTemplateWrapper> formTemplates)
        {
            // The lambda parameter named callback is just each wrapper element; it is projected to
            // OriginalFormTemplate like the other template methods.
            return BPMServicePoxy<bool>(client => client.UpdateFormTemplate(formTemplates.Select(callback => callback.OriginalFormTemplate).ToArray()));
        }

        /// <summary>
        /// 删除表单模板
        /// </summary>
        /// <param name="formTemplates"></param>
        /// <returns></returns>
        public bool DeleteFormTemplate(IEnumerable<FormTemplateWrapper> formTemplates)
        {
            // Same unwrap-then-send pattern as the add and update methods, returning the client's
            // boolean.
            return BPMServicePoxy<bool>(client => client.DeleteFormTemplate(formTemplates.Select(temp => temp.OriginalFormTemplate).ToArray()));
        }

        /// <summary>
        /// 根据表名查询表结构
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public IEnumerable<TableInfo> GetTableColumns( string tableName )
        {
            // Unlike the other queries, the client's result is returned as IEnumerable without
            // ToList. The caller gets whatever collection object the client produced, and a null
            // from the client is passed on rather than causing an exception.
            return BPMServicePoxy<IEnumerable<TableInfo>>(client => client.GetTableColumns(tableName));
        }
        #endregion

        #region 表单实例

        /// <summary>
        /// 通过人员ID（网络平台ID）查询表单实例
        /// </summary>
        /// <param name="userId">人员ID</param>
        /// <returns></returns>
        public List<FormInstance> GetFormInstance(string userId)
        {
            // Lookup by user ID; the client's array is copied into a list.
            return BPMServicePoxy(client => client.GetFormInstance(userId).ToList());
        }

        /// <summary>
        /// 通过工作流实例ID查询表单实例
        /// </summary>
        /// <param name="wfInstanceId">工作流实例ID</param>
        /// <returns></returns>
        public List<FormInstance> GetFormInstanceByWFInstanceId(string wfInstanceId)
        {
            // The workflow instance ID string is forwarded unchanged and the client's array is
            // copied into a list.
            return BPMServicePoxy(client => client.GetFormInstanceByWFInstanceId(wfInstanceId).ToList());
        }

        /// <summary>
        /// 通过表单实例ID查询表单实例
        /// </summary>
        /// <param name="fromInstanceId">表单实例ID</param>
        /// <returns></returns>
        public List<FormInstance> GetFormInstanceById(string fromInstanceId)
        {
            // The parameter name reads fromInstanceId but it is forwarded as the form instance ID
            // to GetFormInstanceById.
            return BPMServicePoxy(client => client.GetFormInstanceById(fromInstanceId).ToList());
        }

        /// <summary>
        /// 通过任务实例ID查询表单实例
        /// </summary>
        /// <param name="wfTaskInsId">任务实例ID</param>
        /// <returns></returns>
        public List<FormInstance> GetFormInstanceByWFTaskInstanceId(string wfTaskInsId)
        {
            // Lookup by task instance ID; the result is copied from the client's array into a
            // list.
            return BPMServicePoxy(client => client.GetFormInstanceByWFTaskInstanceId(wfTaskInsId).ToList());
        }

        /// <summary>
        /// 增加表单实例
        /// </summary>
        /// <param name="formInstances"></param>
        /// <returns></returns>
        public List<FormInstance> AddFormInstance(IEnumerable<FormInstanceWrapper> formInstances)
        {
            // Each FormInstanceWrapper is reduced to OriginalFormInstance. The returned array is
            // copied into a list of the created instances as reported by the client.
            return BPMServicePoxy(client => client.AddFormInstance(formInstances.Select(temp => temp.OriginalFormInstance).ToArray()).ToList());
        }

        /// <summary>
        /// 更新表单实例
        /// </summary>
        /// <param name="formInstances"></param>
        /// <returns></returns>
        public bool UpdateFormInstance(IEnumerable<FormInstanceWrapper> formInstances)
        {
            // Wrappers are unwrapped to OriginalFormInstance and sent as one array in a single
            // client call.
            return BPMServicePoxy<bool>(client => client.UpdateFormInstance(formInstances.Select(callback => callback.OriginalFormInstance).ToArray()));
        }

        /// <summary>
        /// 删除表单实例
        /// </summary>
        /// <param name="formInstances"></param>
        /// <returns></returns>
        public bool DeleteFormInstance(IEnumerable<FormInstanceWrapper> formInstances)
        {
            // Same single-call batch as the update. The client's boolean covers the whole array,
            // not each item.
            return BPMServicePoxy<bool>(client => client.DeleteFormInstance(formInstances.Select(temp => temp.OriginalFormInstance).ToArray()));
        }

        #endregion

        #region 指标访问控制

        /// <summary>
        /// 通过任务实例ID和表单模板ID查询指标访问控制
        /// </summary>
        /// <param name="wfTaskInstanceId">工作流任务实例ID</param>
        /// <param name="formTemplateId">表单模板ID</param>
        /// <returns></returns>
        public List<IndicatorPermission> GetIndicatorPermissionByTaskInstanceID(string wfTaskInstanceId, string formTemplateId)
        {
            // Both IDs are forwarded in the given order, task instance first, then form template.
            return BPMServicePoxy(client => client.GetIndicatorPermissionByTaskInstanceID(wfTaskInstanceId, formTemplateId).ToList());
        }

        /// <summary>
        /// 通过业务类型ID查询关联表单的模板
        /// </summary>
        /// <param name="bisTypeID">业务类型ID</param>
        /// <returns></returns>
        public List<FormTemplate> GetFormTemplateByBisTypeID(string bisTypeID)
        {
            // Queries templates linked to a business type; the client's array becomes a list.
            return BPMServicePoxy(client => client.GetFormTemplateByBisTypeID(bisTypeID).ToList());
        }



        /// <summary>
        /// 根据工作流模板ID查询审批人
        /// </summary>
        /// <param name="wfTemplateID">工作流模板ID</param>
        /// <param name="type">类型（会签1 普通0）</param>
        /// <returns></returns>
        public List<Approver> GetApproverList(string wfTemplateID, string type)
        {
            // The type argument stays a string; per the summary, "1" means countersign and "0"
            // means ordinary. No check is made here, so any other value is sent to the client as
            // is.
            return BPMServicePoxy(client => client.GetApproverList(wfTemplateID, type).ToList());
        }

        /// <summary>
        /// 查询指标访问控制
        /// </summary>
        /// <param name="formTemplateID">表单模板ID</param>
        /// <param name="identityID">身份ID（组织或角色）</param>
        /// <param name="identityType">身份类型（组织或角色）</param>
        /// <returns></returns>
        public List<IndicatorPermission> GetIndicatorPermission(string formTemplateID, string identityID, string identityType)
        {
            // Identity ID and identity type are forwarded as strings without validation. The
            // client decides how an organisation or role identity is matched.
            return BPMServicePoxy(client => client.GetIndicatorPermission(formTemplateID, identityID, identityType).ToList());
        }

        /// <summary>
        /// 添加表单指标访问控制
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <param name="taskTemplateID"></param>
        /// <param name="indicatorPermissions"></param>
        /// <returns></returns>
        public bool AddFormIndicatorPermission(string formTemplateID, string taskTemplateID, IEnumerable<IndicatorPermissionWrapper> indicatorPermissions)
        {
            // Form template ID and task template ID are sent together with the unwrapped
            // permissions. The whole set goes in one client call, and one boolean comes back.
            return BPMServicePoxy<bool>(client => client.AddFormIndicatorPermission(formTemplateID, taskTemplateID, indicatorPermissions.Select(callback => callback.OriginalIndicatorPermission).ToArray()));
        }

        #endregion
        #region 工作流模板

        /// <summary>
        /// 根据任务实例ID获取表单模板记录
        /// </summary>
        /// <param name="wfTaskInstanceId">任务实例ID</param>
        /// <returns>表单模板记录</returns>
        public List<FormTemplate> GetFromTemplateByWFTaskInstanceId(string wfTaskInstanceId)
        {
            // The method and client call names say FromTemplate rather than FormTemplate; both are
            // used as spelled, and the client's array is copied into a list.
            return BPMServicePoxy(client => client.GetFromTemplateByWFTaskInstanceId(wfTaskInstanceId).ToList());
        }

        /// <summary>
        /// 根据工作流模板ID查询表单模板信息
        /// </summary>
        /// <param name="wfTemplateId">工作流模板ID</param>
        /// <returns></returns>
        public List<FormTemplate> GetFormTemplateListByWFTemplateID(string wfTemplateId)
        {
            // Lookup by workflow template ID, returning the client's array as a list.
            return BPMServicePoxy(client => client.GetFormTemplateListByWFTemplateID(wfTemplateId).ToList());
        }

        /// <summary>
        /// 根据id获取所有工作流模板信息列表
        /// </summary>
        /// <param name="wfTemplateId"></param>
        /// <returns></returns>
        public List<WFTemplate> GetWFTemplatesByID(string wfTemplateId)
        {
            // Despite the singular parameter, the client returns an array of templates, which is
            // copied into a list.
            return BPMServicePoxy<List<WFTemplate>>(client => client.GetWFTemplatesByID(wfTemplateId).ToList());
        }

        /// <summary>
        /// 根据实例ID获取模板数据，工作流、任务、表单实例
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        public List<WFTemplate> GetWFTemplatesByWFInstanceID(string wfInstanceId)
        {
            // The summary says workflow, task and form instance data come back. This wrapper only
            // copies the client's array into a list.
            return BPMServicePoxy<List<WFTemplate>>(client => client.GetWFTemplatesByWFInstanceID(wfInstanceId).ToList());
        }

        /// <summary>
        /// 删除工作流模板信息
        /// </summary>
        /// <param name="templateIds"></param>
        /// <returns></returns>
        public bool DeleteWFTemplatesByID(string templateIds)
        {
            // The ID string is sent unchanged; any multi-ID format is handled by the client.
            return BPMServicePoxy<bool>(client => client.DeleteWFTemplatesByID(templateIds));
        }

        /// <summary>
        /// 发布、取消工作流模板
        /// </summary>
        /// <param name="wfTemplateIds">模板Ids用“,”隔开</param>
        /// <param name="isValid">是否启动发布模板</param>
        /// <returns></returns>
        public int ReleaseWFTemplate(string wfTemplateIds, bool isValid)
        {
            // Per the summary, IDs are comma-separated and isValid chooses publish or unpublish.
            // The int returned by the client is passed back without interpretation.
            return BPMServicePoxy(client => client.ReleaseWFTemplate(wfTemplateIds, isValid));
        }
        #endregion

        #region 工作流实例
        /// <summary>
        /// 通过工作流实例ID查询工作流实例信息列表
        /// </summary>
        /// <param name="wfInstanceIDs"></param>
        /// <returns>工作流实例信息列表</returns>
        public List<WFInstance> GetWFInstancesBywfInstanceID(string wfInstanceIDs)
        {
            // The IDs string goes to the client as given, and the resulting array is copied into a
            // list.
            return BPMServicePoxy(client => client.GetWFInstancesBywfInstanceID(wfInstanceIDs).ToList());
        }

        /// <summary>
        /// 返回实例信息以及模板信息
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <returns></returns>
        public List<WFInstance> GetWFInstanceAndWFtemplateData(string wfInstanceID)
        {
            // Returns instance records that, per the summary, carry template data as well; here it
            // is only an array-to-list copy.
            return BPMServicePoxy(client => client.GetWFInstanceAndWFtemplateData(wfInstanceID).ToList());
        }

        /// <summary>
        /// 分页查询工作流实例
        /// </summary>
        /// <param name="page"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<WFInstance> GetWFInstancesWithPaging(string userId, ref PagingClass page)
        {
            // A ref parameter cannot be captured by a lambda in C#, so the paging object is first
            // copied into a local that the lambda can capture.
            PagingClass pageTemp = page;
            // The local is passed by ref into the client call inside the lambda. Whatever the
            // client leaves in pageTemp, including a replaced PagingClass reference, is visible
            // here once the helper returns.
            List<WFInstance> result = BPMServicePoxy<List<WFInstance>>(client => client.GetWFInstancesWithPaging(userId, ref pageTemp).ToList());
            // Writes the possibly updated paging object back to the caller's ref argument. If the
            // proxied call throws, this line is not reached and the caller's page is left as it
            // was.
            page = pageTemp;
            // The list is returned only after page has been written back, so callers see the
            // instances and paging state from the same call.
            return result;

        }
        /// <summary>
        /// 添加新的工作流实例
        /// </summary>
        /// <param name="wfInstance"></param>
        /// <returns></returns>
        public WFInstance AddWFInstance(WFInstance wfInstance)
        {
            // Unlike the other add methods, this takes a WFInstance directly rather than a
            // wrapper, so nothing is unwrapped before sending.
            return BPMServicePoxy(client => client.AddWFInstance(wfInstance));
        }

        /// <summary>
        /// 要删除工作流实例
        /// </summary>
        /// <param name="wfInstanceIds"></param>
        /// <returns></returns>
        public bool DeleteWFInstancesByIDs(string wfInstanceIds)
        {
            // T is inferred from the client's return type; the ID string is passed through
            // unchanged.
            return BPMServicePoxy(client => client.DeleteWFInstancesByIDs(wfInstanceIds));

        }
        #endregion

        #region 工作流任务实例
        /// <summary>
        /// 取得工作流任务实例
        /// </summary>
        /// <param name="wfTaskInstanceId">任务ID</param>
        /// <returns>工作流任务实例</returns>
        public List<WFTaskInstance> GetWFTasksById(string wfTaskInstanceId)
        {
            // Returns a list for a single task ID, because the client returns an array.
            return BPMServicePoxy<List<WFTaskInstance>>(client => client.GetWFTasksById(wfTaskInstanceId).ToList());
        }

        /// <summary>
        /// 根据工作流实例ID查询工作流任务实例
        /// </summary>
        /// <param name="wfInstanceId">工作流实例ID</param>
        /// <returns></returns>
        public List<WFTaskInstance> GetWFTasksByWFInstanceId(string wfInstanceId)
        {
            // All task instances of the given workflow instance, copied from the client's array
            // into a list.
            return BPMServicePoxy<List<WFTaskInstance>>(client => client.GetWFTasksByWFInstanceId(wfInstanceId).ToList());
        }

        /// <summary>
        /// 添加工作流任务实例
        /// </summary>
        /// <param name="newTasks"></param>
        /// <param name="IsType"></param>
        /// <returns></returns>
        public List<WFTaskInstance> AddTasks(IEnumerable<WFTaskInstanceWrapper> newTasks, bool IsType)
        {
            // Wrappers are projected to OriginalWFTaskInstance. IsType is forwarded as the second
            // argument without being used here, and the created tasks come back as a list.
            return BPMServicePoxy<List<WFTaskInstance>>(client => client.AddTasks(newTasks.Select(callback => callback.OriginalWFTaskInstance).ToArray(), IsType).ToList());
        }

        /// <summary>
        /// 删除工作流任务实例
        /// </summary>
        /// <param name="taskIds"></param>
        /// <returns></returns>
        public bool DeleteWFTasksByID(string taskIds)
        {
            // Forwards the task ID string and returns the client's boolean.
            return BPMServicePoxy<bool>(client => client.DeleteWFTasksByID(taskIds));
        }

        /// <summary>
        /// 根据任务实例ID修改工作流实例状态
        /// </summary>
        /// <param name="taskInsId">任务实例Id</param>
        /// <param name="status">状态</param>
        /// <returns></returns>
        public bool UpdateTaskInstanceStatus(string taskInsId, EnumWFStatus status)
        {
            // Takes a task instance ID, unlike UpdateWFTaskInstanceStatus, which takes a workflow
            // instance ID. The two go to different client methods.
            return BPMServicePoxy<bool>(client => client.UpdateTaskInstanceStatus(taskInsId, status));
        }
        #endregion

        #region 审批历史记录
        /// <summary>
        /// 根据工作流任务实例ID查询审批历史记录
        /// </summary>
        /// <param name="taskInstanceId"></param>
        /// <returns></returns>
        public List<ApproveHistory> GetApproveHistoryByTaskInstanceId(string taskInstanceId)
        {
            // History lookup by task instance ID; the client's array is copied into a list.
            return BPMServicePoxy<List<ApproveHistory>>(client => client.GetApproveHistoryByTaskInstanceId(taskInstanceId).ToList());
        }
        #endregion

        #region 工作流任务模板
        /// <summary>
        /// 根据工作流实例获取工作流任务模板
        /// </summary>
        /// <param name="wfTaskInstanceID"></param>
        /// <returns></returns>
        public List<WFTaskTemplate> GetIgnoreWFTaskTelates(string wfTaskInstanceID)
        {
            // The name GetIgnoreWFTaskTelates is used as the client spells it. The argument is a
            // task instance ID, and the result is copied into a list.
            return BPMServicePoxy<List<WFTaskTemplate>>(client => client.GetIgnoreWFTaskTelates(wfTaskInstanceID).ToList());
        }

        /// <summary>
        /// 修改工作流任务模板
        /// </summary>
        /// <param name="wfTaskTemplateID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <param name="userID"></param>
        /// <param name="dynamicOrgIds"></param>
        /// <returns></returns>
        public bool UpdateNewWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID, string dynamicOrgIds)
        {
            // Differs from UpdateWFTaskTemplateByID only by the extra dynamicOrgIds string, which
            // is forwarded along with the other IDs to a separate client method.
            return BPMServicePoxy(client => client.UpdateNewWFTaskTemplateByID(wfTaskTemplateID, orgID, dutyID, userID, dynamicOrgIds));

        }

        /// <summary>
        /// 修改工作流任务模板根据ID
        /// </summary>
        /// <param name="wfTaskTemplateID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public bool UpdateWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID)
        {
            // Sends the template ID and the org, duty and user IDs in that order; all values are
            // strings passed unchanged.
            return BPMServicePoxy(client => client.UpdateWFTaskTemplateByID(wfTaskTemplateID, orgID, dutyID, userID));
        }

        /// <summary>
        /// 根据任务模板ID删除工作流任务模板
        /// </summary>
        /// <param name="taskTemplateIds"></param>
        /// <returns></returns>
        public bool DeleteWFTaskTemplatesByID(string taskTemplateIds)
        {
            // Forwards the task template ID string and returns the client's boolean.
            return BPMServicePoxy<bool>(client => client.DeleteWFTaskTemplatesByID(taskTemplateIds));
        }

        #endregion

        #region 工作流任务选项
        /// <summary>
        /// 通过工作流实例ID查询任务实例选项
        /// </summary>
        /// <param name="taskInstanceID"></param>
        /// <returns></returns>
        public List<WFTaskOption> GetWFTaskOptionByWFTaskInstanceID(string taskInstanceID)
        {
            // The summary says workflow instance, but the argument forwarded is a task instance
            // ID. The options come back as a list.
            return BPMServicePoxy(client => client.GetWFTaskOptionByWFTaskInstanceID(taskInstanceID).ToList());
        }

        /// <summary>
        /// 删除工作流任务选项
        /// </summary>
        /// <param name="taskOptionIds"></param>
        /// <returns></returns>
        public bool DeleteWFTaskOptionsByID(string taskOptionIds)
        {
            // Forwards the option ID string and returns the client's boolean.
            return BPMServicePoxy<bool>(client => client.DeleteWFTaskOptionsByID(taskOptionIds));
        }
        #endregion
        #region 工作流业务类型

        /// <summary>
        /// 删除工作流业务类型
        /// </summary>
        /// <param name="wfBisIds"></param>
        /// <returns></returns>
        public bool DeleteWFBisTypesByIds(string wfBisIds)
        {
            // Forwards the business type ID string and returns the client's boolean.
            return BPMServicePoxy<bool>(client => client.DeleteWFBisTypesByIds(wfBisIds));

        }
        #endregion

        #region 工作流实例

        /// <summary>
        /// 根据ID修改工作流实例的状态
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <param name="oldStatus"></param>
        /// <param name="newStatus"></param>
        /// <returns></returns>
        public bool UpdateWFInstanceStatus(string wfInstanceID, EnumWFStatus oldStatus, EnumWFStatus newStatus)
        {
            // Both the expected old status and the new status are sent. Whether a mismatch with
            // the stored status fails is decided by the client and shows only in the returned
            // boolean.
            return BPMServicePoxy<bool>(client => client.UpdateWFInstanceStatus(wfInstanceID, oldStatus, newStatus));
        }

        #endregion

        #region Helper
        /// <summary>
        /// 方法代理
        /// </summary>
        /// <typeparam name="T">返回类型</typeparam>
        /// <param name="del">方法委托</param>
        /// <returns></returns>
        private static T BPMServicePoxy<T>(Func<IBPMService, T> del)
        {
            // Every public method in this file goes through here. It only forwards the delegate to
            // ServiceHelper.BPMServicePoxy and returns its result, so how the IBPMService client
            // is obtained and released is decided there.
            return ServiceHelper.BPMServicePoxy<T>(del);
        }

        /// <summary>
        /// 方法代理
        /// </summary>
        /// <param name="del">方法委托</param>
        private static void BPMServicePoxy(Action<IBPMService> del)
        {
            // Counterpart for delegates that return nothing. A lambda whose body yields a value
            // binds to the generic overload instead, because C# prefers the Func conversion when
            // the lambda has a return value.
            ServiceHelper.BPMServicePoxy(del);
        }
        #endregion
    }
}
