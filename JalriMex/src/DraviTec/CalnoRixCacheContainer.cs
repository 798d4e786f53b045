/*
 * Turns an object type and a numeric key into one shared, lazily built CalnoRixsContainer that
 * every caller asking for the same pair receives. GetObjectCache is the single entry point. It
 * flattens the pair into a string key and looks for an existing container in a static concurrent
 * dictionary. On a miss it takes a static lock and reads two lookup tables, indexed by the same
 * type. One table picks the services container handed to the new cache, and the other picks its
 * cache type. The result is stored for all later calls. The tables are the only place a type is
 * configured, so each type a caller may pass needs a row in both.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using JalriMex.ObjectBase;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// Hands out one CalnoRixsContainer per pair of object type and cache key, creating it on first
    /// request. Every container made here lives for the life of the process; nothing in this class
    /// ever removes an entry from CacheContainer.
    /// </summary>
    public class CalnoRixCacheContainer
    {
        /// <summary>
        /// Builds a fresh dictionary on every read, so each lookup allocates the whole table. Only
        /// the authorization kinds (function, menu, role, UI function, user, org, employee,
        /// identity) go to AuthorizationServiceContainer; everything else gets GeneralServiceContainer.
        /// </summary>
        static Dictionary<CalnoRixType, CalnoRixServicesContainer> ObjectTypeServicesMapping
        {
            // The collection initializer calls Add for each row, so a type listed twice would make
            // every read of this property throw ArgumentException, and with it every first request
            // for any pair. The table is read only on the creation path inside the lock in
            // GetObjectCache, so the cost of building it is paid once per new pair, not on each
            // lookup. The services container chosen here is what components placed in the
            // resulting cache reach through their site's GetService.
            get 
            {
                // A type missing from this table makes GetObjectCache throw KeyNotFoundException
                // the first time that type is requested. Adding a CalnoRixType therefore needs a
                // new row here and in ObjectTypeCacheTypeMapping.
                return new Dictionary<CalnoRixType, CalnoRixServicesContainer>()
                {
                    {CalnoRixType.CYFunction, CalnoRixServicesContainer.AuthorizationServiceContainer},
                    {CalnoRixType.CYMenu, CalnoRixServicesContainer.AuthorizationServiceContainer},
                    {CalnoRixType.CYRole, CalnoRixServicesContainer.AuthorizationServiceContainer},
                    {CalnoRixType.CYUIFunction, CalnoRixServicesContainer.AuthorizationServiceContainer},
                    {CalnoRixType.CYUser, CalnoRixServicesContainer.AuthorizationServiceContainer},
                    {CalnoRixType.CYBPM_AuditHistory, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_BizTask, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_BizTaskType, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_ConditionGroup, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_ConditionNode, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_ConnectLine, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_InputForm, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_LeaveAssign, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_ManulAssignRule, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_NodeEvent, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_Participant, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_Process, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_ReviewForm, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_ServiceTask, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_Variable, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_ViewForm, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYAnnotation, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.None, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_WorkItemService, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CalnoRixValidateResult, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYResult, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYFormDcfWrapper, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYFormInstance, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYFormType, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_WorkItem, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYNull, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYInvokingParameters, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYJsInvokingContent, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYMailType, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYOnlyPreviewFormDcfWrapper, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYWebServiceClient, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYCRMGuestInfo, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYNullNP, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYOAConfigurationService, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYOAMail, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_StartUser, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_StartUserGroup, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_StartDeptGroup, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_StartPosiGroup, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_AssignUser, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_AssignUserGroup, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_AssignPosition, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_AssignProcessor, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_NameFormat, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_NoneAssign, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_MobileSmsRule, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_MobileSmsTemplateField, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYOABatchReplyProcess, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYResource, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_DurationManage, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_TimeLengthConfig, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_NodeTimeLimit, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_ProcessTimeLimit, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_WorkingCalendar, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_CCRulePerson, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYPrivilege, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYBPM_SubProcess, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYFormIconWrapper, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.EconomicData, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CYOrg, CalnoRixServicesContainer.AuthorizationServiceContainer},
                    {CalnoRixType.CYEmployee, CalnoRixServicesContainer.AuthorizationServiceContainer},
                    {CalnoRixType.CYIdentityObj, CalnoRixServicesContainer.AuthorizationServiceContainer},
                    {CalnoRixType.A1FormData, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.A2DictItem, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.ApproveHistory, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.Approver, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.BudgeDuty, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.BudgeIndicator, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.BudgeSort, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.BudgeValueVer, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.BudgetAdjustmentQuery, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.BudgetAdjustmentTask, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.BudgetValue, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.BudgetVerification, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.CalcUnit, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.Certificate, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.Contract, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.ContractPayment, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.ContractPaymentItem, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.ExtendedTaskEvent, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.FieldTypeEnum, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.FormData, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.FormInstance, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.FormInstanceAttachment, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.FormTemplate, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.FormTemplateIndicator, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.FormTemplateItem, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.FormTemplateVch, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.Indicator, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.IndicatorPermission, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.IndicatorType, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.IndicatorValues, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.Journalizing, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.KeyValue, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.Report, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.ResourceTypeEntity, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.SubFormTemplate, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.SubWFInstance, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.SubmitData, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.UserBusinessType, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.WFBusinessType, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.WFInstance, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.WFProcessInstanceEvent, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.WFStatus, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.WFTaskInstance, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.WFTaskInstanceEvent, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.WFTaskInstanceExt, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.WFTaskOption, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.WFTaskTemplate, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.WFTemplate, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.AssistSet, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.BudgeAccountSet, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.ExpenseItemCase, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.ExpenseStand, CalnoRixServicesContainer.GeneralServiceContainer},
                    {CalnoRixType.FinancialAccount, CalnoRixServicesContainer.GeneralServiceContainer},
                };
            
            }       
        }
        /// <summary>
        /// Also rebuilt on every read. Every listed type maps to DependOnTime, so every container
        /// this class creates starts the three-minute clearing timer.
        /// </summary>
        static Dictionary<CalnoRixType, CacheType> ObjectTypeCacheTypeMapping
        {
            // Indexed right after ObjectTypeServicesMapping in the same constructor call, so a
            // type found in the first table but missing here still throws, and no container is
            // stored for it. The value chosen decides whether the CalnoRixsContainer constructor
            // starts its clearing timer. A row changed to any value other than DependOnTime would
            // give containers whose entries stay until Clear, Remove or Dispose is called on them.
            get
            {
                // Keep these keys identical to ObjectTypeServicesMapping; GetObjectCache indexes
                // both tables with the same type.
                return new Dictionary<CalnoRixType, CacheType>()
                {
                    {CalnoRixType.CYFunction, CacheType.DependOnTime},
                    {CalnoRixType.CYMenu, CacheType.DependOnTime},
                    {CalnoRixType.CYRole, CacheType.DependOnTime},
                    {CalnoRixType.CYUIFunction, CacheType.DependOnTime},
                    {CalnoRixType.CYUser, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_AuditHistory, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_BizTask, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_BizTaskType, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_ConditionGroup, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_ConditionNode, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_ConnectLine, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_InputForm, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_LeaveAssign, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_ManulAssignRule, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_NodeEvent, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_Participant, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_Process, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_ReviewForm, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_ServiceTask, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_WorkItem, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_Variable, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_ViewForm, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_WorkItemService, CacheType.DependOnTime},
                    {CalnoRixType.CYAnnotation, CacheType.DependOnTime},
                    {CalnoRixType.None, CacheType.DependOnTime},
                    {CalnoRixType.CalnoRixValidateResult, CacheType.DependOnTime},
                    {CalnoRixType.CYResult, CacheType.DependOnTime},
                    {CalnoRixType.CYFormDcfWrapper, CacheType.DependOnTime},
                    {CalnoRixType.CYFormInstance, CacheType.DependOnTime},
                    {CalnoRixType.CYFormType, CacheType.DependOnTime},
                    {CalnoRixType.CYNull, CacheType.DependOnTime},
                    {CalnoRixType.CYInvokingParameters, CacheType.DependOnTime},
                    {CalnoRixType.CYJsInvokingContent, CacheType.DependOnTime},
                    {CalnoRixType.CYMailType, CacheType.DependOnTime},
                    {CalnoRixType.CYOnlyPreviewFormDcfWrapper, CacheType.DependOnTime},
                    {CalnoRixType.CYWebServiceClient, CacheType.DependOnTime},
                    {CalnoRixType.CYCRMGuestInfo, CacheType.DependOnTime},
                    {CalnoRixType.CYNullNP, CacheType.DependOnTime},
                    {CalnoRixType.CYOAConfigurationService, CacheType.DependOnTime},
                    {CalnoRixType.CYOAMail, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_StartUser, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_StartUserGroup, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_StartDeptGroup, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_StartPosiGroup, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_AssignUser, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_AssignUserGroup, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_AssignPosition, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_NoneAssign, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_NameFormat, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_AssignProcessor, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_MobileSmsRule, CacheType.DependOnTime},
                    {CalnoRixType.CYResource, CacheType.DependOnTime},
                    {CalnoRixType.CYOABatchReplyProcess, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_MobileSmsTemplateField, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_DurationManage, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_TimeLengthConfig, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_NodeTimeLimit, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_ProcessTimeLimit, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_WorkingCalendar, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_CCRulePerson, CacheType.DependOnTime},
                    {CalnoRixType.CYPrivilege, CacheType.DependOnTime},
                    {CalnoRixType.CYBPM_SubProcess, CacheType.DependOnTime},
                    {CalnoRixType.CYFormIconWrapper, CacheType.DependOnTime},
                    {CalnoRixType.EconomicData, CacheType.DependOnTime},
                    {CalnoRixType.CYOrg, CacheType.DependOnTime},
                    {CalnoRixType.CYEmployee, CacheType.DependOnTime},
                    {CalnoRixType.CYIdentityObj, CacheType.DependOnTime},
                    {CalnoRixType.A1FormData, CacheType.DependOnTime},
                    {CalnoRixType.A2DictItem, CacheType.DependOnTime},
                    {CalnoRixType.ApproveHistory, CacheType.DependOnTime},
                    {CalnoRixType.Approver, CacheType.DependOnTime},
                    {CalnoRixType.BudgeDuty, CacheType.DependOnTime},
                    {CalnoRixType.BudgeIndicator, CacheType.DependOnTime},
                    {CalnoRixType.BudgeSort, CacheType.DependOnTime},
                    {CalnoRixType.BudgeValueVer, CacheType.DependOnTime},
                    {CalnoRixType.BudgetAdjustmentQuery, CacheType.DependOnTime},
                    {CalnoRixType.BudgetAdjustmentTask, CacheType.DependOnTime},
                    {CalnoRixType.BudgetValue, CacheType.DependOnTime},
                    {CalnoRixType.BudgetVerification, CacheType.DependOnTime},
                    {CalnoRixType.CalcUnit, CacheType.DependOnTime},
                    {CalnoRixType.Certificate, CacheType.DependOnTime},
                    {CalnoRixType.Contract, CacheType.DependOnTime},
                    {CalnoRixType.ContractPayment, CacheType.DependOnTime},
                    {CalnoRixType.ContractPaymentItem, CacheType.DependOnTime},
                    {CalnoRixType.ExtendedTaskEvent, CacheType.DependOnTime},
                    {CalnoRixType.FieldTypeEnum, CacheType.DependOnTime},
                    {CalnoRixType.FormData, CacheType.DependOnTime},
                    {CalnoRixType.FormInstance, CacheType.DependOnTime},
                    {CalnoRixType.FormInstanceAttachment, CacheType.DependOnTime},
                    {CalnoRixType.FormTemplate, CacheType.DependOnTime},
                    {CalnoRixType.FormTemplateIndicator, CacheType.DependOnTime},
                    {CalnoRixType.FormTemplateItem, CacheType.DependOnTime},
                    {CalnoRixType.FormTemplateVch, CacheType.DependOnTime},
                    {CalnoRixType.Indicator, CacheType.DependOnTime},
                    {CalnoRixType.IndicatorPermission, CacheType.DependOnTime},
                    {CalnoRixType.IndicatorType, CacheType.DependOnTime},
                    {CalnoRixType.IndicatorValues, CacheType.DependOnTime},
                    {CalnoRixType.Journalizing, CacheType.DependOnTime},
                    {CalnoRixType.KeyValue, CacheType.DependOnTime},
                    {CalnoRixType.Report, CacheType.DependOnTime},
                    {CalnoRixType.ResourceTypeEntity, CacheType.DependOnTime},
                    {CalnoRixType.SubFormTemplate, CacheType.DependOnTime},
                    {CalnoRixType.SubWFInstance, CacheType.DependOnTime},
                    {CalnoRixType.SubmitData, CacheType.DependOnTime},
                    {CalnoRixType.UserBusinessType, CacheType.DependOnTime},
                    {CalnoRixType.WFBusinessType, CacheType.DependOnTime},
                    {CalnoRixType.WFInstance, CacheType.DependOnTime},
                    {CalnoRixType.WFProcessInstanceEvent, CacheType.DependOnTime},
                    {CalnoRixType.WFStatus, CacheType.DependOnTime},
                    {CalnoRixType.WFTaskInstance, CacheType.DependOnTime},
                    {CalnoRixType.WFTaskInstanceEvent, CacheType.DependOnTime},
                    {CalnoRixType.WFTaskInstanceExt, CacheType.DependOnTime},
                    {CalnoRixType.WFTaskOption, CacheType.DependOnTime},
                    {CalnoRixType.WFTaskTemplate, CacheType.DependOnTime},
                    {CalnoRixType.WFTemplate, CacheType.DependOnTime},
                    {CalnoRixType.AssistSet, CacheType.DependOnTime},
                    {CalnoRixType.BudgeAccountSet, CacheType.DependOnTime},
                    {CalnoRixType.ExpenseItemCase, CacheType.DependOnTime},
                    {CalnoRixType.ExpenseStand, CacheType.DependOnTime},
                    {CalnoRixType.FinancialAccount, CacheType.DependOnTime},
                };

            }
        }
        /// <summary>
        /// Keyed by the (type, key) pair's string, so two distinct pairs never share one container.
        /// </summary>
        static ConcurrentDictionary<string, CalnoRixsContainer> CacheContainer = new ConcurrentDictionary<string, CalnoRixsContainer>();
        /// <summary>
        /// Guards only creation of new entries; reads in GetObjectCache take no lock, which the
        /// concurrent dictionary allows while another thread adds.
        /// </summary>
        static object syncObj = new Object();
        /// <summary>
        /// Returns the same instance for the same pair on every call, so callers share its contents
        /// and its timer. The same key under two types, for example (CYMenu, 7) and (CYRole, 7),
        /// gives two separate containers, because the type's integer value leads the string.
        /// Negative keys work too, giving strings such as "3_-5". A type with no table row throws
        /// KeyNotFoundException inside the lock. The lock statement still releases the lock, but
        /// nothing is stored, so every later call for that type throws again.
        /// </summary>
        public static CalnoRixsContainer GetObjectCache(CalnoRixType objType, long key)
        {
            // Example: type value 3 with key 42 gives the key "3_42". The underscore keeps pairs
            // such as (1, 23) and (12, 3) apart.
            string hashKey = ((int)objType).ToString() + "_" + key.ToString();
            // The check outside the lock skips locking once a container exists. The repeat check
            // inside the lock stops two threads that both missed from each making a container for
            // the same key.
            if (!CacheContainer.ContainsKey(hashKey))
            {
                // One static lock serves all types and keys, so first-time requests for unrelated
                // pairs wait for each other. While it is held, each waiter sits through both table
                // builds and the container's constructor, which for DependOnTime creates a timer
                // whose callback is due at once. That first tick finds the new container empty, so
                // it clears nothing.
                lock (syncObj)
                {
                    // Without this second test, a thread that waited on the lock would still build
                    // its own container, timer included, before TryAdd turned it away.
                    if (!CacheContainer.ContainsKey(hashKey))
                    {
                        // The services container and the cache type are fixed at creation;
                        // changing the tables later does not affect containers that already exist.
                        CalnoRixsContainer cache = new CalnoRixsContainer(ObjectTypeServicesMapping[objType],ObjectTypeCacheTypeMapping[objType]);
                        // The return value can be ignored here. CacheContainer is private, entries
                        // are added only in this locked block after the check above, and nothing
                        // in the class removes one, so the key cannot already be present. For the
                        // same reason the indexer read after the lock always finds the entry.
                        CacheContainer.TryAdd(hashKey,cache);
                    }
                }
            }
            // Reads without the lock; another thread's add cannot disturb it.
            return CacheContainer[hashKey];
        }
    }
}
