/*
 * Gives access to organisation and user data through one lazily created shared instance. Each
 * query method builds an array of named input parameters and runs a stored procedure through
 * DatabaseService, which maps the rows to CYOrg, CYUser or UserDutyOrg objects. The single-result
 * methods keep only the first row. The write methods serialise the organisations to one XML
 * string, or join their ids into one comma-separated string, so each change is one procedure call.
 * Add, update and delete turn any exception into a null or false result. The paging query also
 * reads a total record count back from an output parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;


namespace JalriMex.AuthorizationManager {
    /// <summary>
    /// 用户管理类。实现IAuthorizationManager接口。单件模式。
    /// </summary>
    public partial class AuthorizationManager : IAuthorizationManager {

        #region 单件模式

        /// <summary>
        /// Stays null until the first ManagerInstance call; with the constructor private,
        /// ManagerInstance is the only way callers obtain an instance.
        /// </summary>
        private static AuthorizationManager manager = null;
        private AuthorizationManager() { }

        /// <summary>
        /// Used only by ManagerInstance, to serialise creation of the shared instance.
        /// </summary>
        private static object syncObj = new Object();
        /// <summary>
        /// 返回单件模式实例
        /// </summary>
        /// <returns></returns>
        public static AuthorizationManager ManagerInstance() {
            // The first null check skips the lock once the instance exists; the second check
            // inside the lock stops two threads that both saw null from each creating an instance.
            if (manager == null)
                lock (syncObj) {
                    if (manager == null)
                        manager = new AuthorizationManager();
                }
            return manager;
        }


        #endregion
        
        /// <summary>
        /// 获取用户的组织机构信息
        /// </summary>
        /// <returns></returns>
        public CYOrg GetOrg(string userID) {
            // Stays null when the procedure returns no rows, so callers must handle a null
            // organisation.
            CYOrg org = null;
            // These are the same two parameters GetUserOrgs sends to the same procedure, so the
            // result here is that method's first row.
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@IdentityID",Value=userID,Direction=Direction.Input},//条件是登录用户ID
                new DefaultParameter{Name="@IdentityType",Value="0",Direction=Direction.Input}//默认都为  0（用户领域）          
            };

            // When the procedure returns several rows, only the first is kept and the rest are
            // dropped.
            IList<CYOrg> list = DatabaseService.ExecuteReader<CYOrg>("P1GetOrg", paramsIn);
            if (list.Count > 0)
                org = list[0];

            return org;
        }

        /// <summary>
        /// 根据职务组织ID获取组织机构信息
        /// </summary>
        /// <returns></returns>
        public CYOrg GetOrgByUserDutyOrgId(string userDutyOrgId) {
            CYOrg org = null;
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@OrgID",Value=userDutyOrgId,Direction=Direction.Input}
            };

            // Same procedure as GetOrg, but keyed by @OrgID instead of the identity parameters;
            // GetUserOrgsByUserDutyOrgId sends the same query and returns every row.
            IList<CYOrg> list = DatabaseService.ExecuteReader<CYOrg>("P1GetOrg", paramsIn);
            if (list.Count > 0)
                org = list[0];

            return org;
        }

        /// <summary>
        /// 获取用户所在部门信息
        /// </summary>
        /// <returns></returns>
        public CYOrg GetUserDept(string userId) {
            IList<ParameterBase> paramsin = new DefaultParameter[] { new DefaultParameter()
                                                                     {
                                                                         Name = "@p_UserID",
                                                                         Value = userId,
                                                                         Direction = Direction.Input
                                                                     }
                                                                 };

            // FirstOrDefault gives null when the user has no department row, matching GetOrg's
            // null result on an empty list.
            IEnumerable<CYOrg> orgs = DatabaseService.ExecuteReader<CYOrg>("P1GetOrgByUserID", paramsin);

            return orgs.FirstOrDefault();
        }

        /// <summary>
        /// 获取组织机构的子机构信息
        /// </summary>
        /// <param name="parentOrgID">父级单位ID</param>
        /// <param name="keyWord">关键字</param>
        /// <param name="orgSort">机构性质</param>
        /// <returns></returns>
        public IEnumerable<CYOrg> GetOrgChildren(string parentOrgID, string keyWord,string orgSort) {
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@OrgID",Value=parentOrgID,Direction=Direction.Input},
                new DefaultParameter{Name="@KeyWords",Value=keyWord,Direction=Direction.Input},
                new DefaultParameter{Name="@OrgSort",Value=orgSort,Direction=Direction.Input}
            };

            // keyWord and orgSort are passed through unchanged, including null.
            IEnumerable<CYOrg> list = DatabaseService.ExecuteReader<CYOrg>("P1GetOrgChildren", paramsIn);
            return list;
        }

        /// <summary>
        /// 获取用户的组织机构信息
        /// ( 用户 + 身份 + 职务 + 职务组织 )
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns></returns>
        public IEnumerable<CYOrg> GetUserOrgs(string userId) {
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@IdentityID",Value=userId,Direction=Direction.Input},
                new DefaultParameter{Name="@IdentityType",Value="0",Direction=Direction.Input}//默认都为  0（用户领域）
            };

            IEnumerable<CYOrg> list = DatabaseService.ExecuteReader<CYOrg>("P1GetOrg", paramsIn);
            return list;
        }

        /// <summary>
        ///  获取用户的组织机构信息
        /// (跳过 用户 + 身份 + 职务 关系 -> 直接查询 用户 +  职务组织关系 )
        /// </summary>
        /// <param name="userDutyOrgId">组织机构ID</param>
        /// <returns></returns>
        public IEnumerable<CYOrg> GetUserOrgsByUserDutyOrgId(string userDutyOrgId) {
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@OrgID",Value=userDutyOrgId,Direction=Direction.Input}
            };

            IEnumerable<CYOrg> list = DatabaseService.ExecuteReader<CYOrg>("P1GetOrg", paramsIn);
            return list;
        }


        /// <summary>
        /// 根据输入的组织机构ID获取该id的所有上级机构信息
        /// </summary>
        /// <param name="orgId">组织机构ID</param>
        /// <returns></returns>
        public IEnumerable<CYOrg> GetParentAllChildOrgs(string orgId) {
            IList<ParameterBase> paramsIn = new DefaultParameter[] { new DefaultParameter{Name="@p_OrgID",Value=orgId,Direction=Direction.Input}};

            // Rows come back in whatever order the procedure produces and are returned unchanged.
            IEnumerable<CYOrg> list = DatabaseService.ExecuteReader<CYOrg>("P1GetPOrgByOrgID", paramsIn);
            return list;
        }

        /// <summary>
        /// 分页获取用户组织机构信息
        /// </summary>
        /// <param name="pOrgId">父级机构ID,为空则查所有</param>
        /// <param name="pc">分页对象</param>
        /// <returns></returns>
        public IEnumerable<CYOrg> GetUserOrgs(string pOrgId, ref PagingClass pc) {
            // The positions in this array matter: the record total is the output parameter at
            // index 5 and is read back by that index after the call, so reordering or inserting
            // entries breaks the count. PageIndex, PageSize, SortProperty and Descending are taken
            // from pc as they stand.
            IList<ParameterBase> paramsIn = new DefaultParameter[] { new DefaultParameter{Name="@p_POrgID",Value=pOrgId,Direction=Direction.Input},
                    new DefaultParameter{Name="@p_PageIndex",Value=pc.PageIndex,Direction=Direction.Input},
                    new DefaultParameter{Name="@p_PageSize",Value=pc.PageSize,Direction=Direction.Input},
                    new DefaultParameter{Name="@p_OrderField",Value=pc.SortProperty,Direction=Direction.Input},
                    new DefaultParameter{Name="@p_OrderType",Value=pc.Descending,Direction=Direction.Input},
                    new DefaultParameter{Name="@p_RecTotal",Value=pc.RecordCount,Direction=Direction.Output}};

            IEnumerable<CYOrg> list = DatabaseService.ExecuteReader<CYOrg>("P1GetOrgChildrenPage", paramsIn);
            int i = 0;
            // After the reader call, the output parameter's Value is expected to hold the total.
            // If its text is not an integer, TryParse leaves i at 0; for example, "250" gives 250
            // and "abc" gives 0.
            int.TryParse(paramsIn[5].Value.ToString(), out i);
            // The count is written back into pc, which the caller then holds along with this
            // page's rows.
            pc.RecordCount = i;
            return list;
        }

        /// <summary>
        /// 添加组织机构
        /// </summary>
        /// <param name="parentOrgID">父机构ID</param>
        /// <param name="newOrgs">子机构集合</param>
        /// <returns></returns>
        public IEnumerable<CYOrg> AddOrgs(string parentOrgID, IEnumerable<CYOrg> newOrgs) {
            //检查null
            if (null == parentOrgID) {
                throw (new ArgumentNullException("parentOrgID is null"));
            }
            if (null == newOrgs) {
                throw (new ArgumentNullException("newOrgs is null"));
            }
            // Every organisation's POrgID is overwritten in place with parentOrgID, so the
            // caller's objects are changed even if the insert later fails.
            foreach (CYOrg org in newOrgs) {
                org.POrgID = parentOrgID;
            }

            // The whole collection becomes one XML string, so the procedure receives all the new
            // organisations in a single call.
            string xml = Utility.Serializer(newOrgs);

            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@p_xmlOrg",Value=xml,Direction=Direction.Input}
            };
            // The result is the rows the procedure returns. Any exception from the database call
            // gives null instead, so callers must tell failure apart from an empty result.
            try {
                return DatabaseService.ExecuteReader<CYOrg>("P1AddOrg", paramsIn);
            } catch (Exception) {
                return null;
            }

        }

        /// <summary>
        /// 修改组织机构
        /// </summary>
        /// <param name="orgs">修改的组织机构集合</param>
        /// <returns>是否成功</returns>
        public bool UpdateOrgs(IEnumerable<CYOrg> orgs) {
            // Unlike AddOrgs, this method sends each organisation's POrgID as it already stands.
            string xml = Utility.Serializer(orgs);

            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@p_xmlOrg",Value=xml,Direction=Direction.Input}
                };

            try {
                // Success depends only on whether the call throws; the returned row count plays no
                // part, so zero updated rows still gives true.
                int i = DatabaseService.ExecuteNonQuery("[P1UpdateOrg]", paramsIn);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        

        /// <summary>
        /// 删除机构
        /// </summary>
        /// <param name="orgs">部门集合</param>
        /// <returns></returns>
        public bool DeleteOrgs(IEnumerable<CYOrg> orgs) {
            // The ids are joined with a trailing comma after each one; for example, ids 5 and 7
            // give "5,7,". An empty collection gives "", which is still passed on to
            // DeleteOrgsByIds.
            StringBuilder sb = new StringBuilder();
            foreach (CYOrg org in orgs) {
                sb.Append(org.OrgID + ",");
            }
            return DeleteOrgsByIds(sb.ToString());
        }

        /// <summary>
        /// 删除组织机构部门
        /// </summary>
        /// <param name="orgIds">组织机构ID，以逗号分隔</param>
        /// <returns></returns>
        public bool DeleteOrgsByIds(string orgIds) {
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                        new DefaultParameter{Name="@OrgIDs",Value=orgIds,Direction=Direction.Input},
                };

            try {
                // As in UpdateOrgs, any exception gives false and otherwise the result is true,
                // whatever row count comes back.
                int i = DatabaseService.ExecuteNonQuery("[P1DeleteOrg]", paramsIn);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// 根据法人机构ID和用户ID获取部门
        /// </summary>
        /// <param name="orgId">法人机构ID</param>
        /// <param name="userId">用户ID</param>
        /// <param name="orgSort">机构性质</param>
        /// <returns></returns>
        public IEnumerable<CYOrg> GetDepartByLegalOrgIdAndUserId(string orgId, string userId,int orgSort) {
            // orgSort is an int here, while GetOrgChildren takes the same kind of filter as a
            // string; the value is sent in the type given.
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@p_POrgID",Value=orgId,Direction=Direction.Input},
                new DefaultParameter{Name="@p_UserID",Value=userId,Direction=Direction.Input},
                new DefaultParameter{Name="@p_OrgSort",Value=orgSort,Direction=Direction.Input}
            };

            IEnumerable<CYOrg> list = DatabaseService.ExecuteReader<CYOrg>("P1GetOrgByUserDuty", paramsIn);
            return list;
        }
        /// <summary>
        /// 根据用户ID获取所有法人机构
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IEnumerable<CYOrg> GetLegalOrgByUserId(string userId) {
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@p_UserID",Value=userId,Direction=Direction.Input}
                };

            // Returns all the rows the procedure produces; an empty collection means no legal
            // organisation was found for the user.
            IEnumerable<CYOrg> list = DatabaseService.ExecuteReader<CYOrg>("P1GetLegalOrg", paramsIn);
            return list;
        }

        /// <summary>
        /// 获取用户自然人单位（部门）信息
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="isReturnDuty">是否返回职务</param>
        /// <returns></returns>
        public IEnumerable<UserDutyOrg> GetUserDutyOrg(string userId,bool isReturnDuty = false) {
            // isReturnDuty defaults to false, so callers that omit it send false as @IsReturnDuty.
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@UserID",Value=userId,Direction=Direction.Input},
                new DefaultParameter{Name="@IsReturnDuty",Value=isReturnDuty,Direction=Direction.Input}
            };

            IEnumerable<UserDutyOrg> list = DatabaseService.ExecuteReader<UserDutyOrg>("P1UserDutyOrgGet", paramsIn);
            return list;
        }


        /// <summary>
        /// 根据姓名，部门，职务模糊查询人员 表达式传空则忽略该查询条件
        /// </summary>
        /// <param name="employeeName">姓名</param>
        /// <param name="orgID">部门ID</param>
        /// <param name="dutyID">职务ID</param>
        /// <returns></returns>
        public IEnumerable<CYUser> GetUsersByEmployeeName(string employeeName, string orgID, string dutyID) {
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@p_EmployeeName",Value=employeeName,Direction=Direction.Input},
                new DefaultParameter{Name="@p_OrgID",Value=orgID,Direction=Direction.Input},
                new DefaultParameter{Name="@p_DutyID",Value=dutyID,Direction=Direction.Input}
            };

            // The three filters are sent exactly as given, nulls included; the procedure name
            // string is used as written.
            IEnumerable<CYUser> list = DatabaseService.ExecuteReader<CYUser>("P1GetUserByEmployeeName ", paramsIn);
            return list;
        }

        /// <summary>
        /// 根据员工ID获取CYUser
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public IEnumerable<CYUser> GetUserByEmployeeID(string employeeId) {
            IList<ParameterBase> paramsIn = new DefaultParameter[] { 
                new DefaultParameter{Name="@EmployeeID",Value=employeeId,Direction=Direction.Input}
            };

            // Returns the full collection rather than one user, so callers choose among the rows
            // or treat an empty collection as not found.
            IEnumerable<CYUser> list = DatabaseService.ExecuteReader<CYUser>("P1GetUserByEmployeeID ", paramsIn);
            return list;
        }


    }
}
