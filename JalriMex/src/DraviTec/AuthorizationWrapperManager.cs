/*
 * Serves user and organization lookups and edits through one lazily created, process-wide
 * instance. Each method hands ChannelPoolWrapper a lambda that calls IAuthorizationService under
 * the name "AuthorizationService", always with a count of 3 and one or more ExceptionHit entries.
 * The raw CYUser and CYOrg results are then wrapped as CYUserWrapper or CYOrgWrapper for callers.
 * The singleton and its CurrentUser value are shared by every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.ApplicationServices;
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.Service.Utility;
namespace JalriMex.DraviTec
{
    public partial class AuthorizationWrapperManager : IAuthorizationWrapperManager
    {
        /// <summary>
        /// Private, so code outside the class gets the instance through Manager rather than by
        /// constructing its own.
        /// </summary>
        private AuthorizationWrapperManager(IServiceProvider sProvider)
        {
            this.serviceProvider = sProvider;
        }

        IServiceProvider serviceProvider;

        static AuthorizationWrapperManager manager = null;
        public static AuthorizationWrapperManager Manager
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each building an
                // instance.
                if (manager == null)
                {
                    lock (syncObj)
                    {
                        if (manager == null)
                        {
                            // The container reference read on this first access is kept for the
                            // rest of the process.
                            manager = new AuthorizationWrapperManager(CalnoRixServicesContainer.GeneralServiceContainer);                            
                        }
                    }                    
                }
                return manager;
            }            
        }

        /// <summary>
        /// Backs CurrentUser, and since it lives on the singleton, a value set by one caller is
        /// seen by every other caller.
        /// </summary>
        private CYUserWrapper curUser;
        public CYUserWrapper CurrentUser
        {
            set { curUser = value; }
            get { return curUser; }
        }

        #region IAuthorizationWrapperManager 成员

        public CYUserWrapper GetUser(string UserName)
        {
            // Both CYSqlFault and CYInvalidUserFault are listed here, while the org and
            // list-by-org methods list only CYSqlFault.
            var user = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.GetUser(UserName),
                new ExceptionHit<CYSqlFault>(),
                new ExceptionHit<CYInvalidUserFault>()
                );
            return new CYUserWrapper(user);
        }

        public CYUserWrapper GetUserByID(string userID)
        {
            var user = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.GetUserByID(userID),
                new ExceptionHit<CYSqlFault>(),
                new ExceptionHit<CYInvalidUserFault>()
                );
            return new CYUserWrapper(user);
        }

        public IEnumerable<CYUserWrapper> GetUserByEmployeeID(string employeeId)
        {
            var users = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
               (client) => client.GetUserByEmployeeID(employeeId),
               new ExceptionHit<CYSqlFault>(),
                new ExceptionHit<CYInvalidUserFault>()
               );
            // The list is sized from users.Length, so the service result is an array; a null
            // result would throw a NullReferenceException here before any wrapping.
            IList<CYUserWrapper> usersWrapper = new List<CYUserWrapper>(users.Length);
            foreach (var user in users)
            {
                usersWrapper.Add(new CYUserWrapper(user));
            }
            return usersWrapper;
        }

        public IEnumerable<CYOrgWrapper> GetUserOrgs(string UserId)
        {
            var orgs = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.GetUserOrgs(UserId).ToList(),
                new ExceptionHit<CYSqlFault>()
                );
            var orgsWrapper = orgs.Select(org => new CYOrgWrapper(org)).ToList();
            return orgsWrapper;
        }

        public IEnumerable<CYOrgWrapper> GetUserOrgsByUserDutyOrgId(string userDutyOrgId)
        {
            var orgs = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.GetUserOrgsByUserDutyOrgId(userDutyOrgId).ToList(),
                new ExceptionHit<CYSqlFault>()
                );
            var orgsWrapper = orgs.Select(org => new CYOrgWrapper(org)).ToList();
            return orgsWrapper;
        }

        public CYOrgWrapper GetUserDept(string userId)
        {
            GetCacheKey(CalnoRixType.CYOrg);
            var userDept = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => new CYOrgWrapper(client.GetUserDept(userId)),
                new ExceptionHit<CYSqlFault>()
                );
            return userDept;
        }

        /// <summary>
        /// keyWord and orgSort default to empty strings and go to the service unchanged.
        /// </summary>
        public IEnumerable<CYOrgWrapper> GetOrgChildren(string parentOrgID, string keyWord = "", string orgSort = "")
        {
            var orgs = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.GetOrgChildren(parentOrgID, keyWord, orgSort).ToList(),
                new ExceptionHit<CYSqlFault>()
                );
            var orgsWrapper = orgs.Select(org => new CYOrgWrapper(org)).ToList();
            return orgsWrapper;
        }

        public IEnumerable<CYOrgWrapper> GetParentAllChildOrgs(string orgId)
        {
            var orgs = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.GetParentAllChildOrgs(orgId).ToList(),
                new ExceptionHit<CYSqlFault>()
                );
            var orgsWrapper = orgs.Select(org => new CYOrgWrapper(org)).ToList();
            return orgsWrapper;
        }

        public IEnumerable<CYOrgWrapper> AddOrgs(string parentOrgID, IEnumerable<CYOrg> newOrgs)
        {
            var orgs = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.AddOrgs(parentOrgID, newOrgs),
                new ExceptionHit<CYSqlFault>()
                );
            // There is no ToList here, so the result is lazy: each enumeration by the caller
            // builds a fresh set of CYOrgWrapper objects from the returned orgs.
            var orgsWrapper = orgs.Select(d => new CYOrgWrapper(d));
            return orgsWrapper;
        }

        public bool UpdateOrgs(IEnumerable<CYOrg> orgs)
        {
            // The bool comes straight from the service call and is returned without any check.
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.UpdateOrgs(orgs),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public bool DeleteOrgs(IEnumerable<CYOrg> orgs)
        {
            var result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.DeleteOrgs(orgs),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public IEnumerable<CYUserWrapper> GetUsersByOrg(string OrgID)
        {
            var users = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.GetUsersByOrg(OrgID).ToList(),
                new ExceptionHit<CYSqlFault>()
                );
            var usersWrapper = users.Select(org => new CYUserWrapper(org)).ToList();
            return usersWrapper;
        }

        public IEnumerable<CYUserWrapper> AddUsers(IEnumerable<CYUserWrapper> newUsers)
        {
            var users = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                (client) => client.AddUsers(newUsers.Select(user => user.OriginalUser).ToArray()).ToList(),
                new ExceptionHit<CYSqlFault>()
                );
            // The users returned by the service, not the ones passed in, are the ones wrapped and
            // returned.
            var usersWrapper = users.Select(user => new CYUserWrapper(user)).ToList();
            return usersWrapper;
        }

        #endregion
    }
}
