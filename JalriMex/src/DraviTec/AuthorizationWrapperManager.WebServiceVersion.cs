/*
 * Forwards authorization and base-data operations to a remote IAuthorizationService: employees,
 * duties, claims, rights, organizations, user-duty links, data dictionaries, uniqueness checks,
 * and financial and budget account sets. Every method except CreateAccDisTypeInstance passes a
 * lambda to InvokeWebServiceManager.InvokeMethod, which supplies the client. On the way out, the
 * lambda unwraps wrapper objects into their original entities; on the way back, it copies most
 * returned collections into List instances. The class holds no fields, so calls share no state and
 * need no particular order. Paged queries route their ref argument through a local so that the
 * page data the service writes reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.AuthorizationObject;
using System.Data;
using JalriMex.ApplicationServices;

namespace JalriMex.DraviTec
{
    /// <summary>
     ///  权限及基础数据管理器
     ///1各业务模块处理数据时调用
     ///2通过封装类服务接口控制数据的操作
     /// </summary>
    public class AuthorizationWrapperManager : IAuthorizationWrapperManager
    {
        #region 1.Employees,增删改查
        /// <summary>
        /// 创建保存员工对象。
        /// </summary>
        /// <param name="employees"></param>
        /// <returns></returns>
        public bool CreateOrUpdateEmployees(IEnumerable<CYEmployeeWrapper> employees)
        {
            // The lambda runs only when InvokeMethod invokes it with a client, so the employees
            // sequence is enumerated at that moment, not when this method is entered. res holds
            // whatever InvokeMethod produces for the call, and it is returned unchanged.
            bool res = InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                // Each wrapper is reduced to its OriginalEmployee before sending, so only the
                // wrapped entity crosses the service boundary. A null employees argument makes
                // Select throw ArgumentNullException, and a null element throws
                // NullReferenceException; both happen inside the lambda. ToArray forces the
                // projection, and an empty sequence is sent as an empty array.
                return client.UpdateEmployees(employees.Select(emp => emp.OriginalEmployee).ToArray());
            });
            return res;
        }


        /// <summary>
        /// 删除员工对象。。
        /// </summary>
        /// <param name="employees"></param>
        /// <returns></returns>
        public bool DeleteEmployees(IEnumerable<CYEmployeeWrapper> employees)
        {

            // Uses the same unwrapping as CreateOrUpdateEmployees. The OriginalEmployee objects go
            // out as one array, and the service's bool is returned without further checks.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DeleteEmployees(employees.Select(emp => emp.OriginalEmployee).ToArray());
            });
        }

        /// <summary>
        /// 批量删除员工定义
        /// </summary>
        /// <param name="employeIds"></param>
        /// <returns></returns>
        public bool DeleteEmployeesByIds(string employeIds)
        {
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                // employeIds is one string and is forwarded without splitting or validation, so
                // only the service judges an empty or malformed id list.
                return client.DeleteEmployeesByIds(employeIds);
            });
        }

        #endregion

        #region 2.Duty，增删改查
        /// <summary>
        /// 获取某一机构底下所有的岗位定义
        /// </summary>
        /// <param name="OrgID">机构ID</param>
        /// <returns>机构底下的能使用的岗位列表</returns>
        public List<CYDuty> GetDutyByOrg(string OrgID)
        {
            // The service's reply is copied into a new List so callers get the List<CYDuty> the
            // signature promises. If the reply were null, ToList would throw ArgumentNullException
            // inside the lambda instead of returning an empty list.
            return InvokeWebServiceManager.InvokeMethod<List<CYDuty>>((IAuthorizationService client) =>
            {
                return client.GetDutyByOrg(OrgID).ToList();
            });
        }

        /// <summary>
        /// 获取某一用户下所有的岗位定义
        /// </summary>
        /// <param name="userId">用户名称</param>
        /// <returns>岗位列表</returns>
        public List<CYDuty> GetDutyByUser(string userId)
        {
            // Uses the same copy-into-List step as GetDutyByOrg; userId is passed through
            // unchanged.
            return InvokeWebServiceManager.InvokeMethod<List<CYDuty>>((IAuthorizationService client) =>
            {
                return client.GetDutyByUser(userId).ToList();
            });
        }

        /// <summary>
        /// 在岗位信息表中增加岗位信息记录
        /// </summary>
        /// <param name="newDuties">待增加的岗位信息对象</param>
        /// <returns>结果集</returns>
        public List<CYDuty> AddDuties(IEnumerable<CYDutyWrapper> newDuties)
        {
            // The returned list is built from the service's reply, not from newDuties. Any values
            // the service fills in therefore appear only in res, never in the caller's wrapper
            // objects.
            var res = InvokeWebServiceManager.InvokeMethod<List<CYDuty>>((IAuthorizationService client) =>
            {
                // Wrappers are unwrapped to OriginalDuty and materialized with ToArray before the
                // call, and the reply array is copied into a List with ToList.
                return client.AddDuties(newDuties.Select(duty => duty.OriginalDuty).ToArray()).ToList();                
            });
            return res;
        }

        /// <summary>
        /// 批量更新岗位信息
        /// </summary>
        /// <param name="Duties">岗位信息集</param>
        /// <returns></returns>
        public bool UpdateDuties(IEnumerable<CYDutyWrapper> Duties)
        {
          // Every wrapper's OriginalDuty goes into one array, so the whole batch is sent as a
          // single service call and yields a single bool for all of it.
          return   InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.UpdateDuties(Duties.Select(duty => duty.OriginalDuty).ToArray());
            }); 
        }

        /// <summary>
        /// 批量删除岗位信息
        /// </summary>
        /// <param name="Duties">岗位信息集</param>
        /// <returns></returns>
        public bool DeleteDuties(IEnumerable<CYDutyWrapper> Duties)
        {
            // Deletes by the unwrapped duty objects. DeleteDutiesByIds further down deletes by a
            // string of ids instead.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DeleteDuties(Duties.Select(duty => duty.OriginalDuty).ToArray());
            });            
        }
        #endregion

        #region 3.Claim,增删改查

        /// <summary>
        /// 根据用户ID,获得角色
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public List<CYClaim> GetClaimsByUserId(string UserID)
        {
            // UserID is forwarded as given, and the reply is copied into a new List.
            return InvokeWebServiceManager.InvokeMethod<List<CYClaim>>((IAuthorizationService client) =>
            {
                return client.GetClaimsByUserId(UserID).ToList();
            });
         
        }

        /// <summary>
        /// 根据角色结合名称获取角色列表
        /// </summary>
        /// <param name="ClaimSetID">角色集合名称</param>
        /// <returns>角色列表</returns>
        public List<CYClaim> GetClaimsBySetId(string ClaimSetID)
        {
            // ClaimSetID is forwarded unchanged, and the result is a new List built from the
            // service's reply.
            return InvokeWebServiceManager.InvokeMethod<List<CYClaim>>((IAuthorizationService client) =>
            {
                return client.GetClaimsBySetId(ClaimSetID).ToList();
            });
        }


        #endregion

        #region 4. 权限动作相关操作

        /// <summary>
        /// 获得授权对象列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="resType">资源类型</param>
        /// <param name="ResourceIDs">资源ID集合（以","分隔的ID集合）</param>
        /// <returns>返回资源对象</returns>
        public IEnumerable<object> GetResourceObject<T>(ResourceType resType,string ResourceIDs) 
        {
            // The reply is copied into a List but returned typed as IEnumerable<object>, so
            // callers must cast each element to the concrete type they expect for resType.
            // ResourceIDs stays one comma-separated string and is not split here.
            return InvokeWebServiceManager.InvokeMethod<IEnumerable<object>>((IAuthorizationService client) =>
            {
                return client.GetResourceObject(resType, ResourceIDs).ToList();
            });
        }

        /// <summary>
        /// 获得权限列表通过身份和资源类型
        /// </summary>
        /// <param name="identityId">身份主体ID</param>
        /// <param name="identityType">身份主体类型</param>
        /// <param name="resourceTypeId">资源类型ID</param>
        /// <returns>返回权限明细对象</returns>
        public IEnumerable<CYClaimList> GetClaimListByResourceType(string identityId, IdentityType identityType, string resourceTypeId)
        {
            // Arguments go out in the order identityId, identityType, resourceTypeId, with
            // identityType as the IdentityType enum. The result is a materialized List exposed as
            // IEnumerable<CYClaimList>.
            return InvokeWebServiceManager.InvokeMethod<IEnumerable<CYClaimList>>((IAuthorizationService client) =>
            {
                return client.GetClaimListByResourceType(identityId, identityType, resourceTypeId).ToList();
            });
        }

        /// <summary>
        /// 通过身份一及资源类型得到权限列表
        /// </summary>
        /// <param name="identityType"></param>
        /// <param name="identityId"></param>
        /// <param name="resourceTypeId"></param>
        /// <returns></returns>
        public IEnumerable<CYClaimList> GetClaimListByIdentityAndResourceType(string identityType, string identityId, string resourceTypeId)
        {
            // Unlike GetClaimListByResourceType, identityType here is a string and comes first.
            // Swapping the first two string arguments would still compile, so the order must match
            // what the service expects.
            return InvokeWebServiceManager.InvokeMethod<IEnumerable<CYClaimList>>((IAuthorizationService client) =>
            {
                return client.GetClaimListByIdentityAndResourceType(identityType, identityId, resourceTypeId).ToList();
            });
        }
        #endregion

        #region 在资源的基础上分配权限

        /// <summary>
        /// 在资源的基础上分配权限，如在查看表Q0201的基础上分配“张三”权限
        /// </summary>
        /// <param name="identityType">身份主体类型</param>
        /// <param name="identityId">身份主体Id</param>
        /// <param name="resourceType">权限类型</param>
        /// <param name="resourceId">资源Id</param>
        /// <param name="claimRight">权限动作</param>
        /// <returns>结果集</returns>
        public bool AddRight(IdentityType identityType, string identityId, ResourceType resourceType, string resourceId, JalriMex.AuthorizationObject.RightType claimRight)
        {
            // AddRight takes identityType before identityId, while DeleteRight takes identityID
            // first. All five values, including the RightType action, are forwarded in the order
            // shown.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.AddRight(identityType, identityId, resourceType, resourceId, claimRight);
            });
        }

        /// <summary>
        /// 在资源的基础上撤销权限，如在查看表Q0201的基础上撤销“张三”权限
        /// </summary>
        /// <param name="identityID">身份主体Id</param>
        /// <param name="identityType">身份主体类型</param>
        /// <param name="resourceType">权限类型</param>
        /// <param name="resourceId">资源Id</param>
        /// <returns>结果集</returns>
        public bool DeleteRight(string identityID, IdentityType identityType, ResourceType resourceType, string resourceId)
        {
            // No RightType is sent, so the revocation is addressed by identity and resource alone.
            // The argument order here starts with identityID.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DeleteRight(identityID, identityType, resourceType, resourceId);
            });
        }

        /// <summary>
        /// 删除某一个身份下所有的权限关系，即将某人的权限全部撤销
        /// </summary>
        /// <param name="identityID">身份Id</param>
        /// <param name="identityType">身份类型</param>
        /// <returns>结果集</returns>
        public bool DeleteAllRight(string identityID, IdentityType identityType)
        {
            // Only the identity pair is sent; the service decides which rights fall under it.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DeleteAllRight(identityID, identityType);
            });
        }

        /// <summary>
        /// 根据身份ID和身份类型以及资源类型，批量删除权限
        /// </summary>
        /// <param name="identityId">身份ID</param>
        /// <param name="identityType">身份类型</param>
        /// <param name="resourceType">资源类型</param>
        /// <returns></returns>
        public bool DeleteAllRightByResource(string identityId, IdentityType identityType, ResourceType resourceType)
        {
            // Adds resourceType to the identity pair that DeleteAllRight sends, so the request
            // carries one more filter.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DeleteAllRightByResource(identityId, identityType , resourceType );
            });
        }


        /// <summary>
        ///批量操作权限,如在查看表Q0201的基础上批量操作“张三”权限
        /// </summary>
        /// <param name="rights">权限集合</param>
        /// <returns></returns>
        public bool OperationRightByBatch(IEnumerable<RightEntity> rights)
        {
            // rights is copied into an array inside the lambda, so it is enumerated when
            // InvokeMethod runs the call, and the whole batch travels in one request. A null
            // rights argument makes ToArray throw ArgumentNullException there.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.OperationRightByBatch(rights.ToArray());
            });
        }
        #endregion

        #region 角色操作
        /// <summary>
        ///更新角色信息
        /// </summary>
        /// <param name="claim">角色信息</param>
        /// <returns></returns>
        public bool UpdateClaim(CYClaim claim)
        {
            // The CYClaim entity is sent as is, since there is no wrapper to unwrap, and the
            // service's bool is returned.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.UpdateClaim(claim);
            });
        }
        /// <summary>
        /// 根据身份名称和id获取角色集合
        /// </summary>
        /// <param name="IdentityType">身份类型IdentityType</param>
        /// <param name="IdentityId">身份Id</param>
        /// <returns></returns>
        public CYClaim GetClaim(int IdentityType, string IdentityId)
        {
            // Inside this method the name IdentityType refers to the int parameter, which hides
            // the IdentityType enum used elsewhere in the class. The value reaches the service as
            // a plain int, so the caller must supply a number rather than the enum.
            return InvokeWebServiceManager.InvokeMethod<CYClaim>((IAuthorizationService client) =>
            {
                return client.GetClaim(IdentityType, IdentityId);
            });
        }
        #endregion

        #region 用户/岗位操作

        /// <summary>
        /// 设置用户岗位
        /// </summary>
        /// <param name="userDutys"></param>
        /// <returns></returns>
        public bool AddUserDuties(List<CYUserDuty> userDutys)
        {
           // userDutys is a List, so ToArray here is the List instance method. A null list
           // therefore throws NullReferenceException inside the lambda, not ArgumentNullException.
           return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.AddUserDuties(userDutys.ToArray());
            });
        }

        /// <summary>
        /// 删除用户岗位
        /// </summary>
        /// <param name="orgId">岗位用户表的id</param>
        /// <param name="dutyIds">岗位表Id,多个使用逗号隔开</param>
        /// <returns></returns>
        public bool DelUserDuties(string orgId, string userId, string dutyIds)
        {
            // The three strings go out in the order orgId, userId, dutyIds. dutyIds may hold
            // several comma-separated ids and is not split here.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DelUserDuties(orgId, userId, dutyIds);
            });
        }

        /// <summary>
        /// 获取用户当前所属机构
        /// </summary>
        /// <param name="userID">用户Id</param>
        /// <returns></returns>
        public  CYOrgWrapper GetOrg(string userID)
        {
            // The service's org is wrapped in a new CYOrgWrapper inside the lambda, so each call
            // yields a fresh wrapper. The constructor receives the reply directly, with no null
            // check in this method.
            return  InvokeWebServiceManager.InvokeMethod<CYOrgWrapper>((IAuthorizationService client) =>
            {
                return new CYOrgWrapper( client.GetOrg(userID));
            });
        }

        /// <summary>
        /// 获取用户当前所属机构
        /// </summary>
        /// <param name="userDutyOrgId"></param>
        /// <returns></returns>
        public CYOrgWrapper GetOrgByUserDutyOrgId(string userDutyOrgId)
        {
            // Uses the same wrapping as GetOrg, but the lookup key is a user-duty-org id instead
            // of a user id.
            return InvokeWebServiceManager.InvokeMethod<CYOrgWrapper>((IAuthorizationService client) =>
            {
                return new CYOrgWrapper(client.GetOrgByUserDutyOrgId(userDutyOrgId));
            });
        }

        /// <summary>
        /// 获取用户岗位
        /// </summary>
        /// <param name="userId">用户标识</param>
        /// <param name="orgId">机构标识</param>
        /// <returns></returns>
        public List<CYUserDuty> GetUserDuty(string userId, string orgId)
        {
           // userId and orgId are forwarded in that order, and the reply is copied into a new
           // List.
           return InvokeWebServiceManager.InvokeMethod<List<CYUserDuty>>((IAuthorizationService client) =>
            {
                return client.GetUserDuty(userId, orgId).ToList();
            });
        }

        /// <summary>
        /// 根据员工ID获取对应的员工岗位关系
        /// </summary>
        /// <param name="employeeId">员工</param>
        /// <returns></returns>
        public List<CYUserDuty> GetUserDutyByEmployeeId(string employeeId)
        {
          // employeeId is forwarded unchanged, and the reply is copied into a List.
          return  InvokeWebServiceManager.InvokeMethod<List<CYUserDuty>>((IAuthorizationService client) =>
            {
                return client.GetUserDutyByEmployeeId(employeeId).ToList();
            });
           
        }

        #endregion

        #region 机构

        /// <summary>
        /// 获取子机构
        /// </summary>
        /// <param name="pOrgId">父机构Id</param>
        /// <param name="page">分页类</param>
        /// <returns></returns>
        public List<CYOrg> GetChildOrgs(string pOrgId, ref PagingClass page)
        {
            // C# does not allow a ref parameter inside a lambda. The incoming page is therefore
            // copied into the local pageInfo, which the lambda captures and passes by ref to the
            // service.
            PagingClass pageInfo = page;
            // result keeps the List built from the reply; the lambda's only side effect is on the
            // captured pageInfo.
            List<CYOrg> result = InvokeWebServiceManager.InvokeMethod<List<CYOrg>>((IAuthorizationService client) =>
            {
                return client.GetChildOrgs(pOrgId, ref pageInfo).ToList();
            });
            // Copying back after the call gives the caller whatever paging data the service wrote
            // into pageInfo. If InvokeMethod throws, this line is never reached and page keeps its
            // incoming value.
            page = pageInfo;
            return result;
        }

        /// <summary>
        /// 批量删除机构
        /// </summary>
        /// <param name="orgIds">机构IDs</param>
        /// <returns></returns>
        public bool DeleteOrgsByIds(string orgIds)
        {
            // orgIds is sent as one unsplit string, and the service's bool is returned.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DeleteOrgsByIds(orgIds);
            });
        }

        /// <summary>
        /// 根据组织节点ID获取属于该法定组织的部门列表
        /// </summary>
        /// <param name="orgId">组织节点ID</param>
        /// <param name="userId">用户ID</param>
        /// <param name="orgSort">受限类型</param>
        /// <returns></returns>
        public List<CYOrg> GetDepartByLegalOrgIdAndUserId(string orgId, string userId,int orgSort)
        {
            // orgSort is a plain int forwarded as given; this method attaches no meaning to it.
            // The reply is copied into a List.
            return InvokeWebServiceManager.InvokeMethod<List<CYOrg>>((IAuthorizationService client) =>
            {
                return client.GetDepartByLegalOrgIdAndUserId(orgId, userId, orgSort).ToList();
            });
        }

        /// <summary>
        /// 根据用户ID获取用户所属法人部门
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns></returns>
        public List<CYOrg> GetLegalOrgByUserId(string userId)
        {
            // userId is forwarded unchanged, and the reply is copied into a new List.
            return InvokeWebServiceManager.InvokeMethod<List<CYOrg>>((IAuthorizationService client) =>
            {
                return client.GetLegalOrgByUserId(userId).ToList();
            });
        }

        /// <summary>
        /// 获取用户的机构岗位
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="isReturnDuty">是否返回岗位名称</param>
        /// <returns></returns>
        public List<UserDutyOrg> GetUserDutyOrg(string userId, bool isReturnDuty)
        {
            // isReturnDuty is forwarded to the service. This method neither filters nor
            // post-processes the reply beyond copying it into a List.
            return InvokeWebServiceManager.InvokeMethod<List<UserDutyOrg>>((IAuthorizationService client) =>
            {
                return client.GetUserDutyOrg(userId, isReturnDuty).ToList();
            });
        }
        #endregion

        #region 用户/员工/岗位

        /// <summary>
        /// 根据员工姓名获取用户信息
        /// </summary>
        /// <param name="employeeName">员工姓名</param>
        /// <param name="orgID">机构id</param>
        /// <param name="dutyID">岗位ｉｄ</param>
        /// <returns></returns>
        public List<CYUser> GetUsersByEmployeeName(string employeeName, string orgID, string dutyID)
        {
            // All three filters are forwarded as given, so any handling of null or empty values is
            // left to the service. The reply becomes a new List.
            return InvokeWebServiceManager.InvokeMethod<List<CYUser>>((IAuthorizationService client) =>
            {
                return client.GetUsersByEmployeeName(employeeName, orgID, dutyID).ToList();
            });
        }

        #endregion

        #region 岗位定义

        /// <summary>
        /// 根据机构id和岗位名称获取岗位列表
        /// </summary>
        /// <param name="dutyName">岗位名称</param>
        /// <param name="orgID">机构id</param>
        /// <returns></returns>
        public List<CYDuty> GetAllDuty(string dutyName, string orgID)
        {
            // dutyName and orgID are forwarded in that order, and the reply is copied into a List.
            return InvokeWebServiceManager.InvokeMethod<List<CYDuty>>((IAuthorizationService client) =>
            {
                return client.GetAllDuty(dutyName, orgID).ToList();
            });
        }

        /// <summary>
        /// 根据岗位Id批量删除岗位
        /// </summary>
        /// <param name="dutyIds">岗位Id</param>
        /// <returns></returns>
        public bool DeleteDutiesByIds(string dutyIds)
        {
            // Deletes by an id string, unlike DeleteDuties, which sends unwrapped duty objects.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DeleteDutiesByIds(dutyIds);
            });
        }

        #endregion

        #region 业务规则模块设置

        /// <summary>
        /// 根据规则模块ID获取规则
        /// </summary>
        /// <param name="wfTaskTempalteID">规则模块ID</param>
        /// <returns></returns>
        public List<ApproveIdeaPermission> GetApproveIdeaPermissions(string wfTaskTempalteID)
        {
            // The template id is forwarded as given, and the reply is copied into a new List.
            return InvokeWebServiceManager.InvokeMethod<List<ApproveIdeaPermission>>((IAuthorizationService client) =>
            {
                return client.GetApproveIdeaPermissions(wfTaskTempalteID).ToList();
            });
        }
        #endregion

        #region 检测唯一性


        /// <summary>
        /// 验证机构编码唯一性，验证通过则进行操作
        /// </summary>
        /// <param name="orgId">机构Id</param>
        /// <param name="pOrdId">父机构Id</param>
        /// <param name="orgSort">机构类型</param>       
        /// <param name="orgCode">机构编码</param>
        /// <returns>"0"为成功，"1"为已存在该编码，"2"为编码重复，"3"为代码重复</returns>
        public string CheckOrgCodeIsRight(string orgId, string pOrdId, OrgNature orgSort, string orgCode, DateTime endDate)
        {
            // The status code is returned as the service's string without parsing, so callers
            // compare strings, not numbers. endDate is forwarded together with the identifying
            // values.
            return InvokeWebServiceManager.InvokeMethod<string>((IAuthorizationService client) =>
            {
                return client.CheckOrgCodeIsRight(orgId, pOrdId, orgSort, orgCode, endDate);
            });
        }


        /// <summary>
        /// 验证岗位编码唯一性，验证通过则进行操作
        /// </summary>
        /// <param name="dutyId">岗位Id</param>
        /// <param name="dutyCode">岗位编码</param>
        /// <returns>"0"为成功，"1"为已存在该编码，"2"为编码重复</returns>
        public string CheckDutyCodeIsRight(string dutyId, string dutyCode)
        {
            // The service's status string comes back untouched; dutyId and dutyCode are forwarded
            // in that order.
            return InvokeWebServiceManager.InvokeMethod<string>((IAuthorizationService client) =>
            {
                return client.CheckDutyCodeIsRight(dutyId, dutyCode);
            });
        }

        /// <summary>
        /// 验证员工编码唯一性，验证通过则进行操作
        /// </summary>
        /// <param name="employeeId">员工Id</param>
        /// <param name="employeeCode">员工编码</param>        
        /// <param name="orgId">机构Id</param>
        /// <returns>"0"为成功，"1"为已存在该编码，"2"为编码重复，"3"为代码重复</returns>
        public string CheckEmployeeCodeIsRight(string employeeId, string employeeCode, string orgId, DateTime endDate)
        {
            // orgId and endDate are forwarded along with the code, and the status string is
            // returned unchanged.
            return InvokeWebServiceManager.InvokeMethod<string>((IAuthorizationService client) =>
            {
                return client.CheckEmployeeCodeIsRight(employeeId, employeeCode,orgId, endDate);
            });
        }

        /// <summary>
        /// 验证用户名唯一性，验证通过则进行操作
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="userName">用户名称</param>       
        /// <returns>"0"为成功，"1"为已存在该用户名称</returns>
        public string CheckUserNameIsRight(string userId, string userName)
        {
            // userId and userName are forwarded, and the service's string is returned unchanged.
            return InvokeWebServiceManager.InvokeMethod<string>((IAuthorizationService client) =>
            {
                return client.CheckUserNameIsRight(userId, userName);
            });
        }

        /// <summary>
        /// 验证预算指标代码唯一性，验证通过则进行操作
        /// </summary>
        /// <param name="budgetId">预算指标展示定义Id</param>
        /// <param name="budgetCode">预算指标展示定义代码</param>      
        /// <returns>"0"为成功，"1"为已存在该预算指标展示定义代码重复</returns>
        public string CheckBudgetIndicatorCodeIsRight(string budgetId, string budgetCode,DateTime endDate)
        {
            // endDate is sent along with the id and code, and the status string is returned as
            // received.
            return InvokeWebServiceManager.InvokeMethod<string>((IAuthorizationService client) =>
            {
                return client.CheckBudgetIndicatorCodeIsRight(budgetId, budgetCode, endDate);
            });
        }

        /// <summary>
        /// 验证业务类型唯一性，验证通过则进行操作
        /// </summary>
        /// <param name="wFBisTypeID">业务类型ID</param>
        /// <param name="wFBisTypeCode">业务类型代码</param>      
        /// <returns>"0"为成功，"1"为已存在该业务类型代码重复</returns>
        public string CheckbusinessCodeIsRight(string wFBisTypeID, string wFBisTypeCode)
        {
            // Both values are forwarded unchanged, and the service's status string is the result.
            return InvokeWebServiceManager.InvokeMethod<string>((IAuthorizationService client) =>
            {
                return client.CheckbusinessCodeIsRight(wFBisTypeID, wFBisTypeCode);
            });
        }

        /// <summary>
        /// 检测数据字典类型唯一性，验证通过则进行操作
        /// </summary>
        /// <param name="DictSortID">数据字典类型ID</param>
        /// <param name="DictSortCode">数据字典类型代码</param>
        /// <returns>"0"为成功，"1"为已存在该数据字典类型代码重复</returns>
        public string CheckDictSortCodeIsRight(string DictSortID, string DictSortCode) {
            // DictSortID and DictSortCode are forwarded, and the status string is passed through
            // unchanged.
            return InvokeWebServiceManager.InvokeMethod<string>((IAuthorizationService client) =>
            {
                return client.CheckDictSortCodeIsRight(DictSortID, DictSortCode);
            });
        }

        /// <summary>
        /// 检测数据字典条目唯一性，验证通过则进行操作
        /// </summary>
        /// <param name="DictItemID">数据字典条目ID</param>
        /// <param name="DictItemCode">数据字典条目代码</param> 
        /// <param name="DictSortID">数据字典类型ID</param>    
        /// <returns>"0"为成功，"1"为已存在该数据字典条目代码重复</returns>
        public string CheckDictItemCodeIsRight(string DictSortID, string DictItemID, string DictItemCode)
        {
            // Arguments go out in signature order: DictSortID, DictItemID, DictItemCode. The
            // status string comes back unchanged.
            return InvokeWebServiceManager.InvokeMethod<string>((IAuthorizationService client) =>
            {
                return client.CheckDictItemCodeIsRight(DictSortID, DictItemID, DictItemCode);
            });
        }

        #endregion

        #region 数据字典

        /// <summary>
        /// 根据字典类型ID或者pid和是否启用获取字典数据项集
        /// </summary>
        /// <param name="dictSortId">字典类型ID（默认为Null)</param>
        /// <returns>按顺序排序数据项集</returns>
      public List<CYDictItem> GetDictItemsBySortIdOrPId(string dictSortId,string Pid,bool IsEnableOnly)
        {
            // All three arguments go to the service unchanged, with Pid and IsEnableOnly not
            // interpreted here. The reply is copied into a List.
            return InvokeWebServiceManager.InvokeMethod<List<CYDictItem>>((IAuthorizationService client) =>
            {
                return client.GetDictItemsBySortIdOrPId(dictSortId, Pid, IsEnableOnly).ToList();
            });
        }



        /// <summary>
        /// Forwards dictSortID and isDtlStand, the second passed as a string rather than a bool,
        /// and returns the reply copied into a new List.
        /// </summary>
        public List<CYDictItem> GetDictItem(string dictSortID, string isDtlStand)
        {
            return InvokeWebServiceManager.InvokeMethod<List<CYDictItem>>((IAuthorizationService client) =>
            {
                return client.GetDictItem(dictSortID, isDtlStand).ToList();
            });
        }


        /// <summary>
        /// 增加一个字典类型
        /// </summary>
        /// <returns>结果集</returns>
      public bool AddDictSort(CYDictSortWrapper dicSort)
        {
            // The wrapper's OriginalCYDictSort is sent. A null dicSort throws
            // NullReferenceException inside the lambda.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.AddDictSort(dicSort.OriginalCYDictSort);
            });
        }

        /// <summary>
        /// 增加一个字典项
        /// </summary>
        /// <param name="dicItem">字典项</param>
        /// <returns>结果集</returns>
      public bool AddDictItem(CYDictItemWrapper dicItem)
        {
            // Sends dicItem.OriginalDictItem; note that the item wrapper exposes its entity under
            // a different property name than the sort wrapper.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.AddDictItem(dicItem.OriginalDictItem);
            });
        }

        /// <summary>
        /// 修改一个字典类型
        /// </summary>
        /// <param name="dicSort">字典类型</param>
        /// <returns>结果集</returns>
      public bool UpdateDictSort(CYDictSortWrapper dicSort)
        {
            // Uses the same unwrapping as AddDictSort, and the service's bool is returned.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.UpdateDictSort(dicSort.OriginalCYDictSort);
            });
        }

      /// <summary>
      /// 修改一个字典项
      /// </summary>
      /// <param name="dicItem">字典项</param>
      /// <returns>结果集</returns>
      public bool UpdateDictItem(CYDictItemWrapper dicItem)
      {
          // Uses the same unwrapping as AddDictItem, and the service's bool is returned.
          return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.UpdateDictItem(dicItem.OriginalDictItem);
            });
      }

        /// <summary>
        /// 根据字典类型ID删除一个字典菜单项
        /// </summary>
        /// <param name="sortIds">字典类型ID</param>
        /// <returns>结果集</returns>
      public bool DelDictSort(string sortIds)
        {
            // sortIds is sent as one unsplit string.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DelDictSort( sortIds);
            });
        }
        /// <summary>
        /// 根据字典条目ID删除一个字典条目
        /// </summary>
        /// <param name="itemIDs">类型字典条目ID</param>
        /// <returns>结果集</returns>
      public bool DelDictItem(string itemIDs)
        {
            // itemIDs is forwarded as one unsplit string.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DelDictItem( itemIDs);
            });
        }

        /// <summary>
        /// 根据资源类型ID和单位ID，添加字典集
        /// </summary>
        /// <param name="orgID"></param>
        /// <param name="dicItemIds"></param>
        /// <returns></returns>
      public bool AddCommDictItemSet(string orgID, string resourceTypeID, string dicItemIds)
        {
            // The three strings go out in the order orgID, resourceTypeID, dicItemIds, and
            // dicItemIds is not parsed here.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.AddCommDictItemSet(orgID, resourceTypeID, dicItemIds);
            });
        }

        /// <summary>
        /// 根据资源类型ID和单位ID，获取字典集
        /// </summary>
        /// <param name="orgid"></param>
        /// <returns></returns>
      public List<CYDictItem> GetCommDictItemSetByOrgID(string orgid, string resourceTypeID)
        {
            // orgid and resourceTypeID are forwarded, and the reply is copied into a List.
            return InvokeWebServiceManager.InvokeMethod<List<CYDictItem>>((IAuthorizationService client) =>
            {
                return client.GetCommDictItemSetByOrgID(orgid, resourceTypeID).ToList();
            });
        }

        /// <summary>
        /// 根据资源类型ID和单位ID，获取所有字典
        /// </summary>
        /// <param name="orgid">单位ID</param>
        /// <param name="resourceTypeID">资源类型ID</param>
        /// <returns></returns>
       public List<CYDictItem> GetAllDicItemByOrgID(string orgid, string resourceTypeID, string pid)
       {
           // pid is sent as a third filter alongside the two keys, and the reply is copied into a
           // List.
           return InvokeWebServiceManager.InvokeMethod<List<CYDictItem>>((IAuthorizationService client) =>
            {
                return client.GetAllDicItemByOrgID(orgid, resourceTypeID, pid).ToList();
            });
       }

        #endregion

        #region 会计科目接口

        /// <summary>
        /// Builds the entity locally and wraps it. It is the only method here that makes no service
        /// call, so the given id is used as is and nothing is sent anywhere.
        /// </summary>
        public CYAccDisTypeWrapper CreateAccDisTypeInstance(string id, string name, string code, ResourceType resourceType, int flag)
        {
            // The object initializer copies each argument into the matching CYAccDisType property
            // before the wrapper is constructed around the new entity.
            return new CYAccDisTypeWrapper(new JalriMex.AuthorizationObject.CYAccDisType
            {
                ID = id,
                Name = name,
                Code = code,
                ResourceType = resourceType,
                Flag = flag
            });
        }

        /// <summary>
        /// 获取所有财务科目列表
        /// </summary>
        /// <param name="pId">父Id</param>
        /// <param name="year">年份</param>
        /// <returns></returns>
        public List<FinancialAccount> GetFinancialInfo(string pId, int year, string userId)
        {
            // pId, year and userId go out in that order, and the reply is copied into a List.
            return InvokeWebServiceManager.InvokeMethod<List<FinancialAccount>>((IAuthorizationService client) =>
            {
                return client.GetFinancialInfo(pId, year, userId).ToList();
            });
        }
        #endregion

        #region 预算科目定义

        /// <summary>
        /// 分页获取预算套列表
        /// </summary>
        /// <param name="pageInfo"></param>
        /// <param name="year">年份</param>
        /// <param name="userId">用户Id</param>
        /// <returns></returns>
        public List<BudgeAccountSet> GetBudgetAccountSets(int year, string userId, ref PagingClass pageInfo)
        {
            // Uses the same ref workaround as GetChildOrgs: the ref parameter cannot be captured,
            // so it is copied into page for the lambda.
            PagingClass page = pageInfo;
            List<BudgeAccountSet> result = InvokeWebServiceManager.InvokeMethod<List<BudgeAccountSet>>((IAuthorizationService client) =>
            {
                // The local page is passed by ref, so the service's updates land in the captured
                // variable.
                List<BudgeAccountSet> list = client.GetBudgetAccountSets(year, userId, ref page).ToList();
                return list;
            });
            // The value is copied back to the caller only after the call completes. An exception
            // leaves pageInfo as it came in.
            pageInfo = page;
            return result;
        }

        /// <summary>
        /// 分页获取预算科目,按父Id分页
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="userId">用户Id</param>   
        /// <param name="pId">父Id</param>
        /// <returns></returns>
        public List<BudgeAccountSet> GetBudgetAccountSetsByPId(int year, string userId, string pId)
        {
            // There is no ref page argument here, so the whole reply is returned in one List.
            return InvokeWebServiceManager.InvokeMethod<List<BudgeAccountSet>>((IAuthorizationService client) =>
            {

                // The result is materialized into a local List before leaving the lambda, which
                // behaves the same as returning the ToList result directly.
                List<BudgeAccountSet> list = client.GetBudgetAccountSetsByPId(year, userId, pId).ToList();
                return list;
            });
        }

        /// <summary>
        /// 添加预算科目
        /// </summary>
        /// <param name="budgetAccountSet">预算科目对象</param>
        /// <returns></returns>
        public bool AddBudgetAccountSet(JalriMex.AuthorizationObject.BudgeAccountSet budgetAccountSet)
        {
            // The BudgeAccountSet entity itself is sent, since there is no wrapper to unwrap, and
            // the service's bool is returned.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.AddBudgetAccountSet(budgetAccountSet);
            });
        }

        /// <summary>
        /// 更新预算科目
        /// </summary>
        /// <param name="budgetAccountSet">预算科目对象</param>
        /// <returns></returns>
        public bool UpdateBudgetAccountSet(JalriMex.AuthorizationObject.BudgeAccountSet budgetAccountSet)
        {
            // As in AddBudgetAccountSet, the entity is sent directly and the service's bool is
            // returned.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.UpdateBudgetAccountSet(budgetAccountSet);
            });
        }

        /// <summary>
        /// 删除预算科目
        /// </summary>
        /// <param name="Id">预算科目对象Id</param>
        /// <returns></returns>
        public bool DeleteBudgetAccountSet(string Id)
        {
            // Deletes by a single Id string.
            return InvokeWebServiceManager.InvokeMethod<bool>((IAuthorizationService client) =>
            {
                return client.DeleteBudgetAccountSet(Id);
            });
        }

        /// <summary>
        /// 获取指定预算科目对象已经存在的预算辅助核算科目
        /// </summary>
        /// <param name="budgetAccountId"></param>
        /// <returns></returns>
        public IEnumerable<AssistSet> GetExistAuxiliarySort(string budgetAccountId)
        {
            // Uses the short lambda form: c is the client and the type argument is inferred from
            // the service method's return type. Unlike most other list queries here, the reply is
            // not copied into a List and is returned as the service produced it.
            return InvokeWebServiceManager.InvokeMethod(c => c.GetExistAuxiliarySort(budgetAccountId));

        }

        /// <summary>
        /// 获取预算辅助核算科目列表
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="userId">用户Id</param>
        /// <param name="budgetId">预算科目Id</param>
        /// <param name="pId">父Id</param>
        /// <returns></returns>
        public IEnumerable<AssistSet> GetAuxiliaryList( int year, string userId, string budgetId, string pId)
        {
            // Uses the same inferred form as GetExistAuxiliarySort. The four arguments are
            // forwarded in order, and the reply is returned without a List copy.
            return InvokeWebServiceManager.InvokeMethod(c => c.GetAuxiliaryList(year, userId, budgetId, pId));
        }
        #endregion
    }
}
