namespace JalriMex.ApplicationServices {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://JalriMex.Services/", ConfigurationName="IAuthorizationService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IAuthorizationService {
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetOrgChildren", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetOrgChildrenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetOrgChildrenCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOrg[] GetOrgChildren(string parentOrgID, string keyWord, string orgSort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUserDept", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserDeptResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserDeptCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOrg GetUserDept(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetOrg", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetOrgResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserOrgsCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOrg GetOrg(string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetOrgByUserDutyOrgId", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetOrgByUserDutyOrgIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetOrgByUserDutyOrgIdCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOrg GetOrgByUserDutyOrgId(string userDutyOrgId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUserOrgs", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserOrgsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserOrgsCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOrg[] GetUserOrgs(string UserId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUserOrgsByUserDutyOrgId", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserOrgsByUserDutyOrgIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserOrgsByUserDutyOrgIdCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOrg[] GetUserOrgsByUserDutyOrgId(string userDutyOrgId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetChildOrgs", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetChildOrgsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetChildOrgsCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOrg[] GetChildOrgs(string pOrgId, ref JalriMex.AuthorizationObject.PagingClass pc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetParentAllChildOrgs", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetParentAllChildOrgsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetParentAllChildOrgsCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOrg[] GetParentAllChildOrgs(string orgId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddOrgs", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddOrgsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddOrgsCYSqlFaultFault", Name="CYSqlFault")]
        System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.CYOrg> AddOrgs(string parentOrgID, System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.CYOrg> newOrgs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateOrgs", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateOrgsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateOrgsCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateOrgs(System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.CYOrg> orgs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteOrgs", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteOrgsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteOrgsCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteOrgs(System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.CYOrg> orgs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteOrgsByIds", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteOrgsByIdsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteOrgsByIdsCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteOrgsByIds(string orgIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetDepartByLegalOrgIdAndUserId", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetDepartByLegalOrgIdAndUserIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetDepartByLegalOrgIdAndUserIdCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOrg[] GetDepartByLegalOrgIdAndUserId(string orgId, string userId, int orgSort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetLegalOrgByUserId", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetLegalOrgByUserIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetLegalOrgByUserIdCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOrg[] GetLegalOrgByUserId(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUserDutyOrg", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserDutyOrgResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserDutyOrgCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.UserDutyOrg[] GetUserDutyOrg(string userId, bool isReturnDuty = false);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUser", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserCYSqlFaultFault", Name="CYSqlFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYInvalidUserFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserCYInvalidUserFaultFault", Name="CYInvalidUserFault")]
        JalriMex.AuthorizationObject.CYUser GetUser(string UserName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUserByID", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserByIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserByIDCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYUser GetUserByID(string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUsersByOrg", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUsersByOrgResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUsersByOrgCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYUser[] GetUsersByOrg(string OrgID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUsersByEmployeeName", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUsersByEmployeeNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUsersByEmployeeNameCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYUser[] GetUsersByEmployeeName(string employeeName, string orgID, string dutyID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUserByEmployeeID", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserByEmployeeIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserByEmployeeIDCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYUser[] GetUserByEmployeeID(string employeeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddUsers", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddUsersCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYUser[] AddUsers(JalriMex.AuthorizationObject.CYUser[] newUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateUsers", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateUsersCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateUsers(JalriMex.AuthorizationObject.CYUser[] users);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteUsers", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteUsersCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteUsers(JalriMex.AuthorizationObject.CYUser[] users);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdatePWD", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdatePWDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdatePWDCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdatePWD(string userID, string oldPWD, string newPWD);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/SetUserLoginOrgDuty", ReplyAction="http://JalriMex.Services/IAuthorizationService/SetUserLoginOrgDutyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/SetUserLoginOrgDutyCYSqlFaultFault", Name="CYSqlFault")]
        bool SetUserLoginOrgDuty(string userID, string orgID, string dutyID = "");
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetEmployeesByOrg", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetEmployeesByOrgResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetEmployeesByOrgCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYEmployee[] GetEmployeesByOrg(string OrgID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetEmployeesByID", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetEmployeesByIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetEmployeesByIDCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYEmployee[] GetEmployeesByID(string employeeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddEmployees", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddEmployeesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddEmployeesCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYEmployee[] AddEmployees(JalriMex.AuthorizationObject.CYEmployee[] newEmployees);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateEmployees", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateEmployeesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateEmployeesCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateEmployees(JalriMex.AuthorizationObject.CYEmployee[] employees);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteEmployees", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteEmployeesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteEmployeesCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteEmployees(JalriMex.AuthorizationObject.CYEmployee[] employees);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteEmployeesByIds", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteEmployeesByIdsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteEmployeesByIdsCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteEmployeesByIds(string employeeIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetAllDuty", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetAllDutyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetAllDutyCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYDuty[] GetAllDuty(string dutyName, string orgID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetDutyByOrg", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetDutyByOrgResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetDutyByOrgCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYDuty[] GetDutyByOrg(string OrgID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetDutyByUser", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetDutyByUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetDutyByUserCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYDuty[] GetDutyByUser(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddDuties", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddDutiesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddDutiesCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYDuty[] AddDuties(JalriMex.AuthorizationObject.CYDuty[] newDuties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateDuties", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateDutiesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateDutiesCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateDuties(JalriMex.AuthorizationObject.CYDuty[] Duties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteDuties", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteDutiesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteDutiesCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteDuties(JalriMex.AuthorizationObject.CYDuty[] Duties);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteDutiesByIds", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteDutiesByIdsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteDutiesByIdsCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteDutiesByIds(string dutyIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetClaimsByUserId", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetClaimsByUserIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetClaimsByUserIdCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYClaim[] GetClaimsByUserId(string UserID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetClaimsBySetId", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetClaimsBySetIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetClaimsBySetIdCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYClaim[] GetClaimsBySetId(string ClaimSetID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetResourceObject", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetResourceObjectResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetResourceObjectCYSqlFaultFault", Name="CYSqlFault")]
        object[] GetResourceObject(JalriMex.AuthorizationObject.ResourceType resType, string ResourceIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetClaimListByResourceType", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetClaimListByResourceTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetClaimListByResourceTypeCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYClaimList[] GetClaimListByResourceType(string identityId, JalriMex.AuthorizationObject.IdentityType identityType, string resourceTypeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetClaimListByIdentityAndResourceType", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetClaimListByIdentityAndResourceTypeRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetClaimListByIdentityAndResourceTypeCYSqlFau" +
            "ltFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYClaimList[] GetClaimListByIdentityAndResourceType(string identityType, string identityId, string resourceTypeId = "");
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddRightCYSqlFaultFault", Name="CYSqlFault")]
        bool AddRight(JalriMex.AuthorizationObject.IdentityType identityType, string identityId, JalriMex.AuthorizationObject.ResourceType resourceType, string resourceId, JalriMex.AuthorizationObject.RightType claimRight);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteRightCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteRight(string identityID, JalriMex.AuthorizationObject.IdentityType identityType, JalriMex.AuthorizationObject.ResourceType resourceType, string resourceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteAllRightByResource", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteAllRightByResourceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteAllRightByResourceCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteAllRightByResource(string identityId, JalriMex.AuthorizationObject.IdentityType identityType, JalriMex.AuthorizationObject.ResourceType resourceType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteAllRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteAllRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteAllRightCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteAllRight(string identityID, JalriMex.AuthorizationObject.IdentityType identityType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/OperationRightByBatch", ReplyAction="http://JalriMex.Services/IAuthorizationService/OperationRightByBatchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/OperationRightByBatchCYSqlFaultFault", Name="CYSqlFault")]
        bool OperationRightByBatch(JalriMex.AuthorizationObject.RightEntity[] rights);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/CopyTaskTemplateRights", ReplyAction="http://JalriMex.Services/IAuthorizationService/CopyTaskTemplateRightsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/CopyTaskTemplateRightsCYSqlFaultFault", Name="CYSqlFault")]
        bool CopyTaskTemplateRights(string newTaskTemplateIDs, string oldTaskTemplateIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateClaim", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateClaimResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateClaimCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateClaim(JalriMex.AuthorizationObject.CYClaim claim);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetClaim", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetClaimResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetClaimCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYClaim GetClaim(int IdentityType, string IdentityId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUserDuty", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserDutyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserDutyCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYUserDuty[] GetUserDuty(string userId, string orgId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUserDutyByEmployeeId", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserDutyByEmployeeIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserDutyByEmployeeIdCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYUserDuty[] GetUserDutyByEmployeeId(string employeeId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddUserDuties", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddUserDutiesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddUserDutiesCYSqlFaultFault", Name="CYSqlFault")]
        bool AddUserDuties(JalriMex.AuthorizationObject.CYUserDuty[] userDutys);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DelUserDuties", ReplyAction="http://JalriMex.Services/IAuthorizationService/DelUserDutiesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DelUserDutiesCYSqlFaultFault", Name="CYSqlFault")]
        bool DelUserDuties(string orgId, string userId, string dutyIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetApproveIdeaPermissions", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetApproveIdeaPermissionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetApproveIdeaPermissionsCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.ApproveIdeaPermission[] GetApproveIdeaPermissions(string wfTaskTempalteID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUserCodeBYExternalUserCode", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserCodeBYExternalUserCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserCodeBYExternalUserCodeCYSqlFaultFault", Name="CYSqlFault")]
        string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode, string oaPlatID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/CheckOrgCodeIsRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/CheckOrgCodeIsRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/CheckOrgCodeIsRightCYSqlFaultFault", Name="CYSqlFault")]
        string CheckOrgCodeIsRight(string orgId, string pOrdId, JalriMex.AuthorizationObject.OrgNature orgSort, string orgCode, System.DateTime endDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/CheckDutyCodeIsRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/CheckDutyCodeIsRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/CheckDutyCodeIsRightCYSqlFaultFault", Name="CYSqlFault")]
        string CheckDutyCodeIsRight(string dutyId, string dutyCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/CheckEmployeeCodeIsRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/CheckEmployeeCodeIsRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/CheckEmployeeCodeIsRightCYSqlFaultFault", Name="CYSqlFault")]
        string CheckEmployeeCodeIsRight(string employeeId, string employeeCode, string orgId, System.DateTime endDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/CheckUserNameIsRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/CheckUserNameIsRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/CheckUserNameIsRightCYSqlFaultFault", Name="CYSqlFault")]
        string CheckUserNameIsRight(string userId, string userName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/CheckBudgetIndicatorCodeIsRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/CheckBudgetIndicatorCodeIsRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/CheckBudgetIndicatorCodeIsRightCYSqlFaultFault", Name="CYSqlFault")]
        string CheckBudgetIndicatorCodeIsRight(string budgetId, string budgetCode, System.DateTime endDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/CheckbusinessCodeIsRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/CheckbusinessCodeIsRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/CheckbusinessCodeIsRightCYSqlFaultFault", Name="CYSqlFault")]
        string CheckbusinessCodeIsRight(string wFBisTypeID, string wFBisTypeCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetDictSort", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetDictSortResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetDictSortCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYDictSort[] GetDictSort();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/CheckDictSortCodeIsRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/CheckDictSortCodeIsRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/CheckDictSortCodeIsRightCYSqlFaultFault", Name="CYSqlFault")]
        string CheckDictSortCodeIsRight(string DictSortID, string DictSortCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/CheckDictItemCodeIsRight", ReplyAction="http://JalriMex.Services/IAuthorizationService/CheckDictItemCodeIsRightResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/CheckDictItemCodeIsRightCYSqlFaultFault", Name="CYSqlFault")]
        string CheckDictItemCodeIsRight(string DictSortID, string DictItemID, string DictItemCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetDictItemsBySortIdOrPId", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetDictItemsBySortIdOrPIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetDictItemsBySortIdOrPIdCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYDictItem[] GetDictItemsBySortIdOrPId(string dictSortId, string Pid, bool IsEnableOnly);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetDictItem", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetDictItemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetDictItemCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYDictItem[] GetDictItem(string dictSortID, string isDtlStand);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddDictSort", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddDictSortResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddDictSortCYSqlFaultFault", Name="CYSqlFault")]
        bool AddDictSort(JalriMex.AuthorizationObject.CYDictSort dicSort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddDictItem", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddDictItemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddDictItemCYSqlFaultFault", Name="CYSqlFault")]
        bool AddDictItem(JalriMex.AuthorizationObject.CYDictItem dicItem);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateDictSort", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateDictSortResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateDictSortCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateDictSort(JalriMex.AuthorizationObject.CYDictSort dicSort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateDictItem", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateDictItemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateDictItemCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateDictItem(JalriMex.AuthorizationObject.CYDictItem dicItem);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DelDictSort", ReplyAction="http://JalriMex.Services/IAuthorizationService/DelDictSortResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DelDictSortCYSqlFaultFault", Name="CYSqlFault")]
        bool DelDictSort(string sortIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DelDictItem", ReplyAction="http://JalriMex.Services/IAuthorizationService/DelDictItemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DelDictItemCYSqlFaultFault", Name="CYSqlFault")]
        bool DelDictItem(string itemIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddCommDictItemSet", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddCommDictItemSetResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddCommDictItemSetCYSqlFaultFault", Name="CYSqlFault")]
        bool AddCommDictItemSet(string orgID, string resourceTypeID, string dicItemIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetCommDictItemSetByOrgID", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetCommDictItemSetByOrgIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetCommDictItemSetByOrgIDCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYDictItem[] GetCommDictItemSetByOrgID(string orgid, string resourceTypeID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetAllDicItemByOrgID", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetAllDicItemByOrgIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetAllDicItemByOrgIDCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYDictItem[] GetAllDicItemByOrgID(string orgid, string resourceTypeID, string pid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetAllResourceType", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetAllResourceTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetAllResourceTypeCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.ResourceTypeClass[] GetAllResourceType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetFinancialInfo", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetFinancialInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetFinancialInfoCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.FinancialAccount[] GetFinancialInfo(string pId, int year, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetBudgetAccountSets", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetBudgetAccountSetsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetBudgetAccountSetsCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.BudgeAccountSet[] GetBudgetAccountSets(int year, string userId, ref JalriMex.AuthorizationObject.PagingClass p);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetBudgetAccountSetsByPId", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetBudgetAccountSetsByPIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetBudgetAccountSetsByPIdCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.BudgeAccountSet[] GetBudgetAccountSetsByPId(int year, string userId, string pId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddBudgetAccountSet", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddBudgetAccountSetResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddBudgetAccountSetCYSqlFaultFault", Name="CYSqlFault")]
        bool AddBudgetAccountSet(JalriMex.AuthorizationObject.BudgeAccountSet budgetAccountSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateBudgetAccountSet", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateBudgetAccountSetResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateBudgetAccountSetCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateBudgetAccountSet(JalriMex.AuthorizationObject.BudgeAccountSet budgetAccountSet);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteBudgetAccountSet", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteBudgetAccountSetResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteBudgetAccountSetCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteBudgetAccountSet(string Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetExistAuxiliarySort", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetExistAuxiliarySortResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetExistAuxiliarySortCYSqlFaultFault", Name="CYSqlFault")]
        System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.AssistSet> GetExistAuxiliarySort(string budgetAccountId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetAuxiliaryList", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetAuxiliaryListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetAuxiliaryListCYSqlFaultFault", Name="CYSqlFault")]
        System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.AssistSet> GetAuxiliaryList(int year, string userId, string budgetId, string pId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/SaveAuxiliaryBudgetMapping", ReplyAction="http://JalriMex.Services/IAuthorizationService/SaveAuxiliaryBudgetMappingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/SaveAuxiliaryBudgetMappingCYSqlFaultFault", Name="CYSqlFault")]
        bool SaveAuxiliaryBudgetMapping(System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.AssistSet> assisetList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetAllFuncs", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetAllFuncsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetAllFuncsCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYFunc[] GetAllFuncs();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetFuncRightByIdentityIDAndType", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetFuncRightByIdentityIDAndTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetFuncRightByIdentityIDAndTypeCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYFunc[] GetFuncRightByIdentityIDAndType(string identityId, JalriMex.AuthorizationObject.IdentityType identityType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetFuncRightByUserIDAndOrgIDAndDutyID", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetFuncRightByUserIDAndOrgIDAndDutyIDResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetFuncRightByUserIDAndOrgIDAndDutyIDCYSqlFau" +
            "ltFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.UserFunc[] GetFuncRightByUserIDAndOrgIDAndDutyID(string userId, string dutyId, string orgId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetFuncWestMenuByUserIDAndOrgID", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetFuncWestMenuByUserIDAndOrgIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetFuncWestMenuByUserIDAndOrgIDCYSqlFaultFau" +
            "lt", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.UserFunc[] GetFuncWestMenuByUserIDAndOrgID(string userId, string orgId, string dutyId = "");
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateUserFuncAuthorize", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateUserFuncAuthorizeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateUserFuncAuthorizeCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateUserFuncAuthorize(JalriMex.AuthorizationObject.UserFunc[] userFuncs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetFuncByPID", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetFuncByPIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetFuncByPIDCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYFunc[] GetFuncByPID(string pFuncId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateFunc", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateFuncResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateFuncCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateFunc(JalriMex.AuthorizationObject.CYFunc[] sysFuncs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteFunc", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteFuncResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteFuncCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteFunc(string funcIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetSystemConfig", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetSystemConfigResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetSystemConfigCYSqlFaultFault", Name="CYSqlFault")]
        System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.SysParameter> GetSystemConfig();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddSystemConfig", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddSystemConfigResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddSystemConfigCYSqlFaultFault", Name="CYSqlFault")]
        bool AddSystemConfig(System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.SysParameter> config);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DelSystemConfig", ReplyAction="http://JalriMex.Services/IAuthorizationService/DelSystemConfigResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DelSystemConfigCYSqlFaultFault", Name="CYSqlFault")]
        bool DelSystemConfig(string sysCodes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetOAUser", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetOAUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetOAUserCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYOAUser GetOAUser(string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddOAUser", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddOAUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddOAUserCYSqlFaultFault", Name="CYSqlFault")]
        bool AddOAUser(JalriMex.AuthorizationObject.CYOAUser[] oaUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteOAUser", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteOAUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteOAUserCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteOAUser(string userIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateOAUser", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateOAUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateOAUserCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateOAUser(JalriMex.AuthorizationObject.CYOAUser[] oaUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetUserMapping", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetUserMappingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetUserMappingCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYUserMappingEntity[] GetUserMapping(string userId, string mappingTypeCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateUserMapping", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateUserMappingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateUserMappingCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateUserMapping(System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.CYUserMappingEntity> userMappings);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetIdentityTypeByIdentityTypeCode", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetIdentityTypeByIdentityTypeCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetIdentityTypeByIdentityTypeCodeCYSqlFaultFa" +
            "ult", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.IdentityTypeEntity[] GetIdentityTypeByIdentityTypeCode(string identitTypeCode = "");
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetIdentityListByIdentityType", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetIdentityListByIdentityTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetIdentityListByIdentityTypeCYSqlFaultFau" +
            "lt", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.IdentityList[] GetIdentityListByIdentityType(string resourceTypeID, ref JalriMex.AuthorizationObject.PagingClass pc, string keyWords = "");
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetExpenseTree", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetExpenseTreeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetExpenseTreeCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.CYDictItem[] GetExpenseTree(string pID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetExpenseItemCase", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetExpenseItemCaseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetExpenseItemCaseCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.ExpenseItemCase[] GetExpenseItemCase(string expenseItemID, string orgID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddExpenseItemCase", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddExpenseItemCaseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddExpenseItemCaseCYSqlFaultFault", Name="CYSqlFault")]
        bool AddExpenseItemCase(JalriMex.AuthorizationObject.ExpenseItemCase expenseItemCase);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteExpenseItemCase", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteExpenseItemCaseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteExpenseItemCaseCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteExpenseItemCase(string ids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetExpenseStand", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetExpenseStandResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetExpenseStandCYSqlFaultFault", Name="CYSqlFault")]
        System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.ExpenseStand> GetExpenseStand(string expenseItemID, string orgID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/AddExpenseStand", ReplyAction="http://JalriMex.Services/IAuthorizationService/AddExpenseStandResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/AddExpenseStandCYSqlFaultFault", Name="CYSqlFault")]
        bool AddExpenseStand(JalriMex.AuthorizationObject.ExpenseStand expenseStand);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteExpenseStand", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteExpenseStandResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteExpenseStandCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteExpenseStand(string ids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetTravelStandard", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetTravelStandardResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetTravelStandardCYSqlFaultFault", Name="CYSqlFault")]
        System.Data.DataTable GetTravelStandard(System.Collections.IDictionary parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteTravelDetails", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteTravelDetailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteTravelDetailsCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteTravelDetails(string ids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/SaveTravelInfo", ReplyAction="http://JalriMex.Services/IAuthorizationService/SaveTravelInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/SaveTravelInfoCYSqlFaultFault", Name="CYSqlFault")]
        bool SaveTravelInfo(ref string checkResult, params string[] formInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetTravelFormInfo", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetTravelFormInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetTravelFormInfoCYSqlFaultFault", Name="CYSqlFault")]
        System.Data.DataTable[] GetTravelFormInfo(System.Collections.IDictionary parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/GetOAServer", ReplyAction="http://JalriMex.Services/IAuthorizationService/GetOAServerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/GetOAServerCYSqlFaultFault", Name="CYSqlFault")]
        JalriMex.AuthorizationObject.OAServer[] GetOAServer(string oaPlatID = null);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/DeleteOAServer", ReplyAction="http://JalriMex.Services/IAuthorizationService/DeleteOAServerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/DeleteOAServerCYSqlFaultFault", Name="CYSqlFault")]
        bool DeleteOAServer(string ids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/UpdateOAServer", ReplyAction="http://JalriMex.Services/IAuthorizationService/UpdateOAServerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/UpdateOAServerCYSqlFaultFault", Name="CYSqlFault")]
        bool UpdateOAServer(JalriMex.AuthorizationObject.OAServer[] oaServer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://JalriMex.Services/IAuthorizationService/ImPortOADepartmensAndUsers", ReplyAction="http://JalriMex.Services/IAuthorizationService/ImPortOADepartmensAndUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalriMex.Service.Utility.CYSqlFault), Action="http://JalriMex.Services/IAuthorizationService/ImPortOADepartmensAndUsersCYSqlFaultFault", Name="CYSqlFault")]
        bool ImPortOADepartmensAndUsers(string oaServer, string deps, string users);
    }
}
