/*
 * Forwards workflow-event, budget, resource-type, form-template and form-instance calls from
 * BPMManager to an IBPMService client obtained through ChannelPoolWrapper<IBPMService>.Using.
 * Every call passes a pool key, the number 3 and an exception-hit list naming CYSqlFault. Wrapper
 * arguments are unwrapped to their Original* objects before the service call. Collection results
 * are turned into lists inside the delegate, then wrapped one to one into new wrapper lists after
 * Using returns, while bool and string results pass through unchanged. The methods hold no state
 * of their own, so no call order is required between them.
 */
namespace JalriMex.DraviTec
{
    using JalriMex.ApplicationServices;
    using JalriMex.AuthorizationObject;
    using JalriMex.BPMObjectWrapper;
    using JalriMex.FormObject;
    using JalriMex.Service.Utility;
    using System.Collections.Generic;
    using System.Linq;

    public partial class BPMManager : IBPMManager
    {
        /// <summary>
        /// Only the inner event object read from the wrapper is sent, and the wrapper is not passed
        /// to the service.
        /// </summary>
        public bool AddWFTaskInstanceEvent(WFTaskInstanceEventWrapper wfTaskInstanceEvent)
        {
            // The bool comes straight from the service call, with no check or change here.
            return ChannelPoolWrapper<IBPMService>.Using<bool>("BPMService", 3, delegate (IBPMService client) {
                return client.AddWFTaskInstanceEvent(wfTaskInstanceEvent.OriginalWFTaskInstanceEvent);
            }, new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        /// <summary>
        /// Same pattern as AddWFTaskInstanceEvent, but it unwraps OriginalWFInstanceEvent and calls
        /// AddWFInstanceEvent on the client.
        /// </summary>
        public bool AddWFInstanceEvent(WFInstanceEventWrapper wfInstanceEvent)
        {
            return ChannelPoolWrapper<IBPMService>.Using<bool>("BPMService", 3, delegate (IBPMService client) {
                return client.AddWFInstanceEvent(wfInstanceEvent.OriginalWFInstanceEvent);
            }, new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        /// <summary>
        /// Unwraps OriginalExtendedTaskEvent. The parameter name is spelled extenedTaskEvent and is
        /// used only inside the delegate.
        /// </summary>
        public bool AddExtendedTaskEvent(ExtendedTaskEventWrapper extenedTaskEvent)
        {
            return ChannelPoolWrapper<IBPMService>.Using<bool>("BPMService", 3, delegate (IBPMService client) {
                return client.AddExtendedTaskEvent(extenedTaskEvent.OriginalExtendedTaskEvent);
            }, new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public IEnumerable<WFTaskTemplateWrapper> GetJumpTaskWFTemplate(string wfInstanceID)
        {
            // ToList runs inside the delegate, so the service sequence is fully enumerated before
            // Using returns. A null sequence from the service would make ToList throw an
            // ArgumentNullException.
            List<BPMObject.WFTaskTemplate> jumpTasks = ChannelPoolWrapper<IBPMService>.Using<List<BPMObject.WFTaskTemplate>>("BPMService", 3, delegate (IBPMService client) {
                return client.GetJumpTaskWFTemplate(wfInstanceID).ToList<BPMObject.WFTaskTemplate>();
            }, new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            // Each template becomes one WFTaskTemplateWrapper, keeping count and order. For
            // example, three templates from the service give three wrappers in the same order, and
            // an empty result gives an empty list.
            return jumpTasks.Select<BPMObject.WFTaskTemplate, WFTaskTemplateWrapper>(template => new WFTaskTemplateWrapper(template)).ToList<WFTaskTemplateWrapper>();
        }

        public string GetSignSummaryResult(string pwfTaskInstanceID, string wfTaskTemplateID)
        {
            // The string from GetSignSummaryResult is returned as is, so any null or empty value
            // reaches the caller unchanged.
            return ChannelPoolWrapper<IBPMService>.Using<string>("BPMService", 3, client => client.GetSignSummaryResult(pwfTaskInstanceID, wfTaskTemplateID), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public IEnumerable<BudgetVerificationWrapper> CheckFormBudget(string formInstanceId)
        {
            // Same two-stage shape: the service list is built inside Using, then wrapped outside
            // it.
            List<BPMObject.BudgetVerification> budgetVerifications = ChannelPoolWrapper<IBPMService>.Using<List<BPMObject.BudgetVerification>>("BPMService", 3, client => client.CheckFormBudget(formInstanceId).ToList<BPMObject.BudgetVerification>(), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            // The query syntax does the same one-to-one mapping as Select, and ToList fixes the
            // result so it is not re-evaluated on each enumeration.
            return (from budgetVerification in budgetVerifications select new BudgetVerificationWrapper(budgetVerification)).ToList<BudgetVerificationWrapper>();
        }

        public IEnumerable<ApproverWrapper> GetMainDepartmentDuty(string formInstanceId, bool type)
        {
            // The type flag goes to the service as is; this method neither reads it nor branches
            // on it.
            List<JalriMex.FormObject.Approver> approvers = ChannelPoolWrapper<IBPMService>.Using<List<JalriMex.FormObject.Approver>>("BPMService", 3, client => client.GetMainDepartmentDuty(formInstanceId, type).ToList<JalriMex.FormObject.Approver>(), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return (from approver in approvers select new ApproverWrapper(approver)).ToList<ApproverWrapper>();
        }

        public List<string> GetBudgetIndicatorPath(string budgetIndicatorId)
        {
            // Unlike the other list methods, this returns the service strings as a plain
            // List<string> with no wrapping.
            return ChannelPoolWrapper<IBPMService>.Using<List<string>>("BPMService", 3, client => client.GetBudgetIndicatorPath(budgetIndicatorId).ToList<string>(), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public bool GetIsLump(string wfInstanceID)
        {
            // The bool from GetIsLump is passed through, with no caching between calls.
            return ChannelPoolWrapper<IBPMService>.Using<bool>("BPMService", 3, client => client.GetIsLump(wfInstanceID), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public bool CopyFormData(string sourceWFInstanceId, string destFormInstanceId)
        {
            // Both IDs go to CopyFormData in the given order, source first and destination second,
            // so swapping them changes which side is copied.
            return ChannelPoolWrapper<IBPMService>.Using<bool>("BPMService", 3, client => client.CopyFormData(sourceWFInstanceId, destFormInstanceId), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public string GetSequenceNumber(string orgCode)
        {
            // The organisation code is forwarded unchanged, and the service string is the result.
            return ChannelPoolWrapper<IBPMService>.Using<string>("BPMService", 3, client => client.GetSequenceNumber(orgCode), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public string GenerateContractNumber()
        {
            // Takes no input; each call asks the service for a new value.
            return ChannelPoolWrapper<IBPMService>.Using<string>("BPMService", 3, c => c.GenerateContractNumber(), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public IEnumerable<ResourceTypeEntityWrapper> GetResourceType(string userId, IdentityType identityType)
        {
            // Both arguments are forwarded, including the identityType enum value.
            List<ResourceTypeEntity> sorttypes = ChannelPoolWrapper<IBPMService>.Using<List<ResourceTypeEntity>>("BPMService", 3, client => client.GetResourceType(userId, identityType).ToList<ResourceTypeEntity>(), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            // Each ResourceTypeEntity becomes one ResourceTypeEntityWrapper, in the order the
            // service returned them.
            return (from sorttype in sorttypes select new ResourceTypeEntityWrapper(sorttype)).ToList<ResourceTypeEntityWrapper>();
        }

        public IEnumerable<DictItemWrapper> GetResourceByResourceTypeID(string resourceTypeID, string pid, string identityId)
        {
            // The three IDs are forwarded in the order resourceTypeID, pid, identityId, which
            // matches the service signature.
            List<DictItem> dictItems = ChannelPoolWrapper<IBPMService>.Using<List<DictItem>>("BPMService", 3, client => client.GetResourceByResourceTypeID(resourceTypeID, pid, identityId).ToList<DictItem>(), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return (from dict in dictItems select new DictItemWrapper(dict)).ToList<DictItemWrapper>();
        }

        public IEnumerable<DictItemWrapper> GetResourceByDictSortID(string dictSortId, string identityId)
        {
            // Same fetch-then-wrap shape as GetResourceByResourceTypeID, keyed by dictSortId
            // instead.
            List<DictItem> dictItems = ChannelPoolWrapper<IBPMService>.Using<List<DictItem>>("BPMService", 3, client => client.GetResourceByDictSortID(dictSortId, identityId).ToList<DictItem>(), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return (from dict in dictItems select new DictItemWrapper(dict)).ToList<DictItemWrapper>();
        }

        public IEnumerable<DictItemWrapper> GetResourceByResourceName(string resourceTypeId, string resourceName, string identityId, string formTemplateItemId = "")
        {
            // formTemplateItemId is optional; callers who omit it pass its default value to the
            // service unchanged.
            List<DictItem> dictItems = ChannelPoolWrapper<IBPMService>.Using<List<DictItem>>("BPMService", 3, client => client.GetResourceByResourceName(resourceTypeId, resourceName, identityId, formTemplateItemId).ToList(), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return (from dict in dictItems select new DictItemWrapper(dict)).ToList<DictItemWrapper>();
        }
        /// <summary>
        /// The ids string is passed as a single value, so splitting or parsing it is left to the
        /// service.
        /// </summary>
        public bool DeleteResourceType(string ids)
        {
            // This method and SaveResourceType request the client under the pool key
            // "BusinessService", while the other methods here use "BPMService".
            return ChannelPoolWrapper<IBPMService>.Using<bool>("BusinessService", 3, client => client.DeleteResourceType(ids), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public bool SaveResourceType(ResourceTypeEntity resourceType)
        {
            // The entity is sent directly; no wrapper is involved here.
            return ChannelPoolWrapper<IBPMService>.Using<bool>("BusinessService", 3, client => client.SaveResourceType(resourceType), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        /// <summary>
        /// Unwraps each ResourceTypeEntityWrapper into its OriginalResourceTypeEntity and sends
        /// them together as one array.
        /// </summary>
        public string AddResourceType(IEnumerable<ResourceTypeEntityWrapper> resourceType)
        {
            return ChannelPoolWrapper<IBPMService>.Using<string>("BPMService", 3, delegate (IBPMService client) {
                // The projection and ToArray run inside the delegate, so the input sequence is
                // enumerated there and its order is kept in the array.
                return client.AddResourceType((from callback in resourceType select callback.OriginalResourceTypeEntity).ToArray<ResourceTypeEntity>());
            }, new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public string UpdateResourceType(IEnumerable<ResourceTypeEntityWrapper> resourceType)
        {
            return ChannelPoolWrapper<IBPMService>.Using<string>("BPMService", 3, delegate (IBPMService client) {
                // Same unwrap-to-array step as AddResourceType, but it calls UpdateResourceType
                // and returns the service string.
                return client.UpdateResourceType((from callback in resourceType select callback.OriginalResourceTypeEntity).ToArray<ResourceTypeEntity>());
            }, new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public IEnumerable<SubFormTemplateWrapper> GetSubFormTemplateByFormTemplateID(string formTemplateId)
        {
            // The subform templates are gathered into a list inside Using, then wrapped below.
            List<SubFormTemplate> subFormTemplate = ChannelPoolWrapper<IBPMService>.Using<List<SubFormTemplate>>("BPMService", 3, client => client.GetSubFormTemplateByFormTemplateID(formTemplateId).ToList<SubFormTemplate>(), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return (from template in subFormTemplate select new SubFormTemplateWrapper(template)).ToList<SubFormTemplateWrapper>();
        }

        public bool UpdateFormTemplateName(string formtemplateId, string formtemplateName)
        {
            // ID and new name are forwarded as is; the bool result comes from the service.
            return ChannelPoolWrapper<IBPMService>.Using<bool>("BPMService", 3, client => client.UpdateFormTemplateName(formtemplateId, formtemplateName), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public bool DeleteFormTemplate(string formTemplatesIds)
        {
            // Calls DeleteFormTemplateByID on the client, so the public method name differs from
            // the service operation it calls.
            return ChannelPoolWrapper<IBPMService>.Using<bool>("BPMService", 3, client => client.DeleteFormTemplateByID(formTemplatesIds), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public IEnumerable<FormInstanceWrapper> GetFormInstanceByWFInstanceIdAndFormTemplateId(string wfInstanceId, string formTemplateId)
        {
            // Both IDs are forwarded, and every FormInstance returned is wrapped below.
            List<FormInstance> formInstances = ChannelPoolWrapper<IBPMService>.Using<List<FormInstance>>("BPMService", 3, client => client.GetFormInstanceByWFInstanceIdAndFormTemplateId(wfInstanceId, formTemplateId).ToList<FormInstance>(), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return (from instance in formInstances select new FormInstanceWrapper(instance)).ToList<FormInstanceWrapper>();
        }

        public bool DeleteFormInstance(string formInstanceIds)
        {
            // Calls DeleteFormInstanceByID with the ID string unchanged.
            return ChannelPoolWrapper<IBPMService>.Using<bool>("BPMService", 3, client => client.DeleteFormInstanceByID(formInstanceIds), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
        }

        public IEnumerable<FormTemplateItemWrapper> AddFormTemplateItem(IEnumerable<FormTemplateItemWrapper> formTemplateItems)
        {
            // Round trip: the inputs are unwrapped into an array, and the FormTemplateItem list
            // the service returns is collected inside the delegate.
            List<FormTemplateItem> templateItems = ChannelPoolWrapper<IBPMService>.Using<List<FormTemplateItem>>("BPMService", 3, delegate (IBPMService client) {
                return client.AddFormTemplateItem((from item in formTemplateItems select item.OriginalFormTemplateItem).ToArray<FormTemplateItem>()).ToList<FormTemplateItem>();
            }, new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            // The returned items are wrapped afresh from the service output, so callers get new
            // wrappers rather than the ones they passed in.
            return (from item in templateItems select new FormTemplateItemWrapper(item)).ToList<FormTemplateItemWrapper>();
        }
    }
}
