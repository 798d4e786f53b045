/*
 * Exposes the authorization service's claim, organization, duty, user-duty and code-check
 * operations to callers. Each public method borrows an IAuthorizationService client through
 * ChannelPoolWrapper and runs one remote call inside it. Array results are turned into lists
 * inside the borrowed call, then each item is wrapped in its matching wrapper type after the call
 * returns. GetUserOrgs also passes paging data out, copying the record count back onto the
 * caller's wrapper. Private helpers resolve cache and change-notification services from
 * serviceProvider on each access and use them to keep cached objects in step and raise add, change
 * and remove notifications.
 */
using System;
using JalriMex.Service.Utility;
using JalriMex.ObjectBase;
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using System.Data.SqlClient;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// 权限组织客户端 Service
    /// </summary>
    public partial class AuthorizationWrapperManager : IAuthorizationWrapperManager
    {

        #region Claim

        /// <summary>
        /// 更新权限
        /// </summary>
        public bool UpdateClaim(CYClaim claim)
        {
            // The pool name, the count 3 and the CYSqlFault handler used here are the same in
            // every remote call in this file, so a change to one usually belongs in all of them.
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.UpdateClaim(claim), new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 获取权限
        /// </summary>
        public CYClaim GetClaim(int IdentityType, string IdentityId)
        {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetClaim(IdentityType, IdentityId), new ExceptionHit<CYSqlFault>());
        }

        #endregion


        /// <summary>
        /// 给用户赋职务
        /// </summary>
        public bool AddUserDuties(List<CYUserDuty> userDutys)
        {
            // ToArray runs inside the lambda, so the list is copied only when the pooled client
            // actually makes the call, and a null list fails there rather than before the pool is
            // entered.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.AddUserDuties(userDutys.ToArray()), new ExceptionHit<CYSqlFault>());
            return result;
        }
        /// <summary>
        /// 移除职务
        /// </summary>
        /// <param name="dutyIds">职务Id包括"'"逗号间隔</param>
        public bool DelUserDuties(string orgId,string userId, string dutyIds)
        {
            // The ids string is forwarded untouched; any splitting or parsing of the separated
            // list is left to the service.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.DelUserDuties(orgId,userId, dutyIds), new ExceptionHit<CYSqlFault>());
            return result;
        }


        #region 临时增加
        /// <summary>
        /// Resolves a service from serviceProvider on each call and casts it to T; nothing is
        /// stored, so every access to Cache or ChangeService asks the provider again.
        /// </summary>
        private T GetService<T>()
        {
            return (T)serviceProvider.GetService(typeof(T));
        }

        /// <summary>
        /// Derives the key from the enum value's own hash code, widened to long.
        /// </summary>
        private long GetCacheKey(CalnoRixType type)
        {
            return type.GetHashCode();
        }

        /// <summary>
        /// 对象变更通知服务
        /// </summary>
        private ICalnoRixChangeService ChangeService
        {
            get { return GetService<ICalnoRixChangeService>(); }
        }

        /// <summary>
        /// 对象缓存
        /// </summary>
        private ICalnoRixCacheService Cache
        {
            get { return GetService<ICalnoRixCacheService>(); }
        }

        /// <summary>
        /// Runs two eager parallel passes over objs. The first adds uncached items and raises an
        /// added notification for each. The second runs only after the first finishes, so it also
        /// sees the items just added and raises a changed notification for them too.
        /// </summary>
        private void UpdateCache(IEnumerable<CalnoRixBase> objs)
        {
            objs.AsParallel().Where(item => !Cache.Contains(item)).ForAll(item =>
            {
                Cache.Add(item);
                ChangeService.OnComponentAdded(item);
            });

            // The cast reaches OnComponentChanged on the component-change interface; all four
            // arguments after the item are null, so no member or old and new values are reported.
            objs.AsParallel().Where(item => Cache.Contains(item)).ForAll(item =>
            {
                ((System.ComponentModel.Design.IComponentChangeService)ChangeService).OnComponentChanged(item, null, null, null);
            });
        }

        /// <summary>
        /// Only items already in the cache are removed and announced; items not found are skipped
        /// without a notification.
        /// </summary>
        private void DeleteObjsCache(IEnumerable<CalnoRixBase> objs)
        {
            objs.AsParallel().Where(item => Cache.Contains(item)).ForAll(item =>
            {
                Cache.Remove(item);
                ChangeService.OnComponentRemoved(item);
            });
        }

        /// <summary>
        /// Chooses which OnComponentsChanged overload to raise from the arguments given: no
        /// property means a whole-object change, a non-null propertyValues list takes priority over
        /// the single propertyValue, and otherwise the single value is sent.
        /// </summary>
        private void NotifyLocalObjectsChanged(IEnumerable<CalnoRixBase> changedObjects, MemberDescriptor property,
                                   object propertyValue, System.Collections.IEnumerable propertyValues)
        {
            // Returns early when the sequence is empty, so no notification is raised for zero
            // objects; a lazy sequence is started once here and again by the notification call.
            if (!changedObjects.GetEnumerator().MoveNext()) return;

            #region OnComponentsChanged

            if (property == null)
            {
                ChangeService.OnComponentsChanged(changedObjects, null, null);
                return;
            }

            // For example, with property set and both propertyValues and propertyValue given, only
            // propertyValues reaches the service and propertyValue is ignored.
            if (propertyValues != null)
            {
                ChangeService.OnComponentsChanged(changedObjects, property, propertyValues);
                return;
            }

            ChangeService.OnComponentsChanged(changedObjects, property, propertyValue);

            #endregion
        }

        public CYOrgWrapper GetOrg(string userID)
        {
            GetCacheKey(CalnoRixType.CYEmployee);
            // The wrapper is built inside the borrowed call, so the returned CYOrgWrapper wraps
            // whatever GetOrg returned for this user id.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => new CYOrgWrapper(client.GetOrg(userID)), new ExceptionHit<CYSqlFault>());
            return result;
        }
        public CYOrgWrapper GetOrgByUserDutyOrgId(string userDutyOrgId)
        {
            GetCacheKey(CalnoRixType.CYEmployee);
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => new CYOrgWrapper(client.GetOrgByUserDutyOrgId(userDutyOrgId)), new ExceptionHit<CYSqlFault>());
            return result;
        }

        public IEnumerable<CYUserDutyWrapper> GetUserDuty(string userId, string orgId)
        {
            // ToList materializes the returned array while the client is held, and the wrapping
            // into CYUserDutyWrapper happens afterwards on the local list.
            var list = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetUserDuty(userId, orgId).ToList(), new ExceptionHit<CYSqlFault>());
            var result = list.Select(emp => new CYUserDutyWrapper(emp)).ToList();
            return result;
        }

        public IEnumerable<CYUserDutyWrapper> GetUserDutyByEmployeeId(string employeeId)
        {
            var list = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetUserDutyByEmployeeId(employeeId).ToList(), new ExceptionHit<CYSqlFault>());
            var result = list.Select(emp => new CYUserDutyWrapper(emp)).ToList();
            return result;
        }

        public IEnumerable<CYOrgWrapper> GetUserOrgs(string pOrgId, ref PagingClassWrapper pc)
        {
            // page starts as the same object the caller's wrapper holds; the service call may
            // replace it through ref, which is why the count is read from page afterwards.
            PagingClass page = pc.OriginalPagingClass;
            var list = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetChildOrgs(pOrgId, ref page).ToList(), new ExceptionHit<CYSqlFault>());
            var result = list.Select(org => new CYOrgWrapper(org)).ToList();
            // Only RecordCount is copied back from page; for example a returned count of 42 sets
            // pc.OriginalPagingClass.RecordCount to 42, while other fields of a replaced page are
            // not carried over.
            pc.OriginalPagingClass.RecordCount = page.RecordCount;
            return result;
        }
        public bool DeleteOrgsByIds(string orgIds)
        {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.DeleteOrgsByIds(orgIds), new ExceptionHit<CYSqlFault>());
            return result;
        }


        /// <summary>
        /// orgSort is passed through as an int to the service filter; results come back as
        /// CYOrgWrapper items.
        /// </summary>
        public IEnumerable<CYOrgWrapper> GetDepartByLegalOrgIdAndUserId(string orgId, string userId, int orgSort)
        {
            var list = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetDepartByLegalOrgIdAndUserId(orgId, userId, orgSort).ToList(), new ExceptionHit<CYSqlFault>());
            var result = list.Select(org => new CYOrgWrapper(org)).ToList();
            return result;
        }
        public IEnumerable<CYOrgWrapper> GetLegalOrgByUserId(string userId)
        {
            var list = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetLegalOrgByUserId(userId).ToList(), new ExceptionHit<CYSqlFault>());
            var result = list.Select(org => new CYOrgWrapper(org)).ToList();
            return result;
        }

        /// <summary>
        /// isReturnDuty defaults to false and is forwarded as given; each returned item is wrapped
        /// as UserDutyOrgWrapper.
        /// </summary>
        public IEnumerable<UserDutyOrgWrapper> GetUserDutyOrg(string userId, bool isReturnDuty = false)
        {
            var list = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetUserDutyOrg(userId, isReturnDuty).ToList(), new ExceptionHit<CYSqlFault>());
            var result = list.Select(org => new UserDutyOrgWrapper(org)).ToList();
            return result;
        }

        /// <summary>
        /// Searches users by employee name, organization id and duty id on the service side; the
        /// three filters are sent unchanged.
        /// </summary>
        public IEnumerable<CYUserWrapper> GetUsersByEmployeeName(string employeeName, string orgID, string dutyID)
        {
            var list = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetUsersByEmployeeName(employeeName, orgID, dutyID).ToList(), new ExceptionHit<CYSqlFault>());
            var result = list.Select(emp => new CYUserWrapper(emp)).ToList();
            return result;
        }

        /// <summary>
        /// Duties are looked up by name and organization id and each is wrapped as CYDutyWrapper.
        /// </summary>
        public IEnumerable<CYDutyWrapper> GetAllDuty(string dutyName, string orgID)
        {
            var list = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetAllDuty(dutyName, orgID).ToList(), new ExceptionHit<CYSqlFault>());
            var result = list.Select(emp => new CYDutyWrapper(emp)).ToList();
            return result;
        }
        /// <summary>
        /// The ids string is sent as one value; the bool result is the service's own answer.
        /// </summary>
        public bool DeleteDutiesByIds(string dutyIds)
        {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.DeleteDutiesByIds(dutyIds), new ExceptionHit<CYSqlFault>());
            return result;
        }


        /// <summary>
        /// 获取审批意见管理信息
        /// </summary>
        public IEnumerable<ApproveIdeaPermissionWrapper> GetApproveIdeaPermissions(string wfTaskTempalteID)
        {
            // The template id is forwarded as given and each returned permission record is wrapped
            // as ApproveIdeaPermissionWrapper.
            var list = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetApproveIdeaPermissions(wfTaskTempalteID).ToList(), new ExceptionHit<CYSqlFault>());
            var result = list.Select(emp => new ApproveIdeaPermissionWrapper(emp)).ToList();
            return result;
        }

        #endregion


        #region 检查代码规范

        /// <summary>
        /// Each code check returns the service's string unchanged; this layer adds no validation of
        /// its own.
        /// </summary>
        public string CheckOrgCodeIsRight(string orgId, string pOrdId, OrgNature orgSort, string orgCode, DateTime endDate)
        {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.CheckOrgCodeIsRight(orgId,pOrdId,orgSort,orgCode,endDate), new ExceptionHit<CYSqlFault>());
            return result;
        }

        public string CheckDutyCodeIsRight(string dutyId, string dutyCode)
        {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.CheckDutyCodeIsRight(dutyId, dutyCode), new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// endDate is forwarded along with the organization id so the service can check the code
        /// against them.
        /// </summary>
        public string CheckEmployeeCodeIsRight(string employeeId, string employeeCode, string orgId,DateTime endDate)
        {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.CheckEmployeeCodeIsRight(employeeId,employeeCode,orgId,endDate), new ExceptionHit<CYSqlFault>());
            return result;
        }

        public string CheckUserNameIsRight(string userId, string userName)
        {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.CheckUserNameIsRight(userId, userName), new ExceptionHit<CYSqlFault>());
            return result;
        }

        #endregion
    }
}
