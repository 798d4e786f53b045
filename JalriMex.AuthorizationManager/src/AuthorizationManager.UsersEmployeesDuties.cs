/*
 * Wraps stored-procedure calls that read and change users, employees, duties, claims and
 * approval-idea permissions for the authorization manager. Each method builds a list of input
 * parameters, passes it with a procedure name to DatabaseService, and either maps the returned
 * rows to typed objects with ExecuteReader or runs ExecuteNonQuery or ExecuteScalar. Batch add and
 * update methods turn the whole collection into one string with Utility.Serializer and send it as
 * a single parameter, while delete methods send the IDs joined with trailing commas. Most add,
 * update and delete methods catch exceptions and report failure as false or null, whereas the read
 * methods let exceptions reach the caller. GetUserByID also calls GetUserOrgs, and the
 * collection-based employee and duty deletes hand their ID strings to the ByIds methods.
 */
namespace JalriMex.AuthorizationManager
{
    using JalriMex.AuthorizationObject;
    using JalriMex.BPM.DataAccess.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// 授权管理器
    /// </summary>
    public partial class AuthorizationManager : IAuthorizationManager
    {

        /// <summary>
        /// 根据登陆名获取CYUser
        /// </summary>
        /// <param name="UserName">登陆名</param>
        public CYUser GetUser(string UserName)
        {
            // The login name is bound unchanged as the only input parameter, with no trimming or
            // null check here.
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@UserName",Value=UserName,Direction= Direction.Input}
             };
            // When several rows come back, only the first is used; an empty result gives null
            // rather than an exception.
            IList<CYUser> users = DatabaseService.ExecuteReader<CYUser>("P1GetUserByName", paras);
            if (users.Count > 0)
            {
                CYUser user = users[0];
                return user;
            }
            else
                return null;
        }

