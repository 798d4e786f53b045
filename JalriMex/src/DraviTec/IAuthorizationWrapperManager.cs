using System;
using System.Collections.Generic;
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using System.Collections;
using System.Data;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// 权限对象次级管理器接口类
    /// </summary>
    public interface IAuthorizationWrapperManager
    {
        #region CYOrg

        /// <summary>
        /// Looks up a single organization for the given user ID.
        /// </summary>
        CYOrgWrapper GetOrg(string userID);
        CYOrgWrapper GetOrgByUserDutyOrgId(string userDutyOrgId);

        /// <summary>
        /// Returns the department of the given user.
        /// </summary>
        CYOrgWrapper GetUserDept(string userId);
        /// <summary>
        /// 取得所有组织层次
        /// </summary>
        /// <param name="parentOrgID">父组织层次标识</param>
        /// <param name="keyWord">缓存的查询条件</param>
        /// <param name="orgSort">查询方式</param>
        /// <returns>组织层次列表</returns>
        /// <see cref="CYOrg"/>
        IEnumerable<CYOrgWrapper> GetOrgChildren(string parentOrgID, string keyWord = "", string orgSort = "");
        IEnumerable<CYOrgWrapper> GetUserOrgs(string UserId);
        /// <summary>
        /// Paged form; pc is passed by reference so the paging data can be returned through it.
        /// </summary>
        IEnumerable<CYOrgWrapper> GetUserOrgs(string pOrgId, ref PagingClassWrapper pc);
        IEnumerable<CYOrgWrapper> GetUserOrgsByUserDutyOrgId(string userDutyOrgId);
        /// <summary>
        /// Returns all child organizations below the given organization.
        /// </summary>
        IEnumerable<CYOrgWrapper> GetParentAllChildOrgs(string orgId);
        /// <summary>
        /// New organizations are added under the given parent; the added ones are returned as
        /// wrappers.
        /// </summary>
        IEnumerable<CYOrgWrapper> AddOrgs(string parentOrgID, IEnumerable<CYOrg> newOrgs);
        bool UpdateOrgs(IEnumerable<CYOrg> orgs);
        bool DeleteOrgs(IEnumerable<CYOrg> orgs);
        /// <summary>
        /// Ids are passed as one string, not as a list.
        /// </summary>
        bool DeleteOrgsByIds(string orgIds);
        /// <summary>
        /// orgSort is an int here, while other methods take it as a string or as OrgNature.
        /// </summary>
        IEnumerable<CYOrgWrapper> GetDepartByLegalOrgIdAndUserId(string orgId, string userId, int orgSort);

        IEnumerable<CYOrgWrapper> GetLegalOrgByUserId(string userId);


        #endregion
        #region CYUserDuty

        /// <summary>
        /// Duty data is returned only when isReturnDuty is true; it defaults to false.
        /// </summary>
        IEnumerable<UserDutyOrgWrapper> GetUserDutyOrg(string userId, bool isReturnDuty = false);

        #endregion

        #region CYUser

        /// <summary>
        /// 通过用户名取得用户对象信息
        /// </summary>
        /// <param name="UserName">用户名对象</param>
        /// <returns>用户对象</returns>
        /// <see cref="CYUserWrapper"/>
        CYUserWrapper GetUser(string UserName);

        /// <summary>
        /// 通过用户ID取得用户对象信息
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>用户对象</returns>
        /// <see cref="CYUserWrapper"/>
        CYUserWrapper GetUserByID(string userID);
        /// <summary>
        /// 通过员工姓名、组织机构和职务取得用户信息
        /// </summary>
        /// <param name="employeeName">员工姓名</param>
        /// <param name="orgID">组织机构ID</param>
        /// <param name="dutyID">职务ID</param>
        /// <returns>用户对象列表</returns>
        IEnumerable<CYUserWrapper> GetUsersByEmployeeName(string employeeName, string orgID, string dutyID);

        /// <summary>
        /// 通过员工ID取得用户集合
        /// </summary>
        /// <param name="employeeId">员工ID</param>
        /// <returns>用户集合</returns>
        /// <see cref="CYUser"/>
        IEnumerable<CYUserWrapper> GetUserByEmployeeID(string employeeId);

        /// <summary>
        /// 通过组织机构ID取得用户集合
        /// </summary>
        /// <param name="OrgID">组织机构ID</param>
        /// <returns>用户集合</returns>
        /// <see cref="CYUser"/>
        IEnumerable<CYUserWrapper> GetUsersByOrg(string OrgID);

        /// <summary>
        /// 批量增加新的用户列表
        /// </summary>
        /// <param name="newUsers">新的用户列表</param>
        /// <returns>增加成功的用户列表</returns>
        /// <see cref="CYUser"/>
        IEnumerable<CYUserWrapper> AddUsers(IEnumerable<CYUserWrapper> newUsers);

        /// <summary>
        /// 批量更新用户列表
        /// </summary>
        /// <param name="users">更新的用户列表</param>
        /// <returns>成功返回true否则返回false</returns>
        /// <see cref="CYUser"/>
        bool UpdateUsers(IEnumerable<CYUserWrapper> users);

        /// <summary>
        /// 批量删除用户列表
        /// </summary>
        /// <param name="users">待删除用户列表</param>
        /// <returns>成功返回true否则返回false</returns>
        /// <see cref="CYUser"/>
        bool DeleteUsers(IEnumerable<CYUserWrapper> users);

        /// <summary>
        /// 更新用户登陆PWD
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="oldPWD">旧PWD</param>
        /// <param name="newPWD">新PWD</param>
        /// <returns>成功返回true否则返回false</returns>
        bool UpdatePWD(string userID, string oldPWD, string newPWD);
        /// <summary>
        /// Sets which organization and duty the user logs in under; dutyID defaults to an empty
        /// string.
        /// </summary>
        bool SetUserLoginOrgDuty(string userID, string orgID, string dutyID = "");
        #endregion

        #region CYEmployee
        /// <summary>
        /// 通过组织机构ID取得员工集合
        /// </summary>
        /// <param name="OrgID">组织机构ID</param>
        /// <returns>员工集合</returns>
        /// <see cref="CYEmployee"/>
        IEnumerable<CYEmployeeWrapper> GetEmployeesByOrg(string OrgID);
        /// <summary>
        /// Returns a collection even though it is given a single employee ID.
        /// </summary>
        IEnumerable<CYEmployeeWrapper> GetEmployeesByID(string employeeId);

        /// <summary>
        /// 批量增加员工列表
        /// </summary>
        /// <param name="newEmployees">新的员工列表</param>
        /// <returns>增加成功的员工列表</returns>
        /// <see cref="CYEmployee"/>
        IEnumerable<CYEmployeeWrapper> AddEmployees(IEnumerable<CYEmployeeWrapper> newEmployees);

        /// <summary>
        /// 批量更新员工列表
        /// </summary>
        /// <param name="employees">更新的员工列表</param>
        /// <returns>成功返回true否则返回false</returns>
        /// <see cref="CYEmployee"/>
        bool UpdateEmployees(IEnumerable<CYEmployeeWrapper> employees);

        /// <summary>
        /// 批量删除员工列表
        /// </summary>
        /// <param name="employees">待删除员工列表</param>
        /// <returns>成功返回true否则返回false</returns>
        /// <see cref="CYEmployee"/>
        bool DeleteEmployees(IEnumerable<CYEmployeeWrapper> employees);
        /// <summary>
        /// Ids are passed as one string, not as a list.
        /// </summary>
        bool DeleteEmployeesByIds(string employeIds);

        #endregion

        #region CYDuty
        /// <summary>
        /// 通过组织机构与职务名称模糊匹配取得所有职务
        /// </summary>
        /// <param name="dutyName">职务名称</param>
        /// <param name="orgID">组织机构ID</param>
        /// <returns>职务集合</returns>
        /// <see cref="CYDuty"/>
        IEnumerable<CYDutyWrapper> GetAllDuty(string dutyName, string orgID);

        /// <summary>
        /// 通过组织机构ID取得所有职务
        /// </summary>
        /// <param name="OrgID">组织机构ID</param>
        /// <returns>职务集合</returns>
        /// <see cref="CYDuty"/>
        IEnumerable<CYDutyWrapper> GetDutyByOrg(string OrgID);
        /// <summary>
        /// 通过UserId取得所有职务
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <returns>职务集合</returns>
        /// <see cref="CYDuty"/>
        IEnumerable<CYDutyWrapper> GetDutyByUser(string userId);

        /// <summary>
        /// 批量增加职务列表
        /// </summary>
        /// <param name="newDuties">新的职务列表</param>
        /// <returns>增加成功的职务列表</returns>
        /// <see cref="CYDuty"/>
        IEnumerable<CYDutyWrapper> AddDuties(IEnumerable<CYDutyWrapper> newDuties);

        /// <summary>
        /// 批量更新职务列表
        /// </summary>
        /// <param name="Duties">更新的职务列表</param>
        /// <returns>成功返回true否则返回false</returns>
        /// <see cref="CYDuty"/>
        bool UpdateDuties(IEnumerable<CYDutyWrapper> Duties);

        /// <summary>
        /// 批量删除职务列表
        /// </summary>
        /// <param name="Duties">待删除职务列表</param>
        /// <returns>成功返回true否则返回false</returns>
        /// <see cref="CYDuty"/>
        bool DeleteDuties(IEnumerable<CYDutyWrapper> Duties);
        /// <summary>
        /// Ids are passed as one string, not as a list.
        /// </summary>
        bool DeleteDutiesByIds(string dutyIds);
        #endregion

        #region CYClaim
        /// <summary>
        /// 通过用户Id取得权力对象
        /// </summary>
        /// <param name="UserID">用户Id</param>
        /// <returns>权力对象集合</returns>
        /// <see cref="CYClaim"/>
        IEnumerable<CYClaim> GetClaimsByUserId(string UserID);
        /// <summary>
        /// 通过权限集合标识取得权力对象
        /// </summary>
        /// <param name="ClaimSetID">权限集合标识</param>
        /// <returns>权力对象集合</returns>
        /// <see cref="CYClaim"/>
        IEnumerable<CYClaim> GetClaimsBySetId(string ClaimSetID);

        /// <summary>
        /// 通过资源类型及资源Id集合获取资源对象集合
        /// </summary>
        /// <param name="resType">资源类型</param>
        /// <param name="ResourceIDs">资源Id集合(id用"," 连接)</param>
        /// <returns>资源集合</returns>
        IEnumerable<T> GetResourceObject<T>(ResourceType resType, string ResourceIDs);

        /// <summary>
        /// 通过身份及资源类型取得权限树
        /// </summary>
        /// <param name="identityId">身份ID</param>
        /// <param name="identityType">身份类型</param>
        /// <param name="resourceTypeId">资源类型ID</param>
        /// <returns>权限树列表</returns>
        IEnumerable<CYClaimListWrapper> GetClaimListByResourceType(string identityId, IdentityType identityType, string resourceTypeId);

        /// <summary>
        /// 授权
        /// </summary>
        /// <param name="identityType">身份类型</param>
        /// <param name="identityId">身份Id</param>
        /// <param name="resourceType">资源类型</param>
        /// <param name="resourceId">资源Id</param>
        /// <param name="claimRight">授权内容</param>
        bool AddRight(IdentityType identityType, string identityId, ResourceType resourceType, string resourceId, RightType claimRight);
        /// <summary>
        /// 删除某个权限
        /// </summary>
        /// <param name="identityID">身份ID</param>
        /// <param name="identityType">身份类型</param>
        /// <param name="resourceType">资源类型</param>
        /// <param name="resourceId">资源ID</param>
        bool DeleteRight(string identityID, IdentityType identityType, ResourceType resourceType, string resourceId);
        /// <summary>
        /// 删除某个身份对象的全部权限
        /// </summary>
        /// <param name="identityID">身份ID</param>
        /// <param name="identityType">身份类型</param>
        bool DeleteAllRight(string identityID, IdentityType identityType);
        /// <summary>
        /// 删除某个身份对象针对某个资源的全部权限
        /// </summary>
        /// <param name="identityId">身份ID</param>
        /// <param name="identityType">身份类型</param>
        /// <param name="resourceType">资源类型</param>
        bool DeleteAllRightByResource(string identityId, IdentityType identityType, ResourceType resourceType);

        /// <summary>
        /// 获取身份对象针对某个资源类型的权限
        /// </summary>
        /// <param name="identityType">身份类型</param>
        /// <param name="identityId">身份Id</param>
        /// <param name="resourceTypeId">资源类型Id</param>
        IEnumerable<CYClaimListWrapper> GetClaimListByIdentityAndResourceType(string identityType, string identityId, string resourceTypeId = "");

        /// <summary>
        /// 批量授权
        /// </summary>
        /// <param name="rights">权限对象集合</param>
        bool OperationRightByBatch(IEnumerable<RightEntity> rights);
        #endregion

        #region CYUserDuty
        /// <summary>
        /// 通过人员ID与组织机构ID获取其任职情况
        /// </summary>
        /// <param name="userId">人员ID</param>
        /// <param name="orgId">组织机构ID</param>
        IEnumerable<CYUserDutyWrapper> GetUserDuty(string userId, string orgId);

        /// <summary>
        /// 通过员工ID获取其任职情况
        /// </summary>
        /// <param name="employeeId">员工ID</param>
        IEnumerable<CYUserDutyWrapper> GetUserDutyByEmployeeId(string employeeId);

        /// <summary>
        /// 批量增加CYUserDuty
        /// </summary>
        bool AddUserDuties(List<CYUserDuty> userDutys);

        /// <summary>
        /// 批量删除CYUserDuty
        /// </summary>
        bool DelUserDuties(string orgId, string userId, string dutyIds);
        #endregion

        /// <summary>
        /// 更新权限
        /// </summary>
        bool UpdateClaim(CYClaim claim);
        /// <summary>
        /// 复制某个任务的所有权限
        /// </summary>
        /// <param name="newTaskTemplateIDs">新的任务模板ID集合</param>
        /// <param name="oldTaskTemplateIDs">旧的任务模板ID</param>
        bool CopyTaskTemplateRights(string newTaskTemplateIDs, string oldTaskTemplateIDs);
        /// <summary>
        /// 通过类型与编号取得权限对象
        /// </summary>
        /// <param name="IdentityType">身份类型</param>
        /// <param name="IdentityId">身份标识</param>
        /// <returns>权限对象</returns>
        /// <see cref="CYClaim"/>
        CYClaim GetClaim(Int32 IdentityType, string IdentityId);
        /// <summary>
        /// 取得作审批意见的权限
        /// </summary>
        /// <param name="wfTaskTempalteID">工作流活动模板</param>
        /// <returns>审批意见权限列表</returns>
        IEnumerable<ApproveIdeaPermissionWrapper> GetApproveIdeaPermissions(string wfTaskTempalteID);

        /// <summary>
        /// 核对组织机构代码是否存在
        /// </summary>
        /// <param name="orgId">组织机构ID</param>
        /// <param name="pOrdId">父组织机构ID</param>
        /// <param name="orgSort">组织机构类型（1-集团 2-单位 3-单位内部机构 4-部门下小组 5-科目）</param>
        /// <param name="orgCode">组织机构代码</param>
        /// <param name="endDate">有效期限</param>
        /// <returns>是否存在</returns>
        string CheckOrgCodeIsRight(string orgId, string pOrdId, OrgNature orgSort, string orgCode, DateTime endDate);
        /// <summary>
        /// 核对职务代码是否存在
        /// </summary>
        /// <param name="dutyId">职务ID</param>
        /// <param name="dutyCode">职务代码</param>
        /// <returns>是否存在</returns>
        string CheckDutyCodeIsRight(string dutyId, string dutyCode);

        /// <summary>
        /// 核对员工代码是否存在
        /// </summary>
        /// <param name="employeeId">员工ID</param>
        /// <param name="employeeCode">员工代码</param>
        /// <returns>是否存在</returns>
        string CheckEmployeeCodeIsRight(string employeeId, string employeeCode, string orgId, DateTime endDate);
        /// <summary>
        /// 核对用户名是否存在
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="userId">用户ID</param>
        /// <returns>是否存在</returns>
        string CheckUserNameIsRight(string userId, string userName);

        /// <summary>
        /// 核对科室指标代码是否存在
        /// </summary>
        /// <param name="budgetId">科室指标ID</param>
        /// <param name="budgetCode">科室指标编码</param>
        /// <returns>是否存在</returns>
        string CheckBudgetIndicatorCodeIsRight(string budgetId, string budgetCode, DateTime endDate);
        /// <summary>
        /// 核对业务类型代码是否存在
        /// </summary>
        /// <param name="wFBisTypeID">业务类型id</param>
        /// <param name="wFBisTypeCode">业务类型代码</param>
        /// <returns>是否存在</returns>
        string CheckbusinessCodeIsRight(string wFBisTypeID, string wFBisTypeCode);

        #region 通用字典
        /// <summary>
        /// Returns all dictionary categories.
        /// </summary>
        IEnumerable<CYDictSortWrapper> GetDictSort();

        /// <summary>
        /// Like the other Check methods, the answer is a string, not a bool.
        /// </summary>
        string CheckDictSortCodeIsRight(string DictSortID, string DictSortCode);
        /// <summary>
        /// Checks an item code inside the given dictionary category.
        /// </summary>
        string CheckDictItemCodeIsRight(string DictSortID, string DictItemID, string DictItemCode);

        /// <summary>
        /// Filters items by category or by parent ID; IsEnableOnly limits the result to items that
        /// are enabled.
        /// </summary>
        IEnumerable<CYDictItemWrapper> GetDictItemsBySortIdOrPId(string dictSortId, string Pid, bool IsEnableOnly);

        /// <summary>
        /// 根据DictSortID获取字典细项
        /// </summary>
        /// <param name="dictSortID">字典分类ID</param>
        IEnumerable<CYDictItemWrapper> GetDictItem(string dictSortID, string isDtlStand);
        //添加字典类别
        bool AddDictSort(CYDictSortWrapper dicSort);
        //添加字典细目
        bool AddDictItem(CYDictItemWrapper dicItem);
        //修改字典类别
        bool UpdateDictSort(CYDictSortWrapper dicSort);
        //修改字典细目
        bool UpdateDictItem(CYDictItemWrapper dicItem);
        //删除字典类别
        bool DelDictSort(string sortIds);
        //删除字典细类
        bool DelDictItem(string itemIDs);
        //增加组织机构常用字典
        bool AddCommDictItemSet(string orgID, string resourceTypeID, string dicItemIds);

        /// <summary>
        /// Returns the common dictionary items set up for one organization and resource type.
        /// </summary>
        IEnumerable<CYDictItem> GetCommDictItemSetByOrgID(string orgid, string resourceTypeID);

        /// <summary>
        /// Like GetCommDictItemSetByOrgID, but further narrowed by parent ID.
        /// </summary>
        IEnumerable<CYDictItem> GetAllDicItemByOrgID(string orgid, string resourceTypeID, string pid);

        /// <summary>
        /// Returns all resource types.
        /// </summary>
        IEnumerable<ResourceTypeClass> GetAllResourceType();
        #endregion

        #region 预算管理
        /// <summary>
        /// Financial accounts under a parent, for one budget year and one user.
        /// </summary>
        IEnumerable<FinancialAccountWrapper> GetFinancialInfo(string pId, Int32 year, string userId);

        /// <summary>
        /// Paged; pageWrapper is passed by reference so the paging data can be returned through it.
        /// </summary>
        IEnumerable<BudgeAccountSetWrapper> GetBudgetAccountSets(Int32 year, string userId, ref PagingClassWrapper pageWrapper);

        /// <summary>
        /// Same budget year and user filter, narrowed to one parent.
        /// </summary>
        IEnumerable<BudgeAccountSetWrapper> GetBudgetAccountSetsByPId(Int32 year, string userId, string pId);

        /// <summary>
        /// Takes the plain object, not its wrapper.
        /// </summary>
        bool AddBudgetAccountSet(BudgeAccountSet budgetAccountSet);

        /// <summary>
        /// Takes the plain object, not its wrapper.
        /// </summary>
        bool UpdateBudgetAccountSet(BudgeAccountSet budgetAccountSet);

        /// <summary>
        /// Deletes one budget account set by its ID.
        /// </summary>
        bool DeleteBudgetAccountSet(string Id);

        /// <summary>
        /// Auxiliary items for a budget account, filtered by year, user and parent.
        /// </summary>
        IEnumerable<AssistSetWrapper> GetAuxiliaryList(Int32 year, string userId, string budgetId, string pId);

        /// <summary>
        /// Saves the whole list of auxiliary-to-budget mappings in one call.
        /// </summary>
        bool SaveAuxiliaryBudgetMapping(IEnumerable<AssistSet> assisetList);

        /// <summary>
        /// Returns the auxiliary categories already linked to the budget account.
        /// </summary>
        IEnumerable<AssistSetWrapper> GetExistAuxiliarySort(string budgetAccountId);
        #endregion

        #region 功能标签
        /// <summary>
        /// 取得默认功能标签类别
        /// </summary>
        /// <returns>功能对象列表</returns>
        IEnumerable<CYFuncWrapper> GetGetAllFuncs();
        /// <summary>
        /// 获取用户有权限的功能标签
        /// </summary>
        IEnumerable<CYFuncWrapper> GetFuncRightByIdentityIDAndType(string identityId, IdentityType identityType);
        /// <summary>
        /// 根据用户ID组织ID职务ID获取用户在一个组织里的拥有功能标签
        /// </summary>
        IEnumerable<UserFuncWrapper> GetFuncRightByUserIDAndOrgIDAndDutyID(string userId, string dutyId, string orgId);
        /// <summary>
        /// 根据用户ID获取用户在一个组织里的拥有功能标签,职务ID并不是必录项，如果没有输入，则按功能标签分配的优先级找到功能标签，如果录了，
        /// 找到录入职务下最优先的功能标签
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="orgId">组织ID</param>
        /// <param name="dutyId">职务ID</param>
        /// <returns>用户在一个组织里的拥有功能标签</returns>
        IEnumerable<UserFuncWrapper> GetFuncWestMenuByUserIDAndOrgID(string userId, string orgId, string dutyId = "");

        /// <summary>
        /// 更新用户功能标签授权
        /// </summary>
        /// <param name="userFuncs">功能标签对象列表</param>
        /// <returns>成功返回true否则返回false</returns>
        bool UpdateUserFuncAuthorize(List<UserFunc> userFuncs);
        /// <summary>
        /// 查询下级功能
        /// </summary>
        IEnumerable<CYFuncWrapper> GetFuncByPID(string pFuncId);

        /// <summary>
        /// Takes a list and updates the functions in one batch.
        /// </summary>
        bool UpdateFunc(IEnumerable<CYFuncWrapper> sysFuncs);

        /// <summary>
        /// Ids are passed as one string, not as a list.
        /// </summary>
        bool DeleteFunc(string funcIds);

        #endregion

        #region 系统常量设置

        /// <summary>
        /// 取得系统设置常量
        /// </summary>
        IEnumerable<JalriMex.AuthorizationObject.SysParameter> GetSystemConfig();
        /// <summary>
        /// 批量保存系统常量配置
        /// </summary>
        bool AddSystemConfig(IEnumerable<JalriMex.AuthorizationObject.SysParameter> config);
        /// <summary>
        /// 批量删除系统常量配置
        /// </summary>
        bool DelSystemConfig(string sysCodes);
        #endregion

        #region OAUser

        /// <summary>
        /// Returns the OA user record for the given user ID.
        /// </summary>
        CYOAUser GetOAUser(string userId);

        /// <summary>
        /// Adds OA users in one batch.
        /// </summary>
        bool AddOAUser(IEnumerable<CYOAUser> oaUsers);

        /// <summary>
        /// Ids are passed as one string, not as a list.
        /// </summary>
        bool DeleteOAUser(string userIds);

        /// <summary>
        /// Updates OA users in one batch.
        /// </summary>
        bool UpdateOAUser(IEnumerable<CYOAUser> oaUsers);
        #endregion

        /// <summary>
        /// Returns the user's mappings of one mapping type.
        /// </summary>
        IEnumerable<CYUserMappingEntity> GetUserMapping(string userId, string mappingTypeCode);
        /// <summary>
        /// Saves the given mappings in one batch.
        /// </summary>
        bool UpdateUserMapping(IEnumerable<CYUserMappingEntity> userMappings);

        #region YS-Role

        /// <summary>
        /// 通过角色分类取角色列表
        /// </summary>
        IEnumerable<IdentityTypeEntityWrapper> GetIdentityTypeByIdentityTypeCode(string identityTypeCode = "");

        /// <summary>
        /// 根据角色分类获取角色列表
        /// </summary>
        IEnumerable<IdentityListWrapper> GetIdentityListByIdentityType(string resourceTypeID, ref PagingClassWrapper pc, string keyWords = "");
        #endregion

        #region 差旅补助相关

        /// <summary>
        /// 获取差旅费补助
        /// </summary>
        IEnumerable<CYDictItemWrapper> GetExpenseTree(string pID);

        #endregion

        #region 费用案例

        /// <summary>
        /// Expense cases for one expense item within one organization.
        /// </summary>
        IEnumerable<ExpenseItemCaseWrapper> GetExpenseItemCase(string expenseItemID, string orgID);

        /// <summary>
        /// Adds one case at a time.
        /// </summary>
        bool AddExpenseItemCase(ExpenseItemCaseWrapper expenseItemCase);

        /// <summary>
        /// Ids are passed as one string, not as a list.
        /// </summary>
        bool DeleteExpenseItemCase(string ids);

        #endregion

        #region 费用标准

        /// <summary>
        /// Expense standards for one expense item within one organization.
        /// </summary>
        IEnumerable<ExpenseStandWrapper> GetExpenseStand(string expenseItemID, string orgID);

        /// <summary>
        /// Adds one standard at a time.
        /// </summary>
        bool AddExpenseStand(ExpenseStandWrapper expenseStand);

        /// <summary>
        /// Ids are passed as one string, not as a list.
        /// </summary>
        bool DeleteExpenseStand(string ids);

        #endregion

        #region 差旅标准

        /// <summary>
        /// Query parameters are passed as a plain dictionary, not as typed arguments.
        /// </summary>
        DataTable GetTravelStandard(IDictionary parameters);
        /// <summary>
        /// Returns several tables for one form query.
        /// </summary>
        DataTable[] GetTravelFormInfo(IDictionary parameters);
        /// <summary>
        /// Ids are passed as one string, not as a list.
        /// </summary>
        bool DeleteTravelDetails(string ids);

        /// <summary>
        /// Form data is passed as strings; checkResult is passed by reference so check messages can
        /// be returned through it.
        /// </summary>
        bool SaveTravelInfo(ref string checkResult, params string[] formInfo);
        #endregion
        #region OAServer
        /// <summary>
        /// oaPlatID defaults to null; returns raw objects in an array, not wrappers.
        /// </summary>
        OAServer[] GetOAServer(string oaPlatID=null);
        /// <summary>
        /// Ids are passed as one string, not as a list.
        /// </summary>
        bool DeleteOAServer(string ids);
        /// <summary>
        /// Updates the server mappings in one batch.
        /// </summary>
        bool UpdateOAServer(IEnumerable<OAServerWrapper> oaServer);
        /// <summary>
        /// Maps a user code from an external system to a local user code, for one mapping type and
        /// platform.
        /// </summary>
        string GetUserCodeBYExternalUserCodeLK6(string externalUserCode, string userMappingTypeCode, string oaPlatID);
        #endregion

        /// <summary>
        /// Departments and users are each passed as one string.
        /// </summary>
        bool ImPortOADepartmensAndUsers(string oaServer, string deps, string users);
        /// <summary>
        /// The data type and the OA address are both given as strings; the result comes back as a
        /// string.
        /// </summary>
        string GetAllData(string type, string oaUrl);
    }
}
