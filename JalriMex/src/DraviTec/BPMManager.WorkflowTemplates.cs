/*
 * Forwards workflow template, instance, task instance and task template operations from the client
 * to a remote IBPMService. Each method makes exactly one service call inside
 * ChannelPoolWrapper<IBPMService>.Using. Read methods turn the service's sequence into a list
 * inside that call, then wrap every returned entity in its matching wrapper type. Write methods
 * unwrap the caller's wrappers to their underlying objects, send them as an array, and return the
 * service's bool unchanged. The methods shown use no fields of the class, so they can be called in
 * any order and each call stands alone.
 */
using System.Collections.Generic;
using System.Linq;

using BPMObject = JalriMex.BPMObject;
using BPMObjectWrapper = JalriMex.BPMObjectWrapper;
using JalriMex.BPMObject;
using JalriMex.ApplicationServices;
using JalriMex.Service.Utility;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// BPM管理类(客户端的操作类)
    /// </summary>
    public partial class BPMManager : IBPMManager
    {
        #region IBPMManager 成员

        /// <summary>
        /// 按模板编码和版本号获取WFTemplates
        /// </summary>
        public IEnumerable<BPMObjectWrapper.WFTemplateWrapper> GetWFTemplate(string wfTemplateCode, string wfTemplateVer)
        {
            // Every call goes through ChannelPoolWrapper with the endpoint name "BPMService", the
            // value 3 and a new ExceptionHit<CYSqlFault>; keep all methods on the same arguments so
            // they share one pooled channel and one error handler.
            List<WFTemplate> lstWFTemplate = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.GetWFTemplate(wfTemplateCode, wfTemplateVer).ToList(), new ExceptionHit<CYSqlFault>());
            // Each returned template is wrapped in the same order. For example, two templates from
            // the service give two wrappers. An empty service result gives an empty list, never
            // null.
            List<BPMObjectWrapper.WFTemplateWrapper> lstWrapper = (from template in lstWFTemplate select new BPMObjectWrapper.WFTemplateWrapper(template)).ToList();

            return lstWrapper;
        }

        /// <summary>
        /// 通过任务ID获取流程模板
        /// </summary>
        public IEnumerable<BPMObjectWrapper.WFTemplateWrapper> GetWFTemplatesByTaskID(string taskId)
        {
            // ToList runs inside the lambda, so the service's sequence is fully read before Using
            // returns. If the service returns null, ToList throws ArgumentNullException within
            // that call.
            List<WFTemplate> lstWFTemplate = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.GetWFTemplatesByTaskID(taskId).ToList(), new ExceptionHit<CYSqlFault>());
            // The wrapping happens after the channel call has finished, so building the wrappers
            // does no remote work.
            List<BPMObjectWrapper.WFTemplateWrapper> lstWrapper = (from template in lstWFTemplate select new BPMObjectWrapper.WFTemplateWrapper(template)).ToList();

            return lstWrapper;
        }

        /// <summary>
        /// 更新WFTemplates
        /// </summary>
        public bool UpdateWFTemplate(IEnumerable<BPMObjectWrapper.WFTemplateWrapper> wfTasks)
        {
            // The wrappers are unwrapped to OriginalWFTemplate and copied into an array inside the
            // lambda, so the caller's sequence is enumerated during the channel call. A null
            // wfTasks makes Select throw ArgumentNullException there.
            bool result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.UpdateWFTemplate(wfTasks.Select(wfTemp => wfTemp.OriginalWFTemplate).ToArray()), new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 新增WFTemplates
        /// </summary>
        public IEnumerable<BPMObjectWrapper.WFTemplateWrapper> AddWFTemplates(IEnumerable<BPMObjectWrapper.WFTemplateWrapper> newTasks)
        {
            // The result wraps the objects the service sends back, not the caller's input
            // wrappers. Any values the service sets on add are seen only through the returned
            // list, because this method does not update the input wrappers.
            List<WFTemplate> lstWFTemplate = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.AddWFTemplates(newTasks.Select(temp => temp.OriginalWFTemplate).ToArray()).ToList(), new ExceptionHit<CYSqlFault>());

            // The count and order of the returned wrappers follow the service's reply, not the
            // number of templates passed in.
            List<BPMObjectWrapper.WFTemplateWrapper> lstWrapper = (from emp in lstWFTemplate select new BPMObjectWrapper.WFTemplateWrapper(emp)).ToList();

            return lstWrapper;
        }

        /// <summary>
        /// 删除WFTemplates
        /// </summary>
        public bool DeleteWFTemplates(IEnumerable<BPMObjectWrapper.WFTemplateWrapper> wfTemplates)
        {
            // The bool comes straight from the service. An empty input sequence is still sent, as
            // an empty array, and the service decides the result.
            bool result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.DeleteWFTemplates(wfTemplates.Select(temp => temp.OriginalWFTemplate).ToArray()), new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 根据用户ID获取流程实例
        /// </summary>
        public IEnumerable<BPMObjectWrapper.WFInstanceWrapper> GetWFInstances(string userId)
        {
            // userId is passed through unchecked. A null or empty value goes to the service as is.
            List<WFInstance> lstWfInstance = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.GetWFInstances(userId).ToList(), new ExceptionHit<CYSqlFault>());

            // Same pattern as the template reads: one WFInstanceWrapper per returned instance,
            // kept in order. With no instances the result is an empty list.
            List<BPMObjectWrapper.WFInstanceWrapper> lstWrapper = (from template in lstWfInstance select new BPMObjectWrapper.WFInstanceWrapper(template)).ToList();

            return lstWrapper;
        }

        /// <summary>
        /// 更新实例
        /// </summary>
        public bool UpdateWFInstances(IEnumerable<BPMObjectWrapper.WFInstanceWrapper> wfInstances)
        {
            // Instances are unwrapped through OrginalWFInstance, the property the wrapper type
            // exposes. The array is built inside the lambda, during the channel call.
            bool result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.UpdateWFInstances(wfInstances.Select(wfIns => wfIns.OrginalWFInstance).ToArray()), new ExceptionHit<CYSqlFault>());

            return result;
        }

        /// <summary>
        /// 删除实例
        /// </summary>
        public bool DeleteWFInstances(IEnumerable<BPMObjectWrapper.WFInstanceWrapper> wfInstances)
        {
            // Deletion sends the same unwrapped array shape as the update. The service's bool is
            // returned without change.
            bool result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.DeleteWFInstances(wfInstances.Select(temp => temp.OrginalWFInstance).ToArray()), new ExceptionHit<CYSqlFault>());
            return result;
        }

        #region WFTaskInstance
        /// <summary>
        /// 根据登录用户ID，获得待办事项
        /// </summary>
        /// <param name="userId">登录用户ID</param>
        public IEnumerable<BPMObjectWrapper.WFTaskInstanceWrapper> GetWFTasks(string userId)
        {
            // Materialised inside the lambda, so the task list is complete before the channel call
            // ends.
            List<WFTaskInstance> lstWFTask = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.GetWFTasks(userId).ToList(), new ExceptionHit<CYSqlFault>());
            List<BPMObjectWrapper.WFTaskInstanceWrapper> lstWrapper = (from template in lstWFTask select new BPMObjectWrapper.WFTaskInstanceWrapper(template)).ToList();

            return lstWrapper;
        }

        /// <summary>
        /// 带扩展属性的taskinstance
        /// </summary>
        public IEnumerable<BPMObjectWrapper.WFTaskInstanceExtWrapper> GetWFTasksExt(string userId)
        {
            // Same query as GetWFTasks but through GetWFTasksExt. Each item is wrapped in
            // WFTaskInstanceExtWrapper rather than WFTaskInstanceWrapper.
            List<WFTaskInstanceExt> lstWFTask = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.GetWFTasksExt(userId).ToList(), new ExceptionHit<CYSqlFault>());
            // Callers of the extended variant get a different wrapper type. Results from the two
            // task reads cannot be mixed in one list without conversion.
            List<BPMObjectWrapper.WFTaskInstanceExtWrapper> lstWrapper = (from template in lstWFTask select new BPMObjectWrapper.WFTaskInstanceExtWrapper(template)).ToList();

            return lstWrapper;
        }

        /// <summary>
        /// 更新WFTasks
        /// </summary>
        public bool UpdateWFTasks(IEnumerable<BPMObjectWrapper.WFTaskInstanceWrapper> wfTasks)
        {
            // Each wrapper is reduced to OriginalWFTaskInstance. The lambda parameter name
            // callback is only a local name for a wrapper item.
            bool result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.UpdateWFTasks(wfTasks.Select(callback => callback.OriginalWFTaskInstance).ToArray()), new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 删除WFTasks
        /// </summary>
        public bool DeleteWFTasks(IEnumerable<BPMObjectWrapper.WFTaskInstanceWrapper> wfTasks)
        {

            // The wrappers are unwrapped inside the lambda. A null sequence throws
            // ArgumentNullException from Select during the channel call.
            bool result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.DeleteWFTasks(wfTasks.Select(temp => temp.OriginalWFTaskInstance).ToArray()), new ExceptionHit<CYSqlFault>());
            return result;
        }
        #endregion

        #region WFTaskTemplate
        /// <summary>
        /// 获取在满足查询条件wfTaskTemplateIds下的所有步骤
        /// </summary>
        /// <param name="wfTaskTemplateIds">步骤模板ID</param>
        /// <returns>返回WFTaskTemplateWrapper的列表</returns>
        public IEnumerable<BPMObjectWrapper.WFTaskTemplateWrapper> GetWFTaskTemplatesByIDs(string wfTaskTemplateIds)
        {
            // wfTaskTemplateIds is one string handed to the service as is. The client does no
            // splitting or checking, so any format rules live on the service side.
            List<WFTaskTemplate> lstWFTaskTemplate = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.GetWFTaskTemplatesByIDs(wfTaskTemplateIds).ToList(), new ExceptionHit<CYSqlFault>());
            List<BPMObjectWrapper.WFTaskTemplateWrapper> lstWrapper = (from template in lstWFTaskTemplate select new BPMObjectWrapper.WFTaskTemplateWrapper(template)).ToList();

            return lstWrapper;
        }

        /// <summary>
        /// 获取在满足查询条件wfTemplateId，displayName下的所有步骤
        /// </summary>
        public IEnumerable<BPMObjectWrapper.WFTaskTemplateWrapper> GetWFTaskTemplatesByTemplateIDAndName(string wfTemplateId, string displayName)
        {
            // Both filter values are forwarded unchanged, and the service applies the match. An
            // empty result gives an empty wrapper list.
            List<WFTaskTemplate> lstWFTaskTemplate = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.GetWFTaskTemplatesByTemplateIDAndName(wfTemplateId, displayName).ToList(), new ExceptionHit<CYSqlFault>());
            List<BPMObjectWrapper.WFTaskTemplateWrapper> lstWrapper = (from template in lstWFTaskTemplate select new BPMObjectWrapper.WFTaskTemplateWrapper(template)).ToList();

            return lstWrapper;
        }

        /// <summary>
        /// 获取在满足查询条件wfTemplateId下的所有步骤
        /// </summary>
        public IEnumerable<BPMObjectWrapper.WFTaskTemplateWrapper> GetWFTaskTemplates(string wfTemplateIds)
        {
            // The parameter named wfTemplateIds is passed as the single argument of
            // GetWFTaskTemplates, with no client-side processing.
            List<WFTaskTemplate> lstWFTaskTemplate = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.GetWFTaskTemplates(wfTemplateIds).ToList(), new ExceptionHit<CYSqlFault>());
            List<BPMObjectWrapper.WFTaskTemplateWrapper> lstWrapper = (from template in lstWFTaskTemplate select new BPMObjectWrapper.WFTaskTemplateWrapper(template)).ToList();

            return lstWrapper;
        }


        /// <summary>
        /// 更新WFTaskTemplates
        /// </summary>
        /// <param name="wfTaskTemplates">要修改的WFTaskTemplates</param>
        public bool UpdateWFTaskTemplates(IEnumerable<BPMObjectWrapper.WFTaskTemplateWrapper> wfTaskTemplates)
        {
            // Task templates are unwrapped to OriginalWFTaskTemplate inside the lambda. The bool
            // from the service is the whole result.
            bool result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.UpdateWFTaskTemplates(wfTaskTemplates.Select(callback => callback.OriginalWFTaskTemplate).ToArray()), new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 新增WFTaskTemplates
        /// </summary>
        /// <param name="newTaskTemplates">需要新增的WFTaskTemplates</param>
        public IEnumerable<BPMObjectWrapper.WFTaskTemplateWrapper> AddWFTaskTemplates(IEnumerable<BPMObjectWrapper.WFTaskTemplateWrapper> newTaskTemplates)
        {
            // As with AddWFTemplates, the list returned by the service, not the input, is what
            // gets wrapped and returned.
            List<WFTaskTemplate> lstWFTaskTemplate = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.AddWFTaskTemplates(newTaskTemplates.Select(temp => temp.OriginalWFTaskTemplate).ToArray()).ToList(), new ExceptionHit<CYSqlFault>());

            // One new WFTaskTemplateWrapper is created per object the service returns. The
            // caller's original wrappers stay untouched.
            List<BPMObjectWrapper.WFTaskTemplateWrapper> lstWrapper = (from emp in lstWFTaskTemplate select new BPMObjectWrapper.WFTaskTemplateWrapper(emp)).ToList();

            return lstWrapper;
        }

        /// <summary>
        /// 删除WFTaskTemplates
        /// </summary>
        /// <param name="wfTaskTemplates">WFTaskTemplates</param>
        /// <returns>成功或失败：true or false</returns>
        public bool DeleteWFTaskTemplates(IEnumerable<BPMObjectWrapper.WFTaskTemplateWrapper> wfTaskTemplates)
        {
            // An empty sequence is sent as an empty array. A null sequence throws
            // ArgumentNullException inside the lambda before the service is called.
            bool result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                (client) => client.DeleteWFTaskTemplates(wfTaskTemplates.Select(temp => temp.OriginalWFTaskTemplate).ToArray()), new ExceptionHit<CYSqlFault>());
            return result;
        }
        #endregion

        #endregion
    }
}