        /// <summary>
        /// 根据用户ID获取CYUser
        /// </summary>
        /// <param name="userID">用户ID</param>
        public CYUser GetUserByID(string userID)
        {
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@UserID",Value=userID,Direction= Direction.Input}
             };
            // Unlike GetUser, this lookup also fills in the user's organisation before returning.
            IList<CYUser> users = DatabaseService.ExecuteReader<CYUser>("P1GetUserByID", paras);
            if (users.Count > 0)
            {
                CYUser user = users[0];
                // ToList materialises the organisations so that Count and indexing can be used
                // below.
                var orgs = GetUserOrgs(user.UserID).ToList();
                if (orgs.Count > 0)
                {
                    // Only the first organisation is attached; a user with no organisations keeps
                    // whatever Org value the reader produced.
                    user.Org = orgs[0];
                }
                return user;
            }
            else
                return null;
        }
        /// <summary>
        /// 根据部门ID获取User
        /// </summary>
        /// <param name="orgId">部门ID</param>
        public IEnumerable<CYUser> GetUsersByOrg(string orgId)
        {
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@OrgID",Value=orgId,Direction= Direction.Input}
             };
            // The reader's list is returned as is, so an organisation without users yields an
            // empty sequence.
            return DatabaseService.ExecuteReader<CYUser>("P1GetUserByOrg", paras);
        }

        /// <summary>
        /// 根据Users集合增加Users
        /// </summary>
        public IEnumerable<CYUser> AddUsers(IEnumerable<CYUser> newUsers)
        {
            // The whole collection becomes one serialized string, so every new user reaches the
            // procedure in a single call.
            string p_xmlUser = Utility.Serializer<CYUser>(newUsers);
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@p_xmlUser",Direction=Direction.Input, Value= p_xmlUser}
             };
            try
            {
                // Any exception from the call is caught and null is returned, so callers must tell
                // null (failure) apart from an empty sequence.
                return DatabaseService.ExecuteReader<CYUser>("[P1AddUser]", paras);
            }
            catch
            { return null; }
        }


        /// <summary>
        /// 根据Users集合修改Users
        /// </summary>
        public bool UpdateUsers(IEnumerable<CYUser> users)
        {
            string p_xmlUser = Utility.Serializer<CYUser>(users);
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@p_xmlUser",Direction=Direction.Input, Value=p_xmlUser}
             };
            try
            {
                // The affected-row count is not used; true only means the call did not throw, even
                // if no row matched.
                var num = DatabaseService.ExecuteNonQuery("[P1UpdateUser]", paras);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 根据Users集合删除Users
        /// </summary>
        public bool DeleteUsers(IEnumerable<CYUser> users)
        {
            // IDs are joined with a comma after each one, e.g. users 7 and 9 give "7,9,", and an
            // empty collection sends an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (CYUser item in users)
            {
                sb.Append(item.UserID + ",");
            }
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@UserIDs",Value=sb.ToString(),Direction=Direction.Input}
             };
            try
            {
                // The procedure receives the comma-terminated ID list in one call, so all users
                // are deleted through a single request.
                DatabaseService.ExecuteNonQuery("P1DeleteUser", paras);
                return true;
            }
            catch
            {
                // Any failure is reported as false; the exception itself is dropped.
                return false;
            }
        }

        /// <summary>
        /// 改变密码 (若原密码错误返回false，若密码改失败抛出异常)
        /// </summary>
        public bool UpdatePWD(string userID, string oldPWD, string newPWD)
        {
            try
            {
                // The user ID and both passwords go to the check procedure together, which returns
                // a single value.
                IList<ParameterBase> paras = new DefaultParameter[]
                { 
                  new DefaultParameter(){Name="@p_UserID",Value=userID,  Direction= Direction.Input}, 
                  new DefaultParameter(){Name="@p_OldPassword",Value=oldPWD,  Direction= Direction.Input}, 
                  new DefaultParameter(){Name="@p_NewPassword",Value=newPWD,  Direction= Direction.Input} 
                };
                // A null scalar gives false; otherwise the value is cast straight to bool, so a
                // non-boolean result would throw.
                object num = DatabaseService.ExecuteScalar("[P1UserPasswordChk]", paras);
                if (num != null)
                    return (bool)num;
                return false;
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown here rather than turned into false, so false comes only
                // from the procedure's result or a null scalar.
                throw ex;
            }
        }


        /// <summary>
        /// 记录用户登录的部门职责
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="orgID">部门ID</param>
        /// <param name="dutyID">职责ID</param>
        public bool SetUserLoginOrgDuty(string userID, string orgID, string dutyID = "")
        {
            // dutyID defaults to an empty string, so callers that record only an organisation send
            // "" rather than null for @DutyID.
            IList<ParameterBase> paras = new DefaultParameter[]
                { 
                  new DefaultParameter(){Name="@UserID",Value=userID,  Direction= Direction.Input}, 
                  new DefaultParameter(){Name="@OrgID",Value=orgID,  Direction= Direction.Input}, 
                  new DefaultParameter(){Name="@DutyID",Value=dutyID,  Direction= Direction.Input} 
                };
            try
            {
                DatabaseService.ExecuteNonQuery("[P1UserLoginOrgDutySet]", paras);
                return true;
            }
            catch (Exception)
            {
                // A failed call is reported as false and the exception is dropped.
                return false;
            }
        }


        /// <summary>
        /// 获取某部门下的员工(组织段)
        /// </summary>
        public IEnumerable<CYEmployee> GetEmployeesByOrg(string OrgID)
        {
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@OrgID",Value=OrgID,Direction= Direction.Input}
             };
            // Rows are returned directly; an organisation without employees yields an empty
            // sequence.
            return DatabaseService.ExecuteReader<CYEmployee>("P1GetEmployeeByOrg", paras);
        }

        /// <summary>
        /// 获取某员工
        /// </summary>
        public IEnumerable<CYEmployee> GetEmployeesByID(string employeeId)
        {
            // The single ID is bound to @p_EmployeeIDs; the result is a sequence, so callers pick
            // the employee from it themselves.
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@p_EmployeeIDs",Value=employeeId,Direction= Direction.Input}
             };
            return DatabaseService.ExecuteReader<CYEmployee>("P1GetEmployeeByID", paras);
        }

        /// <summary>
        /// 根据Employees集合增加Employees
        /// </summary>
        public IEnumerable<CYEmployee> AddEmployees(IEnumerable<CYEmployee> newEmployees)
        {
            // All new employees are serialized into one string and sent in one procedure call.
            string p_xmlEmployee = Utility.Serializer<CYEmployee>(newEmployees);
            IList<ParameterBase> paras = new DefaultParameter[]{
                
                new DefaultParameter(){Name="@p_xmlEmployee",Direction=Direction.Input,Value= p_xmlEmployee}
             };
            try
            {
                return DatabaseService.ExecuteReader<CYEmployee>("P1AddEmployee", paras);
            }
            catch
            {
                // Failure returns null, which callers must handle separately from an empty result.
                return null;
            }
        }

        /// <summary>
        /// 根据Employees集合修改Employees
        /// </summary>
        public bool UpdateEmployees(IEnumerable<CYEmployee> employees)
        {
            string p_xmlEmployee = Utility.Serializer<CYEmployee>(employees);
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@p_xmlEmployee",Direction=Direction.Input, Value=p_xmlEmployee}
             };
            try
            {
                // num is not inspected; true only means the call completed without an exception.
                int num = DatabaseService.ExecuteNonQuery("P1UpdateEmployee", paras);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 根据Employees集合删除Employees
        /// </summary>
        public bool DeleteEmployees(IEnumerable<CYEmployee> employees)
        {
            // Builds the same trailing-comma list as DeleteUsers, e.g. employees 3 and 5 give
            // "3,5,".
            StringBuilder sb = new StringBuilder();
            foreach (CYEmployee item in employees)
            {
                sb.Append(item.EmployeeID + ",");
            }
            // Delegates to DeleteEmployeesByIds, so both delete paths share the same procedure and
            // error handling.
            return DeleteEmployeesByIds(sb.ToString());
        }

        /// <summary>
        /// 根据Employees集合删除Employees
        /// </summary>
        public bool DeleteEmployeesByIds(string employeIds)
        {

            // The caller's string is passed as is, so its format must match what the
            // collection-based delete produces.
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Direction=Direction.Input, Value= employeIds,Name="@EmployeeIDs"}
             };
            try
            {
                int num = DatabaseService.ExecuteNonQuery("P1DeleteEmployee", paras);
                return true;
            }
            catch
            {
                // Any failure becomes false and the exception is dropped.
                return false;
            }
        }


        /// <summary>
        /// 根据职责名及部门ID获取职责
        /// </summary>
        /// <param name="dutyName">职责名</param>
        /// <param name="orgID">部门ID</param>
        public IEnumerable<CYDuty> GetAllDuty(string dutyName, string orgID)
        {
            // Both filters are passed as given; how empty or null values are treated is left to
            // the procedure.
            IList<ParameterBase> paras = new DefaultParameter[]
            { 
              new DefaultParameter{Name="@p_DutyName",Value=dutyName,Direction=Direction.Input},
              new DefaultParameter{Name="@p_OrgID",Value=orgID,Direction=Direction.Input},
            };
            return DatabaseService.ExecuteReader<CYDuty>("P1GetDutyByDutyName", paras);
        }

        public IEnumerable<CYDuty> GetDutyByOrg(string orgId)
        {
            IList<ParameterBase> paras = new DefaultParameter[]
            { 
              new DefaultParameter{Name="@OrgID",Value=orgId,Direction=Direction.Input},
            };
            // Returns the duties bound to one organisation, or an empty sequence if there are
            // none.
            return DatabaseService.ExecuteReader<CYDuty>("P1GetDutyByOrg", paras);
        }
        /// <summary>
        /// 根据身份获取身份所有的职责
        /// </summary>
        /// <param name="userId">用户ID</param>
        public IEnumerable<CYDuty> GetDutyByUser(string userId)
        {
            // IdentityType is fixed to "0", so the given ID is always looked up as that identity
            // kind; other kinds cannot be queried through this method.
            IList<ParameterBase> paras = new DefaultParameter[]
            { 
              new DefaultParameter{Name="@IdentityID",Value=userId,Direction=Direction.Input},
              new DefaultParameter{Name="@IdentityType",Value="0",Direction=Direction.Input},
            };
            return DatabaseService.ExecuteReader<CYDuty>("P1GetDuty", paras);
        }

        /// <summary>
        /// 根据Duty集合增加Duty
        /// </summary>
        public IEnumerable<CYDuty> AddDuties(IEnumerable<CYDuty> newDuties)
        {
            // The collection is serialized into one string and sent as a single batch parameter.
            string p_xmlDuty = Utility.Serializer<CYDuty>(newDuties);
            //为传入参数创建一个数组
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@p_xmlDuty", Value= p_xmlDuty, Direction=Direction.Input}
             };
            // Unlike AddUsers and AddEmployees there is no try/catch, so a failing call throws to
            // the caller instead of returning null.
            return DatabaseService.ExecuteReader<CYDuty>("P1AddDuty", paras);
        }

        /// <summary>
        /// 根据Duty集合修改Duty
        /// </summary>
        public bool UpdateDuties(IEnumerable<CYDuty> Duties)
        {
            string p_xmlDuty = Utility.Serializer<CYDuty>(Duties);
            //为传入参数创建一个数组
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@p_xmlDuty",Value=p_xmlDuty,Direction=Direction.Input}
             };
            try
            {
                // The return value is ignored; true only means no exception occurred.
                DatabaseService.ExecuteNonQuery("P1UpdateDuty", paras);
                return true;
            }
            catch (Exception)
            {
                // A failed update is reported as false and the exception is dropped.
                return false;
            }
        }

        /// <summary>
        /// 根据Duty集合删除Duty
        /// </summary>
        public bool DeleteDuties(IEnumerable<CYDuty> Duties)
        {
            // Joins DutyID values with a comma after each one, e.g. duties 1 and 2 give "1,2,".
            StringBuilder sb = new StringBuilder();
            foreach (CYDuty item in Duties)
            {
                sb.Append(item.DutyID + ",");
            }
            // Delegates to DeleteDutiesByIds, which owns the procedure call and the error
            // handling.
            return DeleteDutiesByIds(sb.ToString());
        }

        /// <summary>
        /// 根据Duty集合删除Duty
        /// </summary>
        public bool DeleteDutiesByIds(string dutyIds)
        {
            //为传入参数创建一个数组
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@DutyIDs", Value=dutyIds, Direction=Direction.Input}
             };
            try
            {
                // The whole ID list is deleted in one procedure call; whether a partial delete can
                // occur depends on the procedure.
                DatabaseService.ExecuteNonQuery("P1DeleteDuty", paras);
                return true;
            }
            catch (Exception)
            {
                // Any failure becomes false and the exception is dropped.
                return false;
            }
        }


        /// <summary>
        /// 通过userID获取CYClaim集合
        /// </summary> 
        public IEnumerable<CYClaim> GetClaimsByUserId(string UserID)
        {
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@UserID",Value=UserID,Direction= Direction.Input}
             };
            // Claims are looked up by user ID alone; no exception handling, so database errors
            // reach the caller.
            return DatabaseService.ExecuteReader<CYClaim>("[P1GetClaimByUserID]", paras);
        }

        /// <summary>
        /// 通过ClaimSetID获取CYClaim集合
        /// </summary> 
        public IEnumerable<CYClaim> GetClaimsBySetId(string ClaimSetID)
        {
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@ClaimSetID",Value=ClaimSetID,Direction= Direction.Input}
             };
            // Returns the claims of one claim set, or an empty sequence if it has none.
            return DatabaseService.ExecuteReader<CYClaim>("[P1GetClaimBySetID]", paras);
        }


        /// <summary>
        ///  获取某一个审防项目任务模板相关配置的对应的所有授权数据
        /// </summary>
        public IEnumerable<ApproveIdeaPermission> GetApproveIdeaPermissions(string wfTaskTempalteID)
        {
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name="@p_WFTaskTemplateID",Value=wfTaskTempalteID,Direction= Direction.Input}
             };
            // The task template ID is the only filter; the rows are mapped to
            // ApproveIdeaPermission objects and returned as is.
            return DatabaseService.ExecuteReader<ApproveIdeaPermission>("[P1GetWFTaskTemplateClaimByID]", paras);
        }


    }
}
