/*
 * Wraps stored procedures through DatabaseService for user identity mappings, parent
 * organisations, common dictionary items, resources, customers and employees. Read methods build
 * input parameters and return typed rows from ExecuteReader. Write methods send either scalar
 * values or one XML string holding a serialized list through ExecuteNonQuery. Output values are
 * read back by their position in the parameter list after the call. AddToCommonDictItem calls
 * GetParentOrg first to find the organisation the items are filed under. The other methods stand
 * alone and share only DatabaseService.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
using System.Data.SqlClient;
using JalriMex.BPMObject;

namespace JalriMex.BPM.ObjectManager
{
    public partial class BPMObjectManager:IBPMObjectManager
    {
        #region [用户身份授权映射]

        /// <summary>
        /// 获取用户身份授权映射类型
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.CYUserMappingType> GetUserMappingTypes()
        {
            // Takes no parameters and returns the reader result unchanged.
            var list = DatabaseService.ExecuteReader<CYUserMappingType>("P1GetUserMappingType");
            return list;
        }

        /// <summary>
        /// 获取用户身份授权映射树
        /// </summary>
        /// <param name="pId">机构ID</param>
        /// <param name="code">用户身分类型代码</param>
        /// <returns></returns>
        public System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.CYUserMapping> GetUserMappingTree(string pId, ExosystemTypeCode code)
        {
            // The type code is passed here as the enum value itself, while GetMappingUsers passes
            // its name string.
            IList<ParameterBase> pramaSys = new List<ParameterBase>()
                {
                    new DefaultParameter(){Name="OrgID",Value=pId,Direction=Direction.Input},
                    new DefaultParameter(){Name="UserMappingTypeCode",Value=code,Direction=Direction.Input}
                };
            var list = DatabaseService.ExecuteReader<CYUserMapping>("P1GetOrgUser", pramaSys);
            return list;
        }
        /// <summary>
        /// 获取映射用户列表
        /// </summary>
        /// <param name="unMappedOnly">是否只显示未被映射的用户</param>
        /// <param name="filter">过滤条件-登录账户、真实姓名、类型</param>
        /// <param name="code">触发映射类型-公司级管理员、工时利润表创建人</param>
        /// <param name="size">分页显示的条数</param>
        /// <param name="start">分页开始条数</param>
        /// <param name="count">返回总记录数</param>
        /// <returns></returns>
        public System.Collections.Generic.IEnumerable<JalriMex.AuthorizationObject.CYUserMapping> GetMappingUsers(bool unMappedOnly, string filter, ExosystemTypeCode code, int size, int start,string UserID, ref int count)
        {
            // Integer division turns the row offset into a zero-based page number. For example,
            // start 40 and size 20 give page 2, and start 45 also gives page 2 because the
            // remainder is dropped. A size of 0 throws DivideByZeroException.
            int pagetIndex = start / size;
            // The enum name is sent, not its numeric value.
            string methodcode = code.ToString();
            // The order of this list matters because the total is read back from position 5
            // (@p_RecTotal). Inserting or moving a parameter before it would read the wrong value.
            // The caller's incoming count is only the initial value of that output parameter.
            IList<ParameterBase> param = new List<ParameterBase>()
            { 
                new DefaultParameter(){Name ="@UserMappingTypeCode",Value=methodcode,Direction=Direction.Input},
                new DefaultParameter(){Name ="@p_PageIndex",Value=pagetIndex,Direction=Direction.Input},
                new DefaultParameter(){Name ="@p_PageSize",Value=size,Direction=Direction.Input},
                new DefaultParameter(){Name ="@p_Filter",Value=filter,Direction=Direction.Input},
                new DefaultParameter(){Name ="@IsOnlyShowNoMappint",Value=unMappedOnly,Direction=Direction.Input},
                new DefaultParameter(){Name ="@p_RecTotal",Value=count,Direction=Direction.Output},
                new DefaultParameter(){Name ="@UserID",Value=UserID,Direction=Direction.Input},
            };
            var list = DatabaseService.ExecuteReader<CYUserMapping>("P1GetOrgUserPage", param);
            int c = 0;
            // If the returned total does not parse as an integer, c keeps 0, so the caller sees a
            // count of 0.
            int.TryParse(param[5].Value.ToString(), out c);
            count = c;
            return list;
        }
        /// <summary>
        /// 保存用户身份授权映射
        /// </summary>
        /// <param name="list">用户身份授权对象列表</param>
        /// <returns></returns>
        public bool SaveUserMapping(IEnumerable<CYUserORM> list)
        {
            // The whole list becomes one XML string, so the batch is saved in a single procedure
            // call.
            string xml = Utility.Serializer<CYUserORM>(list);
            IList<ParameterBase> param = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@xml",Value=xml,Direction=Direction.Input}
            };
            // Any exception from the call is swallowed and reported only as false, so the caller
            // gets no error detail.
            try
            {
                DatabaseService.ExecuteNonQuery("P1UpdateUserMapping", param);
                return true;
            }
            catch
            { return false; }

        }
        #endregion [用户身份授权映射]

        #region 接口定义的默认方法补充
        /// <summary>
        /// 获取当前机构的上级机构
        /// </summary>
        /// <param name="orgId">机构ID</param>
        /// <param name="orgSort">机构性质参数:0:内部 1：外部 2：全部，默认参数 全部</param>
        /// <returns></returns>
        public CYOrg GetParentOrg(string orgId, OrgNature orgSort = OrgNature.法人单位)
        {
            // The organisation nature is sent as its integer enum value.
            IList<ParameterBase> param = new List<ParameterBase>()
            { 
                new DefaultParameter(){Name ="@OrgSort",Value=(int)orgSort,Direction=Direction.Input},
                new DefaultParameter(){Name ="@OrgID",Value=orgId,Direction=Direction.Input},
            };
            var list = DatabaseService.ExecuteReader<CYOrg>("P1GetParentOrg", param);
            // Only the first row is used, and the result is null when the procedure returns no
            // rows.
            return list.FirstOrDefault();
        }
        /// <summary>
        /// 批量添加数据字典项数据到公共字典中
        /// </summary>
        /// <param name="dictItems">数据字典项</param>
        public bool AddToCommonDictItem(IEnumerable<CommonDictItem> dictItems)
        {
            // First() throws InvalidOperationException on an empty sequence. The organisation and
            // resource type are taken from the first item only, so every item is treated as
            // sharing them.
            string orgid = dictItems.First().OrgID;
            string resourcetypeId = dictItems.First().ResourceTypeID;

            // The items are filed under the parent organisation, not the items' own one. This
            // lookup and the parentorgid.OrgID read below run outside the try block, so their
            // exceptions reach the caller instead of becoming false.
            var parentorgid = GetParentOrg(orgid, OrgNature.法人单位);
            string dictitemId = string.Empty;
            // Builds one comma-separated ID string with a trailing comma. For example, items A and
            // B give "A,B,".
            foreach (CommonDictItem item in dictItems)
            {
                dictitemId += item.DictItemID + ",";
            }
            IList<ParameterBase> param = new List<ParameterBase>()
            {
                new DefaultParameter(){Name ="@p_OrgID",Value=parentorgid.OrgID,Direction=Direction.Input},
                new DefaultParameter(){Name ="@p_ResourceTypeID",Value=resourcetypeId,Direction=Direction.Input},
                new DefaultParameter(){Name ="@p_DictItemID",Value=dictitemId,Direction=Direction.Input},
            };
            // A failure inside the procedure call is turned into false, the same as in
            // SaveUserMapping.
            try
            {
                DatabaseService.ExecuteNonQuery("P1AddCommDictItem", param);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 机构资源描述 包括子资源
        /// </summary>
        /// <param name="resourceTypeId">资源类型ID</param>
        /// <param name="pid">父类数据字典ID</param>
        /// <param name="identityId">当前登陆用户ID</param>
        /// <returns></returns>
        public IEnumerable<DictItemEx> GetResourceByResourceTypeIDEx(string resourceTypeId, string pid, string identityId)
        {
            // Input parameters for the resource type, the current identity and the parent
            // dictionary item.
            IList<ParameterBase> prama = new List<ParameterBase>() 
            {
                new DefaultParameter(){Name="@p_ResourceTypeID",Direction=Direction.Input,Value=resourceTypeId},
                new DefaultParameter(){Name="@p_IdentityID",Direction=Direction.Input,Value=identityId},
                new DefaultParameter(){Name="@p_PDictItemID",Direction=Direction.Input,Value=pid},
            };
            // Returns the reader rows directly with no further filtering.
            var list = DatabaseService.ExecuteReader<DictItemEx>("P1GetResourceByResourceTypeIDEx", prama);
            return list;
        }
        /// <summary>
        /// 通过用户名获取用户所在机构的ID和名称
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="orgId">当前用户所在的机构ID</param>
        /// <param name="orgName">当前用户所在的机构名称</param>
        /// <param name="orgSort">机构性质</param>
        public void GetOrgIdByUserId(string userId, out string orgId, out string orgName, int orgSort = 0)
        {
            // Both output parameters start as empty strings and are read back by position after
            // the call. @UserID and @OrgSort are inputs.
            IList<ParameterBase> param = new List<ParameterBase>()
            {
                new DefaultParameter() { Name="@UserID",Direction=Direction.Input,Value=userId},
                new DefaultParameter() { Name="@OrgID",Direction=Direction.Output,Value=string.Empty},
                new DefaultParameter() { Name="@OrgName",Direction=Direction.Output,Value=string.Empty},
                new DefaultParameter() { Name="@OrgSort",Direction=Direction.Input,Value=orgSort},
            };
            DatabaseService.ExecuteNonQuery("P1UserOrgGet",param);
            // Positions 1 and 2 hold @OrgID and @OrgName, so reordering the list above changes
            // which values come back.
            orgId = param[1].Value.ToString();
            orgName = param[2].Value.ToString();
        }
        /// <summary>
        /// 获取客户ID
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="custCode">签署客户CustCode</param>
        /// <param name="custName">签署客户CustName</param>
        /// <param name="custId">客户ID</param>
        /// <param name="msgText">消息</param>
        public void CheckCustomer(string userId, string custCode, string custName, out string custId, out string msgText)
        {
            // @CustID and @MsgText are outputs seeded with empty strings. Their positions, 3 and
            // 4, are what the reads below rely on.
            IList<ParameterBase> param = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@UserID",Value=userId,Direction=Direction.Input},
                new DefaultParameter(){Name="@SignCustCode",Value=custCode,Direction=Direction.Input},
                new DefaultParameter(){Name="@SignCustName",Value=custName,Direction=Direction.Input},
                new DefaultParameter(){Name="@CustID",Value=string.Empty,Direction=Direction.Output},
                new DefaultParameter(){Name="@MsgText",Value=string.Empty,Direction=Direction.Output},
            };
            DatabaseService.ExecuteNonQuery("P1CustIDGet", param);
            // Both out values come from the output parameters after the call, whatever message the
            // procedure writes.
            custId = param[3].Value.ToString();
            msgText = param[4].Value.ToString();
        }
        /// <summary>
        /// 根据机构获取签约客户列表
        /// </summary>
        /// <param name="keyWord">搜索关键词</param>
        /// <param name="userId">当前用户</param>
        /// <returns></returns>
        public IEnumerable<CustOrg> GetUserCustOrg(string keyWord, string userId, string pId, string wfInstanceID)
        {
            // Keyword, parent ID and workflow instance are passed through as given to filter the
            // customer list.
            IList<ParameterBase> param = new List<ParameterBase>() 
            {
                new DefaultParameter(){Name="@UserID",Value=userId,Direction=Direction.Input},
                new DefaultParameter(){Name="@KeyWords",Value=keyWord,Direction=Direction.Input},
                new DefaultParameter(){Name="@PID",Value=pId,Direction=Direction.Input},
                new DefaultParameter(){Name="@WFInstanceID",Value=wfInstanceID,Direction=Direction.Input},
            };
            // The reader result is returned without being buffered here.
            return DatabaseService.ExecuteReader<CustOrg>("P2OrgnCustGet", param);
        }
        /// <summary>
        /// 获取公司级管理员以及审计部的主管
        /// </summary>
        /// <param name="IdentityType">身份类型:通过机构、团队、岗位职务、用户(EmployeeTypeCode)</param>
        /// <param name="IdentityID">ID</param>
        /// <returns></returns>
        public IEnumerable<Employee> GetAllEmployes(string IdentityType, string IdentityID)
        {
            IList<ParameterBase> param = new List<ParameterBase>() 
            {
                new DefaultParameter(){Name="@IdentityType",Value=IdentityType,Direction=Direction.Input},
                new DefaultParameter(){Name="@IdentityID",Value=IdentityID,Direction=Direction.Input},
            };
            // Employees are selected by an identity type and ID pair, and the result is returned
            // as read.
            var list = DatabaseService.ExecuteReader<Employee>("P1GetEmployee",param);
            return list;
        }
        /// <summary>
        /// 修改电子签章
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool UpdateEmployeeSignature(IEnumerable<Employee> list)
        {
            // Signatures are sent as one serialized XML batch, as in SaveUserMapping.
            string xml = Utility.Serializer<Employee>(list);
            IList<ParameterBase> prama = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@XML",Value=xml,Direction=Direction.Input},
            };
            // No try/catch surrounds this call, so exceptions reach the caller, and true is
            // returned only when the call completes.
            DatabaseService.ExecuteNonQuery("P1EmployeeSignatureUpdate", prama);
            return true;
        }
       
        #endregion [接口定义的默认方法补充]
    }
}
