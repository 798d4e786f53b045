/*
 * Forwards travel-expense and OA-integration requests to the remote AuthorizationService. Every
 * method except GetAllData runs a single service call inside ChannelPoolWrapper.Using with the
 * name "AuthorizationService", the number 3 and an ExceptionHit for CYSqlFault. Each returns
 * whatever Using returns for that call. GetAllData instead calls IOAService directly, so it
 * bypasses the wrapper and its exception handling.
 */
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using System.Data;
using JalriMex.Service.Utility;

using JalriMex.ApplicationServices;
namespace JalriMex.DraviTec
{
    /// <summary>
    /// 权限对象管理
    /// </summary>
    public partial class AuthorizationWrapperManager : IAuthorizationWrapperManager
    {
        private static object syncObj = new object();

        #region 与具体项目相关的报销标准
        /// <summary>
        /// 获取差旅费同比数据列表
        ///</summary>
        public DataTable GetTravelStandard(IDictionary parameters)
        {
            // The lambda's return value is what Using hands back, so the table is passed on
            // unchanged.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetTravelStandard(parameters); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        /// <summary>
        /// 批量删除差旅
        ///</summary>
        public bool DeleteTravelDetails(string ids)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.DeleteTravelDetails(ids); },
                 new ExceptionHit<CYSqlFault>());
            return data;
        }

        /// <summary>
        /// 保存单据信息
        ///</summary> 
        public bool SaveTravelInfo(ref string checkResult, params string[] formInfo)
        {
            // A ref parameter cannot be captured in a lambda, so checkResult is copied into a
            // local, passed by ref to the service, and copied back afterwards. checkResult must
            // not be null, because ToString is called on it.
            var result = checkResult.ToString();
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.SaveTravelInfo(ref result, formInfo); },
                 new ExceptionHit<CYSqlFault>());
            // This runs only if Using returns normally; if it throws, checkResult keeps the value
            // it came in with.
            checkResult = result;
            return data;
        }

        /// <summary>
        /// 获取差旅单据的单据信息和差旅单据信息
        ///</summary>
        public DataTable[] GetTravelFormInfo(IDictionary parameters)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetTravelFormInfo(parameters); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }
        #endregion

        #region OA接口集成

        public OAServer[] GetOAServer(string oaPlatID = null)
        {
            // A null oaPlatID, the default, is passed to the service as is.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetOAServer(oaPlatID); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public bool DeleteOAServer(string ids)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.DeleteOAServer(ids); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public bool UpdateOAServer(IEnumerable<OAServerWrapper> oaServer)
        {
            // The wrappers are unwrapped to their OrginalItem objects and turned into an array
            // inside the lambda, so oaServer is enumerated each time the lambda runs.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.UpdateOAServer(oaServer.Select(server => server.OrginalItem).ToArray()); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        public bool ImPortOADepartmensAndUsers(string oaServer, string deps, string users)
        {
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.ImPortOADepartmensAndUsers(oaServer, deps, users); },
                new ExceptionHit<CYSqlFault>());
            return data;
        }

        /// <summary>
        /// 获取OA中所有的部门或者人员信息
        /// </summary>
        /// <param name="type">部门或者人员,值为“d”或者“u”,分别表示查询部门或者人员</param>
        /// <param name="oaUrl">OA中心部门或人员查询地址，形如 http://oaserveripaddress/getalldata.ashx </param>
        public string GetAllData(string type, string oaUrl)
        {
            // Unlike the other members, this call does not go through ChannelPoolWrapper.
            var data = IOAService.GetAllData(type, oaUrl);
            return data;
        }

        /// <summary>
        /// 根据外部用户编码获取用户编码
        /// </summary>
        /// <param name="externalUserCode">统一通行证登录名 </param>
        public string GetUserCodeBYExternalUserCodeLK6(string externalUserCode, string userMappingTypeCode, string oaPlatID)
        {
            // The three arguments pass unchanged to the service's GetUserCodeBYExternalUserCode
            // operation.
            var data = ChannelPoolWrapper<IAuthorizationService>.Using("AuthorizationService", 3, client => { return client.GetUserCodeBYExternalUserCode(externalUserCode, userMappingTypeCode, oaPlatID); },
               new ExceptionHit<CYSqlFault>());
            return data;
        }

        #endregion
    }
}
