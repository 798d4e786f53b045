/*
 * Forwards user, employee, duty, claim, resource-object and right operations to the remote
 * IAuthorizationService. Every method makes one call through
 * ChannelPoolWrapper<IAuthorizationService>.Using and returns what the lambda yields; each call
 * passes the name "AuthorizationService", the value 3, a lambda that talks to the client, and an
 * ExceptionHit<CYSqlFault>. Outgoing wrapper objects are reduced to their Original* entity arrays,
 * and incoming entity lists are rewrapped one wrapper per item, in the same order. The methods
 * keep no state of their own, so no call order is required.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.ApplicationServices;
using JalriMex.Service.Utility;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// ïżœÃ»ïżœÑŒïżœïżœÊçŽ«ïżœ
    /// </summary>
    public partial class AuthorizationWrapperManager : IAuthorizationWrapperManager
    {
        /// <summary>
        /// Each CYUserWrapper is reduced to its OriginalUser and sent as one array. The Select and
        /// ToArray run inside the lambda, so the input sequence is enumerated during the service
        /// call, and a null sequence makes Select throw ArgumentNullException there.
        /// </summary>
        public bool UpdateUsers(IEnumerable<CYUserWrapper> users)
        {
            bool result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => 
                client.UpdateUsers(users.Select(user => user.OriginalUser).ToArray()), 
                new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// Deletes by sending whole user entities, not IDs, built the same way as in UpdateUsers.
        /// </summary>
        public bool DeleteUsers(IEnumerable<CYUserWrapper> users)
        {
            bool result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => 
                client.DeleteUsers(users.Select(user => user.OriginalUser).ToArray()), 
                new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// žùŸÝÖ°Ô±ID»ñÈ¡Ö°Ô±ÐÅÏ¢
        /// </summary>
        public IEnumerable<CYEmployeeWrapper> GetEmployeesByOrg(string OrgID)
        {
            // ToList inside the lambda materializes the service result before Using returns, so
            // later enumeration by the caller does not go back to the client.
            List<CYEmployee> employees = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.GetEmployeesByOrg(OrgID).ToList(),
                new ExceptionHit<CYSqlFault>());
            // Wraps each entity in a new CYEmployeeWrapper. An empty result gives an empty list,
            // and three employees give three wrappers in the service's order.
            List<CYEmployeeWrapper> employeeWrapper = employees.Select(emp => new CYEmployeeWrapper(emp)).ToList();
            return employeeWrapper;
        }

        /// <summary>
        /// Follows the same fetch-and-wrap path as GetEmployeesByOrg, with employeeId passed on
        /// unchanged. The result is still a sequence, so a caller wanting one employee must take it
        /// from the list.
        /// </summary>
        public IEnumerable<CYEmployeeWrapper> GetEmployeesByID(string employeeId)
        {
            List<CYEmployee> employees = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.GetEmployeesByID(employeeId).ToList(),
                new ExceptionHit<CYSqlFault>());
            List<CYEmployeeWrapper> employeeWrapper = employees.Select(emp => new CYEmployeeWrapper(emp)).ToList();
            return employeeWrapper;
        }


        /// <summary>
        /// The returned wrappers are built from the entities the service sends back, not from
        /// newEmployees. This method leaves the wrappers passed in as they were.
        /// </summary>
        public IEnumerable<CYEmployeeWrapper> AddEmployees(IEnumerable<CYEmployeeWrapper> newEmployees)
        {
            List<CYEmployee> employees = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.AddEmployees(newEmployees.Select(emp => emp.OriginalEmployee).ToArray()).ToList(),
                new ExceptionHit<CYSqlFault>());
            List<CYEmployeeWrapper> employeeWrapper = employees.Select(emp => new CYEmployeeWrapper(emp)).ToList();
            return employeeWrapper;
        }

        /// <summary>
        /// The whole batch goes in one request, and the single bool covers all of it.
        /// </summary>
        public bool UpdateEmployees(IEnumerable<CYEmployeeWrapper> employees)
        {
            bool result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.UpdateEmployees(employees.Select(emp => emp.OriginalEmployee).ToArray()),
                new ExceptionHit<CYSqlFault>());
            return result;
        }

        public bool DeleteEmployees(IEnumerable<CYEmployeeWrapper> employees)
        {
            bool result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.DeleteEmployees(employees.Select(emp => emp.OriginalEmployee).ToArray()),
                new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// Unlike DeleteEmployees, this takes one string and forwards it untouched; this method
        /// does not parse or split it.
        /// </summary>
        public bool DeleteEmployeesByIds(string employeIds)
        {
            bool result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.DeleteEmployeesByIds(employeIds),
                new ExceptionHit<CYSqlFault>());
            return result;
        }


        /// <summary>
        /// The locals here are named for employees but hold CYDuty entities and CYDutyWrapper
        /// objects. The path is the same fetch, ToList and wrap as for employees.
        /// </summary>
        public IEnumerable<CYDutyWrapper> GetDutyByOrg(string OrgID)
        {
            List<CYDuty> employees = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.GetDutyByOrg(OrgID).ToList(),
                new ExceptionHit<CYSqlFault>());
            List<CYDutyWrapper> employeeWrapper = employees.Select(emp => new CYDutyWrapper(emp)).ToList();
            return employeeWrapper;
        }

        public IEnumerable<CYDutyWrapper> GetDutyByUser(string userId)
        {
            List<CYDuty> employees = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.GetDutyByUser(userId).ToList(),
                new ExceptionHit<CYSqlFault>());
            List<CYDutyWrapper> employeeWrapper = employees.Select(emp => new CYDutyWrapper(emp)).ToList();
            return employeeWrapper;
        }
        /// <summary>
        /// As with AddEmployees, each input is first reduced to its OriginalDuty, and the result is
        /// rewrapped from what the service returns.
        /// </summary>
        public IEnumerable<CYDutyWrapper> AddDuties(IEnumerable<CYDutyWrapper> newDuties)
        {
            List<CYDuty> employees = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.AddDuties(newDuties.Select(duty => duty.OriginalDuty).ToArray()).ToList(),
                new ExceptionHit<CYSqlFault>());
            List<CYDutyWrapper> employeeWrapper = employees.Select(emp => new CYDutyWrapper(emp)).ToList();
            return employeeWrapper;
        }


        /// <summary>
        /// Sends full OriginalDuty entities in one array and returns the service's bool unchanged;
        /// DeleteDuties works the same way.
        /// </summary>
        public bool UpdateDuties(IEnumerable<CYDutyWrapper> Duties)
        {
            bool result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.UpdateDuties(Duties.Select(duty => duty.OriginalDuty).ToArray()),
                new ExceptionHit<CYSqlFault>());
            return result;
        }

        public bool DeleteDuties(IEnumerable<CYDutyWrapper> Duties)
        {
            bool result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.DeleteDuties(Duties.Select(duty => duty.OriginalDuty).ToArray()),
                new ExceptionHit<CYSqlFault>());
            return result;
        }


        #region Ä£³ÉÔ±
        /// <summary>
        /// »ñÈ¡Ä£³ÉÔ±
        /// </summary>
        public IEnumerable<CYClaim> GetClaimsByUserId(string UserID)
        {
            // Unlike the employee and duty reads, claims come back as raw CYClaim entities in a
            // List, with no wrapper step.
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => 
                client.GetClaimsByUserId(UserID).ToList(),
                new ExceptionHit<CYSqlFault>());
        }
        #endregion

        #region Ä£³ÉÔ±
        /// <summary>
        /// »ñÈ¡Ä£³ÉÔ±
        /// </summary>
        public IEnumerable<CYClaim> GetClaimsBySetId(string ClaimSetID)
        {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.GetClaimsBySetId(ClaimSetID).ToList(),
                new ExceptionHit<CYSqlFault>());
        }
        #endregion

        #region Í¨ÓÃ×ÊÔŽ¶ÔÏó
        /// <summary>
        /// »ñÈ¡×ÊÔŽ¶ÔÏóÁÐ±í
        /// </summary>
        public IEnumerable<T> GetResourceObject<T>(ResourceType resType, string ResourceIDs)
        {
            // Cast<T> is applied to the materialized list and is lazy. If the objects for resType
            // are not T, the InvalidCastException surfaces only when the caller enumerates the
            // result, not inside this method.
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.GetResourceObject(resType, ResourceIDs).ToList(),
                new ExceptionHit<CYSqlFault>()).Cast<T>();
        }
        #endregion

        #region Ä£³ÉÔ±¼¯ºÏ


        public IEnumerable<CYClaimListWrapper> GetClaimListByResourceType(string identityId, IdentityType identityType, string resourceTypeId)
        {
            IEnumerable<CYClaimList> claimLists = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetClaimListByResourceType(identityId, identityType, resourceTypeId).ToList(),
                new ExceptionHit<CYSqlFault>());

           // Builds the wrapper list by hand, one CYClaimListWrapper per CYClaimList in order. An
           // empty service result returns an empty list.
           IList<CYClaimListWrapper> claimList = new List<CYClaimListWrapper>();

           foreach (CYClaimList item in claimLists)
           {
               claimList.Add(new CYClaimListWrapper(item));
           }
           return claimList;
        }

        /// <summary>
        /// Takes identityType as a string and in first position, whereas GetClaimListByResourceType
        /// takes identityId first and an IdentityType enum, so arguments are easy to swap between
        /// the two. resourceTypeId defaults to an empty string and is forwarded as given.
        /// </summary>
        public IEnumerable<CYClaimListWrapper> GetClaimListByIdentityAndResourceType(string identityType, string identityId, string resourceTypeId = "")
        {
            IEnumerable<CYClaimList> claimLists = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3,
                client => client.GetClaimListByIdentityAndResourceType(identityType, identityId, resourceTypeId).ToList(),
                new ExceptionHit<CYSqlFault>());

            IList<CYClaimListWrapper> claimList = new List<CYClaimListWrapper>();

            foreach (CYClaimList item in claimLists)
            {
                claimList.Add(new CYClaimListWrapper(item));
            }
            return claimList;
        }
        #endregion

        #region ŒÓÈëÈšÏÞ
        /// <summary>
        /// Grants one RightType on one resource to one identity in a single call.
        /// </summary>
        public bool AddRight(IdentityType identityType, string identityId, ResourceType resourceType, string resourceId, RightType claimRight)
        {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.AddRight(identityType, identityId, resourceType, resourceId, claimRight),
                new ExceptionHit<CYSqlFault>());
        }
        #endregion

        #region ÉŸ³ýÈšÏÞ
        /// <summary>
        /// Starts with identityID, whereas AddRight starts with identityType. No RightType is
        /// passed, so removal is keyed by identity and resource only.
        /// </summary>
        public bool DeleteRight(string identityID, IdentityType identityType, ResourceType resourceType, string resourceId)
        {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.DeleteRight(identityID, identityType, resourceType, resourceId),
                new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// The narrowest key of the delete calls: only identity ID and type, with no resource
        /// argument.
        /// </summary>
        public bool DeleteAllRight(string identityID, IdentityType identityType)
        {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.DeleteAllRight(identityID, identityType),
                new ExceptionHit<CYSqlFault>());
        }
        #endregion

        #region ŸßºÏÖ¢É¾³ýÈšÏÞ
        /// <summary>
        /// Keyed by identity and resource type but with no resource ID, which places it between
        /// DeleteRight and DeleteAllRight.
        /// </summary>
        public bool DeleteAllRightByResource(string identityId, IdentityType identityType, ResourceType resourceType)
        {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.DeleteAllRightByResource(identityId, identityType, resourceType),
                new ExceptionHit<CYSqlFault>());
        }
        #endregion

        #region ŸßºÏÖ¢·ÖÅäÈšÏÞ
        /// <summary>
        /// The rights sequence is copied into one array inside the lambda, so it is enumerated each
        /// time the lambda runs, and all entries go in a single call.
        /// </summary>
        public bool OperationRightByBatch(IEnumerable<RightEntity> rights)
        {
            return ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.OperationRightByBatch(rights.ToArray()),
                new ExceptionHit<CYSqlFault>());
        }

        #endregion
    }
}
