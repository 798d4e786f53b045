/*
 * Exposes form-template, form-instance, table-column, approver and field-permission operations of
 * a remote IBPMService to callers that work with wrapper types. Each method makes one service call
 * through ChannelPoolWrapper<IBPMService>.Using. Wrapper arguments are converted to their
 * underlying objects on the way in, and returned objects are wrapped on the way out. Queries
 * return new lists of FormTemplateWrapper, FormInstanceWrapper, IndicatorPermissionWrapper or
 * ApproverWrapper, while update, delete and permission-add calls pass the service's bool straight
 * back. None of these methods reads or writes instance state, so they need no particular call
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.ApplicationServices;
using JalriMex.BPMObjectWrapper;
using JalriMex.FormObject;
using JalriMex.Service.Utility;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// 工作流模块管理类
    /// </summary>
    public partial class BPMManager : IBPMManager
    {
        #region IBPMManager 成员

        /// <summary>
        /// 根据表单实例Id获取表单模版。
        /// </summary>
        /// <param name="formInstanceId">表单实例的编号。</param>
        /// <returns>包含表单模版的列表</returns>
        public IEnumerable<FormTemplateWrapper> GetFormTemplateByFormInstanceID(string formInstanceId)
        {
            // Every call in this class uses the same pattern: borrow a pooled IBPMService channel
            // registered under "BPMService", pass 3 to Using, and list CYSqlFault as the exception
            // type to hit. Keep the three arguments the same across methods so that every service
            // call is pooled and handled the same way.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetFormTemplateByFormInstanceID(formInstanceId).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            // The ToList inside the lambda above enumerates the service result before Using
            // returns, so this projection works on an in-memory list and not on a sequence still
            // tied to the client.
            var returnValue = from template in result
                              select new FormTemplateWrapper(template);
            // ToList builds each FormTemplateWrapper once; returning the bare query would create
            // new wrappers every time the caller enumerates it. An empty service result gives an
            // empty list.
            return returnValue.ToList();
        }

        /// <summary>
        /// 添加新的表单模版。
        /// </summary>
        /// <param name="formTemplates">包含表单模版的列表</param>
        /// <returns>包含表单模板的列表</returns>
        public IEnumerable<FormTemplateWrapper> AddFormTemplate(IEnumerable<FormTemplateWrapper> formTemplates)
        {
            // Each wrapper is reduced to its OriginalFormTemplate and copied into an array inside
            // the lambda, so the caller's sequence is enumerated when Using runs the call, not
            // before.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.AddFormTemplate(formTemplates.Select(temp => temp.OriginalFormTemplate).ToArray()).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            // The templates the service sends back are wrapped and returned, not the input
            // wrappers, so the caller gets the service's version of each template.
            var returnValue = from emp in result
                              select new FormTemplateWrapper(emp);
            return returnValue.ToList();
        }

        /// <summary>
        /// 修改表单模版。
        /// </summary>
        /// <param name="formTemplates">包含表单模版的列表</param>
        /// <returns>修改成功与否</returns>
        public bool UpdateFormTemplate(IEnumerable<FormTemplateWrapper> formTemplates)
        {
            // Unwrapping works as in AddFormTemplate, but nothing is wrapped on return because the
            // service answers with a single bool.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.UpdateFormTemplate(formTemplates.Select(callback => callback.OriginalFormTemplate).ToArray()),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });

            // The result is returned unchanged. Any handling of CYSqlFault faults happens inside
            // Using, not in this method.
            return result;
        }

        /// <summary>
        /// 删除表单模版。
        /// </summary>
        /// <param name="formTemplates">包含表单模版的列表</param>
        /// <returns>删除成功与否</returns>
        public bool DeleteFormTemplate(IEnumerable<FormTemplateWrapper> formTemplates)
        {
            // The same OriginalFormTemplate array as for an update is sent, so the service alone
            // decides from those objects which stored templates to remove.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.DeleteFormTemplate(formTemplates.Select(temp => temp.OriginalFormTemplate).ToArray()),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            // True or false comes straight from the service call made inside Using.
            return result;
        }

        /// <summary>
        /// 根据视图或数据表名获取表字段。
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns>包含字段列表的表对象</returns>
        public IEnumerable<TableInfo> GetTableColumns(string tableName)
        {
            // Unlike the other queries, the columns are neither copied nor wrapped: the TableInfo
            // sequence the service returns is handed to the caller as it is.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetTableColumns(tableName),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return result;
        }

        /// <summary>
        /// 根据用户Id获取发起过的工作单列表。
        /// </summary>
        /// <param name="userId">用户Id</param>
        public IEnumerable<FormInstanceWrapper> GetFormInstance(string userId)
        {
            // The userId is passed through unchanged; which form instances count as started by
            // that user is decided by the service.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetFormInstance(userId).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });

            // Each returned form instance gets its own FormInstanceWrapper, and the list is built
            // before returning so the wrappers are created only once.
            var returnValue = from template in result
                              select new FormInstanceWrapper(template);
            return returnValue.ToList();
        }

        /// <summary>
        /// 根据wfInstanceId获取表单实例。一个移动审批单可以对应多个FormInstance
        /// </summary>
        /// <param name="wfInstanceId">移动审批单Id</param>
        public IEnumerable<FormInstanceWrapper> GetFormInstanceByWFInstanceId(string wfInstanceId)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetFormInstanceByWFInstanceId(wfInstanceId).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });

            // Several form instances can share one wfInstanceId, so the caller may get any number
            // of wrappers here, including none.
            var returnValue = from template in result
                              select new FormInstanceWrapper(template);
            return returnValue.ToList();
        }

        /// <summary>
        /// 根据表单实例Id获取FormInstance
        /// </summary>
        /// <param name="fromInstanceId">表单实例Id</param>
        public IEnumerable<FormInstanceWrapper> GetFormInstanceById(string fromInstanceId)
        {
            // Even this lookup by a single instance Id yields a list, so callers must handle zero
            // or several elements rather than assume exactly one.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetFormInstanceById(fromInstanceId).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });

            var returnValue = from template in result
                              select new FormInstanceWrapper(template);
            return returnValue.ToList();
        }

        /// <summary>
        /// 根据wfTaskInsID获取表单实例
        /// </summary>
        /// <param name="wfTaskInsId">任务实例Id</param>
        public IEnumerable<FormInstanceWrapper> GetFormInstanceByWFTaskInstanceId(string wfTaskInsId)
        {
            // The task instance Id is forwarded unchanged; the lookup of form instances for that
            // task happens entirely in the service.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetFormInstanceByWFTaskInstanceId(wfTaskInsId).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });

            var returnValue = from template in result
                              select new FormInstanceWrapper(template);
            return returnValue.ToList();
        }

        /// <summary>
        /// 新建发起过的工作单实例（FormInstance）
        /// </summary>
        /// <param name="formInstances">发起过的工作单实例</param>
        public IEnumerable<FormInstanceWrapper> AddFormInstance(IEnumerable<FormInstanceWrapper> formInstances)
        {
            // Form instances are unwrapped to OriginalFormInstance and sent as one array, so all
            // of them go to the service in a single call.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.AddFormInstance(formInstances.Select(temp => temp.OriginalFormInstance).ToArray()).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            // What the service returns from the add is wrapped, not the objects passed in, so any
            // values the service sets appear only in this result.
            var returnValue = from emp in result
                              select new FormInstanceWrapper(emp);
            return returnValue.ToList();
        }

        /// <summary>
        /// 更新发起过的工作单实例（FormInstance）
        /// </summary>
        /// <param name="formInstances">发起过的工作单实例</param>
        public bool UpdateFormInstance(IEnumerable<FormInstanceWrapper> formInstances)
        {
            // As with templates, the update sends unwrapped instances and returns the service's
            // bool without changing it.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.UpdateFormInstance(formInstances.Select(callback => callback.OriginalFormInstance).ToArray()),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return result;
        }

        /// <summary>
        /// 删除发起过的工作单实例（FormInstance）
        /// </summary>
        /// <param name="formInstances">发起过的工作单实例</param>
        public bool DeleteFormInstance(IEnumerable<FormInstanceWrapper> formInstances)
        {
            // Deletion takes the same unwrapped OriginalFormInstance array as the update; the
            // service uses those objects to decide what to remove.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.DeleteFormInstance(formInstances.Select(temp => temp.OriginalFormInstance).ToArray()),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            // The bool reports the outcome of the whole array in one value, so a false gives no
            // clue as to which instance was affected.
            return result;
        }

        /// <summary>
        /// 根据WFTaskInstanceID和formTemplateId获取表单控件权限列表
        /// </summary>
        /// <param name="wfTaskInstanceId">任务实例Id</param>
        /// <param name="formTemplateId">表单模版的Id</param>
        /// <returns>包含表单权限实例的列表</returns>
        public IEnumerable<IndicatorPermissionWrapper> GetIndicatorPermissionByTaskInstanceID(string wfTaskInstanceId, string formTemplateId)
        {
            // Both Ids go to the service in one call; the permissions returned apply to the
            // pairing of that task instance with that form template.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetIndicatorPermissionByTaskInstanceID(wfTaskInstanceId, formTemplateId).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });

            var returnValue = from template in result
                              select new IndicatorPermissionWrapper(template);
            return returnValue.ToList();
        }

        #region 配置工作流时使用的方法

        /// <summary>
        /// 根据单据类型获取表单模版。
        /// </summary>
        /// <param name="bisTypeID">单据类型的编号</param>
        /// <returns>包含表单模版的列表</returns>
        public IEnumerable<FormTemplateWrapper> GetFormTemplateByBisTypeID(string bisTypeID)
        {
            // Templates are looked up by business type Id here, unlike the lookup by form instance
            // Id, but results are materialized and wrapped in the same way.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetFormTemplateByBisTypeID(bisTypeID).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            var returnValue = from template in result
                              select new FormTemplateWrapper(template);
            return returnValue.ToList();
        }

        /// <summary>
        /// 获取活动的审批者信息
        /// </summary>
        /// <param name="wfTemplateID">工作流id：wfTemplateID</param>
        /// <param name="type">type：0为对外显示，1为对内显示。</param>
        /// <returns>返回活动的审批者信息列表。</returns>
        public IEnumerable<ApproverWrapper> GetApproverList(string wfTemplateID, string type)
        {
            // The type string is forwarded as given; per the method's documentation "0" selects
            // the external view and "1" the internal one, and no other value is checked here.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetApproverList(wfTemplateID, type).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            var returnValue = from template in result
                              select new ApproverWrapper(template);
            return returnValue.ToList();
        }

        #endregion

        #region 配置流程节点时使用的方法

        /// <summary>
        /// 获取字段为只读、可读或不可见的权限列表。
        /// </summary>
        /// <param name="formTemplateID">表单模版的Id。</param>
        /// <param name="identityID">申请者或审批者的Id。</param>
        /// <param name="identityType">身份类型。</param>
        public IEnumerable<IndicatorPermissionWrapper> GetIndicatorPermission(string formTemplateID, string identityID, string identityType)
        {
            // All three filters are passed together, so the returned field permissions are the
            // ones the service holds for that template, identity and identity type.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetIndicatorPermission(formTemplateID, identityID, identityType).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            var returnValue = from template in result
                              select new IndicatorPermissionWrapper(template);
            return returnValue.ToList();
        }

        /// <summary>
        /// 添加表单和流程节点相关的权限
        /// </summary>
        /// <param name="formTemplateID">表单模版的Id</param>
        /// <param name="taskTemplateID">活动任务模版的Id</param>
        /// <param name="indicatorPermissions">表单权限的列表</param>
        /// <returns>添加成功与否</returns>
        public bool AddFormIndicatorPermission(string formTemplateID, string taskTemplateID,
          IEnumerable<IndicatorPermissionWrapper> indicatorPermissions)
        {
            // The permissions are unwrapped to OriginalIndicatorPermission and sent together with
            // the template and task template Ids, so the whole set is stored for that pairing in
            // one call.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.AddFormIndicatorPermission(formTemplateID,
                      taskTemplateID, indicatorPermissions.Select(callback => callback.OriginalIndicatorPermission).ToArray()),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return result;
        }

        #endregion

        /// <summary>
        /// 根据wfTaskInstanceId获取表单模版列表
        /// </summary>
        /// <param name="wfTaskInstanceId">任务实例Id</param>
        public IEnumerable<FormTemplateWrapper> GetFromTemplateByWFTaskInstanceId(string wfTaskInstanceId)
        {
            // The task instance Id selects the templates, and the results are materialized inside
            // Using and then wrapped like the other template queries.
            var result = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
              client => client.GetFromTemplateByWFTaskInstanceId(wfTaskInstanceId).ToList(),
              new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            var returnValue = from template in result
                              select new FormTemplateWrapper(template);
            return returnValue.ToList();
        }
        #endregion
    }
}
