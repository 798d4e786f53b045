/*
 * Forwards authorization and administration requests (function rights and menus, passwords, login
 * organization and duty, system parameters, OA users, OA platform servers, user mappings, identity
 * lists, expense items and standards, travel standards) to IAuthorizationService through
 * ServiceHelper.Invoke. Each method wraps exactly one service call in a lambda that receives the
 * client and returns that call's result. Where the service expects plain objects, wrapper types
 * are unwrapped to their inner item, and collections are turned into arrays or lists inside the
 * lambda. The methods in this part read and write no fields, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.DraviTec.Common;
using JalriMex.AuthorizationObject;
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObjectWrapper;
using System.Data;
using System.Collections;
using JalriMex.Service.Utility;
namespace JalriMex.DraviTec
{
    public partial class AuthorizationWrapperManager : IAuthorizationWrapperManager
    {
        #region 辅助核算科目与预算科目的映射
        /// <summary>
        /// 保存辅助核算科目与预算科目的映射
        /// </summary>
        /// <param name="assisetList"></param>
        /// <returns></returns>
        public bool SaveAuxiliaryBudgetMapping(IEnumerable<AssistSet> assisetList)
        {
           // The mapping list is handed over as the same enumerable the caller passed, not copied
           // into an array as most other save methods here do. The result is stored in a local and
           // then returned unchanged.
           var a= ServiceHelper.Invoke<IAuthorizationService>(client =>
            {
                return client.SaveAuxiliaryBudgetMapping(assisetList);
            });
            return a;
        }
        #endregion

        #region 功能管理
        /// <summary>
        /// 根据身份类型和身份ID获取【功能权限】的所有功能列表
        /// </summary>
        /// <param name="identityID"></param>
        /// <param name="identityType"></param>
        /// <returns></returns>
        public List<JalriMex.AuthorizationObject.CYFunc> GetFuncRightByIdentityIDAndType(string identityId, IdentityType identityType)
        {
            // The two-type-argument form fixes the result type as a List, so ToList inside the
            // lambda must turn the service result into exactly that type.
            return ServiceHelper.Invoke<IAuthorizationService, List<JalriMex.AuthorizationObject.CYFunc>>(client =>
            {
                // ToList runs inside the lambda, so the list is built during the Invoke call and
                // the caller gets a fresh List it can modify.
                return client.GetFuncRightByIdentityIDAndType(identityId, identityType).ToList();
            });
        }

        /// <summary>
        /// 根据用户ID 组织ID 职务ID 获取该用户拥有权限的功能
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="orgId"></param>
        /// <param name="dutyId"></param>
        /// <returns></returns>
        public List<JalriMex.AuthorizationObject.UserFunc> GetFuncRightForUser(string userId, string orgId, string dutyId)
        {
            // Returns the functions the given user holds under one organization and duty, built
            // into a List inside the lambda the same way as the identity-based query above.
            return ServiceHelper.Invoke<IAuthorizationService, List<JalriMex.AuthorizationObject.UserFunc>>(client =>
            {
                return client.GetFuncRightByUserIDAndOrgIDAndDutyID(userId,dutyId,orgId).ToList();
            });
        }

        /// <summary>
        /// 根据登陆人员目前选择的 组织 职务 和 用户ID 获取该登陆人的西侧菜单树功能列表
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <returns></returns>
        public List<JalriMex.AuthorizationObject.UserFunc> GetFuncWestMenuByUserIDAndOrgID(string userId, string orgId, string dutyId)
        {
            // Same pattern as the rights query above: the service result for the chosen
            // organization and duty becomes a List the caller owns.
            return ServiceHelper.Invoke<IAuthorizationService, List<JalriMex.AuthorizationObject.UserFunc>>(client =>
            {
                return client.GetFuncWestMenuByUserIDAndOrgID(userId, orgId, dutyId).ToList();
            });
        }

        /// <summary>
        /// 保存菜单树节点的授权信息
        /// </summary>
        /// <param name="userFuncs"></param>
        /// <returns></returns>
        public bool UpdateUserFuncAuthorize(List<JalriMex.AuthorizationObject.UserFunc> userFuncs)
        {
            return ServiceHelper.Invoke<IAuthorizationService>(client =>
            {
                // userFuncs is a List, so ToArray here is the List instance method; a null list
                // throws NullReferenceException when the lambda runs, before the service method is
                // called.
                return client.UpdateUserFuncAuthorize(userFuncs.ToArray());
            });
        }

        /// <summary>
        /// 根据父ID 获取该父ID下的功能列表
        /// </summary>
        /// <param name="pFuncId"></param>
        /// <returns></returns>
        public JalriMex.AuthorizationObject.CYFunc[] GetFuncByPID(string pFuncId)
        {
            return ServiceHelper.Invoke<IAuthorizationService, JalriMex.AuthorizationObject.CYFunc[]>(client =>
            {
                // The return type is already an array, so the service result is passed back
                // directly with no conversion.
                return client.GetFuncByPID(pFuncId);
            });
        }

        /// <summary>
        /// 保存功能
        /// </summary>
        /// <param name="sysFuncs"></param>
        /// <returns></returns>
        public bool UpdateFunc(IEnumerable<CYFuncWrapper> sysFuncs)
        {
            // Select is lazy, and ToArray forces it inside the lambda, so OriginalFunc is read
            // from each wrapper at call time. Only the unwrapped CYFunc objects reach the service,
            // never the wrappers themselves.
            return ServiceHelper.Invoke<IAuthorizationService>(client => client.UpdateFunc(sysFuncs.Select(p => p.OriginalFunc).ToArray()));
        }

        /// <summary>
        /// 删除功能
        /// </summary>
        /// <param name="funcIds"></param>
        /// <returns></returns>
        public bool DeleteFunc(string funcIds)
        {
            // All IDs travel in the single funcIds string, which this method does not split or
            // check.
            return ServiceHelper.Invoke<IAuthorizationService>(client => client.DeleteFunc(funcIds));
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="oldPWD"></param>
        /// <param name="newPWD"></param>
        /// <returns></returns>
        public bool UpdatePWD(string userID, string oldPWD, string newPWD)
        {
            // The user ID and both passwords are passed on exactly as received; nothing here
            // compares or transforms them.
            return ServiceHelper.Invoke<IAuthorizationService>(client => client.UpdatePWD(userID, oldPWD, newPWD));
        }

        #endregion


        #region 登录相关
        /// <summary>
        /// 保存该用户登录的组织和职务
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <returns></returns>
        public bool SetUserLoginOrgDuty(string userID, string orgID, string dutyID)
        {
            // The three IDs are forwarded in parameter order: user, organization, duty.
            return ServiceHelper.Invoke<IAuthorizationService>(client => client.SetUserLoginOrgDuty(userID, orgID, dutyID));
        }
        #endregion



        #region 系统参数相关
        /// <summary>
        /// 添加系统参数
        /// </summary>
        /// <param name="config">系统参数</param>
        /// <returns>操作是否成功</returns>
        public bool AddSystemConfig(IEnumerable<SysParameter> config)
        {
            // Here the explicit bool type argument names the result type. The parameter collection
            // is passed as an enumerable without being copied into an array.
            return ServiceHelper.Invoke<IAuthorizationService, bool>(client => client.AddSystemConfig(config));
        }

        /// <summary>
        /// 根据系统代码删除系统参数
        /// </summary>
        /// <param name="sysCodes">系统代码(数组)</param>
        /// <returns>操作是否成功</returns>
        public bool DelSystemConfig(string sysCodes)
        {
            // Despite the parameter note, sysCodes is one string, forwarded whole.
            return ServiceHelper.Invoke<IAuthorizationService, bool>(client => client.DelSystemConfig(sysCodes));
        }

        #endregion
        #region 任务模版相关
        /// <summary>
        /// 复制任务模版权限
        /// </summary>
        /// <param name="newTaskTemplateIDs"></param>
        /// <param name="oldTaskTemplateIDs"></param>
        /// <returns></returns>
        public bool CopyTaskTemplateRights(string newTaskTemplateIDs, string oldTaskTemplateIDs)
        {
            // Arguments keep their declared order, new template IDs first and old ones second;
            // swapping the two strings would swap their roles in the service call.
            return ServiceHelper.Invoke<IAuthorizationService, bool>(client => client.CopyTaskTemplateRights(newTaskTemplateIDs, oldTaskTemplateIDs));
        }
        #endregion

        #region OA人员

        /// <summary>
        /// 获得OA用户
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public CYOAUser GetOAUser(string userId)
        {
            // The service's CYOAUser is returned as is; this method adds no null check or default
            // for an unknown userId.
            return ServiceHelper.Invoke<IAuthorizationService, CYOAUser>(client => client.GetOAUser(userId));

        }

        public bool AddOAUser(IEnumerable<CYOAUser> oaUsers)
        {
            // ToArray with an explicit CYOAUser type argument materializes the caller's enumerable
            // before the service call, so a lazy sequence is enumerated once, inside the lambda.
            return ServiceHelper.Invoke<IAuthorizationService, bool>(client => client.AddOAUser(oaUsers.ToArray<CYOAUser>()));

        }
        public bool DeleteOAUser(string userIds)
        {
            // Like the other delete methods, the user IDs arrive as one string and are forwarded
            // unchanged.
            return ServiceHelper.Invoke<IAuthorizationService, bool>(client => client.DeleteOAUser(userIds));

        }
        public bool UpdateOAUser(IEnumerable<CYOAUser> oaUsers)
        {
            // Same conversion as AddOAUser: the enumerable becomes an array inside the lambda
            // before the update call.
            return ServiceHelper.Invoke<IAuthorizationService, bool>(client => client.UpdateOAUser(oaUsers.ToArray<CYOAUser>()));

        }

        #endregion

        #region 映射

        public CYUserMappingEntity[] GetUserMapping(string userId, string mappingTypeCode)
        {
            // No type arguments are given; the Invoke overload and its result type are resolved
            // from the lambda, whose call returns the mapping array directly.
            return ServiceHelper.Invoke(client => client.GetUserMapping(userId, mappingTypeCode));
        }
        /// <summary>
        /// 添加，修改，删除映射
        /// </summary>
        /// <param name="userMappings"></param>
        /// <returns></returns>
        public bool UpdateUserMapping(IEnumerable<CYUserMappingEntity> userMappings)
        {
            // One array carries added, changed and deleted mappings together; ToArray fixes its
            // contents at the moment the lambda runs.
            return ServiceHelper.Invoke(client => client.UpdateUserMapping(userMappings.ToArray()));
        }
        #endregion

        #region 身份类型编辑
        public IEnumerable<IdentityTypeEntity> GetIdentityTypeByIdentityTypeCode(string identityTypeCode)
        {
            return ServiceHelper.Invoke<IAuthorizationService, IEnumerable<IdentityTypeEntity>>(client =>
                 {
                     // The declared result is IEnumerable, but ToList means the caller receives a
                     // fully built List rather than a lazy sequence.
                     return client.GetIdentityTypeByIdentityTypeCode(identityTypeCode).ToList();
                 });
        }

        public IEnumerable<IdentityList> GetIdentityListByIdentityType(string resourceTypeID, PagingClass page, string keyWords)
        {
            return ServiceHelper.Invoke<IAuthorizationService, IEnumerable<IdentityList>>(client =>
            {
                // page is captured by the lambda so it can be passed by ref. If the service
                // assigns a new object through that ref, only this method's copy of page changes;
                // the caller keeps its original reference, and the new object is not returned.
                return client.GetIdentityListByIdentityType(resourceTypeID, ref page, keyWords).ToList();
            });
        }
        #endregion

        #region 费用项目的增删改
        /// <summary>
        /// 获取费用项目树
        /// </summary>
        /// <param name="pID">父ID</param>
        /// <returns>返回的费用项目树信息</returns>
        public List<JalriMex.AuthorizationObject.CYDictItem> GetExpenseTree(string pID)
        {
            return ServiceHelper.Invoke<IAuthorizationService, List<JalriMex.AuthorizationObject.CYDictItem>>(client =>
            {
                // Only the children of pID are requested, and they are returned as a List built
                // inside the lambda.
                return client.GetExpenseTree(pID).ToList();
            });
        }

        /// <summary>
        /// 根据费用项和组织ID获取案例
        /// </summary>
        /// <param name="expenseItemID">费用项</param>
        /// <param name="orgID">组织ID</param>
        /// <returns>返回费用案例内容</returns>
        public List<JalriMex.AuthorizationObject.ExpenseItemCase> GetExpenseItemCase(string expenseItemID, string orgID)
        {
            return ServiceHelper.Invoke<IAuthorizationService, List<JalriMex.AuthorizationObject.ExpenseItemCase>>(client =>
            {
                // Cases are matched on both the expense item and the organization, and come back
                // as a List.
                return client.GetExpenseItemCase(expenseItemID, orgID).ToList();
            });
        }

        /// <summary>
        /// 保存案例
        /// </summary>
        /// <param name="expenseItemCase">案例包装类</param>
        /// <returns>返回是否成功</returns>
        public bool AddExpenseItemCase(ExpenseItemCaseWrapper expenseItemCase)
        {
            // Only the inner Item of the wrapper is sent; the wrapper itself stays with the
            // caller.
            return ServiceHelper.Invoke(client => client.AddExpenseItemCase(expenseItemCase.Item));
        }

        /// <summary>
        /// 费用项目案例批量删除
        /// </summary>
        /// <param name="ids">批量删除的ID</param>
        /// <returns>返回是否成功</returns>
        public bool DeleteExpenseItemCase(string ids)
        {
            // Batch delete: every ID sits in the one ids string, forwarded untouched.
            return ServiceHelper.Invoke(client => client.DeleteExpenseItemCase(ids));
        }

        /// <summary>
        /// 根据费用项和组织ID获取标准
        /// </summary>
        /// <param name="expenseItemID">费用项</param>
        /// <param name="orgID">组织ID</param>
        /// <returns>返回费用标准内容</returns>
        public List<JalriMex.AuthorizationObject.ExpenseStand> GetExpenseStand(string expenseItemID, string orgID)
        {
            // Uses the inferred Invoke form but still converts the result to a List inside the
            // lambda.
            return ServiceHelper.Invoke(client => client.GetExpenseStand(expenseItemID, orgID).ToList());
        }

        /// <summary>
        /// 保存标准
        /// </summary>
        /// <param name="expenseStand">标准包装类</param>
        /// <returns>返回是否成功</returns>
        public bool AddExpenseStand(ExpenseStandWrapper expenseStand)
        {
            // As with cases, the wrapper is unwrapped to its Item before the save call.
            return ServiceHelper.Invoke(client => client.AddExpenseStand(expenseStand.Item));
        }

        /// <summary>
        /// 费用标准批量删除
        /// </summary>
        /// <param name="ids">批量删除的ID</param>
        /// <returns>返回是否成功</returns>
        public bool DeleteExpenseStand(string ids)
        {
            // Batch delete of standards, with the same single-string ID parameter as the case
            // delete above.
            return ServiceHelper.Invoke(client => client.DeleteExpenseStand(ids));
        }
        #endregion

        #region 差旅费标准维护
        /// <summary>
        /// 获取差旅费标准
        /// </summary>
        /// <param name="parameters">
        /// strWhere:查询条件
        /// </param>
        /// <returns>返回查询</returns>
        public DataTable GetTravelStandard(IDictionary parameters)
        {
            // The dictionary of query parameters is forwarded as is, and the service's DataTable
            // is returned without copying.
            return ServiceHelper.Invoke(client => client.GetTravelStandard(parameters));
        }

        /// <summary>
        /// 删除差旅费明细
        /// </summary>
        /// <param name="ids">将要删除的ID字符串</param>
        /// <returns>返回是否成功</returns>
        public bool DeleteTravelDetails(string ids)
        {
            // The travel detail IDs arrive as one string, which this method neither splits nor
            // validates.
            return ServiceHelper.Invoke(client => client.DeleteTravelDetails(ids));
        }

        /// <summary>
        /// 报销差旅费错误--提示：发送消息
        /// </summary>
        /// <param name="str">差旅费错误信息</param>
        /// <param name="formInfo">formInfo[0]=name;formInfo[1]=ID</param>
        /// <returns>返回是否成功</returns>
        public bool SaveTravelInfo(string str, String[] formInfo)
        {
            // str is passed by ref through the lambda's captured parameter. Any text the service
            // writes back changes only this method's local str and is not passed back to the
            // caller; only the bool flag is returned.
            var flag = ServiceHelper.Invoke(client => client.SaveTravelInfo(ref str, formInfo));
            return flag;
        }

        /// <summary>
        /// 获取差旅费表单信息
        /// </summary>
        /// <param name="parameters">
        /// strWhere:查询条件
        /// </param>
        /// <returns>返回一个数组问两张表为了过后的流程进行查看</returns>
        public DataTable[] GetTravelFormInfo(IDictionary parameters)
        {
            // The service's DataTable array is returned directly; this method does not check how
            // many tables it holds.
            return ServiceHelper.Invoke(client => client.GetTravelFormInfo(parameters));
        }
        #endregion

        #region OA平台接口操作

        /// <summary>
        /// 获取OA外部平台接口
        /// </summary>
        /// <param name="oaPlatID"></param>
        /// <returns></returns>
        public OAServer[] GetOAServer(string oaPlatID)
        {
            // The platform ID is forwarded, and the service's OAServer array is returned
            // unchanged.
            return ServiceHelper.Invoke(client => client.GetOAServer(oaPlatID));
        }

        /// <summary>
        /// 删除OA外部平台接口
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public bool DeleteOAServer(string ids)
        {
            // Deletes by the IDs in the single ids string, forwarded untouched.
            return ServiceHelper.Invoke(client => client.DeleteOAServer(ids));
        }

        /// <summary>
        /// 批量保存OA外部平台接口
        /// </summary>
        /// <param name="oaServer"></param>
        /// <returns></returns>
        public bool UpdateOAServer(IEnumerable<OAServerWrapper> oaServer)
        {
            // Each wrapper is unwrapped through OrginalItem, and ToArray forces the Select inside
            // the lambda, so the service receives plain OAServer objects.
            return ServiceHelper.Invoke(client => client.UpdateOAServer(oaServer.Select(server => server.OrginalItem).ToArray()));
        }

        /// <summary>
        /// 手工同步OA外置平台部门和用户
        /// </summary>
        /// <param name="oaServer"></param>
        /// <returns></returns>
        public bool ImPortOADepartmensAndUsers(string oaServer, string deps, string users)
        {
            // The server, department and user arguments are three strings passed straight through;
            // this method does not parse them.
            return ServiceHelper.Invoke(client => client.ImPortOADepartmensAndUsers(oaServer, deps, users));
        }

        /// <summary>
        /// 获取OA的用户CODE
        /// </summary>
        /// <param name="externalUserCode">我们的用户ID</param>
        /// <param name="userMappingTypeCode">用户映射ID</param>
        /// <param name="oaPlatID">OAID</param>
        /// <returns></returns>
        public string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode, string oaPlatID)
        {

            // The result is the service's string exactly as returned, looked up from our user ID,
            // the mapping type and the OA platform.
            return ServiceHelper.Invoke(client => client.GetUserCodeBYExternalUserCode(externalUserCode, userMappingTypeCode, oaPlatID));
        }
        #endregion
    }
}
