/*
 * Forwards every IBPMManager operation to the web service "ObreTra.asmx" through one Service
 * instance that is created in the constructor. Each method hands invoker.Call a lambda that
 * receives a client and calls the client operation of the same name. Wrapper arguments are
 * unwrapped to their Original* objects, and returned sequences are turned into List<T> inside the
 * lambda. The generic indicator queries choose a DataSource value from the type argument and cast
 * each returned element to T. The invoker is the only state the class holds, so the methods can be
 * called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.Service.Utility;
using System.Data;
using JalriMex.ApplicationServices;
using JalriMex.FormObject;
using JalriMex.ReportObject;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// Adds no logic of its own: each result, including every bool success flag, comes straight
    /// from the service call.
    /// </summary>
    public class BPMManager : IBPMManager
    {
        /// <summary>
        /// The shared Service instance used by every method. It is assigned once in the constructor
        /// and never replaced, so all calls on one BPMManager go through the same invoker.
        /// </summary>
        Service invoker = null;
        public BPMManager() {
            invoker = new Service();
        }

        //单据工作日志
        public bool AddWFTaskInstanceEvent(WFTaskInstanceEventWrapper wfTaskInstanceEvent)
        {
            // Only the wrapped OriginalWFTaskInstanceEvent is sent. The bool that comes back is
            // the service's own answer, passed through unchanged.
            return invoker.Call("ObreTra.asmx", client => client.AddWFTaskInstanceEvent(wfTaskInstanceEvent.OriginalWFTaskInstanceEvent));
        }

        //(全局工作日志)
        public bool AddWFInstanceEvent(WFInstanceEventWrapper wfInstanceEvent) {
            // Sends the global workflow event the same way: the wrapper is unwrapped to
            // OriginalWFInstanceEvent before the call.
            return invoker.Call("ObreTra.asmx", client => client.AddWFInstanceEvent(wfInstanceEvent.OriginalWFInstanceEvent));
        }

        //加签操作
        public bool AddExtendedTaskEvent(ExtendedTaskEventWrapper extenedTaskEvent) {
            // Sends OriginalExtendedTaskEvent from the wrapper, following the same unwrapping rule
            // as the other event methods.
            return invoker.Call("ObreTra.asmx", client => client.AddExtendedTaskEvent(extenedTaskEvent.OriginalExtendedTaskEvent));
        }

        //获取指定单据的可以被退回的记录
        public List<WFTaskTemplate> GetJumpTaskWFTemplate(string wfInstanceID) {
            // ToList runs inside the lambda, so the list is built while Call is running. Callers
            // get a List and never a lazy sequence.
            return invoker.Call("ObreTra.asmx", client => client.GetJumpTaskWFTemplate(wfInstanceID).ToList());
        }

        //获取加签历史事件结果
        public string GetSignSummaryResult(string pwfTaskInstanceID, string wfTaskTemplateID) {
            // Both IDs are forwarded unchanged. The service builds the returned string, and this
            // method does not parse or check it.
            return invoker.Call("ObreTra.asmx", client => client.GetSignSummaryResult(pwfTaskInstanceID, wfTaskTemplateID));
        }

        /// <summary>
        /// The explicit type argument names the List&lt;BudgetVerification&gt; that Call returns.
        /// In other methods the same type is inferred from the lambda.
        /// </summary>
        public List<BudgetVerification> CheckFormBudget(string formInstanceId) {
            return invoker.Call<List<BudgetVerification>>("ObreTra.asmx", client => client.CheckFormBudget(formInstanceId).ToList());
        }

        /// <summary>
        /// The bool type flag is passed through untouched. How it changes the approver list is
        /// decided by the service.
        /// </summary>
        public List<Approver> GetMainDepartmentDuty(string formInstanceId, bool type) {
            return invoker.Call<List<Approver>>("ObreTra.asmx", client => client.GetMainDepartmentDuty(formInstanceId, type).ToList());
        }

        public List<string> GetBudgetIndicatorPath(string budgetIndicatorId) {
            return invoker.Call<List<string>>("ObreTra.asmx", client => client.GetBudgetIndicatorPath(budgetIndicatorId).ToList());
        }

        /// <summary>
        /// 通过wfInstanceID得到是否是总额申报
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <returns></returns>
        public bool GetIsLump(string wfInstanceID) {
            // Returns the service's bool as is. No caching, so each call makes a new service
            // request.
            return invoker.Call("ObreTra.asmx", client => client.GetIsLump(wfInstanceID));
        }

        //拷贝表单内容
        public bool CopyFormData(string sourceWFInstanceId, string destFormInstanceId) {
            // The source is named by a workflow instance ID and the destination by a form instance
            // ID, in that argument order.
            return invoker.Call("ObreTra.asmx", client => client.CopyFormData(sourceWFInstanceId, destFormInstanceId));
        }

        public string GetSequenceNumber(string orgCode) {
            // Each call asks the service again for a sequence number for orgCode. Nothing is
            // generated or stored on this side.
            return invoker.Call("ObreTra.asmx", client => client.GetSequenceNumber(orgCode));
        }

        public List<ResourceTypeEntity> GetResourceType(string userId, IdentityType identityType) {
            // identityType is the IdentityType enum here. Compare
            // GetFormTemplateItemByFormTemplateID, which takes its identity type as a string.
            return invoker.Call("ObreTra.asmx", client => client.GetResourceType(userId, identityType).ToList());
        }

        public List<DictItem> GetResourceByResourceTypeID(string resourceTypeID, string pid, string identityId) {
            // pid and identityId go to the service together with the resource type ID. The
            // resulting DictItem sequence is turned into a List.
            return invoker.Call("ObreTra.asmx", client => client.GetResourceByResourceTypeID(resourceTypeID, pid, identityId).ToList());
        }

        public List<DictItem> GetResourceByDictSortID(string dictSortId, string identityId) {
            // Looks resources up by dictionary sort ID instead of resource type ID, but returns
            // the same DictItem list shape.
            return invoker.Call("ObreTra.asmx", client => client.GetResourceByDictSortID(dictSortId, identityId).ToList());
        }

        public List<DictItem> GetResourceByResourceName(string resourceTypeId, string resourceName, string identityId, string formTemplateItemId)
        {
            // All four strings are forwarded as given, including formTemplateItemId.
            return invoker.Call("ObreTra.asmx", client => client.GetResourceByResourceName(resourceTypeId, resourceName, identityId, formTemplateItemId).ToList());
        }

        public bool DeleteResourceType(string ids)
        {
            // ids is one string, not a collection. The service decides how to split it, so callers
            // must use whatever format it expects.
            return invoker.Call("ObreTra.asmx", client => client.DeleteResourceType(ids));
        }

        public bool SaveResourceType(ResourceTypeEntity resourceType)
        {
            // Takes a ResourceTypeEntity directly, so no wrapper is unwrapped, unlike
            // AddResourceType and UpdateResourceType.
            return invoker.Call("ObreTra.asmx", client => client.SaveResourceType(resourceType));
        }

        public string AddResourceType(IEnumerable<ResourceTypeEntityWrapper> resourceType)
        {
            // The Select and ToArray run inside the lambda, so the wrapper sequence is enumerated
            // once, during the call. An empty sequence is sent as an empty array.
            return invoker.Call("ObreTra.asmx", client => client.AddResourceType(resourceType.Select(callback => callback.OriginalResourceTypeEntity).ToArray()));
        }

        public string UpdateResourceType(IEnumerable<ResourceTypeEntityWrapper> resourceType)
        {
            // Same unwrapping as AddResourceType. The returned string comes from the service and
            // is not interpreted here.
            return invoker.Call("ObreTra.asmx", client => client.UpdateResourceType(resourceType.Select(callback => callback.OriginalResourceTypeEntity).ToArray()));
        }

        /// <summary>
        /// 通过表单模板ID查找对应此表单模板下的子表名称
        /// </summary>
        /// <param name="formTemplateId"></param>
        /// <returns></returns>
        public List<SubFormTemplate> GetSubFormTemplateByFormTemplateID(string formTemplateId) {
            // Converts the service result to a List inside the call, like the other list-returning
            // queries.
            return invoker.Call("ObreTra.asmx", client => client.GetSubFormTemplateByFormTemplateID(formTemplateId).ToList());
        }

        /// <summary>
        /// 修改表单名称
        /// </summary>
        /// <param name="formtemplateId"></param>
        /// <param name="formtemplateName"></param>
        /// <returns></returns>
        public bool UpdateFormTemplateName(string formtemplateId, string formtemplateName) {
            // The ID and the new name are passed in that order, with no checks on this side.
            return invoker.Call("ObreTra.asmx", client => client.UpdateFormTemplateName(formtemplateId, formtemplateName));
        }

        /// <summary>
        /// 删除表单模板及对应的表单模板项
        /// </summary>
        /// <param name="formTemplatesIds"></param>
        /// <returns></returns>
        public bool DeleteFormTemplateByID(string formTemplatesIds) {
            // formTemplatesIds is a single string that may carry several IDs. Its format is left
            // to the service.
            return invoker.Call("ObreTra.asmx", client => client.DeleteFormTemplateByID(formTemplatesIds));
        }

        /// <summary>
        /// 根据WFInstanceId及FormTemplateID查询到已经的一个FormInstanc
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <param name="formTemplateId"></param>
        /// <returns></returns>
        public List<FormInstance> GetFormInstanceByWFInstanceIdAndFormTemplateId(string wfInstanceId, string formTemplateId) {
            // Returns a list even though the summary speaks of one FormInstance, so callers should
            // expect zero or more entries.
            return invoker.Call("ObreTra.asmx", client => client.GetFormInstanceByWFInstanceIdAndFormTemplateId(wfInstanceId, formTemplateId).ToList());
        }

        /// <summary>
        /// 删除FormInstance、FormData记录
        /// </summary>
        /// <param name="formInstanceIds"></param>
        /// <returns></returns>
        public bool DeleteFormInstanceByID(string formInstanceIds) {
            // A single string of IDs again. The bool reports the service's result for the whole
            // request.
            return invoker.Call("ObreTra.asmx", client => client.DeleteFormInstanceByID(formInstanceIds));
        }

        /// <summary>
        /// 向表单模板中添加子表
        /// </summary>
        /// <param name="formTemplateItems"></param>
        /// <returns></returns>
        public List<FormTemplateItem> AddFormTemplateItem(IEnumerable<FormTemplateItemWrapper> formTemplateItems) {
            // Returns the FormTemplateItem list the service sends back after the add, not the
            // wrappers that were passed in.
            return invoker.Call("ObreTra.asmx", client => client.AddFormTemplateItem(formTemplateItems.Select(item => item.OriginalFormTemplateItem).ToArray()).ToList());
        }

        /// <summary>
        /// 向数据库中更新子表
        /// </summary>
        /// <param name="formTemplateItems"></param>
        /// <returns></returns>
        public bool UpdateFormTemplateItem(IEnumerable<FormTemplateItemWrapper> formTemplateItems) {
            // Sends the unwrapped items and returns only a bool. No updated items come back,
            // unlike AddFormTemplateItem.
            return invoker.Call("ObreTra.asmx", client => client.UpdateFormTemplateItem(formTemplateItems.Select(item => item.OriginalFormTemplateItem).ToArray()));
        }

        /// <summary>
        /// 更新子表权限信息
        /// </summary>
        /// <param name="formTemplateItems"></param>
        /// <returns></returns>
        public bool UpdateFormTemplateItemPermission(IEnumerable<FormTemplateItemWrapper> formTemplateItems) {
            // Uses the same unwrapping as UpdateFormTemplateItem but calls the service's
            // permission-update operation.
            return invoker.Call("ObreTra.asmx", client => client.UpdateFormTemplateItemPermission(formTemplateItems.Select(item => item.OriginalFormTemplateItem).ToArray()));
        }

        /// <summary>
        /// 根据任务实例ID查找子表列表
        /// </summary>
        /// <param name="wfTaskInstanceId"></param>
        /// <returns></returns>
        public List<FormTemplateItem> GetFormTemplateItemByTaskInstanceID(string wfTaskInstanceId) {
            // Looks up items by task instance ID. GetFormTemplateItemInWFByWFInstanceID does the
            // same by workflow instance ID.
            return invoker.Call("ObreTra.asmx", client => client.GetFormTemplateItemByTaskInstanceID(wfTaskInstanceId).ToList());
        }

        /// <summary>
        /// 根据Form Template ID查找对应的FormTemplateItemList
        /// </summary>
        /// <param name="formTemplateIds"></param>
        /// <returns></returns>
        public List<FormTemplateItem> GetFormTemplateItemByFormTemplateId(string formTemplateIds) {
            // The parameter is plural and is passed as one string, so several IDs must be packed
            // into it in the service's format.
            return invoker.Call("ObreTra.asmx", client => client.GetFormTemplateItemByFormTemplateId(formTemplateIds).ToList());
        }

        public bool AddFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx, string currentUserId) {
            // FormTemplateItemEx objects are sent as they are, with no Original* unwrapping.
            // currentUserId goes along with the array.
            return invoker.Call("ObreTra.asmx", client => client.AddFormTemplateItemEx(formTemplateItemEx.ToArray(), currentUserId));
        }

        public bool UpdateFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx, string currentUserId) {
            // Mirrors AddFormTemplateItemEx: the same array conversion and the same forwarding of
            // currentUserId.
            return invoker.Call("ObreTra.asmx", client => client.UpdateFormTemplateItemEx(formTemplateItemEx.ToArray(), currentUserId));
        }

        public bool DeleteFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx) {
            // Unlike the add and update variants, no user ID is sent with the delete.
            return invoker.Call("ObreTra.asmx", client => client.DeleteFormTemplateItemEx(formTemplateItemEx.ToArray()));
        }

        public FormTemplateItemEx[] GetFormTemplateItemEx(string formTemplateItem) {
            // Returns the service's array directly, with no List conversion.
            return invoker.Call("ObreTra.asmx", client => client.GetFormTemplateItemEx(formTemplateItem));
        }

        public FormTemplateItem[] GetFormTemplateItemByFormTemplateID(string formTemplateId,
            string identityId, string identityType) {
            // Also returns a raw array, and identityType arrives as a string rather than the
            // IdentityType enum.
            return invoker.Call("ObreTra.asmx", client => client.GetFormTemplateItemByFormTemplateID(
                formTemplateId, identityId, identityType));
        }

        /// <summary>
        /// 向数据库中添加表单数据
        /// </summary>
        /// <param name="formDatas"></param>
        /// <returns></returns>
        public bool AddFormData(IEnumerable<A1FormDataWrapper> formDatas) {
            // Each wrapper gives its OriginalA1FormData, and the array is built during the call.
            return invoker.Call("ObreTra.asmx", client => client.AddFormData(formDatas.Select(data => data.OriginalA1FormData).ToArray()));
        }

        /// <summary>
        /// 根据流程实例ID查找子表列表
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <returns></returns>
        public List<FormTemplateItem> GetFormTemplateItemInWFByWFInstanceID(string wfInstanceID) {
            // The list is built inside the lambda, like the other list-returning queries.
            return invoker.Call("ObreTra.asmx", client => client.GetFormTemplateItemInWFByWFInstanceID(wfInstanceID).ToList());
        }

        /// <summary>
        /// 通过实例ID获取fomdata数据
        /// </summary>
        /// <param name="wfInstanceIds"></param>
        /// <returns></returns>
        public List<A1FormData> GetFormDataByFormInstanceId(string wfInstanceIds) {
            // The argument named wfInstanceIds is passed as the single argument of the service's
            // GetFormDataByFormInstanceId.
            return invoker.Call("ObreTra.asmx", client => client.GetFormDataByFormInstanceId(wfInstanceIds).ToList());
        }

        /// <summary>
        /// 通过用户ID获取借款单数据报表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<A1FormData> GetImprestFormDataByUserID(string userId) {
            // Only userId is sent. Which records count as loan forms is decided by the service.
            return invoker.Call("ObreTra.asmx", client => client.GetImprestFormDataByUserID(userId).ToList());
        }

        public TalvoVia DeleteFormteplateItemV2(string formItemsID) {
            // Returns the service's TalvoVia result directly, unlike DeleteFormteplateItem which
            // returns only a bool.
            return invoker.Call("ObreTra.asmx", c => c.DeleteFormteplateItemV2(formItemsID));
        }

        public bool DeleteFormteplateItem(string formItemsID) {
            // Makes the same kind of delete request as the V2 variant but hands back only a bool.
            return invoker.Call("ObreTra.asmx", client => client.DeleteFormteplateItem(formItemsID));
        }

        #region 预算指标管理中用的方法之查询
        /// <summary>
        /// 根据指标类型获取告诉指标列表
        /// </summary>
        /// <param name="sortId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<T> GetItemSortBySortId<T>(string sortId, string userId) where T : IndicatorBase {
            // The DataSource choice and the cast loop both run inside the lambda passed to Call.
            return invoker.Call("ObreTra.asmx", client => {
                // typeof equality is exact, so only T == BudgeIndicator selects
                // DataSource.BudgeIndicator. IndicatorBase or any other subclass, even one derived
                // from BudgeIndicator, gets DataSource.Indicator. Example:
                // GetItemSortBySortId<BudgeIndicator>("s", "u") sends DataSource.BudgeIndicator,
                // while <IndicatorBase> sends DataSource.Indicator.
                var c = (typeof(T) == typeof(BudgeIndicator)) ? DataSource.BudgeIndicator : DataSource.Indicator;
                // ToArray here and ToList in the sibling methods both fully read the service
                // result before the loop starts.
                var indciators = client.GetItemSortBySortId(sortId, userId, c).ToArray();
                List<T> results = new List<T>();
                foreach (var indicator in indciators) {
                    // This explicit cast throws InvalidCastException if an element is not a T, for
                    // example if the DataSource maps to a type that does not match. A null element
                    // passes the cast and is added as null.
                    results.Add((T)indicator);
                }
                return results;
            });
        }

        /// <summary>
        /// 根据指标类型的ID查找其下一层级指标类型
        /// </summary>
        /// <param name="sortId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<T> GetItemSortByPSortId<T>(string sortId, string userId) where T : IndicatorBase {
            // Same pattern as GetItemSortBySortId, but the service operation returns the indicator
            // types one level below sortId.
            return invoker.Call("ObreTra.asmx", client => {
                // The same exact-type test picks the DataSource, so the type argument the caller
                // chooses controls which source is queried.
                var c = (typeof(T) == typeof(BudgeIndicator)) ? DataSource.BudgeIndicator : DataSource.Indicator;
                var indciators = client.GetItemSortByPSortId(sortId, userId, c).ToList();
                List<T> results = new List<T>();
                foreach (var indicator in indciators) {
                    // Every element is cast to T, with the same exception on a mismatch.
                    results.Add((T)indicator);
                }
                return results;
            });
        }

        /// <summary>
        /// 根据指标项ID获取指标
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<T> GetItemByItemId<T>(string itemId, string userId) where T : IndicatorBase {
            // Fetches by item ID rather than sort ID and returns the results as a List<T> in the
            // same way.
            return invoker.Call("ObreTra.asmx", client => {
                // The DataSource is chosen from T, as in the other indicator queries.
                var c = (typeof(T) == typeof(BudgeIndicator)) ? DataSource.BudgeIndicator : DataSource.Indicator;
                var indciators = client.GetItemByItemId(itemId, userId, c).ToList();
                List<T> results = new List<T>();
                foreach (var indicator in indciators) {
                    // The cast can throw if the element types and T do not match.
                    results.Add((T)indicator);
                }
                return results;
            });
        }

        /// <summary>
        /// 根据类型Id查找同类型下所有的指标
        /// </summary>
        /// <param name="sortId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<T> GetItemBySortId<T>(string sortId, string userId) where T : IndicatorBase {
            // Returns every indicator under the sort ID. The DataSource still follows T.
            return invoker.Call("ObreTra.asmx", client => {
                // Only BudgeIndicator as the exact type argument selects
                // DataSource.BudgeIndicator.
                var c = (typeof(T) == typeof(BudgeIndicator)) ? DataSource.BudgeIndicator : DataSource.Indicator;
                var indciators = client.GetItemBySortId(sortId, userId, c).ToList();
                List<T> results = new List<T>();
                foreach (var indicator in indciators) {
                    // Elements are cast one by one in the order the service returned them.
                    results.Add((T)indicator);
                }
                return results;
            });
        }

        /// <summary>
        /// 根据指标Id获取下一层级所属的指标集合
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<T> GetItemByParentId<T>(string itemId, string userId) where T : IndicatorBase {
            // Returns the child indicators of itemId. An empty service result gives an empty list,
            // not null.
            return invoker.Call("ObreTra.asmx", client => {
                // The same DataSource choice as the other indicator queries, based on T.
                var c = (typeof(T) == typeof(BudgeIndicator)) ? DataSource.BudgeIndicator : DataSource.Indicator;
                var indciators = client.GetItemByParentId(itemId, userId, c).ToList();
                List<T> results = new List<T>();
                foreach (var indicator in indciators) {
                    // The cast follows the same rules as in the other indicator queries.
                    results.Add((T)indicator);
                }
                return results;
            });
        }
        #endregion

        /// <summary>
        /// 删除预算指标
        /// </summary>
        /// <param name="indicators"></param>
        /// <returns></returns>
        public bool DeleteBudgetIndicator(IEnumerable<BudgeIndicatorWrapper> indicators) {
            // Deletes by sending the full unwrapped indicator objects. DeleteBudgetIndicatorByIds
            // sends only an ID string.
            return invoker.Call("ObreTra.asmx", client => client.DeleteBudgetIndicator(indicators.Select(bi => bi.OriginalBudgeIndicator).ToArray()));
        }

        /// <summary>
        /// 删除指定id的预算指标
        /// </summary>
        /// <param name="indicatorIds"></param>
        /// <returns></returns>
        public bool DeleteBudgetIndicatorByIds(string indicatorIds) {
            // indicatorIds is one string that may hold several IDs, in a format the service
            // parses.
            return invoker.Call("ObreTra.asmx", client => client.DeleteBudgetIndicatorByIds(indicatorIds));
        }

        /// <summary>
        /// 添加预算指标
        /// </summary>
        /// <param name="budgeIndicatorList"></param>
        /// <returns></returns>
        public List<BudgeIndicator> AddBudgeIndicator(IEnumerable<BudgeIndicatorWrapper> budgeIndicatorList) {
            // Returns the service's BudgeIndicator list after the add, converted inside the call.
            return invoker.Call<List<BudgeIndicator>>("ObreTra.asmx", client => client.AddBudgeIndicator(budgeIndicatorList.Select(bi => bi.OriginalBudgeIndicator).ToArray()).ToList());
        }

        /// <summary>
        /// 更新预算指标
        /// </summary>
        /// <param name="budgeIndicatorList"></param>
        /// <returns></returns>
        public List<BudgeIndicator> UpdateBudgeIndicator(IEnumerable<BudgeIndicatorWrapper> budgeIndicatorList) {
            // Same shape as AddBudgeIndicator. Callers get the list the service returns, not the
            // wrappers they passed in.
            return invoker.Call<List<BudgeIndicator>>("ObreTra.asmx", client => client.UpdateBudgeIndicator(budgeIndicatorList.Select(bi => bi.OriginalBudgeIndicator).ToArray()).ToList());
        }

        /// <summary>
        /// 根据指定ids获取预算指标
        /// </summary>
        /// <param name="pIndicatorIds"></param>
        /// <returns></returns>
        public List<BudgeIndicator> GetLeafIndicators(string pIndicatorIds) {
            // Forwards pIndicatorIds as a single string and returns the service's indicators as a
            // List.
            return invoker.Call("ObreTra.asmx", client => client.GetLeafIndicators(pIndicatorIds).ToList());
        }
    }
}
