/*
 * Exposes the BPM service's workflow administration operations for process templates, process
 * instances, task instances, task templates, task options, business types and user permissions.
 * Every method passes a lambda to _ChannelBPM.Use, which supplies the client. The lambda makes
 * exactly one service call, and its value is returned either unchanged or copied into a List.
 * Queries copy what the client returns into a List with ToList, so callers get a collection they
 * can change. Most writes first unwrap each wrapper to the entity it carries, gather these into an
 * array and send that array in one call. Besides _ChannelBPM, the methods share no state.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.DraviTec;
using System.ServiceModel;
using JalriMex.ApplicationServices;
using System.Data;
using JalriMex.Service.Utility;
using JalriMex.AuthorizationObject;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// 流程管理器
    /// </summary>
    partial class BPMManager
    {
        #region 流程模板管理


        /// <summary>
        /// 获取流程模板
        /// </summary>
        /// <param name="userId">用户名</param>
        /// <param name="flag">状态: -1:草稿,1: 正式,0:全部</param>
        /// <returns></returns>
        public List<WFTemplate> GetWFTemplates(string userId, short flag)
        {
            // The flag is forwarded as is; nothing here restricts it to the three documented
            // states, so any other short value reaches the service.
            return _ChannelBPM.Use(client => (client.GetWFTemplates(userId, flag)).ToList());
        }

        /// <summary>
        /// 根据用户获取流程模板
        /// </summary>
        /// <param name="userId">用户名</param>
        /// <returns></returns>
        public List<WFTemplate> GetWFTemplatesByUserID(string userId)
        {
            // ToList copies the client's result into a new List; if the service yields null,
            // ToList throws ArgumentNullException rather than returning an empty list.
            return _ChannelBPM.Use(client => (client.GetWFTemplatesByUserID(userId)).ToList());
        }

        /// <summary>
        /// 根据流程业务类型获取流程模板
        /// </summary>
        /// <param name="wfBussinessTypeId">流程业务类型Id</param>
        /// <returns></returns>
        public List<WFTemplate> GetWFTemplatesByWBisID(string wfBussinessTypeId)
        {
            // The business type id goes to the service untouched; an empty or null id is not
            // rejected here.
            return _ChannelBPM.Use(client => (client.GetWFTemplatesByWBisID(wfBussinessTypeId)).ToList());
        }

        /// <summary>
        /// 根据编号与版本得到流程模板
        /// </summary>
        /// <param name="wfTemplateCode">流程模板编号</param>
        /// <param name="wfTemplateVer">流程版本</param>
        /// <returns></returns>
        public List<WFTemplate> GetWFTemplate(string wfTemplateCode, string wfTemplateVer)
        {
            // Although it looks up one code and version, the result is whatever sequence the
            // service returns, copied into a list, so callers must handle zero or several matches.
            return _ChannelBPM.Use(client => (client.GetWFTemplate(wfTemplateCode, wfTemplateVer)).ToList());
        }

        /// <summary>
        /// 根据流程节点编号获取流程模板
        /// </summary>
        /// <param name="taskId">任务编号</param>
        /// <returns></returns>
        public List<WFTemplate> GetWFTemplatesByTaskID(string taskId)
        {
            // The task id is forwarded unchanged, and finding templates from a task happens
            // entirely in the service call.
            return _ChannelBPM.Use(client => (client.GetWFTemplatesByTaskID(taskId)).ToList());
        }

        /// <summary>
        /// 更新流程模板
        /// </summary>
        /// <param name="wfTasks">模板包装类集合</param>
        /// <returns>是否成功</returns>
        public bool UpdateWFTemplates(IEnumerable<WFTemplateWrapper> wfTasks)
        {
            // Select is lazy, so ToArray is what pulls the original templates out of the wrappers.
            // Because this runs inside the lambda, a null collection throws ArgumentNullException
            // only when Use invokes it. The service receives each wrapper's OriginalWFTemplate,
            // not the wrapper itself.
            return _ChannelBPM.Use(client => client.UpdateWFTemplate(wfTasks.Select(wfTemp => wfTemp.OriginalWFTemplate).ToArray()));
        }

        /// <summary>
        /// 增加流程模板
        /// </summary>
        /// <param name="newTasks">模板包装类集合</param>
        /// <returns>增加后的流程模板</returns>
        public List<WFTemplate> AddWFTemplates(IEnumerable<WFTemplateWrapper> newTasks)
        {
            // Callers get the service's result back as a new list, separate from the wrappers they
            // passed in.
            return _ChannelBPM.Use(client => (client.AddWFTemplates(newTasks.Select(temp => temp.OriginalWFTemplate).ToArray())).ToList());
        }

        /// <summary>
        /// 删除流程模板
        /// </summary>
        /// <param name="wfTemplates">模板包装类集合</param>
        /// <returns>是否成功</returns>
        public bool DeleteWFTemplates(IEnumerable<WFTemplateWrapper> wfTemplates)
        {
            // All selected templates go in one call and one bool comes back, so a false result
            // cannot say which template failed.
            return _ChannelBPM.Use(client => client.DeleteWFTemplates(wfTemplates.Select(temp => temp.OriginalWFTemplate).ToArray()));
        }
        #endregion

        #region 流程实例管理

        /// <summary>
        ///  获取流程实例
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <returns></returns>
        public List<WFInstance> GetWFInstance(string userId)
        {
            // The service method is the plural GetWFInstances; this method keeps a singular name
            // but returns every instance the service gives for the user.
            return _ChannelBPM.Use(client => (client.GetWFInstances(userId)).ToList());
        }

        /// <summary>
        /// 更新流程实例
        /// </summary>
        /// <param name="wfInstances">流程包装类集合</param>
        /// <returns></returns>
        public bool UpdateWFInstance(IEnumerable<WFInstanceWrapper> wfInstances)
        {
            // Instances are unwrapped through OrginalWFInstance, spelled as the wrapper declares
            // it; an empty collection still makes one service call with an empty array.
            return _ChannelBPM.Use(client => client.UpdateWFInstances(wfInstances.Select(wfIns => wfIns.OrginalWFInstance).ToArray()));
        }

        /// <summary>
        ///  删除流程实例
        /// </summary>
        /// <returns></returns>
        public bool DeleteWFInstance(IEnumerable<WFInstanceWrapper> wfInstances)
        {
            // The unwrapping is the same as in the update above; the bool is the service's single
            // verdict for the whole batch.
            return _ChannelBPM.Use(client => client.DeleteWFInstances(wfInstances.Select(temp => temp.OrginalWFInstance).ToArray()));
        }
        #endregion

        #region 任务实例管理

        /// <summary>
        /// 获取流程任务实例
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <returns></returns>
        public List<WFTaskInstance> GetWFTaskInstance(string userId)
        {
            // Task instances come from the service's GetWFTasks and are copied into a list.
            return _ChannelBPM.Use(client => (client.GetWFTasks(userId)).ToList());
        }

        /// <summary>
        /// 获取流程任务扩展实例
        /// </summary>
        /// <param name="userId"> 用户Id</param>
        /// <returns></returns>
        public List<WFTaskInstanceExt> GetWFTaskInstanceExt(string userId)
        {
            // Like the method above, but it calls GetWFTasksExt and returns WFTaskInstanceExt
            // items for the same user id.
            return _ChannelBPM.Use(client => (client.GetWFTasksExt(userId)).ToList());
        }

        /// <summary>
        /// 更新流程任务实例
        /// </summary>
        /// <param name="wfTasks">流程任务实例包装类集合</param>
        /// <returns></returns>
        public bool UpdateWFTaskInstance(IEnumerable<WFTaskInstanceWrapper> wfTasks)
        {
            // The lambda parameter named callback is just each wrapper; its OriginalWFTaskInstance
            // is what the service receives.
            return _ChannelBPM.Use(client => client.UpdateWFTasks(wfTasks.Select(callback => callback.OriginalWFTaskInstance).ToArray()));
        }

        /// <summary>
        /// 删除流程任务实例
        /// </summary>
        /// <param name="wfTasks">流程任务实例包装类集合</param>
        /// <returns></returns>
        public bool DeleteWFTaskInstance(IEnumerable<WFTaskInstanceWrapper> wfTasks)
        {
            // Deletion sends the same unwrapped task instances as the update, and one bool covers
            // the whole array.
            return _ChannelBPM.Use(client => client.DeleteWFTasks(wfTasks.Select(temp => temp.OriginalWFTaskInstance).ToArray()));
        }
        #endregion

        #region 任务模板管理

        /// <summary>
        /// 根据任务模板Id获取流程任务模板
        /// </summary>
        /// <param name="wfTaskTemplateIds">任务模板Ids , 号相隔</param>
        /// <returns></returns>
        public List<WFTaskTemplate> GetWFTaskTemplatesByIDs(string wfTaskTemplateIds)
        {
            // The ids stay one comma-separated string and no splitting is done here; a value such
            // as "a,b" is sent exactly as given.
            return _ChannelBPM.Use(client => (client.GetWFTaskTemplatesByIDs(wfTaskTemplateIds)).ToList());
        }

        /// <summary>
        /// 根据流程模板Id与活动名称获取流程任务模板
        /// </summary>
        /// <param name="wfTemplateId">流程模板id</param>
        /// <param name="displayName">活动名称</param>
        /// <returns></returns>
        public List<WFTaskTemplate> GetWFTaskTemplatesByTemplateIDAndName(string wfTemplateId, string displayName)
        {
            // Both the template id and the display name are sent unchanged, so how the name is
            // matched depends on the service call.
            return _ChannelBPM.Use(client => (client.GetWFTaskTemplatesByTemplateIDAndName(wfTemplateId, displayName)).ToList());
        }

        /// <summary>
        /// 根据流程模板Id获取流程任务模板
        /// </summary>
        /// <param name="wfTemplateIds">流程模板Ids , 号相隔</param>
        /// <returns></returns>
        public List<WFTaskTemplate> GetWFTaskTemplates(string wfTemplateIds)
        {
            // This method takes process template ids, not task template ids; like the method
            // above, it passes the comma-separated string through whole.
            return _ChannelBPM.Use(client => (client.GetWFTaskTemplates(wfTemplateIds)).ToList());
        }

        /// <summary>
        /// 更新任务模板表
        /// </summary>
        /// <param name="wfTaskTemplates">任务模板包装类集合</param>
        /// <returns></returns>
        public bool UpdateWFTaskTemplates(IEnumerable<WFTaskTemplateWrapper> wfTaskTemplates)
        {
            // Each wrapper is reduced to OriginalWFTaskTemplate before sending, so the service
            // gets plain entities only.
            return _ChannelBPM.Use(client => client.UpdateWFTaskTemplates(wfTaskTemplates.Select(callback => callback.OriginalWFTaskTemplate).ToArray()));
        }

        /// <summary>
        /// 增加任务模板表
        /// </summary>
        /// <param name="newTaskTemplates">任务模板包装类集合</param>
        /// <returns></returns>
        public List<WFTaskTemplate> AddWFTaskTemplates(IEnumerable<WFTaskTemplateWrapper> newTaskTemplates)
        {
            // The service's result for the added task templates is returned as a new list, apart
            // from the wrappers passed in.
            return _ChannelBPM.Use(client => (client.AddWFTaskTemplates(newTaskTemplates.Select(temp => temp.OriginalWFTaskTemplate).ToArray())).ToList());
        }

        /// <summary>
        /// 删除任务模板表
        /// </summary>
        /// <param name="wfTaskTemplates">任务模板包装类集合</param>
        /// <returns></returns>
        public bool DeleteWFTaskTemplates(IEnumerable<WFTaskTemplateWrapper> wfTaskTemplates)
        {
            // One call deletes the whole batch, and the returned bool is the service's single
            // answer.
            return _ChannelBPM.Use(client => client.DeleteWFTaskTemplates(wfTaskTemplates.Select(temp => temp.OriginalWFTaskTemplate).ToArray()));
        }
        #endregion

        #region 任务模板下选项管理
        /// <summary>
        /// 获取选项模板
        /// </summary>
        /// <param name="taskTempId">节点模板Id</param>
        /// <returns></returns>
        public List<WFTaskOption> GetWFTaskOptions(string taskTempId)
        {
            // The service method is GetTaskOptions; the node template id selects which options
            // come back.
            return _ChannelBPM.Use(client => (client.GetTaskOptions(taskTempId)).ToList());
        }

        /// <summary>
        /// 更新选项模板
        /// </summary>
        /// <param name="wfTaskOptions">选项模板包装类集合</param>
        /// <returns></returns>
        public bool UpdateWFTaskOptions(IEnumerable<WFTaskOptionWrapper> wfTaskOptions)
        {
            // Options are unwrapped through OriginalWFTaskOption and sent in one array.
            return _ChannelBPM.Use(client => client.UpdateTaskOptions(wfTaskOptions.Select(callback => callback.OriginalWFTaskOption).ToArray()));
        }

        /// <summary>
        /// 增加选项模板
        /// </summary>
        /// <param name="taskTempId">任务模板Id</param>
        /// <param name="newTaskOptions">选项模板包装类集合</param>
        /// <returns></returns>
        public List<WFTaskOption> AddWFTaskOptions(string taskTempId, IEnumerable<WFTaskOptionWrapper> newTaskOptions)
        {
            // Unlike the other add methods, this one also sends the owning task template id, as a
            // separate argument before the options array.
            return _ChannelBPM.Use(client => (client.AddTaskOptions(taskTempId, newTaskOptions.Select(temp => temp.OriginalWFTaskOption).ToArray())).ToList());
        }

        /// <summary>
        /// 删除选项模板
        /// </summary>
        /// <param name="wfTaskOptions">选项模板包装类集合</param>
        /// <returns></returns>
        public bool DeleteWFTaskOptions(IEnumerable<WFTaskOptionWrapper> wfTaskOptions)
        {
            // The delete goes to DeleteWFTaskOptions, while get, update and add call the
            // TaskOptions names without the WF prefix.
            return _ChannelBPM.Use(client => client.DeleteWFTaskOptions(wfTaskOptions.Select(temp => temp.OriginalWFTaskOption).ToArray()));
        }
        #endregion

        #region 流程业务类型设置
        /// <summary>
        /// 获取流程类型
        /// </summary>
        /// <param name="IdentityType">主体类型</param>
        /// <param name="IdentityID">主体ID</param>
        /// <returns></returns>
        public List<WFBisType> GetWFBisTypes(IdentityType IdentityType, string IdentityID)
        {
            // The parameter IdentityType shares its name with its enum type; inside the lambda the
            // name refers to the argument, which is passed along with the id.
            return _ChannelBPM.Use(client => (client.GetWFBisTypes(IdentityType, IdentityID)).ToList());
        }

        /// <summary>
        /// 更新流程类型
        /// </summary>
        /// <param name="wfBisTypes">流程类型包装类集合</param>
        /// <returns></returns>
        public bool UpdateWFBisTypes(IEnumerable<WFBisTypeWrapper> wfBisTypes)
        {
            // The wrapper property read here is OriginalWFBusinessType, not a member named after
            // BisType.
            return _ChannelBPM.Use(client => client.UpdateWFBisTypes(wfBisTypes.Select(callback => callback.OriginalWFBusinessType).ToArray()));
        }

        /// <summary>
        /// 增加流程类型
        /// </summary>
        /// <param name="newBisTypes">流程类型包装类集合</param>
        /// <returns></returns>
        public List<WFBisType> AddWFBisTypes(IEnumerable<WFBisTypeWrapper> newBisTypes)
        {
            // Added business types come back as the service's result, in a new list.
            return _ChannelBPM.Use(client => (client.AddWFBisTypes(newBisTypes.Select(temp => temp.OriginalWFBusinessType).ToArray())).ToList());
        }

        /// <summary>
        /// 删除流程类型
        /// </summary>
        /// <param name="wfBisTypes">流程类型包装类集合</param>
        /// <returns></returns>
        public bool DeleteWFBisTypes(IEnumerable<WFBisTypeWrapper> wfBisTypes)
        {
            // All chosen business types are removed in one call with one bool result.
            return _ChannelBPM.Use(client => client.DeleteWFBisTypes(wfBisTypes.Select(temp => temp.OriginalWFBusinessType).ToArray()));
        }
        #endregion

        #region 获取流程类型的权限管理

        /// <summary>
        /// 根据用户信息获取流程权限
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <param name="dutyId"> 职务编号</param>
        /// <param name="orgId">组织编号</param>
        /// <returns></returns>
        public List<UserBisType> GetUserBisType(string userId, string dutyId, string orgId)
        {
            // User, duty and organisation ids go to the service in its parameter order, which is
            // also this method's, although its name lists the organisation before the duty.
            return _ChannelBPM.Use(client => (client.GetUserBisTypeByUserIDAndOrgIDAndDutyID(userId, dutyId, orgId)).ToList());
        }

        /// <summary>
        /// 更新流程权限
        /// </summary>
        /// <param name="userBisType">流程权限表</param>
        /// <returns></returns>
        public bool UpdateUserBisType(List<UserBisType> userBisType)
        {
            // Unlike the other writes, this method takes the entities themselves rather than
            // wrappers, so nothing is unwrapped. A null list throws NullReferenceException when
            // Use runs the lambda.
            return _ChannelBPM.Use(client => client.UpdateUserBisType(userBisType.ToArray()));
        }

        #endregion
    }
}
