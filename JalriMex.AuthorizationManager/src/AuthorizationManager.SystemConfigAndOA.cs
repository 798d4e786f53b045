/*
 * Wraps stored-procedure calls for function entries, common dictionary items, system parameters,
 * external user lookup and OA users. Each public method builds a list of named parameters,
 * sometimes serializing a whole collection into one string, and passes it with a procedure name to
 * DatabaseService. The outcome comes back as a bool, a sequence of mapped rows or a combined
 * string. The configuration checks all go through GetSystemConfig, which reloads every system
 * parameter on each call. Error handling differs by method: some catch every exception and return
 * false or an empty list, while others let it reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;

namespace JalriMex.AuthorizationManager
{
    public partial class AuthorizationManager : IAuthorizationManager
    {
        /// <summary>
        /// Puts each root or non-lowest function first, followed by its lowest-level children.
        /// Items that are lowest and have a parent are only emitted under their parent, so one
        /// whose parent is missing from the input is dropped. Trace: input [B(parent A, lowest),
        /// C(not lowest), A(root), D(parent C, lowest)] skips B, emits C then D, then A then B,
        /// giving C, D, A, B.
        /// </summary>
        private IEnumerable<UserFunc> OrderFuncByParent(IList<UserFunc> funcs)
        {
            IList<UserFunc> newFunc = new List<UserFunc>(funcs.Count);
            foreach (var item in funcs)
            {
                if (string.IsNullOrEmpty(item.PFuncID) || !item.IsLowest )
                {
                    if (newFunc.Count == 0)
                    {
                        newFunc.Add(item);
                    }
                    else
                    {
                        // A parent is added only if no entry with the same FuncID is already in
                        // the output. Children appended below are not checked this way.
                        if (newFunc.Where(a => a.FuncID == item.FuncID).Count() == 0)
                        {
                            newFunc.Add(item);
                        }
                    }
                    // Children are taken from the full input in input order, not only from the
                    // items already visited.
                    var childFuncs = funcs.Where(s => s.PFuncID == item.FuncID && s.IsLowest);
                    foreach (var child in childFuncs)
                    {
                        newFunc.Add(child);
                    }
                }
            }
            return newFunc;
        }
        public IEnumerable<CYFunc> GetFuncByPID(string pFuncId)
        {
            IList<JalriMex.BPM.DataAccess.Common.ParameterBase> parameters;
            parameters = new List<JalriMex.BPM.DataAccess.Common.ParameterBase>()
            {
                new DefaultParameter()
                {
                    Name="@PFuncID",Value=pFuncId,Direction=Direction.Input
                }
            };
            // Rows returned by the procedure are mapped to CYFunc.
            return DatabaseService.ExecuteReader<CYFunc>("P1GetFuncByPID", parameters);
        }

        public bool UpdateFunc(IEnumerable<CYFunc> sysFuncs)
        {
            // The whole collection becomes one serialized string, so all items go to the database
            // in a single call.
            string sysFuncsSerialized = Utility.Serializer<CYFunc>(sysFuncs);
            IList<ParameterBase> parameters = new List<ParameterBase>()
            {
                new DefaultParameter()
                {
                    Name="@xml",Value=sysFuncsSerialized, Direction=Direction.Input
                }
            };
            // There is no try block here, so a failure escapes as an exception. The true below
            // only means the call returned.
            DatabaseService.ExecuteNonQuery("P1FuncUpdate", parameters);
            return true;
        }

        public bool DeleteFunc(string funcIds)
        {
            IList<ParameterBase> parameters = new List<ParameterBase>()
            {
                new DefaultParameter()
                {
                    // The id string is passed unchanged; how it is split into ids is left to the
                    // procedure.
                    Name="@DeleteIDs",
                    Value=funcIds,
                    Direction=Direction.Input
                }
            };
            DatabaseService.ExecuteNonQuery("P1FuncDelete", parameters);
            return true;
        }

        /// <summary>
        /// 维护公共字典
        /// </summary>
        /// <param name="orgID">组织机构ID</param>
        /// <param name="resourceTypeID">公共字典类型</param>
        /// <param name="dicItemIds">公共字典ID集</param>
        /// <returns>成功/失败</returns>
        public bool AddCommDictItemSet(string orgID, string resourceTypeID, string dicItemIds)
        {
            // Any exception, including one from building the parameters, is turned into false.
            try
            {
                IList<ParameterBase> parameters = new List<ParameterBase>()
                {
                    new DefaultParameter(){Name="@p_OrgID",Value=orgID,Direction=Direction.Input},
                    new DefaultParameter(){Name="@p_DictItemIDs",Value=dicItemIds,Direction=Direction.Input},
                    new DefaultParameter(){Name="@p_ResourceTypeID",Value=resourceTypeID,Direction=Direction.Input}
                };

                DatabaseService.ExecuteNonQuery("P1AddCommDictItemSet", parameters);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// 根据机构ID和字典类型查询公共字典集合
        /// </summary>
        /// <param name="orgid">组织机构ID</param>
        /// <param name="resourceTypeID">公共字典类型</param>
        /// <returns>公共字典集合</returns>
        public IEnumerable<CYDictItem> GetCommDictItemSetByOrgID(string orgid, string resourceTypeID)
        {
            // A failure and a genuinely empty result both come back as an empty list, so callers
            // cannot tell them apart.
            try
            {
                IList<ParameterBase> parameters = new List<ParameterBase>()
                {
                  new DefaultParameter(){Name="@p_OrgID",Value=orgid,Direction=Direction.Input},
                  new DefaultParameter(){Name="@p_ResourceTypeID",Value=resourceTypeID,Direction=Direction.Input}
                };
                return DatabaseService.ExecuteReader<CYDictItem>("P1CommDictItemSet", parameters);
            }
            catch (Exception)
            {
                return new List<CYDictItem>();
            }
        }

        /// <summary>
        /// 根据机构ID获取指定资源类别的资源
        /// </summary>
        /// <param name="orgid">组织机构id</param>
        /// <param name="resourceTypeID">资源类别</param>
        /// <returns></returns>
        public IEnumerable<CYDictItem> GetAllDicItemByOrgID(string orgid, string resourceTypeID, string pid)
        {
            // pid is sent as the parent dictionary item id to narrow the lookup, alongside the
            // organization and resource type.
            try
            {
                IList<ParameterBase> parameters = new List<ParameterBase>()
                {
                  new DefaultParameter(){Name="@p_OrgID",Value=orgid,Direction=Direction.Input},
                   new DefaultParameter(){Name="@p_PDictItemID ",Value=pid,Direction=Direction.Input},
                  new DefaultParameter(){Name="@p_ResourceTypeID",Value=resourceTypeID,Direction=Direction.Input}
                };
                return DatabaseService.ExecuteReader<CYDictItem>("P1GetResourceByOrgID", parameters);
            }
            catch (Exception)
            {
                return new List<CYDictItem>();
            }

        }

        /// <summary>
        /// 获取所有资源类别公共方法
        /// </summary>
        /// <returns>资源类别类</returns>
        public IEnumerable<ResourceTypeClass> GetAllResourceType()
        {
            try
            {
                // This overload passes no parameters; any exception gives an empty list.
                return DatabaseService.ExecuteReader<ResourceTypeClass>("P1GetAllResourceType");
            }
            catch (Exception)
            {
                return new List<ResourceTypeClass>();
            }
        }

        /// <summary>
        /// 获取系统配置信息
        /// </summary>
        /// <returns>系统配置信息类</returns>
        public IEnumerable<SysParameter> GetSystemConfig()
        {
            // Nothing is cached or caught here. Each call queries every system parameter, and the
            // lookup helpers below depend on that.
            var sysList = DatabaseService.ExecuteReader<SysParameter>("P1GetSysParameter");
            return sysList;
        }

        /// <summary>
        /// 系统配置
        /// </summary>
        /// <param name="config">配置类</param>
        public bool AddSystemConfig(IEnumerable<SysParameter> config)
        {
            // Serialization runs outside the try, so a serializer exception escapes while a
            // database exception becomes false.
            string xmlSysConfig = Utility.Serializer<SysParameter>(config);
            IList<ParameterBase> parameters = new List<ParameterBase>()
            {
                 new DefaultParameter(){Name="@p_xmlSysParameter ",Direction=Direction.Input,Value=xmlSysConfig}
            };
            int result;
            try
            {
                // The affected-row count is stored but does not affect the returned value.
                result = DatabaseService.ExecuteNonQuery("P1AddSysParameter", parameters);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 删除系统配置
        /// </summary>
        /// <param name="sysCodes">配置类</param>
        public bool DelSystemConfig(string sysCodes)
        {
            IList<ParameterBase> parameters = new List<ParameterBase>()
            {
                 new DefaultParameter(){Name="@p_SysParameterCodes",Direction=Direction.Input,Value=sysCodes}
            };
            int result;
            try
            {
                // Success is reported whenever the call does not throw, even if nothing matched
                // the given codes.
                result = DatabaseService.ExecuteNonQuery("P1DeleteSysParameter", parameters);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsOAIntegrated()
        {
            // Filters the full configuration list by exact, case-sensitive code. If several rows
            // share the code, only the first one is used.
            var result = GetSystemConfig().Where(s => s.SysParameterCode == "OAIntegrated");
            if (result.Count() > 0)
            {
                // bool.Parse accepts "true" or "false" in any case and throws on any other text. A
                // stored value that is malformed therefore raises an exception instead of
                // returning false.
                return bool.Parse(result.First().SysParameterValue);
            }
            // A missing parameter means the integration is off.
            return false;
        }

        public string GetSystemConfigeValue(string confige)
        {
            var result = GetSystemConfig().Where(s => s.SysParameterCode == confige);
            if (result.Count() > 0)
            {
                return result.First().SysParameterValue;
            }
            // null means the code is absent. A present parameter whose value is empty comes back
            // as that value, not as null.
            return null;
        }

        public bool IsIMIntegrated()
        {
            // Same rule as IsOAIntegrated, keyed on the code "IM".
            var result = GetSystemConfig().Where(s => s.SysParameterCode == "IM");
            if (result.Count() > 0)
            {
                return bool.Parse(result.First().SysParameterValue);
            }
            return false;
        }

        /// <summary>
        /// OA待办信息接口
        /// </summary>
        /// <param name="externalUserCode">OA的用户ID</param>
        /// <param name="userMappingTypeCode">OA的用户ID类型,EmployeeID 是OA系统人员ID,UserAccount是OA系统登录ID</param>
        /// <param name="oaPlatID">OA平台类型</param>
        /// <returns></returns>
        public string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode, string oaPlatID)
        {
            // These empty strings only seed the output parameters. The real values are read back
            // after the call.
            string userCode = "";
            string userName = "";
            IList<ParameterBase> parameters = new List<ParameterBase>()
            {
                 new DefaultParameter(){Name="@ExternalUserCode",Direction=Direction.Input,Value=externalUserCode},
                  new DefaultParameter(){Name="@UserMappingTypeCode",Direction=Direction.Input,Value=userMappingTypeCode},
                   new DefaultParameter(){Name="@OAPlatID",Direction=Direction.Input,Value=oaPlatID},
                    new DefaultParameter(){Name="@UserID",Direction=Direction.Output,Value=userCode},
                     new DefaultParameter(){Name="@EmployeeName",Direction=Direction.Output,Value=userName}
            };
            DatabaseService.ExecuteNonQuery("P1ExternalUserGet", parameters);


            // Reads the values the call left in the output parameters.
            userCode = parameters[3].Value.ToString();
            userName = parameters[4].Value.ToString();

            // Returns the user id and employee name joined by one comma, for example
            // "<UserID>,<EmployeeName>". Callers must split on that comma.
            return userCode + "," + userName;

        }

        /// <summary>
        /// 拷贝任务模板下的角色或用户
        /// </summary>
        /// <param name="newTaskTemplateIDs">新任务模板ID</param>
        /// <param name="oldTaskTemplateIDs">老任务模板ID</param>
        public bool CopyTaskTemplateRights(string newTaskTemplateIDs, string oldTaskTemplateIDs)
        {
            IList<ParameterBase> parameters;
            parameters = new List<ParameterBase>()
            {
                new DefaultParameter()
                {
                    // The identity type is fixed at 4 for this copy. Source and destination ids
                    // are passed through as single strings.
                    Name="@p_IdentityType",Value=4,Direction=Direction.Input
                },
                new DefaultParameter()
                {
                    Name="@p_SourceIdentityIDs",Value=oldTaskTemplateIDs,Direction=Direction.Input
                },
                new DefaultParameter()
                {
                    Name="@p_DestinationIdentityIDs",Value=newTaskTemplateIDs,Direction=Direction.Input
                } 
            };
            // Unlike the other writers, this one returns true only when the call reports more than
            // zero affected rows, so a copy that touches nothing gives false.
            return DatabaseService.ExecuteNonQuery("P1CopyClaim", parameters)>0;
        }


        public CYOAUser GetOAUser(string userId)
        {
            IList<ParameterBase> parameters;
            parameters = new List<ParameterBase>()
            {
                new DefaultParameter()
                {
                    Name="@UserID",Value=userId,Direction=Direction.Input
                }
            };
            // Takes the first matching row, or the type's default (null for a class) when there
            // are none.
            return DatabaseService.ExecuteReader<CYOAUser>("P1OAUserGet", parameters).FirstOrDefault();
        }

        public bool AddOAUser(IEnumerable<CYOAUser> oaUsers)
        {
            // Same single-call serialized pattern as UpdateFunc, with no try, so failures escape
            // as exceptions.
            string oaUsersSerialized = Utility.Serializer<CYOAUser>(oaUsers);
            IList<ParameterBase> parameters = new List<ParameterBase>()
            {
                new DefaultParameter()
                {
                    Name="@XML",Value=oaUsersSerialized,Direction=Direction.Input
                }
            };
            DatabaseService.ExecuteNonQuery("P1OAUserAdd", parameters);
            return true;
        }

        public bool DeleteOAUser(string userIds)
        {
            IList<ParameterBase> parameters;
            parameters = new List<ParameterBase>()
            {
                new DefaultParameter()
                {
                    Name="@DeleteIDs",Value=userIds,Direction=Direction.Input
                }
            };
            // Returns true whenever the call does not throw, whether or not any ids matched.
            DatabaseService.ExecuteNonQuery("P1OAUserDelete", parameters);
            return true;
        }

        public bool UpdateOAUser(IEnumerable<CYOAUser> oaUsers)
        {
            // Sends the whole collection as one serialized string through a different procedure
            // than AddOAUser.
            string oaUsersSerialized = Utility.Serializer<CYOAUser>(oaUsers);
            IList<ParameterBase> parameters = new List<ParameterBase>()
            {
                new DefaultParameter()
                {
                    Name="@xml",Value=oaUsersSerialized,Direction=Direction.Input
                }
            };
            DatabaseService.ExecuteNonQuery("P1OAUserUpdate", parameters);
            return true;
        }
    }
}
