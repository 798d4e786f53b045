/*
 * Declares the service contract for organizations, users, employees, duties, claims, rights, data
 * dictionaries, budget account sets, functions, system settings, OA users and servers, user
 * mappings and expense settings, and holds no state or logic. Many reads return an IEnumerable of
 * a record type, and many writes return a single bool for a whole collection or record. Several
 * deletes take every ID packed into one string instead of a collection. Three queries take a
 * PagingClass by ref, so the implementation can write paging data back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// Every member is bodiless, so an implementing class must supply all of them. Adding a member
    /// here breaks each existing implementer until it adds that member too.
    /// </summary>
    public interface IAuthorizationManager
    {
        #region 组织机构管理

        /// <summary>
        /// Takes a user ID, not an organization ID, and returns one CYOrg rather than a list;
        /// GetUserDept has the same shape.
        /// </summary>
        CYOrg GetOrg(string userId);

        /// <summary>
        /// 用于突破机构未选择的步骤，单位报销，有用。单位人员可不选机构
        /// </summary>
        CYOrg GetOrgByUserDutyOrgId(string userDutyOrgId);


        CYOrg GetUserDept(string userId);

        /// <summary>
        /// orgSort is a string here, while GetDepartByLegalOrgIdAndUserId takes it as an int and
        /// CheckOrgCodeIsRight takes it as OrgNature, so callers convert between the three forms;
        /// for example, OrgNature.项目部 is 2.
        /// </summary>
        IEnumerable<CYOrg> GetOrgChildren(string parentOrgID, string keyWord, string orgSort);

        /// <summary>
        /// PagingClass is passed by ref, so the implementation may change or replace the caller's
        /// object. The argument must be an assigned variable or field, never a property.
        /// </summary>
        IEnumerable<CYOrg> GetUserOrgs(string pOrgId, ref PagingClass pc);

        /// <summary>
        /// This overload keys on a user ID, while the paged overload keys on a parent organization
        /// ID. Choosing an overload by its arguments therefore also changes what the string means.
        /// </summary>
        IEnumerable<CYOrg> GetUserOrgs(string UserId);

        IEnumerable<CYOrg> GetUserOrgsByUserDutyOrgId(string userDutyOrgId);

        IEnumerable<CYOrg> GetParentAllChildOrgs(string orgId);

        /// <summary>
        /// One parentOrgID serves the whole newOrgs collection. The result is a CYOrg collection
        /// rather than a bool, unlike UpdateOrgs and DeleteOrgs.
        /// </summary>
        IEnumerable<CYOrg> AddOrgs(string parentOrgID,
            IEnumerable<CYOrg> newOrgs);

        /// <summary>
        /// A single bool covers the whole collection, so false does not say which item failed; the
        /// same holds for the other collection writes.
        /// </summary>
        bool UpdateOrgs(IEnumerable<CYOrg> orgs);

        bool DeleteOrgs(IEnumerable<CYOrg> orgs);

        /// <summary>
        /// All IDs travel in one string, and the separator is fixed by the implementation, so build
        /// the string to match it.
        /// </summary>
        bool DeleteOrgsByIds(string orgIds);

        IEnumerable<CYOrg> GetDepartByLegalOrgIdAndUserId(string orgId, string userId, int orgSort);

        IEnumerable<CYOrg> GetLegalOrgByUserId(string orgId);

        #endregion

        #region 用户、员工、岗位管理

        /// <summary>
        /// isReturnDuty defaults to false. C# compiles a default value into each call site
        /// according to the static type used, so a changed default here reaches callers only after
        /// they are rebuilt.
        /// </summary>
        IEnumerable<UserDutyOrg> GetUserDutyOrg(string userId, bool isReturnDuty = false);

        CYUser GetUser(string UserName);

        CYUser GetUserByID(string userID);

        IEnumerable<CYUser> GetUsersByEmployeeName(string employeeName, string orgID, string dutyID);

        /// <summary>
        /// 根据人员ID获取用户列表
        /// </summary>
        IEnumerable<CYUser> GetUserByEmployeeID(string employeeId);

        /// <summary>
        /// 根据机构获取用户列表
        /// </summary>
        IEnumerable<CYUser> GetUsersByOrg(string OrgID);

        /// <summary>
        /// Like AddOrgs, AddEmployees and AddDuties, this returns the users as a collection instead
        /// of a bool.
        /// </summary>
        IEnumerable<CYUser> AddUsers(IEnumerable<CYUser> newUsers);

        bool UpdateUsers(IEnumerable<CYUser> users);

        bool DeleteUsers(IEnumerable<CYUser> users);

        /// <summary>
        /// dutyID defaults to an empty string, so a call that names only the user and organization
        /// compiles; what an empty value selects is up to the implementation.
        /// </summary>
        bool SetUserLoginOrgDuty(string userID, string orgID, string dutyID = "");


        /// <summary>
        /// 获取机构的员工
        /// </summary>
        IEnumerable<CYEmployee> GetEmployeesByOrg(string OrgID);

        /// <summary>
        /// Returns a collection even though it is given a single employee ID.
        /// </summary>
        IEnumerable<CYEmployee> GetEmployeesByID(string employeeId);

        IEnumerable<CYEmployee> AddEmployees(IEnumerable<CYEmployee> newEmployees);

        bool UpdateEmployees(IEnumerable<CYEmployee> employees);

        bool DeleteEmployees(IEnumerable<CYEmployee> employees);

        bool DeleteEmployeesByIds(string employeIds);

        /// <summary>
        /// Takes the old password alongside the new one, so a caller must have the old password to
        /// change it through this member.
        /// </summary>
        bool UpdatePWD(string userID, string oldPWD, string newPWD);

        IEnumerable<CYDuty> GetAllDuty(string dutyName, string orgID);

        IEnumerable<CYDuty> GetDutyByOrg(string OrgID);

        IEnumerable<CYDuty> GetDutyByUser(string userId);

        IEnumerable<CYDuty> AddDuties(IEnumerable<CYDuty> newDuties);

        bool UpdateDuties(IEnumerable<CYDuty> Duties);

        bool DeleteDuties(IEnumerable<CYDuty> Duties);

        bool DeleteDutiesByIds(string dutyIds);

        bool AddUserDuties(IEnumerable<CYUserDuty> userDutys);

        /// <summary>
        /// Unlike AddUserDuties, which takes CYUserDuty records, this removes duties by
        /// organization, user and a string of duty IDs. It takes organization before user, while
        /// GetUserDuty takes user before organization; both are strings, so swapping them compiles
        /// without warning.
        /// </summary>
        bool DelUserDuties(string OrgId, string userId, string dutyIds);

        IEnumerable<CYUserDuty> GetUserDuty(string userId, string OrgId);

        /// <summary>
        /// 根据employeeId获取用户岗位列表
        /// </summary>
        /// <param name="employeeId">员工Id</param>
        IEnumerable<CYUserDuty> GetUserDutyByEmployeeId(string employeeId);

        /// <summary>
        /// 根据OA外部用户CODE获得外部用户映射
        /// </summary>
        string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode,string oaPlatID);

        #endregion

        #region 数字签名

        /// <summary>
        /// 取得指定用户对当前时间的数字签名集
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>个人数字签名集合</returns>
        IEnumerable<CYClaim> GetClaimsByUserId(string UserID);

        /// <summary>
        /// 取得指定签名集对应的数字签名集合
        /// </summary>
        /// <param name="ClaimSetID">选取用于验证的次级身份安全认证列表集ID</param>
        /// <returns>数字签名集合</returns>
        IEnumerable<CYClaim> GetClaimsBySetId(string ClaimSetID);
        #endregion

        #region 通过资源取得资源资源对象

        /// <param name="resType">资源类型</param>
        /// <param name="ResourceIDs">资源ID</param>
        /// <typeparam name="T">资源类型实体对象</typeparam>
        /// <returns>云办公系统的各类资源对象实体</returns>
        IEnumerable<T> GetResourceObject<T>(ResourceType resType, string ResourceIDs);

        #endregion

        #region 安全认证数据集

        /// <summary>
        /// 获取安全认证数据集（根据资源类型）
        /// </summary>
        IEnumerable<CYClaimList> GetClaimListByResourceType(string identityId, IdentityType identityType, string resourceTypeId);

        /// <summary>
        /// 组装安全认证数据集
        /// </summary>
        /// <param name="identityType">身份类型</param>
        /// <param name="identityId">身份ID</param>
        /// <param name="resourceId">资源</param>
        /// <param name="claimRight">权限</param>
        bool AddRight(IdentityType identityType, string identityId, ResourceType resourceType, string resourceId, RightType claimRight);

        /// <summary>
        /// 删除权限信息
        /// </summary>
        /// <param name="identityId">身份标识ID</param>
        /// <param name="identityType">身份类型</param>
        /// <param name="resourceType">资源类型</param>
        /// <param name="resourceId">资源标识ID</param>
        bool DeleteRight(string identityId, IdentityType identityType, ResourceType resourceType, string resourceId);

        /// <summary>
        /// The widest of the three right deletes: DeleteRight names one resource,
        /// DeleteAllRightByResource names one resource type, and this names neither.
        /// </summary>
        bool DeleteAllRight(string identityId, IdentityType identityType);

        bool DeleteAllRightByResource(string identityId, IdentityType identityType, ResourceType resourceType);

        /// <summary>
        /// 根据身份权限筛选资源
        /// </summary>
        IEnumerable<CYClaimList> GetClaimListByIdentityAndResourceType(string identityType, string identityId, string resourceTypeId = "");
        #endregion

        #region 任务授权管理

        /// <summary>
        /// Both arguments are ID lists packed into strings; how new and old entries pair up is set
        /// by the implementation.
        /// </summary>
        bool CopyTaskTemplateRights(string newTaskTemplateIDs, string oldTaskTemplateIDs);

        IEnumerable<ApproveIdeaPermission> GetApproveIdeaPermissions(string wfTaskTempalteID);

        #endregion

        bool UpdateClaim(CYClaim claim);

        /// <summary>
        /// Takes the identity type as an int, unlike the rights methods that take IdentityType, so
        /// callers cast; for example, (int)IdentityType.Org gives 2 and (int)IdentityType.UserDuty
        /// gives 3.
        /// </summary>
        CYClaim GetClaim(int IdentityType, string IdentityId);


        #region 基础数据维护（组织机构，员工，岗位，用户，预算指标）

        /// <summary>
        /// Like the other Check...IsRight methods, this returns a string rather than a bool. The
        /// texts it can return are defined by the implementation, so callers compare against those.
        /// </summary>
        string CheckOrgCodeIsRight(string orgId, string pOrdId, OrgNature orgSort, string orgCode, DateTime endDate);

        string CheckDutyCodeIsRight(string dutyId, string dutyCode);

        //校验员工唯一性
        string CheckEmployeeCodeIsRight(string employeeId, string employeeCode, string orgId, DateTime endDate);

        string CheckUserNameIsRight(string userId, string userName);

        string CheckBudgetIndicatorCodeIsRight(string budgetId, string budgetCode, DateTime endDate);

        #endregion

        string CheckbusinessCodeIsRight(string wFBisTypeID, string wFBisTypeCode);

        #region 业务数据字典树

        #region 数据字典类别

        /// <summary>
        /// 获取所有的数据字典
        /// </summary>
        IEnumerable<CYDictSort> GetDictSort();

        string CheckDictSortCodeIsRight(string DictSortID, string DictSortCode);

        string CheckDictItemCodeIsRight(string DictSortID, string DictItemID, string DictItemCode);

        /// <summary>
        /// 根据数据类id和父id获取数据
        /// </summary>
        IEnumerable<CYDictItem> GetDictItemsBySortIdOrPId(string dictSortId, string Pid, bool IsEnableOnly);

        /// <summary>
        /// isDtlStand is a string, not a bool, and the values it accepts come from the
        /// implementation.
        /// </summary>
        IEnumerable<CYDictItem> GetDictItem(string dictSortID, string isDtlStand);

        /// <summary>
        /// Dictionary sorts and items are added and updated one record at a time but deleted
        /// through strings of IDs.
        /// </summary>
        bool AddDictSort(CYDictSort dicSort);

        bool AddDictItem(CYDictItem dicItem);

        bool UpdateDictSort(CYDictSort dicSort);

        bool UpdateDictItem(CYDictItem dicItem);

        bool DelDictSort(string sortIds);

        bool DelDictItem(string itemIDs);

        #endregion

        #region 业务数据字典树设置

        /// <summary>
        /// Takes all dictionary item IDs in one string; GetCommDictItemSetByOrgID reads them back
        /// by the same organization and resource type pair.
        /// </summary>
        bool AddCommDictItemSet(string orgID, string resourceTypeID, string dicItemIds);

        //机构获取匹配的业务数据字典树
        IEnumerable<CYDictItem> GetCommDictItemSetByOrgID(string orgid, string resourceTypeID);

        /// <summary>
        /// Adds a parent ID pid to that same organization and resource type pair.
        /// </summary>
        IEnumerable<CYDictItem> GetAllDicItemByOrgID(string orgid, string resourceTypeID, string pid);
        #endregion
        #endregion

        /// <summary>
        /// 获取全部资源类型
        /// </summary>
        IEnumerable<ResourceTypeClass> GetAllResourceType();

		#region 预算会计科目管理

		///<summary>
		///获取会计科目
		///</summary>
		IEnumerable<FinancialAccount> GetFinancialInfo(string pId, int year, string userId);

        // 条件定义表相关
        #region 条件定义表相关

        /// <summary>
        /// 查询条件定义表
        /// </summary>
        /// <param name="year">会计年</param>
        /// <param name="userId">用户ID</param>
        /// <param name="p">分页信息</param>
        /// <returns></returns>
        IEnumerable<BudgeAccountSet> GetBudgetAccountSets(int year, string userId, ref PagingClass p);

        /// <summary>
        /// 根据父节点ID查询条件定义表字表（下级科目集）
        /// </summary>
        /// <param name="year">会计年</param>
        /// <param name="userId">用户ID</param>
        /// <param name="pId">父节点ID</param>
        IEnumerable<BudgeAccountSet> GetBudgetAccountSetsByPId(int year, string userId, string pId);

        /// <summary>
        /// 增加条件定义表记录
        /// </summary>
        /// <param name="budgetAccountSet">条件定义表集</param>
        bool AddBudgetAccountSet(BudgeAccountSet budgetAccountSet);

        /// <summary>
        /// 修改条件定义表记录
        /// </summary>
        /// <param name="budgetAccountSet">条件定义表集</param>
        bool UpdateBudgetAccountSet(BudgeAccountSet budgetAccountSet);

        /// <summary>
        /// 删除条件定义表记录
        /// </summary>
        /// <param name="Id">主键ID</param>
        bool DeleteBudgetAccountSet(string Id);

        /// <summary>
        /// 获取现有的辅助核算类别与预算项目（不包含档次类别）对应
        /// </summary>
        /// <param name="budgetAccountId">预算项目ID</param>
        IEnumerable<AssistSet> GetExistAuxiliarySort(string budgetAccountId);

        /// <summary>
        /// 获取辅助核算类别列表与预算项目（不包含档次类别）对应下拉列表
        /// </summary>
        /// <param name="year">会计年</param>
        /// <param name="userId">用户ID</param>
        /// <param name="budgetId">预算项目ID</param>
        /// <param name="pid">上级类别ID</param>
        IEnumerable<AssistSet> GetAuxiliaryList(int year, string userId, string budgetId, string pid);

        /// <summary>
        /// 保存辅助核算类别列表与预算项目（不包含档次类别）对应
        /// </summary>
        /// <param name="assisetList">辅助核算类别列表与预算项目集合</param>
        bool SaveAuxiliaryBudgetMapping(IEnumerable<AssistSet> assisetList);
        #endregion

        #endregion

        #region 授权管理

        /// <summary>
        /// 获取所有功能列表
        /// </summary>
        IEnumerable<CYFunc> GetAllFuncs();

        /// <summary>
        /// 根据父功能取得功能项
        /// </summary>
        IEnumerable<CYFunc> GetFuncByPID(string pFuncId);

        /// <summary>
        ///获取角色授权
        ///摘    要:根据身份Id和身份类型（组织机构、项目部、用户、角色、字典、员工等）返回授权数据集
        /// </summary>
        /// <param name="identityId">身份ID</param>
        /// <param name="identityType">身份类型</param>
        IEnumerable<CYFunc> GetFuncRightByIdentityIDAndType(string identityId, IdentityType identityType);

        /// <summary>
        /// 给用户授权时取得当前用户的授权信息
        /// </summary>
        /// <param name="userId">当前用户ID</param>
        /// <param name="dutyId">当前岗位</param>
        /// <param name="orgId">当前机构</param>
        IEnumerable<UserFunc> GetFuncRightByUserIDAndOrgIDAndDutyID(string userId, string dutyId, string orgId);


        /// <summary>
        /// 获取当前用户业务菜单栏(西菜单)
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="orgId">机构ID(为空时则获取默认机关职能岗位)</param>
        /// <param name="dutyId">岗位ID(为空时则取默认岗位)</param>
        IEnumerable<UserFunc> GetFuncWestMenuByUserIDAndOrgID(string userId, string orgId, string dutyId = "");

        /// <summary>
        /// 保存角色权限
        /// </summary>
        /// <param name="userFuncs">系统授权集</param>
        bool UpdateUserFuncAuthorize(IEnumerable<UserFunc> userFuncs);

        /// <summary>
        /// 更新功能项
        /// </summary>
        bool UpdateFunc(IEnumerable<CYFunc> sysFuncs);

        /// <summary>
        /// 删除功能项
        /// </summary>
        bool DeleteFunc(string funcIds);

        #endregion

        
        /// <summary>
        /// 获取所有系统配置项
        /// </summary>
        IEnumerable<SysParameter> GetSystemConfig();

        bool AddSystemConfig(IEnumerable<SysParameter> config);

        /// <summary>
        /// Deletes by SysParameterCode values packed into one string, while AddSystemConfig takes
        /// full SysParameter records.
        /// </summary>
        bool DelSystemConfig(string sysCodes);

        #region 机构域账号管理

        //根据域账号获取域账号对应的用户和机构信息
        CYOAUser GetOAUser(string userId);

        bool AddOAUser(IEnumerable<CYOAUser> oaUsers);

        /// <summary>
        /// OA users are added and updated as records but deleted through one string of user IDs.
        /// </summary>
        bool DeleteOAUser(string userIds);

        bool UpdateOAUser(IEnumerable<CYOAUser> oaUsers);

        #endregion

        //获取用户对应的外围系统映射列表.
        IEnumerable<CYUserMappingEntity> GetUserMapping(string userId,string mappingTypeCode);
        /// <summary>
        /// Writes the same CYUserMappingEntity type that GetUserMapping returns for a user ID and
        /// mapping type code.
        /// </summary>
        bool UpdateUserMapping(IEnumerable<CYUserMappingEntity> userMappings);

        /// <summary>
        /// identityTypeCode defaults to an empty string and is a string, not the IdentityType enum,
        /// so any conversion is left to the caller.
        /// </summary>
        IEnumerable<IdentityTypeEntity> GetIdentityTypeByIdentityTypeCode(string identityTypeCode = "");

        /// <summary>
        /// 取得所有单据的流程提醒设置权限记录
        /// </summary>
        IEnumerable<IdentityList> GetIdentityListByIdentityType(string resourceTypeID, ref PagingClass pc, string keyWords = "");




        #region 费用项目树维护 和公司管控算法
        /// <summary>
        /// Expense tree nodes come back as CYDictItem, the same type as data dictionary items,
        /// starting from parent ID pID.
        /// </summary>
        IEnumerable<CYDictItem> GetExpenseTree(string pID);

        #region 报销区分

        /// <summary>
        /// 按费用项和设置机构查询费用区分对应的是否一致性关系
        /// </summary>
        /// <param name="expenseItemID">费用项目ID</param>
        /// <param name="orgID">机构ID</param>
        IEnumerable<ExpenseItemCase> GetExpenseItemCase(string expenseItemID, string orgID);

        /// <summary>
        /// 增加记录
        /// </summary>
        /// <param name="expenseItemCase">费用区分对应一致性设置</param>
        bool AddExpenseItemCase(ExpenseItemCase expenseItemCase);

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="ids">费用区分对应ID集合</param>
        bool DeleteExpenseItemCase(string ids);

        #endregion

        #region 费用标准
        /// <summary>
        /// 按费用项和设置机构和时间范围查询费用报销标准
        /// </summary>
        /// <param name="expenseItemID">费用项目ID</param>
        /// <param name="orgID">机构ID</param>
        IEnumerable<ExpenseStand> GetExpenseStand(string expenseItemID, string orgID);

        /// <summary>
        /// 增加费用标准记录
        /// </summary>
        /// <param name="expenseStand">费用标准</param>
        bool AddExpenseStand(ExpenseStand expenseStand);

        /// <summary>
        /// 删除费用标准记录
        /// </summary>
        /// <param name="ids">费用标准ID集合</param>
        bool DeleteExpenseStand(string ids);

        /// <summary>
        /// 查询单据上住宿报销提示的标准
        /// </summary>
        /// <param name="parameters">传入参数（IDictionary 类型）</param>
        DataTable GetTravelStandard(IDictionary parameters);

        #endregion

        #region 删除出差申请单明细表
        /// <summary>
        /// 删除出差申请单明细表
        /// </summary>
        /// <param name="ids">明细ID</param>
        bool DeleteTravelDetails(string ids);

        #endregion

        #region 保存出差申请单和 费用申请单（费用摊销）
        /// <summary>
        /// 保存出差申请单和 费用申请单（费用摊销）
        /// </summary>
        /// <param name="checkResult">校验结果</param>
        /// <param name="formInfo">表单信息</param>
        /// <returns>是否保存成功</returns>
        bool SaveTravelInfo(ref string checkResult, params string[] formInfo);

        #endregion

        #region 获取出差申请单和费用申请单（费用摊销）
        /// <summary>
        /// 获取出差申请单和费用申请单（费用摊销）
        /// </summary>
        /// <param name="parameters">传入参数（IDictionary 类型）</param>
        /// <returns>出差申请单和费用摊销表单信息集</returns>
        IList<DataTable> GetTravelFormInfo(IDictionary parameters);

        #endregion

        #endregion

        #region OA服务器设置
        /// <summary>
        /// oaPlatID defaults to null, so GetOAServer() compiles with no argument;
        /// GetUserCodeBYExternalUserCode also takes an oaPlatID.
        /// </summary>
        IEnumerable<OAServer> GetOAServer(string oaPlatID =null);
        bool DeleteOAServer(string ids);
        bool UpdateOAServer(IEnumerable<OAServer> oaServer);

        /// <summary>
        /// The server, departments and users each arrive as one string, and their formats are fixed
        /// by the implementation.
        /// </summary>
        bool ImPortOADepartmensAndUsers(string oaServer, string deps, string users);
        #endregion
    }
}
