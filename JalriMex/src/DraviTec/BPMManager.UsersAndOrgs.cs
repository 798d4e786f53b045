/*
 * Forwards user, mapping, organization, accounting-org, holiday, timeout-task and file requests to
 * remote services through ChannelPoolWrapper.Using, naming the "BPMService" or
 * "AuthorizationService" channel and passing 3 and an ExceptionHit<CYSqlFault> on every such call.
 * Most methods return the service result unchanged. Several wrap the returned items in wrapper
 * types, materialize them once and hand that same list to UpdateCache before returning it. Methods
 * with out or ref results route them through locals, because a lambda cannot capture out or ref
 * parameters. IsIMIntegrated is the only method that reads local system configuration instead of
 * calling a channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalriMex.ApplicationServices;
using JalriMex.Service.Utility;
using System.ServiceModel;
using JalriMex.BPMObject;

using JalriMex.AuthorizationObject;
using Obj = JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.AuthorizationObjectWrapper;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using JalriMex.FormObject;
using System.Collections;
using System.Data;

namespace JalriMex.DraviTec
{
    public partial class BPMManager : IBPMManager
    {
        /// <summary>
        /// [判断是否集成im]
        /// </summary>
        /// <returns></returns>
        public bool IsIMIntegrated()
        {
            // Where is lazy, so the filter over the system config entries runs each time the query
            // is enumerated: once for Count and again for First.
            var result = AuthorizationWrapperManager.Manager.GetSystemConfig().Where(s => s.SysParameterCode == "IM");
            // Count() > 0 short-circuits, so First() runs only when an "IM" entry exists. With no
            // entry the result is false. A value such as "True" gives true, and bool.Parse throws
            // FormatException for text other than true or false.
            return result.Count() > 0 && bool.Parse(result.First().SysParameterValue);
        }
        /// <summary>
        /// [获取所有正在测试流程实例信息]
        /// </summary>
        /// <returns></returns>
        public IEnumerable<WFInstanceWrapper> GetTestWFInstanceList()
        {
            // ToList inside the lambda reads the whole service sequence while the Using call is
            // still running, rather than later when the caller enumerates it.
            var testInstanceList = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.GetTestWFInstanceList().ToList();
            }, new ExceptionHit<CYSqlFault>());

            // Each service instance becomes one WFInstanceWrapper. The list is built once, so
            // repeated enumeration does not create new wrappers.
            var templateList = testInstanceList.Select(template => new WFInstanceWrapper(template)).ToList();

            return templateList;
        }

        /// <summary>
        /// [根据OA平台唯一ID，获取用户Code - 重构)]
        /// </summary>
        public string GetUserCodeBYExternalUserCodeLK6(string externalUserCode, string userMappingTypeCode, string oaPlatID)
        {

            // Unlike the two-argument overload, this call goes to the AuthorizationService channel
            // and also passes oaPlatID.
            string result = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client =>
                client.GetUserCodeBYExternalUserCode(externalUserCode, userMappingTypeCode, oaPlatID)
                , new ExceptionHit<CYSqlFault>());

            return result;
        }

        /// <summary>
        /// [根据OA平台唯一ID，获取用户Code]
        /// </summary>
        public string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode)
        {

            // The same lookup without a platform ID, sent to BPMService. The user code comes back
            // as the service returns it.
            string result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
                client.GetUserCodeBYExternalUserCode(externalUserCode, userMappingTypeCode)
                , new ExceptionHit<CYSqlFault>());

            return result;
        }
        public DataTable GetDoTaskInfo(string wfTaskInstanceID)
        {
            // The DataTable from the service is returned without any change or caching.
            var taskResult = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetDoTaskInfo(wfTaskInstanceID)
                , new ExceptionHit<CYSqlFault>());
            return taskResult;
        }

        /// <summary></summary>
        /// <param name="path">[要保存的路径]</param>
        /// <param name="pos">[文件的偏移量]</param>
        /// <param name="buffer">[2M的字节内容]</param>
        /// <returns>[bool:是否保存成功]</returns>
        public bool SaveFile(string path, int pos, byte[] buffer)
        {
            // Per the parameter docs, each call writes one chunk at byte offset pos. A file is
            // sent by repeated calls, with pos advanced by the length of the previous chunk.
            var taskResult = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.SaveFile(path, pos, buffer)
                , new ExceptionHit<CYSqlFault>());
            return taskResult;
        }

        public bool FileExist(string filePath)
        {
            // Only the path is sent. The existence check happens on the service side.
            var taskResult = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.FileExist(filePath)
                , new ExceptionHit<CYSqlFault>());
            return taskResult;
        }

        public IEnumerable<Approver> GetAdvanceholderDept(string wfInstanceID)
        {
            // ToList is called inside the lambda, so the approver sequence is fully read before
            // Using returns.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                client => client.GetAdvanceholderDept(wfInstanceID).ToList()
                , new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// [对应系统维护用户/角色+关联关系维护分页查询]
        /// </summary>
        public IEnumerable<CYExosystemUserWrapper> GetExosystemUsers(ExosystemTypeCode type, string pId)
        {
            // Both the ExosystemTypeCode and the parent ID are passed through unchanged.
            var tempobj = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetExosystemUsers(type, pId)
                , new ExceptionHit<CYSqlFault>());

            // The wrappers are built once into a list, so the cache and the caller see the same
            // CYExosystemUserWrapper instances.
            var result = tempobj.Select(d => new CYExosystemUserWrapper(d)).ToList();

            // UpdateCache receives exactly the list object that is returned to the caller.
            UpdateCache(result); return result;
        }

        /// <summary>
        /// [用户映射类型维护分页查询]
        /// </summary>
        public IEnumerable<CYUserMappingType> GetUserMappingTypes()
        {
            // The mapping types are returned as the service gives them, with no wrapping and no
            // cache update.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetUserMappingTypes()
                , new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// body:视图业务逻辑层【对应系统用户树】
        /// </summary>
        public IEnumerable<CYUserMappingWrapper> GetUserMappingTree(string pId, ExosystemTypeCode code)
        {
            // The parent ID and the ExosystemTypeCode are forwarded in the order the service call
            // expects them.
            var tempobj = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetUserMappingTree(pId, code)
                , new ExceptionHit<CYSqlFault>());
            // Built once in the same way, so every enumeration of the result sees the same wrappers.
            var result = tempobj.Select(d => new CYUserMappingWrapper(d)).ToList();

            UpdateCache(result); return result;
        }

        /// <summary>
        /// [缓存页面查询对象:用户映射]
        /// </summary>
        public IEnumerable<CYUserMapping> GetMappingUsers(bool unMappedOnly, string filter, ExosystemTypeCode code, int size, int start, string UserID, ref int count)
        {
            // A local receives the ref total, because the ref parameter count cannot be used
            // inside the lambda.
            var total = 0;

            var tempobj = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                client => client.GetMappingUsers(unMappedOnly, filter, code, size, start, UserID, ref total)
                , new ExceptionHit<CYSqlFault>());


            // These wrappers exist only to feed UpdateCache. The method returns tempobj, which
            // holds the raw CYUserMapping items and not the wrappers.
            var result = tempobj.Select(d => new CYUserMappingWrapper(d)).ToList();

            UpdateCache(result);

            // count is set only after Using returns. If the call throws, the caller's count keeps
            // its earlier value.
            count = total;
            return tempobj;
        }

        /// <summary>
        /// body:保存用户映射
        /// </summary>
        /// <param name="list"></param>
        /// <returns>保存是否成功</returns>
        public bool SaveUserMapping(IEnumerable<CYUserORM> list)
        {
            // The list is sent exactly as given, and the service's bool result is returned.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.SaveUserMapping(list)
                , new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// [返回OA平台父级组织信息]
        /// </summary>
        public CYOrg GetParentOrg(string orgId, OrgNature orgSort = OrgNature.法人单位)
        {
            // When no orgSort is given, OrgNature.法人单位 is sent as the default.
            var tempobj = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetParentOrg(orgId, orgSort)
                , new ExceptionHit<CYSqlFault>());
            return tempobj;
        }

        public bool AddToCommonDictItem(JalriMex.AuthorizationObject.CommonDictItem[] dictItems)
        {
            // The whole dictItems array goes to the service in one call.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.AddToCommonDictItem(dictItems)
                , new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// [根据父节点身份和子节点身份:获取资源人（部门级带下级、岗位、或人员），不包括用户组或预算租]
        /// </summary>     
        public IEnumerable<DictItemExWrapper> GetResourceByResourceTypeIDEx(string resourceTypeId, string pid, string identityId)
        {
            // The resource type, parent ID and identity ID are all forwarded unchanged.
            var tempobj = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                client => client.GetResourceByResourceTypeIDEx(resourceTypeId, pid, identityId)
                , new ExceptionHit<CYSqlFault>());
            // The DictItemExWrapper objects are built once, so the cache and the caller share them.
            var result = tempobj.Select(d => new DictItemExWrapper(d)).ToList();

            // The cached wrappers are the same objects as those returned below.
            UpdateCache(result);
            return result;
        }


        public void GetOrgIdByUserId(string userId, out string orgId, out string orgName, int orgSort = 0)
        {
            // Both temporaries need initial values, because the compiler cannot prove that the
            // lambda runs and assigns them before they are copied out.
            string tempOrgId = string.Empty; string tempOrgName = string.Empty;
            ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                client =>
                    {
                        client.GetOrgIdByUserId(userId, out tempOrgId, out tempOrgName, orgSort);
                        // The empty string only satisfies Using's need for a return value and is
                        // thrown away.
                        return "";
                    }
                , new ExceptionHit<CYSqlFault>());
            // The out parameters are copied from the temporaries that the service call filled.
            orgId = tempOrgId; orgName = tempOrgName;
        }

        /// <summary>
        /// [验证客户的编码名称和简称]
        /// out:返回客户ID,错误时返回错误提示
        /// </summary>      
        public void CheckCustomer(string userId, string custCode, string custName, out string custId, out string msgText)
        {
            // As in GetOrgIdByUserId, the temporaries start as string.Empty so they are definitely
            // assigned. Per the summary, custId carries the customer ID and msgText carries the
            // error text on failure.
            string tempCustId = string.Empty; string tempMsg = string.Empty;
            // The explicit <int> type argument matches the 0 that the lambda returns. That value
            // is discarded.
            ChannelPoolWrapper<IBPMService>.Using<int>("BPMService", 3,
                client =>
                    {
                        client.CheckCustomer(userId, custCode, custName, out tempCustId, out tempMsg);

                        return 0;   //表示验证
                    }
                , new ExceptionHit<CYSqlFault>());

            custId = tempCustId; msgText = tempMsg;
        }

        /// <summary>
        /// [获取用户业务对象:预算:客户、产品、预算、中心、单位]
        /// </summary>
        /// <param name="pId">[父级身份ID]</param>    
        public IEnumerable<CustOrg> GetUserCustOrg(string keyWord, string userId, string pId, string wfInstanceID)
        {
            // keyWord, userId, pId and wfInstanceID are forwarded, and the CustOrg sequence comes
            // back unwrapped.
            var tempobj = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
                client.GetUserCustOrg(keyWord, userId, pId, wfInstanceID),
                new ExceptionHit<CYSqlFault>());

            return tempobj;
        }

        /// <summary>
        /// body:获取指定身份下人员
        /// </summary>
        /// <returns></returns>
        public IEnumerable<EmployeeWrapper> GetAllEmployes(string IdentityType, string IdentityID)
        {
            // The identity type and ID pick which employees the service returns.
            var tempobj = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetAllEmployes(IdentityType, IdentityID)
                            , new ExceptionHit<CYSqlFault>());

            // This Select is not materialized. Each enumeration of the result builds new
            // EmployeeWrapper objects, and nothing is passed to UpdateCache.
            var result = tempobj.Select(d => new EmployeeWrapper(d));

            return result;
        }

        /// <summary>
        /// [更新:人员的签名,logo路径]
        /// </summary>
        public bool UpdateEmployeeSignature(IEnumerable<Employee> list)
        {
            // The service receives all employees in one call, and its bool result is returned.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.UpdateEmployeeSignature(list), new ExceptionHit<CYSqlFault>());
            return result;
        }


        /// <summary>获取组织的非工作日</summary>
        /// <param name="orgId">组织Id</param>
        /// <return>非工作日清单</return>
        public IList<DateTime> GetHolidays(string orgId, DateTime startDate, DateTime endDate)
        {
            // The date range and orgId are forwarded, and the service's IList<DateTime> is
            // returned directly.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetHolidays(orgId, startDate, endDate)
            , new ExceptionHit<CYSqlFault>());

        }

        /// <summary>更新节假日</summary>
        /// <param name="orgId">组织Id</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="isWorkDay">是否工作日</param>
        public int UpdateHolidays(string orgId, DateTime startDate, DateTime endDate, bool isWorkDay)
        {
            // isWorkDay goes to the service with the date range, and the service's int result is
            // returned unchanged.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.UpdateHolidays(orgId, startDate, endDate, isWorkDay)
                , new ExceptionHit<CYSqlFault>());
        }

        /// <summary>超时预警</summary>
        /// <param name="orgId">组织Id</param>
        /// <param name="isChild">是否下级组织</param>
        public DataTable GetTimeOutTask(string orgId, bool isChild)
        {
            // isChild goes to the service unchanged, and the resulting DataTable is returned as
            // is.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetTimeOutTask(orgId, isChild)
                , new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// [超时查询]
        /// </summary>
        /// <param name="OrgID"></param>
        /// <returns></returns>
        public DataTable GetTimeOutTaskQuery(string OrgID, DateTime p_StartDate, DateTime p_EndDate)
        {
            // OrgID and both dates are forwarded, and the DataTable is returned without
            // post-processing.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetTimeOutTaskQuery(OrgID, p_StartDate, p_EndDate)
                , new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// [同步组织到核算组织]
        /// </summary>    
        public bool SynchroOrg()
        {
            // The call takes no arguments, and the service's bool result is returned.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.SynchroOrg()
                , new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// [保存核算组织和审批组织的映射关系:确保同一个核算组织只对应一个审批组织，但是同一个审批组织可以对应多个核算组织]
        /// </summary> 
        public bool SaveOrgAndAccOrgMap(AccOrg org)
        {
            // The one-to-one rule from the summary is not checked in this method. The AccOrg is
            // forwarded and the service's bool is returned.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.SaveOrgAndAccOrgMap(org), new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// [根据父级ID和关键查询核算中心]
        /// </summary> 
        public IEnumerable<AccOrgWrapper> GetAccOrg(string pId, string keyWords)
        {
            // The wrappers are built once into a list, so the cache and the caller see the same
            // AccOrgWrapper objects.
            var objs = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetAccOrg(pId, keyWords)
                , new ExceptionHit<CYSqlFault>());
            // ToList builds the AccOrgWrapper objects once, so the cache and the caller hold the
            // same instances.
            var result = objs.Select(d => new AccOrgWrapper(d)).ToList();

            // The cache is updated before the list is returned, so the new wrappers are already in
            // the cache when the caller receives them.
            UpdateCache(result);

            return result;
        }

        /// <summary>
        /// [根据OrgID查询核算中心]
        /// </summary> 
        public IEnumerable<AccOrgWrapper> GetAccOrgByOrgId(string orgId)
        {
            // Same wrapping as GetAccOrg.
            var objs = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetAccOrgByOrgId(orgId)
                    , new ExceptionHit<CYSqlFault>());
            // One AccOrgWrapper is created per result item, and the list is materialized so it can
            // be cached and returned.
            var result = objs.Select(d => new AccOrgWrapper(d)).ToList();

            // The cache receives the same list instance that is returned.
            UpdateCache(result);

            return result;
        }

        /// <summary>
        /// [删除审批组织和核算组织的映射关系]
        /// </summary> 
        public bool DeleteAccOrgMap(string ids)
        {
            // ids is passed as a single string. The service decides how it is split and
            // interpreted.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.DeleteAccOrgMap(ids)
              , new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// [根据流程实例ID,返回单据编号]
        /// </summary>
        public string GetBillNumber(string wfInstanceId)
        {
            // The bill number string from the service is returned unchanged.
            string result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetBillNumber(wfInstanceId)
             , new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// [根据orgId找合法业务组织]
        /// </summary>
        public string GetLegalOrgByOrgID(string orgId)
        {
            // The organization ID string from the service is returned as is.
            string result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client => client.GetLegalOrgByOrgID(orgId)
             , new ExceptionHit<CYSqlFault>());
            return result;
        }

        // 获取项目集合
        public IEnumerable<CYOrg> GetProjectList(string orgId, string keyWord, int orgSort = 2, int descendLevel = -1)
        {
            // The defaults orgSort 2 and descendLevel -1 are forwarded unchanged. Any meaning they
            // carry is applied by the service.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, c => c.GetProjectList(orgId, keyWord, orgSort, descendLevel)
                , new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        ///  根据指定单据和部门，得到该单据在该部门下的待办
        /// </summary>
        /// <param name="wfTaskIds"></param>
        /// <param name="orgIds"></param>
        /// <returns></returns>
        public DataTable SettleMergeApprove(string wfTaskIds, string orgIds)
        {
            // Both ID strings are passed as given, and the service's DataTable is returned
            // directly.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                client => client.SettleMergeApprove(wfTaskIds, orgIds)
                , new ExceptionHit<CYSqlFault>()); 
        }
    }
}
