/*
 * Forwards function-permission, password, login organization and duty, system parameter, OA user,
 * user mapping, identity type and expense dictionary operations of AuthorizationWrapperManager to
 * the remote IAuthorizationService. Every method builds a callback that calls the matching client
 * method with its arguments unchanged, and hands it to ChannelPoolWrapper.Using together with the
 * "AuthorizationService" key, the value 3 and an ExceptionHit for CYSqlFault; how the client is
 * obtained and how faults are treated is decided inside Using. Most list queries then wrap each
 * returned item in a wrapper type and return a finished list, while write methods unwrap wrapper
 * arguments or turn collections into arrays and pass the service's bool straight back. None of
 * these methods reads or writes instance state, so they can be called in any order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.Service.Utility;
namespace JalriMex.DraviTec {
    public partial class AuthorizationWrapperManager : IAuthorizationWrapperManager {
        #region IAuthorizationWrapperManager 成员

        /// <summary>
        /// 根据主体ID和主体类型获取功能权限信息
        /// </summary>
        /// <param name="identityId">主体ID</param>
        /// <param name="identityType">主体类型</param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public IEnumerable<CYFuncWrapper> GetFuncRightByIdentityIDAndType(string identityId, IdentityType identityType)
        {
            // ToList runs inside the callback, so the whole sequence from the client is read
            // before Using returns, and the Select below works on a plain list.
            List<CYFunc> result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
            {
                return client.GetFuncRightByIdentityIDAndType(identityId, identityType).ToList();
            }, new ExceptionHit<CYSqlFault>());
            // Each CYFunc becomes one CYFuncWrapper in the same order; an empty service list gives
            // an empty result, and the second ToList makes the returned sequence a finished list
            // rather than a deferred query.
            List<CYFuncWrapper> cyresult = result.Select(org => new CYFuncWrapper(org)).ToList();
            return cyresult;
        }

       /// <summary>
       /// 根据用户ID、职务ID、组织ID查询功能权限
       /// </summary>
       /// <param name="userId">用户ID</param>
       /// <param name="dutyId">职务ID</param>
       /// <param name="orgId">组织ID</param>
       /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public IEnumerable<UserFuncWrapper> GetFuncRightByUserIDAndOrgIDAndDutyID(string userId, string dutyId, string orgId) {
            // The three ids are forwarded in user, duty, org order and are not checked here, so
            // empty or null values reach the service as given.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                return client.GetFuncRightByUserIDAndOrgIDAndDutyID(userId, dutyId, orgId).ToList();
            }, new ExceptionHit<CYSqlFault>());
            var cyresult = result.Select(org => new UserFuncWrapper(org)).ToList();
            return cyresult;
        }

        /// <summary>
        /// 获取用户西部菜单
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="orgId">组织ID</param>
        /// <param name="dutyId">职务ID</param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public IEnumerable<UserFuncWrapper> GetFuncWestMenuByUserIDAndOrgID(string userId, string orgId,string dutyId="") {
            // The parameter order here is user, org, duty, unlike the previous method; when dutyId
            // is omitted its empty-string default is sent as is.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                return client.GetFuncWestMenuByUserIDAndOrgID(userId, orgId,dutyId).ToList();
            }, new ExceptionHit<CYSqlFault>());
            var cyresult = result.Select(org => new UserFuncWrapper(org)).ToList();
            return cyresult;
        }

        /// <summary>
        /// 更新用户功能权限关系
        /// </summary>
        /// <param name="userFuncs"></param>
        /// <returns></returns>
        public bool UpdateUserFuncAuthorize(List<UserFunc> userFuncs) {
            // The list is copied to an array inside the callback, so it is enumerated at call
            // time; the service's bool is returned unchanged.
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                return client.UpdateUserFuncAuthorize(userFuncs.ToArray());
            }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 根据父ID获取相应的功能
        /// </summary>
        /// <param name="pFuncId"></param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public IEnumerable<CYFuncWrapper> GetFuncByPID(string pFuncId) {
            // Unlike the other queries, no ToList is applied inside the callback, so the
            // collection returned by GetFuncByPID is kept as is and only iterated afterwards by
            // the foreach below.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                return client.GetFuncByPID(pFuncId);
            }, new ExceptionHit<CYSqlFault>());
            // The loop wraps each returned item in a CYFuncWrapper, giving the same list a Select
            // over the result would.
            IList<CYFuncWrapper> results = new List<CYFuncWrapper>();
            foreach (var t in result) {
                results.Add(new CYFuncWrapper(t));
            }
            return results;
        }

        /// <summary>
        /// 更新功能
        /// </summary>
        /// <param name="sysFuncs"></param>
        /// <returns></returns>
        public bool UpdateFunc(IEnumerable<CYFuncWrapper> sysFuncs) {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // Each wrapper is unwrapped to its OriginalFunc before sending, so the service
                // receives the underlying function objects; the array is built inside the
                // callback, at call time.
                return client.UpdateFunc(sysFuncs.Select(p => p.OriginalFunc).ToArray());
            }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 删除功能
        /// </summary>
        /// <param name="funcIds"></param>
        /// <returns></returns>
        public bool DeleteFunc(string funcIds) {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // funcIds is passed as a single string; this method does not split it into
                // separate ids.
                return client.DeleteFunc(funcIds);
            }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 更新密码
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="oldPWD">旧密码</param>
        /// <param name="newPWD">新密码</param>
        /// <returns></returns>
        public bool UpdatePWD(string userID, string oldPWD, string newPWD) {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // Old and new password are forwarded unchanged; this layer does no comparison or
                // validation before the call.
                return client.UpdatePWD(userID, oldPWD, newPWD);
            }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 设置登陆默认组织和职务（切换组织和职务）
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <returns>成功/失败</returns>
        public bool SetUserLoginOrgDuty(string userID, string orgID, string dutyID = "") {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // When dutyID is omitted, its empty-string default is sent as the duty.
                return client.SetUserLoginOrgDuty(userID, orgID, dutyID);
            }, new ExceptionHit<CYSqlFault>());
        }


        #region 系统参数
        /// <summary>
        /// 获取系统参数配置
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SysParameter> GetSystemConfig() {
            // System parameters are returned exactly as the service gives them, with no wrapper
            // type and no list copy.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                return client.GetSystemConfig();
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }


        /// <summary>
        /// 添加系统参数配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool AddSystemConfig(IEnumerable<SysParameter> config) {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // config is passed as the same IEnumerable rather than converted to an array like
                // the other write methods, so it is enumerated whenever the client consumes it.
                return client.AddSystemConfig(config);
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 删除系统参数配置
        /// </summary>
        /// <param name="sysCodes"></param>
        /// <returns></returns>
        public bool DelSystemConfig(string sysCodes) {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // sysCodes is forwarded as one string, following the same pattern as the other
                // delete methods here.
                return client.DelSystemConfig(sysCodes);
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        #endregion

        /// <summary>
        /// Both id strings are forwarded in the order new first, old second, matching the parameter
        /// order of the client call; neither is checked here.
        /// </summary>
        public bool CopyTaskTemplateRights(string newTaskTemplateIDs, string oldTaskTemplateIDs) {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                return client.CopyTaskTemplateRights(newTaskTemplateIDs, oldTaskTemplateIDs);
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 获取OA外部用户信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public CYOAUser GetOAUser(string userId) {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // The single CYOAUser is returned without a wrapper.
                return client.GetOAUser(userId);
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 新增OA外部用户
        /// </summary>
        /// <param name="oaUsers"></param>
        /// <returns></returns>
        public bool AddOAUser(IEnumerable<CYOAUser> oaUsers) {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // The users are copied to an array inside the callback, so the sequence is
                // enumerated once, at call time.
                return client.AddOAUser(oaUsers.ToArray());
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 删除OA外部用户
        /// </summary>
        /// <param name="userIds"></param>
        /// <returns></returns>
        public bool DeleteOAUser(string userIds) {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // userIds is forwarded as one string without being split here.
                return client.DeleteOAUser(userIds);
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 修改OA外部用户
        /// </summary>
        /// <param name="oaUsers"></param>
        /// <returns></returns>
        public bool UpdateOAUser(IEnumerable<CYOAUser> oaUsers) {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // Same array copy as AddOAUser; the service's bool is returned as is.
                return client.UpdateOAUser(oaUsers.ToArray());
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 获取用户映射关系
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="mappingTypeCode"></param>
        /// <returns></returns>
        public IEnumerable<CYUserMappingEntity> GetUserMapping(string userId, string mappingTypeCode) {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // Mappings come back unwrapped, and mappingTypeCode is passed through with no
                // default.
                return client.GetUserMapping(userId, mappingTypeCode);
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 修改用户映射关系
        /// </summary>
        /// <param name="userMappings"></param>
        /// <returns></returns>
        public bool UpdateUserMapping(IEnumerable<CYUserMappingEntity> userMappings) {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // The mappings are copied to an array inside the callback before the call.
                return client.UpdateUserMapping(userMappings.ToArray());
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 根据身份类型代码获取身份类型实体
        /// </summary>
        /// <param name="identityTypeCode">身份类型代码</param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public IEnumerable<IdentityTypeEntityWrapper> GetIdentityTypeByIdentityTypeCode(string identityTypeCode = "") {
            // With the parameter omitted, an empty identityTypeCode is sent to the service.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // Cast is applied after Using returns and is lazy, so the conversion happens in
                // the foreach below; an element that is not an IdentityTypeEntity would throw
                // InvalidCastException there.
                return client.GetIdentityTypeByIdentityTypeCode(identityTypeCode).ToList();
            }, new ExceptionHit<CYSqlFault>()).Cast<IdentityTypeEntity>();
            IList<IdentityTypeEntityWrapper> cyresults = new List<IdentityTypeEntityWrapper>();
            foreach (var t in result)
            {
                cyresults.Add(new IdentityTypeEntityWrapper(t));
            }
            return cyresults;
        }

        /// <summary>
        /// 根据资源类型获取身份类型列表接口
        /// </summary>
        /// <param name="resourceTypeID"></param>
        /// <param name="pc">分页包装器</param>
        /// <param name="keyWords">查询关键字，默认为空</param>
        /// <returns></returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public IEnumerable<IdentityListWrapper> GetIdentityListByIdentityType(string resourceTypeID, ref PagingClassWrapper pc, string keyWords = "")
        {
            // A ref parameter cannot be used inside a lambda, so the wrapped PagingClass is held
            // in a local that the callback can capture and pass by ref.
            PagingClass page = pc.OriginalPagingClass;
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // Any change the service makes to page through ref, including replacing the
                // object, lands in the captured local.
                return client.GetIdentityListByIdentityType(resourceTypeID,ref page,keyWords).ToList();
            }, new ExceptionHit<CYSqlFault>()).Cast<IdentityList>();
            IList<IdentityListWrapper> cyresults = new List<IdentityListWrapper>();
            // Each IdentityList is wrapped in the same order as returned.
            foreach (var t in result) {
                cyresults.Add(new IdentityListWrapper(t));
            }
            // Only RecordCount is copied back into the caller's paging object; for example, if the
            // service sets page.RecordCount to 57, pc.OriginalPagingClass.RecordCount becomes 57,
            // while other fields on a replaced page object are not carried over.
            pc.OriginalPagingClass.RecordCount = page.RecordCount;
            return cyresults;
        }
        #endregion

        #region 报销字典管理
        /// <summary>
        /// 根据性质类型ID查询树
        /// </summary>
        /// <param name="pID"></param>
        /// <returns></returns>
        public IEnumerable<CYDictItemWrapper> GetExpenseTree(string pID) {
            // pID selects the subtree; the result is read into a list inside the callback.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                return client.GetExpenseTree(pID).ToList();
            }, new ExceptionHit<CYSqlFault>());
            // Each dictionary item becomes one CYDictItemWrapper, in service order.
            var cyresult = result.Select(template => new CYDictItemWrapper(template)).ToList();
            return cyresult;
        }
        #endregion

        /// <summary>
        /// 根据报销项目ID 查询报销项目案例
        /// </summary>
        /// <param name="expenseItemID">报销项目ID</param>
        /// <param name="orgID">组织ID</param>
        /// <returns></returns>
        public IEnumerable<ExpenseItemCaseWrapper> GetExpenseItemCase(string expenseItemID, string orgID)
        {
            // Both the expense item id and the organization id go to the service; results are read
            // fully inside the callback.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                return client.GetExpenseItemCase(expenseItemID, orgID).ToList();
            }, new ExceptionHit<CYSqlFault>());
            // Each case is wrapped in an ExpenseItemCaseWrapper and returned as a finished list.
            var cyresult = result.Select(template => new ExpenseItemCaseWrapper(template)).ToList();
            return cyresult;
        }

        /// <summary>
        /// 新增报销项目的案例信息
        /// </summary>
        /// <param name="expenseItemCase">实体</param>
        /// <returns></returns>
        public bool AddExpenseItemCase(ExpenseItemCaseWrapper expenseItemCase)
        {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // The wrapper's Item, not the wrapper itself, is what the service receives.
                return client.AddExpenseItemCase(expenseItemCase.Item);
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 删除报销项目案例
        /// </summary>
        /// <param name="ids">多个逗号拼接</param>
        /// <returns></returns>
        public bool DeleteExpenseItemCase(string ids)
        {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // ids is the comma-joined string described above and is forwarded without
                // splitting.
                return client.DeleteExpenseItemCase(ids);
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }
        /// <summary>
        /// 根据报销项目ID 查询费用支出标准表
        /// </summary>
        /// <param name="expenseItemID">报销项目ID</param>
        /// <param name="orgID">组织ID</param>
        /// <returns></returns>
        public IEnumerable<ExpenseStandWrapper> GetExpenseStand(string expenseItemID, string orgID)
        {
            // Same query shape as GetExpenseItemCase: item id and organization id, with the list
            // read inside the callback.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                return client.GetExpenseStand(expenseItemID, orgID).ToList();
            }, new ExceptionHit<CYSqlFault>());
            // Each standard row is wrapped in an ExpenseStandWrapper, keeping the order from the
            // service.
            var cyresult = result.Select(template => new ExpenseStandWrapper(template)).ToList();
            return cyresult;
        }

        /// <summary>
        /// 新增费用支出标准
        /// </summary>
        /// <param name="expenseStand">实体</param>
        /// <returns></returns>
        public bool AddExpenseStand(ExpenseStandWrapper expenseStand)
        {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                // As with AddExpenseItemCase, only the wrapped Item is sent.
                return client.AddExpenseStand(expenseStand.Item);
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 删除费用支出标准
        /// </summary>
        /// <param name="ids">多个逗号拼接</param>
        /// <returns></returns>
        public bool DeleteExpenseStand(string ids)
        {
            // The comma-joined ids are forwarded as one string, and the service's bool is returned
            // unchanged.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => {
                return client.DeleteExpenseStand(ids);
            }, new ExceptionHit<CYSqlFault>());
            return result;
        }
    }
}
