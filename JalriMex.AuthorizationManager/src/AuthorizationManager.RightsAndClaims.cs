/*
 * Maps the authorization manager's claim, resource, user-duty and code-check operations onto named
 * stored procedures through the static DatabaseService. Each method builds a list of input-only
 * parameters from its arguments, makes one call to ExecuteReader, ExecuteNonQuery or
 * ExecuteScalar, and turns the result into a list, a single object, a bool or a string. The class
 * keeps no state of its own between these calls, and nothing here requires the methods to be
 * called in any particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using System.Data.SqlClient;
using JalriMex.BPM.DataAccess.Common;

namespace JalriMex.AuthorizationManager
{
    public partial class AuthorizationManager : IAuthorizationManager
    {

        #region IAuthorizationManager 成员

        /// <summary>
        /// 授权管理，根据查询条件获取访问表格用户或机构的对象的权限表
        /// </summary>
        /// <param name="identityId">用户或组织主键</param>
        /// <param name="identityType">用户或组织</param>
        /// <param name="resourceTypeId">表格资源主键</param>
        /// <returns></returns>
        public IEnumerable<CYClaimList> GetClaimListByResourceType(string identityId, IdentityType identityType, string resourceTypeId)
        {
            // The identity type enum is sent as its int value. The resource type goes to a
            // parameter named as a code and is passed as the caller's string, unchanged.
            IList<ParameterBase> parameters = new DefaultParameter[] { 
                new DefaultParameter() { Name = "@p_IdentityID", Value = identityId, Direction = Direction.Input },
                new DefaultParameter() { Name = "@p_IdentityType", Value = (int)identityType, Direction = Direction.Input },
                new DefaultParameter() { Name = "@p_ResourceTypeCode", Value = resourceTypeId, Direction = Direction.Input }
            };
            // Each row returned by P1GetClaimByResourceType is read into a CYClaimList. Whatever
            // enumerable DatabaseService builds is returned directly.
            return DatabaseService.ExecuteReader<CYClaimList>("P1GetClaimByResourceType", parameters);
        }

        /// <summary>
        /// 授权管理，增加权限
        /// </summary>
        /// <param name="identityType">授权对象类型</param>
        /// <param name="identityId">授权对象主键</param>
        /// <param name="resourceType">授权资源类型</param>
        /// <param name="resourceId">授权资源主键</param>
        /// <param name="claimRight">授权权限值</param>
        /// <returns></returns>
        public bool AddRight(IdentityType identityType, string identityId, ResourceType resourceType, string resourceId, RightType claimRight)
        {
            // The right value is cast to int and then to short, so the procedure receives a 16-bit
            // value. In an unchecked context a right above 32767 wraps around; for example, 70000
            // becomes 70000 − 65536 = 4464.
            IList<ParameterBase> parameters = new List<ParameterBase>()
            {
                new DefaultParameter() { Name = "@IdentityType", Value = (int)identityType, Direction = Direction.Input},
                new DefaultParameter() { Name = "@IdentityID", Value = identityId, Direction = Direction.Input},
                new DefaultParameter() { Name = "@ResourceType", Value = (int)resourceType, Direction = Direction.Input},
                new DefaultParameter() { Name = "@Resources", Value = resourceId, Direction = Direction.Input},
                new DefaultParameter() { Name = "@ClaimRight", Value = (short)(int)claimRight, Direction = Direction.Input}
            };
            // The result is true only when the procedure reports at least one affected row. A call
            // that changes nothing returns false rather than throwing.
            return DatabaseService.ExecuteNonQuery("P1AddClaim", parameters) > 0;
        }


        /// <summary>
        /// 授权管理，删除权限
        /// </summary>
        /// <param name="identityID">授权对象主键</param>
        /// <param name="identityType">授权对象类型</param>
        /// <param name="resourceType">授权资源类型</param>
        /// <param name="resourceId">授权资源主键</param>
        /// <returns></returns>
        public bool DeleteRight(string identityID, IdentityType identityType, ResourceType resourceType, string resourceId)
        {
            // Unlike AddRight, the resource type here is passed as the enum value itself, not cast
            // to int first. Only the identity type is converted to int.
            IList<ParameterBase> parameters = new List<ParameterBase>() {
                new DefaultParameter() { Name = "@IdentityID", Value = identityID, Direction = Direction.Input },
                new DefaultParameter() { Name = "@IdentityType", Value = (int)identityType, Direction = Direction.Input },
                new DefaultParameter() { Name = "@ResourceType", Value = resourceType, Direction = Direction.Input },
                new DefaultParameter() { Name = "@Resources", Value = resourceId, Direction = Direction.Input }
            };

            // Returns false when no claim row was affected, for example when there was no matching
            // right to delete.
            return DatabaseService.ExecuteNonQuery("P1DeleteClaim", parameters) > 0;
        }


        /// <summary>
        /// 授权管理，清除某个特定类型授权对象的权限记录
        /// </summary>
        /// <param name="identityId">授权对象主键</param>
        /// <param name="identityType">授权对象类型</param>
        /// <returns></returns>
        public bool DeleteAllRight(string identityId, IdentityType identityType)
        {
            // The scope is only identity ID plus identity type, so every claim of that identity is
            // targeted, whatever the resource type.
            IList<ParameterBase> parameters = new List<ParameterBase>() {
                 new DefaultParameter() { Name = "@IdentityID", Value = identityId, Direction = Direction.Input },
                 new DefaultParameter() { Name = "@IdentityType", Value = (int)identityType, Direction = Direction.Input }
            };
            // A zero affected-row count, such as when the identity had no claims, gives false.
            return DatabaseService.ExecuteNonQuery("P1DeleteAllClaim", parameters) > 0;
        }

        /// <summary>
        /// 授权管理，清除授权对象某一类资源的权限记录
        /// </summary>
        public bool DeleteAllRightByResource(string identityId, IdentityType identityType, ResourceType resourceType)
        {
            // This is the same as DeleteAllRight, narrowed by one more filter: the resource type
            // as an int.
            IList<ParameterBase> parameters = new List<ParameterBase>() {
                 new DefaultParameter() { Name = "@IdentityID", Value = identityId, Direction = Direction.Input },
                 new DefaultParameter() { Name = "@IdentityType", Value = (int)identityType, Direction = Direction.Input },
                 new DefaultParameter() { Name = "@ResourceType", Value = (int)resourceType, Direction = Direction.Input }
            };
            // Returns false when the identity had no claims of that resource type.
            return DatabaseService.ExecuteNonQuery("P1DeleteAllClaimByResource", parameters) > 0;
        }


        /// <summary>
        /// 通过资源取得资源对象
        /// </summary>
        public IEnumerable<T> GetResourceObject<T>(ResourceType resType, string ResourceIDs)
        {
            // All resource IDs travel in one string parameter. How that string is split is left to
            // P1GetResourceObject.
            IList<ParameterBase> parameters = new DefaultParameter[] { 
                new DefaultParameter() { Name = "@ResourceType", Value = (int)resType, Direction = Direction.Input },
                new DefaultParameter() { Name = "@ResourceIDs", Value = ResourceIDs, Direction = Direction.Input }
            };
            // T has no new() constraint in IAuthorizationManager, so ExecuteReader<T> is reached through reflection.
            return (IEnumerable<T>)typeof(DatabaseService).GetMethod("ExecuteReader", new[] { typeof(string), typeof(IList<ParameterBase>) })
                .MakeGenericMethod(typeof(T)).Invoke(null, new object[] { "P1GetResourceObject", parameters });
        }


        /// <summary>
        /// 授权管理，查询机构或用户对资源（表格、报表）的权限设置
        /// </summary>
        /// <param name="identityType">
        /// 授权表身份类型，字典表：1)组织(组织/部门)/2)用户/  
        /// [3)权限组(包含组织(组织/部门)、用户 、权限组节点)] 
        /// </param>
        /// <param name="identityId">授权对象主键</param>
        /// <param name="resourceTypeId">授权资源类型</param>
        /// <returns></returns>
        public IEnumerable<CYClaimList> GetClaimListByIdentityAndResourceType(string identityType, string identityId, string resourceTypeId = "")
        {
            // All three values are sent as the caller's strings with no enum conversion. When
            // resourceTypeId is omitted, this method passes its default empty string as the value.
            IList<ParameterBase> parameters = new DefaultParameter[] { 
                new DefaultParameter() { Name = "@IdentityType", Value = identityType, Direction = Direction.Input },
                new DefaultParameter() { Name = "@IdentityID", Value = identityId, Direction = Direction.Input },
                new DefaultParameter() { Name = "@ResourceTypeID", Value = resourceTypeId, Direction = Direction.Input }
            };
            // Results are mapped to CYClaimList, the same row type that GetClaimListByResourceType
            // returns.
            return DatabaseService.ExecuteReader<CYClaimList>("P1ClaimListGet", parameters);
        }




        /// <summary>
        /// 修改或保存授权信息
        /// </summary>
        /// <param name="claim"></param>
        /// <returns></returns>
        public bool UpdateClaim(CYClaim claim)
        {
            // Every exception from serialization or the database call is caught here and reported
            // as false, so callers lose the exception details.
            try
            {
                // The whole claim object is serialized by Utility.Serializer and sent as a single
                // @xmlClaim value. Inserting versus updating is therefore decided inside
                // P1UpdateClaim.
                IList<ParameterBase> parameters = new DefaultParameter[]{ 
                    new DefaultParameter() { Name = "@xmlClaim", Value = Utility.Serializer<CYClaim>(claim), Direction = Direction.Input } 
                };
                int i = DatabaseService.ExecuteNonQuery("[P1UpdateClaim]", parameters);
                // Success is decided only by the absence of an exception. The affected-row count
                // is not checked, so an update touching zero rows still returns true.
                return true;
            }
            catch 
            {
                return false;
            }
        }


        /// <summary>
        /// Takes the identity type as a raw int instead of the IdentityType enum used elsewhere,
        /// and passes it to the procedure as is.
        /// </summary>
        public CYClaim GetClaim(int IdentityType, string IdentityId)
        {
            IList<ParameterBase> parameters = new DefaultParameter[]{ 
                    new DefaultParameter() { Name = "@IdentityType", Value = IdentityType, Direction = Direction.Input }, 
                    new DefaultParameter() { Name = "@IdentityID", Value = IdentityId, Direction = Direction.Input } ,
                };
            var infoList = DatabaseService.ExecuteReader<CYClaim>("[P1GetClaim]", parameters);
            // Only the first mapped row is kept. If no rows come back, the result is null, the
            // default for the reference type CYClaim.
            return infoList.FirstOrDefault();
        }


        /// <summary>
        /// 增加用户职务
        /// </summary>
        /// <param name="userDutys"></param>
        /// <returns></returns>
        public bool AddUserDuties(IEnumerable<CYUserDuty> userDutys)
        {
            // The whole collection is serialized into one string, so every duty in it is sent in a
            // single procedure call rather than one call per item.
            string dutyNodeList = Utility.Serializer<CYUserDuty>(userDutys);

            IList<ParameterBase> parameters = new DefaultParameter[]{ 
                new DefaultParameter() { Name = "@p_xmlUserDuty", Value = dutyNodeList, Direction = Direction.Input }
            };
            int i = DatabaseService.ExecuteNonQuery("P1AddUserDuty", parameters);
            // Returns true whenever ExecuteNonQuery returns. There is no try/catch here, so a
            // database failure propagates to the caller instead of producing false.
            return true;
        }

        /// <summary>
        /// 删除用户职务
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="userId"></param>
        /// <param name="dutyIds"></param>
        /// <returns></returns>
        public bool DelUserDuties(string orgId, string userId, string dutyIds)
        {
            // Duty IDs arrive as one string, as in the resource-ID lookups. Organization and user
            // narrow which rows are deleted.
            IList<ParameterBase> parameters = new DefaultParameter[]{ 
                new DefaultParameter() { Name = "@OrgID", Value = orgId, Direction = Direction.Input }, 
                new DefaultParameter() { Name = "@UserID", Value = userId, Direction = Direction.Input }, 
                new DefaultParameter() { Name = "@DutyIDs", Value = dutyIds, Direction = Direction.Input } 
            };
            int i = DatabaseService.ExecuteNonQuery("P1DeleteUserDuty", parameters);
            // As in AddUserDuties, the row count is ignored: true means only that the call did not
            // throw.
            return true;
        }

        /// <summary>
        /// 获取用户职务
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="orgId"></param>
        /// <returns></returns>
        public IEnumerable<CYUserDuty> GetUserDuty(string userId, string orgId)
        {
            // The parameters are added organization first, which is the reverse of the method's
            // argument order.
            IList<ParameterBase> parameters = new DefaultParameter[]{ 
                new DefaultParameter() { Name = "@OrgID", Value = orgId, Direction = Direction.Input }, 
                new DefaultParameter() { Name = "@UserID", Value = userId, Direction = Direction.Input } 
            };
            // Each returned row is mapped to CYUserDuty.
            return DatabaseService.ExecuteReader<CYUserDuty>("P1GetUserDuty", parameters);
        }

        /// <summary>
        /// 根据EmployeeId获取用户职务
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public IEnumerable<CYUserDuty> GetUserDutyByEmployeeId(string employeeId)
        {
            // The duties are looked up by a single employee key instead of the user and
            // organization pair used by GetUserDuty.
            IList<ParameterBase> parameters = new DefaultParameter[] { 
                new DefaultParameter() { Name = "@EmployeeId", Value = employeeId, Direction = Direction.Input }
            };
            return DatabaseService.ExecuteReader<CYUserDuty>("P1GetUserDutyByEmployeeID", parameters);
        }

        /// <summary>
        /// 验证机构编码是否正确
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="pOrdId"></param>
        /// <param name="orgSort"></param>
        /// <param name="orgCode"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public string CheckOrgCodeIsRight(string orgId, string pOrdId, OrgNature orgSort, string orgCode, DateTime endDate)
        {
            // The organization sort is passed as the enum value itself, and the endDate argument
            // is sent under the @p_BizDate name.
            List<ParameterBase> _ParaList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_OrgID",Value=orgId,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_POrgID",Value=pOrdId,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_OrgSort",Value=orgSort,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_OrgCode",Value=orgCode,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_BizDate",Value=endDate,Direction=Direction.Input}
            };
            // The result is the first column of the first row from P1OrgCodeChk, converted to
            // string with ToString. Its meaning is defined by the procedure, not by this method.
            return DatabaseService.ExecuteScalar("P1OrgCodeChk", _ParaList).ToString();
        }

        /// <summary>
        /// 验证职务编码是否正确
        /// </summary>
        /// <param name="dutyId"></param>
        /// <param name="dutyCode"></param>
        /// <returns></returns>
        public string CheckDutyCodeIsRight(string dutyId, string dutyCode)
        {
            // Only the duty ID and the candidate code are sent. Unlike the organization check, no
            // date or parent is given.
            List<ParameterBase> _ParaList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_DutyID",Value=dutyId,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_DutyCode",Value=dutyCode,Direction=Direction.Input}
            };
            // Like CheckOrgCodeIsRight, this returns the string form of the procedure's scalar
            // result, not a bool.
            return DatabaseService.ExecuteScalar("P1DutyCodeChk", _ParaList).ToString();
        }

        #endregion
    }
}
