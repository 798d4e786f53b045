/*
 * Forwards organisation, user, employee, duty, dictionary, finance, budget, menu, configuration
 * and reimbursement requests to a pooled IAuthorizationService client, and turns the service's
 * objects into the application's wrapper types. Every public method takes the same path: it passes
 * ChannelPoolWrapper<IAuthorizationService>.Using the endpoint name "AuthorizationService", the
 * value 3, a lambda that makes one client call, and an ExceptionHit<CYSqlFault>, then returns what
 * Using yields. Some methods wrap the result inside the lambda and others wrap it afterwards.
 * Outgoing wrappers are unwrapped through OriginalUser or OriginalEmployee in some methods and
 * passed unchanged in others. No field is read or written here, and the only outside state read is
 * UserContext.CurrentUserID, so the methods need no call order among themselves.
 */
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using System.Data;
using JalriMex.Service.Utility;

using JalriMex.ApplicationServices;
namespace JalriMex.DraviTec
{
    /// <summary>
    /// 权限对象管理
    /// </summary>
    public partial class AuthorizationWrapperManager : IAuthorizationWrapperManager
    {

        #region 登陆用户
        /// <summary>
        /// Builds one CYUserWrapper from the service's user for UserName; the wrapper is
        /// constructed after Using returns, outside the delegate handed to the pool.
        /// </summary>
        public CYUserWrapper GetUser(string UserName)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetUser(UserName); },
                new ExceptionHit<CYSqlFault>());
            return new CYUserWrapper(data);
        }
        /// <summary>
        /// Follows the same path as GetUser but keys the lookup by user ID through
        /// client.GetUserByID; userID is sent unchanged, with no check made here.
        /// </summary>
        public CYUserWrapper GetUserByID(string userID)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetUserByID(userID); },
                new ExceptionHit<CYSqlFault>());
            return new CYUserWrapper(data);
        }
        public CYUserWrapper[] GetUserByEmployeeID(string employeeId)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetUserByEmployeeID(employeeId); },
                new ExceptionHit<CYSqlFault>());
            // The service returns a collection for one employee ID, so it is projected to an array
            // with one wrapper per user, in the service's order; a null result would make Select
            // throw ArgumentNullException on this line.
            return data.Select(user => new CYUserWrapper(user)).ToArray();
        }
        #endregion

        #region 组织
        public List<CYOrgWrapper> GetOrgsByLoginUser()
        {
            // The current user's ID is read into a local before the call, so the lambda captures
            // that fixed value instead of reading UserContext when the client call runs.
            var userId = UserContext.CurrentUserID;
            // ToList inside the lambda enumerates the service result before the delegate returns,
            // so the list is complete when Using hands it back; the wrappers are built in a second
            // pass on the next line.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetUserOrgs(userId).ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(org => new CYOrgWrapper(org)).ToList();
        }
        /// <summary>
        /// Takes the user from the caller instead of from UserContext; both this method and
        /// GetOrgsByLoginUser call client.GetUserOrgs.
        /// </summary>
        public List<CYOrgWrapper> GetOrgsByUserId(string UserId)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetUserOrgs(UserId).ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(org => new CYOrgWrapper(org)).ToList();
        }
        /// <summary>
        /// Looks up organisations by a user-duty-organisation ID rather than a user ID, through its
        /// own client method.
        /// </summary>
        public List<CYOrgWrapper> GetOrgsByUserDutyOrgId(string userDutyOrgId)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetUserOrgsByUserDutyOrgId(userDutyOrgId).ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(org => new CYOrgWrapper(org)).ToList();
        }
        public CYOrgWrapper GetUserDept(string userId)
        {
            // The CYOrgWrapper is constructed inside the lambda, so Using returns the finished
            // wrapper and the next line only passes it on; every later method that wraps a single
            // object uses this shape.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYOrgWrapper(client.GetUserDept(userId)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        /// <summary>
        /// 取组织架构子类
        /// </summary>
        /// <param name="parentOrgID">上级组织id</param>
        /// <param name="keyWord">关键字</param>
        public List<CYOrgWrapper> GetOrgChildren(string parentOrgID, string keyWord, string orgSort = CYOrgWrapper.OrgSort.Dept)
        {
            // orgSort is CYOrgWrapper.OrgSort.Dept when the caller leaves it out; C# compiles
            // default values into each call site, so a changed default reaches a caller only after
            // that caller is rebuilt. All three arguments are sent unchanged.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetOrgChildren(parentOrgID, keyWord, orgSort).ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(org => new CYOrgWrapper(org)).ToList();
        }

        /// <summary>
        /// 取所有子组织
        /// </summary>
        public List<CYOrgWrapper> GetParentAllChildOrgs(string orgId)
        {
            // Unlike GetOrgChildren, sends only orgId, with no keyword or sort filter.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetParentAllChildOrgs(orgId).ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(org => new CYOrgWrapper(org)).ToList();
        }

        /// <summary>
        /// 添加一组组织

        /// </summary>
        public IEnumerable<CYOrgWrapper> AddOrgs(string parentOrgID, IEnumerable<CYOrg> newOrgs)
        {
            // newOrgs is handed to the service as given, without ToList or ToArray, together with
            // parentOrgID.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.AddOrgs(parentOrgID, newOrgs); },
                new ExceptionHit<CYSqlFault>());
            // There is no ToList here, so the returned sequence is lazy: each enumeration by the
            // caller builds new CYOrgWrapper objects from data, and two passes over it give
            // different wrapper instances for the same organisation.
            return data.Select(org => new CYOrgWrapper(org));
        }

        /// <summary>
        /// 更新一组组织

        /// </summary>
        public bool UpdateOrgs(IEnumerable<CYOrg> orgs)
        {
            // Takes plain CYOrg objects, not wrappers, and returns the service's bool unchanged;
            // nothing here turns false into an exception, so callers must test it.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.UpdateOrgs(orgs); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        /// <summary>
        /// 删除一组组织

        /// </summary>
        public bool DeleteOrgs(IEnumerable<CYOrg> orgs)
        {
            // Like UpdateOrgs, takes CYOrg objects and returns the service's bool as is.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.DeleteOrgs(orgs); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        #endregion

        #region 用户
        /// <summary>
        /// 获取组织架构下的用户
        /// </summary>
        public List<CYUserWrapper> GetUsersByOrg(string OrgID)
        {
            // Copies the users under OrgID with ToList inside the lambda, then wraps each one.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetUsersByOrg(OrgID).ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(user => new CYUserWrapper(user)).ToList();
        }
        /// <summary>
        /// 添加一组用户

        /// </summary>
        public List<CYUserWrapper> AddUsers(IEnumerable<CYUserWrapper> newUsers)
        {
            // Each wrapper is reduced to its OriginalUser and copied to an array inside the
            // lambda, so newUsers is enumerated during the Using call, and a null newUsers makes
            // Select throw ArgumentNullException there. The users the service returns, not the
            // inputs, are the ones wrapped.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => client.AddUsers(newUsers.Select(user => user.OriginalUser).ToArray()).ToList(),
                new ExceptionHit<CYSqlFault>());
            return data.Select(user => new CYUserWrapper(user)).ToList();
        }
        /// <summary>
        /// 更新一组用户

        /// </summary>
        public bool UpdateUsers(IEnumerable<CYUserWrapper> users)
        {
            // Only each wrapper's OriginalUser is sent, so anything held in a wrapper but not in
            // its OriginalUser does not reach the service.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.UpdateUsers(users.Select(user => user.OriginalUser).ToArray()); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        public bool DeleteUsers(IEnumerable<CYUserWrapper> users)
        {
            // Uses the same OriginalUser unwrapping as UpdateUsers and returns the service's bool.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.DeleteUsers(users.Select(user => user.OriginalUser).ToArray()); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        #endregion

        #region 人员
        /// <summary>
        /// 获取组织架构下的人员
        /// </summary>
        public List<CYEmployeeWrapper> GetEmployeesByOrg(string OrgID)
        {
            // Copies the employees under OrgID to a list inside the lambda and wraps each one
            // afterwards.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetEmployeesByOrg(OrgID).ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(emp => new CYEmployeeWrapper(emp)).ToList();
        }
        /// <summary>
        /// 通过员工编码获取人员数据

        /// </summary>
        public List<CYEmployeeWrapper> getEmployeesByID(string employeeId)
        {
            // Takes one employee ID, but the service returns a collection, which is copied and
            // wrapped one item at a time.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetEmployeesByID(employeeId).ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(e => new CYEmployeeWrapper(e)).ToList();
        }
        /// <summary>
        /// 添加一组人员

        /// </summary>
        public List<CYEmployeeWrapper> AddEmployees(IEnumerable<CYEmployeeWrapper> newEmployees)
        {
            // Unwraps through OriginalEmployee, as AddUsers does through OriginalUser, and wraps
            // what the service returns rather than the inputs.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.AddEmployees(newEmployees.Select(emp => emp.OriginalEmployee).ToArray()).ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(e => new CYEmployeeWrapper(e)).ToList();
        }
        #endregion

        #region 用户任职信息
        public CYUserDutyWrapper GetUserDutyByUserId(string userId)
        {
            // Wraps the duty record for userId inside the lambda.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYUserDutyWrapper(client.GetUserDutyByUserId(userId)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        #endregion

        #region 系统账户
        public CYOrgWrapper GetOrg(string id)
        {
            // GetOrg and GetOrgById call different client methods, client.GetOrg and
            // client.GetOrgById, each with one ID string; each wraps its single result inside the
            // lambda.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYOrgWrapper(client.GetOrg(id)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        public CYOrgWrapper GetOrgById(string Id)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYOrgWrapper(client.GetOrgById(Id)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        public CYOrgWrapper GetPrimaryOrg(string userId)
        {
            // Returns only the user's primary organisation as CYOrgWrapper; GetPrimaryOrgInfo
            // below fetches the primary duty-organisation record instead and wraps it as
            // UserDutyOrgWrapper.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYOrgWrapper(client.GetPrimaryOrg(userId)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        public UserDutyOrgWrapper GetPrimaryOrgInfo(string userId)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new UserDutyOrgWrapper(client.GetPrimaryOrgInfo(userId)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        public UserDutyOrgWrapper GetUserDutyOrgById(string userDutyOrgId)
        {
            // Fetches one duty-organisation record by its own ID rather than by user.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new UserDutyOrgWrapper(client.GetUserDutyOrgById(userDutyOrgId)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        #endregion

        #region 权限管理
        public CYUserWrapper UpdateUserLastLoginCompany(string userId, string loginCompanyCode, string loginCompanyName)
        {
            // Sends the company code and name and wraps the service's returned user, so the caller
            // gets the user object the service sends back after the update.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYUserWrapper(client.UpdateUserLastLoginCompany(userId, loginCompanyCode, loginCompanyName)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public bool UpdateUserAccount(string userId, string password, string email, string mobile, bool mobileMessageReceiveState, bool emailState, bool inmessageState)
        {
            // All seven arguments, the password and the three bool flags among them, go to the
            // service exactly as received; the service's bool is returned unchanged.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.UpdateUserAccount(userId, password, email, mobile, mobileMessageReceiveState, emailState, inmessageState); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public CYUserWrapper UpdateUserInfo(CYUserWrapper user)
        {
            // Sends the wrapper itself, not its OriginalUser as UpdateUsers does; the returned
            // object is a new CYUserWrapper around the service's reply, distinct from user.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYUserWrapper(client.UpdateUserInfo(user)); },
                new ExceptionHit<CYSqlFault>());
            return data;

        }
        #endregion

        #region 审批意见常用词权限
        public ApproveIdeaPermissionWrapper Get(ApproveIdeaPermissionWrapper approveIdeaPermission)
        {
            // Sends the whole permission wrapper, not just a key, and wraps the single object the
            // service returns.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new ApproveIdeaPermissionWrapper(client.Get(approveIdeaPermission)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        public ApproveIdeaPermissionWrapper AddApproveIdeaPermission(ApproveIdeaPermissionWrapper approveIdeaPermission)
        {
            // Passes the new permission wrapper through and wraps what the service returns.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new ApproveIdeaPermissionWrapper(client.AddApproveIdeaPermission(approveIdeaPermission)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        public ApproveIdeaPermissionWrapper UpdateApproveIdeaPermission(ApproveIdeaPermissionWrapper approveIdeaPermission)
        {
            // Follows the same path as AddApproveIdeaPermission but calls
            // client.UpdateApproveIdeaPermission.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new ApproveIdeaPermissionWrapper(client.UpdateApproveIdeaPermission(approveIdeaPermission)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        #endregion

        #region 数据字典
        public List<CYDictSortWrapper> GetCYDictSort()
        {
            // Copies the sort list inside the lambda and wraps it afterwards, the same two-pass
            // pattern GetCYFunc uses.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => client.GetDictSort().ToList()
                 , new ExceptionHit<CYSqlFault>());
            return data.Select(template => new CYDictSortWrapper(template)).ToList();
        }

        public CYDictSortWrapper UpdateDictSort(CYDictSortWrapper template)
        {
            // Passes the wrapper through and returns a new wrapper around the service's reply.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYDictSortWrapper(client.UpdateDictSort(template)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public bool DeleteDictSort(CYDictSortWrapper template)
        {
            // Returns the service's bool for the delete unchanged.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.DeleteDictSort(template); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public CYDictItemWrapper GetCYDictItem(CYDictItemWrapper template)
        {
            // Sends the item wrapper and wraps the single item returned.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYDictItemWrapper(client.GetCYDictItem(template)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public CYDictItemWrapper UpdateDictItem(CYDictItemWrapper template)
        {
            // Follows the same path as UpdateDictSort but for dictionary items.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYDictItemWrapper(client.UpdateDictItem(template)); },
               new ExceptionHit<CYSqlFault>());
            return data;
        }

        public bool DeleteDictItem(CYDictItemWrapper template)
        {
            // Returns the service's bool for the item delete unchanged.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.DeleteDictItem(template); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        #endregion

        #region 定义资金属性
        public List<ResourceTypeClass> GetAllResourceType()
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => client.GetAllResourceType().ToList()
                 , new ExceptionHit<CYSqlFault>());
            // Unlike the other readers, returns the service's ResourceTypeClass items with no
            // wrapper type, only copied into a List.
            return data;
        }
        #endregion

        #region 财务科目
        public FinancialAccountWrapper AddFinancialAccount(FinancialAccountWrapper financialAccount)
        {
            // Sends the account wrapper and wraps the service's returned account.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new FinancialAccountWrapper(client.AddFinancialAccount(financialAccount)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        public FinancialAccountWrapper UpdateFinancialAccount(FinancialAccountWrapper template)
        {
            // Follows the same path as AddFinancialAccount through client.UpdateFinancialAccount.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new FinancialAccountWrapper(client.UpdateFinancialAccount(template)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        #endregion

        #region 预算表
        public List<BudgeAccountSetWrapper> GetAllBudgeAccountSets()
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
            {
                // Here the wrapping runs inside the lambda over the whole collection, so Using
                // returns the finished List<BudgeAccountSetWrapper> and nothing is done after it.
                var items = client.GetAllBudgeAccountSets();
                return items.Select(item => new BudgeAccountSetWrapper(item)).ToList();
            }

                , new ExceptionHit<CYSqlFault>());
            return data;
        }
        public BudgeAccountSetWrapper AddBudgeAccountSet(BudgeAccountSetWrapper budgeAccountSet)
        {
            // Sends the budget set wrapper and wraps the service's reply inside the lambda.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new BudgeAccountSetWrapper(client.AddBudgeAccountSet(budgeAccountSet)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public BudgeAccountSetWrapper UpdateBudgeAccountSet(BudgeAccountSetWrapper template)
        {
            // Follows the same path as AddBudgeAccountSet through client.UpdateBudgeAccountSet.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new BudgeAccountSetWrapper(client.UpdateBudgeAccountSet(template)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        #endregion

        #region 辅助核算

        public AssistSetWrapper AddAssistSet(AssistSetWrapper d)
        {
            // Wraps the added assist set inside an expression-bodied lambda; the effect is the
            // same as the block lambdas elsewhere.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => new AssistSetWrapper(client.AddAssistSet(d)), new ExceptionHit<CYSqlFault>());
            return data;
        }
        public AssistSetWrapper UpdateAssistSet(AssistSetWrapper d)
        {
            // Follows the same path as AddAssistSet through client.UpdateAssistSet.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => new AssistSetWrapper(client.UpdateAssistSet(d)), new ExceptionHit<CYSqlFault>());
            return data;
        }
        #endregion

        #region 功能菜单管理
        public List<CYFuncWrapper> GetCYFunc()
        {
            // Reads every function through client.GetAllFuncs, copies it to a list, then wraps
            // each entry.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetAllFuncs().ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(d => new CYFuncWrapper(d)).ToList();
        }
        public CYFuncWrapper UpdateCYFunc(CYFuncWrapper org)
        {
            // Passes the function wrapper through and wraps the updated function the service
            // returns.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new CYFuncWrapper(client.UpdateCYFunc(org)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public UserFuncWrapper GetUserFunc(string userId, string funcCode)
        {
            // Sends userId and funcCode together and wraps the single result.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => new UserFuncWrapper(client.GetUserFunc(userId, funcCode)), new ExceptionHit<CYSqlFault>());
            return data;
        }
        public UserFuncWrapper SaveUserFunc(UserFuncWrapper userfunc)
        {
            // Passes userfunc through and wraps the service's saved object, so the caller receives
            // a new wrapper rather than userfunc.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => new UserFuncWrapper(client.SaveUserFunc(userfunc)), new ExceptionHit<CYSqlFault>());
            return data;
        }

        public bool DeleteUserFunc(string ids)
        {
            // ids is one string passed unchanged to client.DeleteUserFunc; it is not split or
            // checked here.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => client.DeleteUserFunc(ids), new ExceptionHit<CYSqlFault>());
            return data;
        }

        #endregion

        #region 系统参数
        public IEnumerable<SysParameter> GetSystemConfig()
        {
            // Returns the service's sequence as is, with no ToList and no wrapper, so the caller
            // receives the same object the client returned.
            var datas = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetSystemConfig(); },
                new ExceptionHit<CYSqlFault>());
            return datas;
        }
        public IEnumerable<SysParameter> GetSystemConfigByItemRange(String item, String itemRange)
        {
            // Sends item and itemRange unchanged and returns the service's sequence without
            // copying it.
            var datas = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetSystemConfigByItemRange(item, itemRange); },
                new ExceptionHit<CYSqlFault>());
            return datas;
        }

        #endregion

        //添加配置
        public SysParameter AddSystemConfig(SysParameter config)
        {
            // Works on SysParameter directly and returns the service's object unwrapped;
            // UpdateSystemConfig below does the same.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.AddSystemConfig(config); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        //修改配置
        public SysParameter UpdateSystemConfig(SysParameter config)
        {
            // Returns the SysParameter the service sends back, not the config passed in.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.UpdateSystemConfig(config); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public List<CYDictItemWrapper> GetCYDictSubItem(string RootItemCode)
        {
            // Sends RootItemCode as given; the sub-items come back as a list and are wrapped as
            // dictionary items.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetCYDictSubItem(RootItemCode).ToList(); },
                new ExceptionHit<CYSqlFault>());
            return data.Select(so => new CYDictItemWrapper(so)).ToList();
        }
        #region 报销标准管理

        public List<ExpenseItemCaseWrapper> GetAllExpenseItemCase()
        {
            // Copies every expense item case to a list inside the lambda and wraps each one
            // afterwards.
            var datas = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetAllExpenseItemCase().ToList(); },
                new ExceptionHit<CYSqlFault>());
            return datas.Select(eic => new ExpenseItemCaseWrapper(eic)).ToList();
        }

        /// <summary>
        /// 更新报销事由

        /// </summary>
        public ExpenseItemCaseWrapper UpdateExpenseItemCase(ExpenseItemCaseWrapper template)
        {
            // Sends the wrapper and wraps the service's updated item case inside the lambda.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new ExpenseItemCaseWrapper(client.UpdateExpenseItemCase(template)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        /// <summary>
        /// 更新报销标准
        /// </summary>
        public ExpenseStandWrapper UpdateExpenseStand(ExpenseStandWrapper template)
        {
            // Follows the same path as UpdateExpenseItemCase, but for reimbursement standards.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return new ExpenseStandWrapper(client.UpdateExpenseStand(template)); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public bool DeleteExpenseItemCase(ExpenseItemCaseWrapper[] templates)
        {
            // Sends the wrapper array directly, without unwrapping, and returns the service's
            // bool.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.DeleteExpenseItemCase(templates); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        #endregion
    }
}
