/*
 * Implements IAuthorizationService by forwarding every call to the object returned by
 * AuthorizationManager.ManagerInstance(), which is fetched again on each call. Most methods turn
 * the manager's sequence into an array with ToArray, which enumerates it before the method
 * returns. A few hand the sequence back as the manager gave it. The class has no fields and keeps
 * no state between calls. Its only logic of its own is OperationRightByBatch, which walks a batch
 * of add and delete requests.
 */
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalriMex.Services
{
    using AuthorizationManager = JalriMex.AuthorizationManager.AuthorizationManager;

    /// <summary>
    /// 权限服务：每个操作交给AuthorizationManager，列表以数组返回
    /// </summary>
    public class AuthorizationService : IAuthorizationService
    {
        /// <summary>
        /// Passes the three filters through unchanged and copies the resulting child organisations
        /// into an array.
        /// </summary>
        public CYOrg[] GetOrgChildren(string parentOrgID, string keyWord, string orgSort)
        {
            return AuthorizationManager.ManagerInstance().GetOrgChildren(parentOrgID, keyWord, orgSort).ToArray();
        }

        /// <summary>
        /// No checks are made here, so whatever the manager returns, null included, reaches the
        /// caller unchanged.
        /// </summary>
        public CYOrg GetUserDept(string userId)
        {
            return AuthorizationManager.ManagerInstance().GetUserDept(userId);
        }

        /// <summary>
        /// The parameter is a user id, and it is passed as is to the manager's GetOrg.
        /// </summary>
        public CYOrg GetOrg(string userID)
        {
            return AuthorizationManager.ManagerInstance().GetOrg(userID);
        }

        /// <summary>
        /// Passes the user-duty-org id straight through and returns the single organisation found.
        /// </summary>
        public CYOrg GetOrgByUserDutyOrgId(string userDutyOrgId)
        {
            return AuthorizationManager.ManagerInstance().GetOrgByUserDutyOrgId(userDutyOrgId);
        }

        /// <summary>
        /// Copies the user's organisations into an array.
        /// </summary>
        public CYOrg[] GetUserOrgs(string UserId)
        {
            return AuthorizationManager.ManagerInstance().GetUserOrgs(UserId).ToArray();
        }

        /// <summary>
        /// Same as GetUserOrgs, but the lookup is keyed by a user-duty-org id.
        /// </summary>
        public CYOrg[] GetUserOrgsByUserDutyOrgId(string userDutyOrgId)
        {
            return AuthorizationManager.ManagerInstance().GetUserOrgsByUserDutyOrgId(userDutyOrgId).ToArray();
        }

        /// <summary>
        /// Calls the manager's paged GetUserOrgs overload with pOrgId as its first argument. pc
        /// goes by ref, so any paging values the manager writes into it come back to the caller.
        /// </summary>
        public CYOrg[] GetChildOrgs(string pOrgId, ref PagingClass pc)
        {
            return AuthorizationManager.ManagerInstance().GetUserOrgs(pOrgId, ref pc).ToArray();
        }

        /// <summary>
        /// Forwards the org id and copies the result into an array.
        /// </summary>
        public CYOrg[] GetParentAllChildOrgs(string orgId)
        {
            return AuthorizationManager.ManagerInstance().GetParentAllChildOrgs(orgId).ToArray();
        }

        /// <summary>
        /// Returns the manager's sequence without ToArray, so it is not enumerated here.
        /// </summary>
        public IEnumerable<CYOrg> AddOrgs(string parentOrgID, IEnumerable<CYOrg> newOrgs)
        {
            return AuthorizationManager.ManagerInstance().AddOrgs(parentOrgID, newOrgs);
        }

        /// <summary>
        /// The bool result comes from the manager as is.
        /// </summary>
        public bool UpdateOrgs(IEnumerable<CYOrg> orgs)
        {
            return AuthorizationManager.ManagerInstance().UpdateOrgs(orgs);
        }

        public bool DeleteOrgs(IEnumerable<CYOrg> orgs)
        {
            return AuthorizationManager.ManagerInstance().DeleteOrgs(orgs);
        }

        /// <summary>
        /// The ids arrive as one string and are not split or checked here.
        /// </summary>
        public bool DeleteOrgsByIds(string orgIds)
        {
            return AuthorizationManager.ManagerInstance().DeleteOrgsByIds(orgIds);
        }

        /// <summary>
        /// orgSort is an int here, unlike the string orgSort taken by GetOrgChildren.
        /// </summary>
        public CYOrg[] GetDepartByLegalOrgIdAndUserId(string orgId, string userId, int orgSort)
        {
            return AuthorizationManager.ManagerInstance().GetDepartByLegalOrgIdAndUserId(orgId, userId, orgSort).ToArray();
        }

        public CYOrg[] GetLegalOrgByUserId(string userId)
        {
            return AuthorizationManager.ManagerInstance().GetLegalOrgByUserId(userId).ToArray();
        }

        /// <summary>
        /// isReturnDuty is passed through and is not looked at here.
        /// </summary>
        public UserDutyOrg[] GetUserDutyOrg(string userId, bool isReturnDuty)
        {
            return AuthorizationManager.ManagerInstance().GetUserDutyOrg(userId, isReturnDuty).ToArray();
        }

        /// <summary>
        /// Looks the user up by user name; GetUserByID below looks the user up by id.
        /// </summary>
        public CYUser GetUser(string UserName)
        {
            return AuthorizationManager.ManagerInstance().GetUser(UserName);
        }

        public CYUser GetUserByID(string userID)
        {
            return AuthorizationManager.ManagerInstance().GetUserByID(userID);
        }

        public CYUser[] GetUsersByOrg(string OrgID)
        {
            return AuthorizationManager.ManagerInstance().GetUsersByOrg(OrgID).ToArray();
        }

        public CYUser[] GetUsersByEmployeeName(string employeeName, string orgID, string dutyID)
        {
            return AuthorizationManager.ManagerInstance().GetUsersByEmployeeName(employeeName, orgID, dutyID).ToArray();
        }

        /// <summary>
        /// Returns an array even though only one employee id is given.
        /// </summary>
        public CYUser[] GetUserByEmployeeID(string employeeId)
        {
            return AuthorizationManager.ManagerInstance().GetUserByEmployeeID(employeeId).ToArray();
        }

        /// <summary>
        /// Returns the manager's result for the added users as an array.
        /// </summary>
        public CYUser[] AddUsers(CYUser[] newUsers)
        {
            return AuthorizationManager.ManagerInstance().AddUsers(newUsers).ToArray();
        }

        /// <summary>
        /// The array is passed to the manager without being copied or checked.
        /// </summary>
        public bool UpdateUsers(CYUser[] users)
        {
            return AuthorizationManager.ManagerInstance().UpdateUsers(users);
        }

        public bool DeleteUsers(CYUser[] users)
        {
            return AuthorizationManager.ManagerInstance().DeleteUsers(users);
        }

        /// <summary>
        /// Both passwords go to the manager as given. Nothing is compared or changed here.
        /// </summary>
        public bool UpdatePWD(string userID, string oldPWD, string newPWD)
        {
            return AuthorizationManager.ManagerInstance().UpdatePWD(userID, oldPWD, newPWD);
        }

        /// <summary>
        /// Forwards the user, org and duty ids in the same order.
        /// </summary>
        public bool SetUserLoginOrgDuty(string userID, string orgID, string dutyID)
        {
            return AuthorizationManager.ManagerInstance().SetUserLoginOrgDuty(userID, orgID, dutyID);
        }

        /// <summary>
        /// Copies the employees found for the organisation into an array.
        /// </summary>
        public CYEmployee[] GetEmployeesByOrg(string OrgID)
        {
            return AuthorizationManager.ManagerInstance().GetEmployeesByOrg(OrgID).ToArray();
        }

        public CYEmployee[] GetEmployeesByID(string employeeId)
        {
            return AuthorizationManager.ManagerInstance().GetEmployeesByID(employeeId).ToArray();
        }

        /// <summary>
        /// Returns the manager's result for the new employees as an array.
        /// </summary>
        public CYEmployee[] AddEmployees(CYEmployee[] newEmployees)
        {
            return AuthorizationManager.ManagerInstance().AddEmployees(newEmployees).ToArray();
        }

        public bool UpdateEmployees(CYEmployee[] employees)
        {
            return AuthorizationManager.ManagerInstance().UpdateEmployees(employees);
        }

        public bool DeleteEmployees(CYEmployee[] employees)
        {
            return AuthorizationManager.ManagerInstance().DeleteEmployees(employees);
        }

        /// <summary>
        /// The ids are one string, passed through without splitting.
        /// </summary>
        public bool DeleteEmployeesByIds(string employeeIds)
        {
            return AuthorizationManager.ManagerInstance().DeleteEmployeesByIds(employeeIds);
        }

        /// <summary>
        /// Both filters are passed through unchanged.
        /// </summary>
        public CYDuty[] GetAllDuty(string dutyName, string orgID)
        {
            return AuthorizationManager.ManagerInstance().GetAllDuty(dutyName, orgID).ToArray();
        }

        public CYDuty[] GetDutyByOrg(string OrgID)
        {
            return AuthorizationManager.ManagerInstance().GetDutyByOrg(OrgID).ToArray();
        }

        public CYDuty[] GetDutyByUser(string userId)
        {
            return AuthorizationManager.ManagerInstance().GetDutyByUser(userId).ToArray();
        }

        /// <summary>
        /// Returns the manager's result for the added duties as an array.
        /// </summary>
        public CYDuty[] AddDuties(CYDuty[] newDuties)
        {
            return AuthorizationManager.ManagerInstance().AddDuties(newDuties).ToArray();
        }

        public bool UpdateDuties(CYDuty[] Duties)
        {
            return AuthorizationManager.ManagerInstance().UpdateDuties(Duties);
        }

        public bool DeleteDuties(CYDuty[] Duties)
        {
            return AuthorizationManager.ManagerInstance().DeleteDuties(Duties);
        }

        /// <summary>
        /// The ids are one string, passed through without splitting.
        /// </summary>
        public bool DeleteDutiesByIds(string dutyIds)
        {
            return AuthorizationManager.ManagerInstance().DeleteDutiesByIds(dutyIds);
        }

        /// <summary>
        /// Copies the user's claims into an array.
        /// </summary>
        public CYClaim[] GetClaimsByUserId(string UserID)
        {
            return AuthorizationManager.ManagerInstance().GetClaimsByUserId(UserID).ToArray();
        }

        public CYClaim[] GetClaimsBySetId(string ClaimSetID)
        {
            return AuthorizationManager.ManagerInstance().GetClaimsBySetId(ClaimSetID).ToArray();
        }

        /// <summary>
        /// Each element comes back typed as object, so callers have to cast it themselves.
        /// </summary>
        public object[] GetResourceObject(ResourceType resType, string ResourceIDs)
        {
            // 契约不给出资源对象的类型
return AuthorizationManager.ManagerInstance().GetResourceObject<object>(resType, ResourceIDs).ToArray();
        }

        /// <summary>
        /// identityType here is the IdentityType enum and comes second.
        /// </summary>
        public CYClaimList[] GetClaimListByResourceType(string identityId, IdentityType identityType, string resourceTypeId)
        {
            return AuthorizationManager.ManagerInstance().GetClaimListByResourceType(identityId, identityType, resourceTypeId).ToArray();
        }

        /// <summary>
        /// Unlike the method above, identityType arrives as a string and is the first argument.
        /// </summary>
        public CYClaimList[] GetClaimListByIdentityAndResourceType(string identityType, string identityId, string resourceTypeId)
        {
            return AuthorizationManager.ManagerInstance().GetClaimListByIdentityAndResourceType(identityType, identityId, resourceTypeId).ToArray();
        }

        /// <summary>
        /// All five arguments keep their order, and the manager's bool is returned.
        /// </summary>
        public bool AddRight(IdentityType identityType, string identityId, ResourceType resourceType, string resourceId, RightType claimRight)
        {
            return AuthorizationManager.ManagerInstance().AddRight(identityType, identityId, resourceType, resourceId, claimRight);
        }

        /// <summary>
        /// The argument order here puts identityID before identityType, unlike AddRight.
        /// </summary>
        public bool DeleteRight(string identityID, IdentityType identityType, ResourceType resourceType, string resourceId)
        {
            return AuthorizationManager.ManagerInstance().DeleteRight(identityID, identityType, resourceType, resourceId);
        }

        public bool DeleteAllRightByResource(string identityId, IdentityType identityType, ResourceType resourceType)
        {
            return AuthorizationManager.ManagerInstance().DeleteAllRightByResource(identityId, identityType, resourceType);
        }

        public bool DeleteAllRight(string identityID, IdentityType identityType)
        {
            return AuthorizationManager.ManagerInstance().DeleteAllRight(identityID, identityType);
        }

        /// <summary>
        /// Every entry is processed, even after one fails, because &amp;= does not short-circuit.
        /// Entries whose ActionType is neither AddRight nor DeleteRight are skipped and leave the
        /// result unchanged. An empty array returns true. Example: add succeeds, delete fails, add
        /// succeeds gives true &amp; true &amp; false &amp; true = false, and all three calls are
        /// still made.
        /// </summary>
        public bool OperationRightByBatch(RightEntity[] rights)
        {
            bool result = true;
            foreach (RightEntity right in rights)
            {
                if (right.ActionType == RightActionType.AddRight)
                {
                    result &= AuthorizationManager.ManagerInstance().AddRight(right.IdentityType, right.IdentityID, right.ResourceType, right.ResourceID, right.ClaimRight);
                }
                else if (right.ActionType == RightActionType.DeleteRight)
                {
                    result &= AuthorizationManager.ManagerInstance().DeleteRight(right.IdentityID, right.IdentityType, right.ResourceType, right.ResourceID);
                }
            }
            return result;
        }

        /// <summary>
        /// Both id lists are single strings, passed in the order new, then old.
        /// </summary>
        public bool CopyTaskTemplateRights(string newTaskTemplateIDs, string oldTaskTemplateIDs)
        {
            return AuthorizationManager.ManagerInstance().CopyTaskTemplateRights(newTaskTemplateIDs, oldTaskTemplateIDs);
        }

        public bool UpdateClaim(CYClaim claim)
        {
            return AuthorizationManager.ManagerInstance().UpdateClaim(claim);
        }

        /// <summary>
        /// The identity type arrives as an int here, not as the IdentityType enum.
        /// </summary>
        public CYClaim GetClaim(int IdentityType, string IdentityId)
        {
            return AuthorizationManager.ManagerInstance().GetClaim(IdentityType, IdentityId);
        }

        /// <summary>
        /// Both ids are forwarded unchanged, and the duties are copied into an array.
        /// </summary>
        public CYUserDuty[] GetUserDuty(string userId, string orgId)
        {
            return AuthorizationManager.ManagerInstance().GetUserDuty(userId, orgId).ToArray();
        }

        public CYUserDuty[] GetUserDutyByEmployeeId(string employeeId)
        {
            return AuthorizationManager.ManagerInstance().GetUserDutyByEmployeeId(employeeId).ToArray();
        }

        /// <summary>
        /// Forwards the whole array in one call and returns the manager's bool.
        /// </summary>
        public bool AddUserDuties(CYUserDuty[] userDutys)
        {
            return AuthorizationManager.ManagerInstance().AddUserDuties(userDutys);
        }

        /// <summary>
        /// dutyIds is one string, passed through without splitting.
        /// </summary>
        public bool DelUserDuties(string orgId, string userId, string dutyIds)
        {
            return AuthorizationManager.ManagerInstance().DelUserDuties(orgId, userId, dutyIds);
        }

        public ApproveIdeaPermission[] GetApproveIdeaPermissions(string wfTaskTempalteID)
        {
            return AuthorizationManager.ManagerInstance().GetApproveIdeaPermissions(wfTaskTempalteID).ToArray();
        }

        /// <summary>
        /// The three codes are forwarded unchanged, and the manager's string is returned as is.
        /// </summary>
        public string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode, string oaPlatID)
        {
            return AuthorizationManager.ManagerInstance().GetUserCodeBYExternalUserCode(externalUserCode, userMappingTypeCode, oaPlatID);
        }

        /// <summary>
        /// The manager's string is returned unmodified. endDate and the OrgNature value are
        /// forwarded without any checks here.
        /// </summary>
        public string CheckOrgCodeIsRight(string orgId, string pOrdId, OrgNature orgSort, string orgCode, DateTime endDate)
        {
            return AuthorizationManager.ManagerInstance().CheckOrgCodeIsRight(orgId, pOrdId, orgSort, orgCode, endDate);
        }

        public string CheckDutyCodeIsRight(string dutyId, string dutyCode)
        {
            return AuthorizationManager.ManagerInstance().CheckDutyCodeIsRight(dutyId, dutyCode);
        }

        /// <summary>
        /// The manager's string is returned unmodified.
        /// </summary>
        public string CheckEmployeeCodeIsRight(string employeeId, string employeeCode, string orgId, DateTime endDate)
        {
            return AuthorizationManager.ManagerInstance().CheckEmployeeCodeIsRight(employeeId, employeeCode, orgId, endDate);
        }

        public string CheckUserNameIsRight(string userId, string userName)
        {
            return AuthorizationManager.ManagerInstance().CheckUserNameIsRight(userId, userName);
        }

        public string CheckBudgetIndicatorCodeIsRight(string budgetId, string budgetCode, DateTime endDate)
        {
            return AuthorizationManager.ManagerInstance().CheckBudgetIndicatorCodeIsRight(budgetId, budgetCode, endDate);
        }

        public string CheckbusinessCodeIsRight(string wFBisTypeID, string wFBisTypeCode)
        {
            return AuthorizationManager.ManagerInstance().CheckbusinessCodeIsRight(wFBisTypeID, wFBisTypeCode);
        }

        /// <summary>
        /// Takes no filter and copies every sort the manager returns into an array.
        /// </summary>
        public CYDictSort[] GetDictSort()
        {
            return AuthorizationManager.ManagerInstance().GetDictSort().ToArray();
        }

        public string CheckDictSortCodeIsRight(string DictSortID, string DictSortCode)
        {
            return AuthorizationManager.ManagerInstance().CheckDictSortCodeIsRight(DictSortID, DictSortCode);
        }

        public string CheckDictItemCodeIsRight(string DictSortID, string DictItemID, string DictItemCode)
        {
            return AuthorizationManager.ManagerInstance().CheckDictItemCodeIsRight(DictSortID, DictItemID, DictItemCode);
        }

        /// <summary>
        /// IsEnableOnly is passed through, and the items are copied into an array.
        /// </summary>
        public CYDictItem[] GetDictItemsBySortIdOrPId(string dictSortId, string Pid, bool IsEnableOnly)
        {
            return AuthorizationManager.ManagerInstance().GetDictItemsBySortIdOrPId(dictSortId, Pid, IsEnableOnly).ToArray();
        }

        /// <summary>
        /// isDtlStand is a string here, not a bool, and is forwarded as is.
        /// </summary>
        public CYDictItem[] GetDictItem(string dictSortID, string isDtlStand)
        {
            return AuthorizationManager.ManagerInstance().GetDictItem(dictSortID, isDtlStand).ToArray();
        }

        public bool AddDictSort(CYDictSort dicSort)
        {
            return AuthorizationManager.ManagerInstance().AddDictSort(dicSort);
        }

        public bool AddDictItem(CYDictItem dicItem)
        {
            return AuthorizationManager.ManagerInstance().AddDictItem(dicItem);
        }

        public bool UpdateDictSort(CYDictSort dicSort)
        {
            return AuthorizationManager.ManagerInstance().UpdateDictSort(dicSort);
        }

        public bool UpdateDictItem(CYDictItem dicItem)
        {
            return AuthorizationManager.ManagerInstance().UpdateDictItem(dicItem);
        }

        public bool DelDictSort(string sortIds)
        {
            return AuthorizationManager.ManagerInstance().DelDictSort(sortIds);
        }

        public bool DelDictItem(string itemIDs)
        {
            return AuthorizationManager.ManagerInstance().DelDictItem(itemIDs);
        }

        /// <summary>
        /// dicItemIds is one string, forwarded without splitting.
        /// </summary>
        public bool AddCommDictItemSet(string orgID, string resourceTypeID, string dicItemIds)
        {
            return AuthorizationManager.ManagerInstance().AddCommDictItemSet(orgID, resourceTypeID, dicItemIds);
        }

        public CYDictItem[] GetCommDictItemSetByOrgID(string orgid, string resourceTypeID)
        {
            return AuthorizationManager.ManagerInstance().GetCommDictItemSetByOrgID(orgid, resourceTypeID).ToArray();
        }

        /// <summary>
        /// Forwards all three filters and copies the items into an array.
        /// </summary>
        public CYDictItem[] GetAllDicItemByOrgID(string orgid, string resourceTypeID, string pid)
        {
            return AuthorizationManager.ManagerInstance().GetAllDicItemByOrgID(orgid, resourceTypeID, pid).ToArray();
        }

        public ResourceTypeClass[] GetAllResourceType()
        {
            return AuthorizationManager.ManagerInstance().GetAllResourceType().ToArray();
        }

        public FinancialAccount[] GetFinancialInfo(string pId, int year, string userId)
        {
            return AuthorizationManager.ManagerInstance().GetFinancialInfo(pId, year, userId).ToArray();
        }

        /// <summary>
        /// p goes by ref, so paging values the manager sets come back to the caller.
        /// </summary>
        public BudgeAccountSet[] GetBudgetAccountSets(int year, string userId, ref PagingClass p)
        {
            return AuthorizationManager.ManagerInstance().GetBudgetAccountSets(year, userId, ref p).ToArray();
        }

        public BudgeAccountSet[] GetBudgetAccountSetsByPId(int year, string userId, string pId)
        {
            return AuthorizationManager.ManagerInstance().GetBudgetAccountSetsByPId(year, userId, pId).ToArray();
        }

        public bool AddBudgetAccountSet(BudgeAccountSet budgetAccountSet)
        {
            return AuthorizationManager.ManagerInstance().AddBudgetAccountSet(budgetAccountSet);
        }

        public bool UpdateBudgetAccountSet(BudgeAccountSet budgetAccountSet)
        {
            return AuthorizationManager.ManagerInstance().UpdateBudgetAccountSet(budgetAccountSet);
        }

        public bool DeleteBudgetAccountSet(string Id)
        {
            return AuthorizationManager.ManagerInstance().DeleteBudgetAccountSet(Id);
        }

        /// <summary>
        /// Returns the manager's sequence unchanged, without ToArray.
        /// </summary>
        public IEnumerable<AssistSet> GetExistAuxiliarySort(string budgetAccountId)
        {
            return AuthorizationManager.ManagerInstance().GetExistAuxiliarySort(budgetAccountId);
        }

        public IEnumerable<AssistSet> GetAuxiliaryList(int year, string userId, string budgetId, string pId)
        {
            return AuthorizationManager.ManagerInstance().GetAuxiliaryList(year, userId, budgetId, pId);
        }

        /// <summary>
        /// The caller's sequence is handed to the manager without being enumerated here.
        /// </summary>
        public bool SaveAuxiliaryBudgetMapping(IEnumerable<AssistSet> assisetList)
        {
            return AuthorizationManager.ManagerInstance().SaveAuxiliaryBudgetMapping(assisetList);
        }

        public CYFunc[] GetAllFuncs()
        {
            return AuthorizationManager.ManagerInstance().GetAllFuncs().ToArray();
        }

        public CYFunc[] GetFuncRightByIdentityIDAndType(string identityId, IdentityType identityType)
        {
            return AuthorizationManager.ManagerInstance().GetFuncRightByIdentityIDAndType(identityId, identityType).ToArray();
        }

        /// <summary>
        /// The arguments go in the order user, duty, org.
        /// </summary>
        public UserFunc[] GetFuncRightByUserIDAndOrgIDAndDutyID(string userId, string dutyId, string orgId)
        {
            return AuthorizationManager.ManagerInstance().GetFuncRightByUserIDAndOrgIDAndDutyID(userId, dutyId, orgId).ToArray();
        }

        /// <summary>
        /// The order here is user, org, duty, which differs from the method above.
        /// </summary>
        public UserFunc[] GetFuncWestMenuByUserIDAndOrgID(string userId, string orgId, string dutyId)
        {
            return AuthorizationManager.ManagerInstance().GetFuncWestMenuByUserIDAndOrgID(userId, orgId, dutyId).ToArray();
        }

        public bool UpdateUserFuncAuthorize(UserFunc[] userFuncs)
        {
            return AuthorizationManager.ManagerInstance().UpdateUserFuncAuthorize(userFuncs);
        }

        public CYFunc[] GetFuncByPID(string pFuncId)
        {
            return AuthorizationManager.ManagerInstance().GetFuncByPID(pFuncId).ToArray();
        }

        public bool UpdateFunc(CYFunc[] sysFuncs)
        {
            return AuthorizationManager.ManagerInstance().UpdateFunc(sysFuncs);
        }

        public bool DeleteFunc(string funcIds)
        {
            return AuthorizationManager.ManagerInstance().DeleteFunc(funcIds);
        }

        /// <summary>
        /// Returns the manager's sequence as given.
        /// </summary>
        public IEnumerable<SysParameter> GetSystemConfig()
        {
            return AuthorizationManager.ManagerInstance().GetSystemConfig();
        }

        public bool AddSystemConfig(IEnumerable<SysParameter> config)
        {
            return AuthorizationManager.ManagerInstance().AddSystemConfig(config);
        }

        public bool DelSystemConfig(string sysCodes)
        {
            return AuthorizationManager.ManagerInstance().DelSystemConfig(sysCodes);
        }

        public CYOAUser GetOAUser(string userId)
        {
            return AuthorizationManager.ManagerInstance().GetOAUser(userId);
        }

        public bool AddOAUser(CYOAUser[] oaUsers)
        {
            return AuthorizationManager.ManagerInstance().AddOAUser(oaUsers);
        }

        public bool DeleteOAUser(string userIds)
        {
            return AuthorizationManager.ManagerInstance().DeleteOAUser(userIds);
        }

        public bool UpdateOAUser(CYOAUser[] oaUsers)
        {
            return AuthorizationManager.ManagerInstance().UpdateOAUser(oaUsers);
        }

        /// <summary>
        /// Forwards both keys and copies the mappings into an array.
        /// </summary>
        public CYUserMappingEntity[] GetUserMapping(string userId, string mappingTypeCode)
        {
            return AuthorizationManager.ManagerInstance().GetUserMapping(userId, mappingTypeCode).ToArray();
        }

        public bool UpdateUserMapping(IEnumerable<CYUserMappingEntity> userMappings)
        {
            return AuthorizationManager.ManagerInstance().UpdateUserMapping(userMappings);
        }

        public IdentityTypeEntity[] GetIdentityTypeByIdentityTypeCode(string identitTypeCode)
        {
            return AuthorizationManager.ManagerInstance().GetIdentityTypeByIdentityTypeCode(identitTypeCode).ToArray();
        }

        /// <summary>
        /// pc goes by ref like the other paged calls, and keyWords is passed last.
        /// </summary>
        public IdentityList[] GetIdentityListByIdentityType(string resourceTypeID, ref PagingClass pc, string keyWords)
        {
            return AuthorizationManager.ManagerInstance().GetIdentityListByIdentityType(resourceTypeID, ref pc, keyWords).ToArray();
        }

        public CYDictItem[] GetExpenseTree(string pID)
        {
            return AuthorizationManager.ManagerInstance().GetExpenseTree(pID).ToArray();
        }

        public ExpenseItemCase[] GetExpenseItemCase(string expenseItemID, string orgID)
        {
            return AuthorizationManager.ManagerInstance().GetExpenseItemCase(expenseItemID, orgID).ToArray();
        }

        public bool AddExpenseItemCase(ExpenseItemCase expenseItemCase)
        {
            return AuthorizationManager.ManagerInstance().AddExpenseItemCase(expenseItemCase);
        }

        public bool DeleteExpenseItemCase(string ids)
        {
            return AuthorizationManager.ManagerInstance().DeleteExpenseItemCase(ids);
        }

        /// <summary>
        /// Returned without ToArray, so the sequence is whatever the manager produced.
        /// </summary>
        public IEnumerable<ExpenseStand> GetExpenseStand(string expenseItemID, string orgID)
        {
            return AuthorizationManager.ManagerInstance().GetExpenseStand(expenseItemID, orgID);
        }

        public bool AddExpenseStand(ExpenseStand expenseStand)
        {
            return AuthorizationManager.ManagerInstance().AddExpenseStand(expenseStand);
        }

        public bool DeleteExpenseStand(string ids)
        {
            return AuthorizationManager.ManagerInstance().DeleteExpenseStand(ids);
        }

        /// <summary>
        /// The parameter dictionary goes to the manager untouched, and the DataTable comes back as
        /// built there.
        /// </summary>
        public DataTable GetTravelStandard(IDictionary parameters)
        {
            return AuthorizationManager.ManagerInstance().GetTravelStandard(parameters);
        }

        public bool DeleteTravelDetails(string ids)
        {
            return AuthorizationManager.ManagerInstance().DeleteTravelDetails(ids);
        }

        /// <summary>
        /// checkResult is by ref, so a value the manager assigns reaches the caller along with the
        /// bool.
        /// </summary>
        public bool SaveTravelInfo(ref string checkResult, string[] formInfo)
        {
            return AuthorizationManager.ManagerInstance().SaveTravelInfo(ref checkResult, formInfo);
        }

        /// <summary>
        /// Copies the manager's tables into an array.
        /// </summary>
        public DataTable[] GetTravelFormInfo(IDictionary parameters)
        {
            return AuthorizationManager.ManagerInstance().GetTravelFormInfo(parameters).ToArray();
        }

        public OAServer[] GetOAServer(string oaPlatID)
        {
            return AuthorizationManager.ManagerInstance().GetOAServer(oaPlatID).ToArray();
        }

        public bool DeleteOAServer(string ids)
        {
            return AuthorizationManager.ManagerInstance().DeleteOAServer(ids);
        }

        public bool UpdateOAServer(OAServer[] oaServer)
        {
            return AuthorizationManager.ManagerInstance().UpdateOAServer(oaServer);
        }

        /// <summary>
        /// All three arguments are strings and are forwarded unchanged.
        /// </summary>
        public bool ImPortOADepartmensAndUsers(string oaServer, string deps, string users)
        {
            return AuthorizationManager.ManagerInstance().ImPortOADepartmensAndUsers(oaServer, deps, users);
        }
    }
}
