/*
 * Forwards workflow configuration and processing requests from BPMManager to a remote IBPMService,
 * covering task-node option templates, business types, user-to-business-type links, starting,
 * submitting and cancelling workflows, sub-workflow instances and form templates. Each method
 * follows the same path: it unwraps wrapper objects into the entities they hold, calls the
 * matching service operation inside a delegate passed to ChannelPoolWrapper<IBPMService>.Using,
 * and wraps any returned entities again. The methods keep no fields and share no state in this
 * file, so none of them depends on another having been called first.
 */
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.Service.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalriMex.DraviTec
{
    public partial class BPMManager : IBPMManager
    {
        #region 业务逻辑管理配置

        #region 任务节点操作配置
        /// <summary>
        /// 获取工作流任务节点操作模板配置
        /// </summary>
        public IEnumerable<WFTaskOptionWrapper> GetTaskOptions(string taskTempId)
        {
            // Every call here goes through the pooled "BPMService" channel with an ExceptionHit<CYSqlFault> as
            // the last argument; the service call itself runs only inside the delegate.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
               client.GetTaskOptions(taskTempId).ToList(), new ExceptionHit<CYSqlFault>()
           );
            // The service entities were copied into a List by ToList inside the delegate, so this
            // projection reads only local data; each entity gets its own new wrapper and the
            // source order is kept.
            List<WFTaskOptionWrapper> result = list.Select(template => new WFTaskOptionWrapper(template)).ToList();

            // A fresh List is returned on every call, so callers may change it without touching
            // any other caller's result.
            return result;

        }
        /// <summary>
        /// 修改工作流任务节点操作模板配置
        /// </summary>
        public Boolean UpdateTaskOptions(IEnumerable<WFTaskOptionWrapper> wfTaskOptions)
        {

            // The Select and ToArray run inside the delegate, so the input is enumerated only when
            // the service call is made; a null collection throws ArgumentNullException from
            // Select, and a null element throws when its OriginalWFTaskOption is read.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
                     client.UpdateTaskOptions(wfTaskOptions.Select(callback => callback.OriginalWFTaskOption).ToArray()), new ExceptionHit<CYSqlFault>()
                 );
            // The boolean from the service comes back unchanged; the variable name does not mean a
            // collection.
            return list;

        }

        /// <summary>
        /// 批量增加多个工作流任务节点操作模板配置
        /// </summary>
        /// <param name="newTaskOptions"></param>
        public IEnumerable<WFTaskOptionWrapper> AddTaskOptions(string taskTempId, IEnumerable<WFTaskOptionWrapper> newTaskOptions)
        {
            // Only the wrapped entities are sent, together with taskTempId; an empty input sends
            // an empty array.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                    (client) =>
                            client.AddTaskOptions(taskTempId, newTaskOptions.Select(temp => temp.OriginalWFTaskOption).ToArray()), new ExceptionHit<CYSqlFault>()
                        );
            // The entities the service returns are the ones wrapped here, not the wrappers passed
            // in, so callers should use this result rather than their own input objects.
            List<WFTaskOptionWrapper> result = list.Select(emp => new WFTaskOptionWrapper(emp)).ToList();
            // Returned as a List, so callers can take Count without enumerating again.
            return result;
        }
        /// <summary>
        /// 批量删除多个工作流任务节点操作模板配置
        /// </summary>
        /// <param name="wfTaskOptions"></param>
        public Boolean DeleteWFTaskOptions(IEnumerable<WFTaskOptionWrapper> wfTaskOptions)
        {
            // Like the update, the input is unwrapped into an array inside the delegate, so each
            // wrapper must hold a non-null OriginalWFTaskOption.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) => client.DeleteWFTaskOptions(wfTaskOptions.Select(temp => temp.OriginalWFTaskOption).ToArray()), new ExceptionHit<CYSqlFault>()
             );
            // The boolean from the delete call is passed straight back.
            return list;
        }
        #endregion


        #region 业务类型配置
        /// <summary>
        /// 获取所有工作流实例业务类型配置
        /// </summary>
        /// <returns>工作流实例业务类型集合</returns>
        public IEnumerable<WFBisTypeWrapper> GetAllWFBisTypes()
        {
            // No filter argument is sent, so whatever set the service returns for GetAllWFBisTypes
            // is wrapped below.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
               client.GetAllWFBisTypes().ToList(), new ExceptionHit<CYSqlFault>()
           );
            // Each WFBisType entity is wrapped one-to-one in the same order as returned.
            List<WFBisTypeWrapper> result = list.Select(template => new WFBisTypeWrapper(template)).ToList();

            // An empty service result gives an empty List.
            return result;
        }

        /// <summary>
        /// 获取所选身份工作流实例业务类型配置
        /// </summary>
        /// <returns>工作流实例业务类型配置</returns>
        public IEnumerable<WFBisTypeWrapper> GetWFBisTypes(IdentityType IdentityType, string IdentityID)
        {
            // IdentityType and IdentityID go to the service unchanged; this layer checks neither
            // value.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
               client.GetWFBisTypes(IdentityType, IdentityID).ToList(), new ExceptionHit<CYSqlFault>()
           );
            // Wrapped in the same way as GetAllWFBisTypes, so both methods yield the same wrapper
            // type.
            List<WFBisTypeWrapper> result = list.Select(template => new WFBisTypeWrapper(template)).ToList();

            // The caller receives a new List of wrappers.
            return result;
        }

        /// <summary>
        /// 修改工作流实例业务类型配置
        /// </summary>
        /// <param name="wfBisTypes">工作流实例业务类型配置</param>
        public Boolean UpdateWFBisTypes(IEnumerable<WFBisTypeWrapper> wfBisTypes)
        {
            // Each wrapper is reduced to its OriginalWFBusinessType before sending; wrapper-only
            // data does not reach the service.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
                     client.UpdateWFBisTypes(wfBisTypes.Select(callback => callback.OriginalWFBusinessType).ToArray()), new ExceptionHit<CYSqlFault>()
                 );
            // The service's boolean is returned as is.
            return list;
        }
        /// <summary>
        /// 批量增加多个工作流实例配置
        /// </summary>
        /// <param name="newBisTypes"></param>
        public IEnumerable<WFBisTypeWrapper> AddWFBisTypes(IEnumerable<WFBisTypeWrapper> newBisTypes)
        {
            // Added entities are taken from OriginalWFBusinessType on each wrapper; with no
            // identifier argument, the entities alone go to the service.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                    (client) =>
                      client.AddWFBisTypes(newBisTypes.Select(temp => temp.OriginalWFBusinessType).ToArray()), new ExceptionHit<CYSqlFault>()
                  );
            // The service's returned entities are wrapped, so values set by the service come back
            // to the caller.
            List<WFBisTypeWrapper> result = list.Select(emp => new WFBisTypeWrapper(emp)).ToList();
            // The caller gets a new List of wrappers.
            return result;
        }

        /// <summary>
        /// 批量删除多个工作流实例配置
        /// </summary>
        /// <param name="wfBisTypes">工作流实例业务类型集合</param>
        public bool DeleteWFBisTypes(IEnumerable<WFBisTypeWrapper> wfBisTypes)
        {
            // Unwrapping takes place inside the delegate, so a null element fails during the
            // service call step.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) => client.DeleteWFBisTypes(wfBisTypes.Select(temp => temp.OriginalWFBusinessType).ToArray()), new ExceptionHit<CYSqlFault>() 
             );
            // The boolean from the delete is returned unchanged.
            return list;
        }
        #endregion

        #region 用户权限关联管理
        /// <summary>
        /// 获取工作流业务类型关联用户
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="orgId">组织ID</param>
        /// <param name="dutyId">职位ID</param>
        /// <returns>工作流业务类型关联用户集合</returns>
        public IEnumerable<UserBisTypeWrapper> GetUserBisTypeByUserIDAndOrgIDAndDutyID(string userId, string dutyId, string orgId)
        {
            // Arguments are forwarded in the order userId, dutyId, orgId, which matches this
            // method's parameter list rather than the order of its param tags.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
               client.GetUserBisTypeByUserIDAndOrgIDAndDutyID(userId, dutyId, orgId).ToList(), new ExceptionHit<CYSqlFault>()
           );
            // Each UserBisType entity becomes a UserBisTypeWrapper in the same order.
            List<UserBisTypeWrapper> result = list.Select(template => new UserBisTypeWrapper(template)).ToList();

            // A new List is returned.
            return result;
        }


        /// <summary>
        /// 工作流业务类型关联用户_业务类型的Code
        /// </summary>
        /// <param name="userBisType">工作流业务类型关联用户</param>
        public bool UpdateUserBizTypeAuthorize(List<UserBisType> userBisType)
        {
            // Unlike the other updates, this one takes raw UserBisType entities, so no unwrapping
            // is needed; ToArray copies the list when the delegate runs, and a null list throws
            // there.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
                     client.UpdateUserBizTypeAuthorize(userBisType.ToArray()), new ExceptionHit<CYSqlFault>()
                 );
            // The service's boolean is returned as is.
            return list;
        }
        /// <summary>
        /// 获取用户工作流业务类型
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="orgId">组织ID</param>
        /// <param name="dutyId">职位ID</param>
        /// <returns>工作流业务类型集合</returns>
        public IEnumerable<UserBisTypeWrapper> GetUserWFBisType(string userId, string orgId, string dutyId = "")
        {
            // Arguments go in the order userId, orgId, dutyId; when the caller omits dutyId, the
            // default empty string is forwarded.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
               client.GetUserWFBisType(userId, orgId, dutyId).ToList(), new ExceptionHit<CYSqlFault>()
           );
            // Both user lookups yield UserBisTypeWrapper lists, so callers can handle their
            // results the same way.
            List<UserBisTypeWrapper> result = list.Select(template => new UserBisTypeWrapper(template)).ToList();

            // The caller gets a new List of wrappers.
            return result;
        }
        #endregion
        #endregion




        #region 工作流处理管理
        #region 工作流设计与启动

        /// <summary>
        /// 修改工作流实例主流程状态
        /// </summary>
        /// <param name="wfInstanceID">工作流实例ID</param>
        /// <param name="status">实例状态</param>
        /// <returns>是否修改成功</returns>
        public bool UpdateWFTaskInstanceStatus(string wfInstanceID, EnumWFStatus status)
        {
            // The EnumWFStatus value is passed through unchanged together with the instance ID.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
                     client.UpdateWFTaskInstanceStatus(wfInstanceID, status), new ExceptionHit<CYSqlFault>()
                 );
            // The service's boolean is returned as is.
            return list;
        }

        /// <summary>
        /// 增加子流程实例
        /// </summary>
        /// <param name="subWFInstance">子流程实例的实体</param>
        /// <returns>返回增加的子流程实例</returns>
        public IEnumerable<SubWFInstanceWrapper> AddSubWFInstance(IEnumerable<SubWFInstanceWrapper> subWFInstance)
        {
            // Every sub-workflow wrapper is unwrapped to OriginalSubWFInstance and all of them go
            // in one call.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                    (client) =>
                            client.AddSubWFInstance(subWFInstance.Select(temp => temp.OriginalSubWFInstance).ToArray()), new ExceptionHit<CYSqlFault>()
                        );
            // Returned sub-workflow entities are wrapped back one-to-one.
            List<SubWFInstanceWrapper> result = list.Select(emp => new SubWFInstanceWrapper(emp)).ToList();
            // A new List is returned.
            return result;
        }

        /// <summary>
        /// 启动一个工作流
        /// </summary>
        /// <param name="wfTemplateID">工作流模板ID</param>
        /// <param name="instance">工作流实例数据</param>
        /// <param name="startStatus">启动节点状态数据</param>
        /// <param name="nextStatus">下一个要执行的节点状态数据</param>
        /// <param name="otherStatusList">其他需要同时创建的节点状态数据列表</param>
        /// <param name="form">用户提交的表单</param>
        /// <returns>工作流实例GUID</returns>
        public Guid StartWorkflow(string wfTemplateID,
            WFInstanceWrapper instance,
            WFStatusWrapper startStatus,
            WFStatusWrapper nextStatus,
            IEnumerable<WFStatusWrapper> otherStatusList,
            IEnumerable<FormTemplateItemWrapper> form)
        {
            // The Guid from the service is returned directly with no local; instance, startStatus
            // and nextStatus are unwrapped through their OrginalWF properties, and otherStatusList
            // and form become arrays, so all six inputs must be non-null and an empty
            // otherStatusList or form sends an empty array.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService",
             (client) =>
                 client.StartWorkflow(wfTemplateID, instance.OrginalWFInstance, startStatus.OrginalWFStatus, nextStatus.OrginalWFStatus, otherStatusList.Select(status => status.OrginalWFStatus).ToArray(), form.Select(temp => temp.OriginalFormTemplateItem).ToArray()),
             new ExceptionHit<CYSqlFault>()
         );
        }
        #endregion

        #region 工作流处理管理
        /// <summary>
        /// 提交当前任务节点
        /// </summary>
        /// <param name="taskInstanceID">节点任务实例的GUID</param>
        /// <param name="instanceGuid">工作流GUID</param>
        /// <param name="bookmarkName">当前提交的任务节点名称</param>
        /// <param name="submitData">提交的数据体</param>
        public bool SubmitWorkflow(string taskInstanceID, Guid instanceGuid, string bookmarkName, SubmitDataWrapper submitData)
        {
            // The Guid and bookmarkName go to the service as given; only submitData is unwrapped,
            // so it must not be null.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
             (client) =>
                 client.SubmitWorkflow(taskInstanceID, instanceGuid, bookmarkName, submitData.OriginalSubmitData), new ExceptionHit<CYSqlFault>()
         );
            // The boolean from the submit is returned.
            return list;
        }

        /// <summary>
        /// 提交当前任务节点
        /// </summary>
        /// <param name="wfInstanceID">工作流实例ID</param>
        /// <param name="submitData">提交的数据体</param>
        public bool submitWorkflowByWFInstanceID(string wfInstanceID, SubmitDataWrapper submitData)
        {
            // The lowercase method forwards to the service's SubmitWorkflowByWFInstanceID, using
            // only the instance ID and the unwrapped submit data, with no task or bookmark
            // arguments.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
             (client) =>
                 client.SubmitWorkflowByWFInstanceID(wfInstanceID, submitData.OriginalSubmitData), new ExceptionHit<CYSqlFault>()
         );
            // The service's boolean is returned as is.
            return list;
        }

        #endregion

        #region 工作流表单处理
        /// <summary>
        /// 取消工作流
        /// </summary>
        /// <param name="wfInstanceGuid">工作流实例的GUID字串</param>
        /// <returns>操作是否成功，若操作不成功返回操作失败的错误信息</returns>
        public string WorkflowCancel(string wfInstanceGuid)
        {
            // The GUID stays a string here and is forwarded without parsing.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
                     client.WorkflowCancel(wfInstanceGuid), new ExceptionHit<CYSqlFault>()
             );
            // The string result, which reports any failure text, goes back to the caller
            // untouched.
            return list;
        }
        #endregion

        #region 表单操作
        /// <summary>
        /// 获取表单模板数据
        /// </summary>
        /// <param name="userId">
        /// 获取当前登录用户Id
        /// 此参数将来获取领导的表单起作用
        /// </param>
        /// <returns>表单模板数据</returns>
        public IEnumerable<FormTemplateWrapper> GetFormTemplate(string userId)
        {
            // userId is forwarded unchanged; this layer does no per-user filtering.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
               client.GetFormTemplate( userId).ToList(), new ExceptionHit<CYSqlFault>()
           );
            // Each form template entity is wrapped in a FormTemplateWrapper.
            List<FormTemplateWrapper> result = list.Select(template => new FormTemplateWrapper(template)).ToList();

            // A new List is returned.
            return result;
        }

        /// <summary>
        /// 获取表单模板数据（根据ID集合）
        /// </summary>
        /// <returns>表单模板数据</returns>
        public IEnumerable<FormTemplateWrapper> GetFormTemplateByID(string formTemplateIds)
        {
            // formTemplateIds is a single string passed as is; any splitting of several IDs is
            // left to the service.
            var list = ChannelPoolWrapper<IBPMService>.Using("BPMService",
                 (client) =>
               client.GetFormTemplateByID(formTemplateIds).ToList(), new ExceptionHit<CYSqlFault>()
           );
            // Wrapped the same way as GetFormTemplate, so both lookups yield the same wrapper
            // type.
            List<FormTemplateWrapper> result = list.Select(template => new FormTemplateWrapper(template)).ToList();

            // The caller gets a new List; an empty service result gives an empty List.
            return result;
        }
        #endregion


        #endregion





    }
}
