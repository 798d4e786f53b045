/*
 * Forwards workflow template, instance, task, approval history and task option operations to a
 * remote BPM service, one call per method. Each method borrows an IBPMService channel from
 * ChannelPoolWrapper under the endpoint name "BPMService", runs a single service call inside the
 * lambda and returns its result. Read methods copy the returned records into wrapper types. Write
 * and delete methods pass their arguments through unchanged and return the service's flag or count
 * as is. The methods keep no state, so they can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.FormObject;
using JalriMex.Service.Utility;

namespace JalriMex.DraviTec
{
    public partial class BPMManager: IBPMManager
    {
        /// <summary>
        /// Calls ToList inside the lambda so the service results are read during the Using call
        /// rather than when the caller enumerates. Each record is then wrapped in a
        /// FormTemplateWrapper, and the second ToList hands back a filled list instead of a
        /// deferred query.
        /// </summary>
        public IEnumerable<FormTemplateWrapper> GetFormTemplateListByWFTemplateID(string wfTemplateId)
        {
            var templateList = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetFormTemplateListByWFTemplateID(wfTemplateId).ToList());
            var templateWrapperList = templateList.Select(template=>new FormTemplateWrapper(template));
            return templateWrapperList.ToList();
        }

        /// <summary>
        /// Follows the same fetch, wrap and materialize pattern as the form template lookup,
        /// producing WFTemplateWrapper objects.
        /// </summary>
        public IEnumerable<WFTemplateWrapper> GetWFTemplatesByID(string wfTemplateId)
        {
            var wftemplates = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetWFTemplatesByID(wfTemplateId).ToList());
            var wftemplatesWrapper = wftemplates.Select(template=>new WFTemplateWrapper(template));
            return wftemplatesWrapper.ToList();
        }

        public IEnumerable<WFTemplateWrapper> GetWFTemplatesByWFInstanceID(string wfInstanceId)
        {
            var wftemplates = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetWFTemplatesByWFInstanceID(wfInstanceId).ToList());
            var wftemplatesWrapper = wftemplates.Select(template => new WFTemplateWrapper(template));
            return wftemplatesWrapper.ToList();
        }

        /// <summary>
        /// The whole templateIds string goes to the service as it is and is not split here. The
        /// boolean result comes straight from DeleteWFTemplatesByID.
        /// </summary>
        public bool DeleteWFTemplates(string templateIds)
        {
            var flag = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.DeleteWFTemplatesByID(templateIds));
            return flag;
        }

        /// <summary>
        /// Returns the service's integer result unchanged. Its meaning depends on ReleaseWFTemplate
        /// on the service side.
        /// </summary>
        public int ReleaseWFTemplate(string wfTemplateIds, bool isValid )
        {
            var flag = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.ReleaseWFTemplate(wfTemplateIds, isValid));
            return flag;
        }

        public IEnumerable<WFInstanceWrapper> GetWFInstancesBywfInstanceID(string wfInstanceIDs)
        {
            var wfInstances = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetWFInstancesBywfInstanceID(wfInstanceIDs).ToList());
            var wfInstancesWrapper = wfInstances.Select(template => new WFInstanceWrapper(template));
            return wfInstancesWrapper.ToList();
        }

        /// <summary>
        /// Produces the same WFInstanceWrapper shape as GetWFInstancesBywfInstanceID, but fills it
        /// through the service's combined instance and template query.
        /// </summary>
        public IEnumerable<WFInstanceWrapper> GetWFInstanceAndWFtemplateData(string wfInstanceID)
        {
            var wfInstances = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetWFInstanceAndWFtemplateData(wfInstanceID).ToList());
            var wfInstancesWrapper = wfInstances.Select(template => new WFInstanceWrapper(template));
            return wfInstancesWrapper.ToList();

        }

        /// <summary>
        /// C# lambdas cannot capture a ref parameter, so pc is copied into the local page. The
        /// local is passed by ref to the service, and its updated value is assigned back to pc
        /// after the call. If the write-back were dropped, the caller would never see paging values
        /// the service changed.
        /// </summary>
        public IEnumerable<WFInstanceWrapper> GetWFInstancesWithPaging(string userId, ref PagingClass pc)
        {
            PagingClass page = pc;
            var wfInstances = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetWFInstancesWithPaging(userId, ref page).ToList());
            var wfInstancesWrapper = wfInstances.Select(template => new WFInstanceWrapper(template));
            pc = page;
            return wfInstancesWrapper.ToList();
        }

        /// <summary>
        /// Returns the WFInstance object that the service sends back, not the argument passed in.
        /// Callers should use the returned object.
        /// </summary>
        public WFInstance AddWFInstance(WFInstance wfInstance)
        {
            var wfInstanceTemp = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.AddWFInstance(wfInstance));
            return wfInstanceTemp;
        }

        public bool DeleteWFInstances(string wfInstanceIds)
        {
            var flag = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.DeleteWFInstancesByIDs(wfInstanceIds));
            return flag;
        }

        public IEnumerable<WFTaskInstanceWrapper> GetWFTasksById(string wfTaskInstanceId)
        {
            var wfInstances = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetWFTasksById(wfTaskInstanceId).ToList());
            var wfInstancesWrapper = wfInstances.Select(template => new WFTaskInstanceWrapper(template));
            return wfInstancesWrapper.ToList();
        }

        public IEnumerable<WFTaskInstanceWrapper> GetWFTasksByWFInstanceId(string wfInstanceId)
        {
            var wfInstances = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetWFTasksByWFInstanceId(wfInstanceId).ToList());
            var wfInstancesWrapper = wfInstances.Select(template => new WFTaskInstanceWrapper(template));
            return wfInstancesWrapper.ToList();
        }

        /// <summary>
        /// Each wrapper is unwrapped to its OriginalWFTaskInstance and sent as an array together
        /// with IsType. This happens inside the lambda, so newTasks is enumerated while the channel
        /// is held. A null newTasks makes Select throw before the service is reached. The tasks the
        /// service returns are wrapped again, so the result can differ from the input.
        /// </summary>
        public IEnumerable<WFTaskInstanceWrapper> AddTasks(IEnumerable<WFTaskInstanceWrapper> newTasks, bool IsType)
        {
            var wfTaskInstances = ChannelPoolWrapper<IBPMService>.Using("BPMService", client=>client.AddTasks((newTasks.Select(callback=>callback.OriginalWFTaskInstance)).ToArray(), IsType).ToList());
            var wfTaskInstancesWrapper = wfTaskInstances.Select(template => new WFTaskInstanceWrapper(template));
            return wfTaskInstancesWrapper.ToList();
        }

        public bool DeleteWFTasks(string taskIds)
        {
            var flag = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.DeleteWFTasksByID(taskIds));
            return flag;
        }

        /// <summary>
        /// Sends the new status for one task instance and returns the service's success flag.
        /// </summary>
        public bool UpdateTaskInstanceStatus(string taskInsId, EnumWFStatus status)
        {
            var flag = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.UpdateTaskInstanceStatus(taskInsId, status));
            return flag;
        }

        /// <summary>
        /// Wraps each approval history record returned for the task instance in an
        /// ApproveHistoryWrapper.
        /// </summary>
        public IEnumerable<ApproveHistoryWrapper> GetApproveHistoryByTaskInstanceId(string taskInstanceId)
        {
            var histories = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetApproveHistoryByTaskInstanceId(taskInstanceId).ToList());
            var historiesWrapper = histories.Select(template => new ApproveHistoryWrapper(template));
            return historiesWrapper.ToList();
        }

        /// <summary>
        /// The method name keeps the service operation's spelling, GetIgnoreWFTaskTelates, because
        /// the call must match that operation.
        /// </summary>
        public IEnumerable<WFTaskTemplateWrapper> GetIgnoreWFTaskTelates(string wfTaskInstanceID)
        {
            var wfTaskTemplateList = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetIgnoreWFTaskTelates(wfTaskInstanceID).ToList());
            var wfTaskTemplateListWrapper = wfTaskTemplateList.Select(template=>new WFTaskTemplateWrapper(template));
            return wfTaskTemplateListWrapper.ToList();
        }

        /// <summary>
        /// Takes the same arguments as UpdateWFTaskTemplateByID plus dynamicOrgIds, and calls a
        /// separate service operation, UpdateNewWFTaskTemplateByID.
        /// </summary>
        public bool UpdateNewWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID, string dynamicOrgIds)
        {
            var flag = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.UpdateNewWFTaskTemplateByID(wfTaskTemplateID, orgID, dutyID, userID, dynamicOrgIds));
            return flag;
        }

        public bool UpdateWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID)
        {
            var flag = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.UpdateWFTaskTemplateByID(wfTaskTemplateID, orgID, dutyID, userID));
            return flag;
        }
        public bool DeleteWFTaskTemplates(string taskTemplateIds)
        {
            var flag = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.DeleteWFTaskTemplatesByID(taskTemplateIds));
            return flag;
        }

        /// <summary>
        /// Lists the task options for one task instance as WFTaskOptionWrapper objects.
        /// </summary>
        public IEnumerable<WFTaskOptionWrapper> GetWFTaskOptionByWFTaskInstanceID(string taskInstanceID)
        {
            var wfTaskOptionList = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.GetWFTaskOptionByWFTaskInstanceID(taskInstanceID).ToList());
            var wfTaskOptionListWrapper = wfTaskOptionList.Select(template => new WFTaskOptionWrapper(template));
            return wfTaskOptionListWrapper.ToList();
        }

        public bool DeleteWFTaskOptions(string taskOptionIds)
        {
            var flag = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.DeleteWFTaskOptionsByID(taskOptionIds));
            return flag;
        }

        public bool DeleteWFBisTypesByIds(string wfBisIds)
        {
            var flag = ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.DeleteWFBisTypesByIds(wfBisIds));
            return flag;
        }

        /// <summary>
        /// Passes both oldStatus and newStatus to the service and returns its result directly,
        /// without storing it in a local variable first.
        /// </summary>
        public bool UpdateWFInstanceStatus(string wfInstanceID, EnumWFStatus oldStatus, EnumWFStatus newStatus)
        {
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", act => act.UpdateWFInstanceStatus(wfInstanceID, oldStatus, newStatus));
        }
    }
}
