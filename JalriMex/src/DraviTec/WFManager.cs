/*
 * Client-side workflow manager that forwards workflow calls to a remote BPM service through a
 * pooled channel. A single lazily created instance holds the service provider, and the cache and
 * change-notification services are looked up from it on each use. The public methods unwrap the
 * wrapper arguments into their underlying objects, call the "BPMService" endpoint, and return its
 * result. The private cache helpers keep the cache in step with the change service's added,
 * changed and removed events.
 */
using System;
using System.Collections.Generic;
using JalriMex.BPMObjectWrapper;
using JalriMex.ApplicationServices;
using JalriMex.Service.Utility;
using JalriMex.BPMObject;
using System.Linq;
using JalriMex.FormObject;
using JalriMex.ObjectBase;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// 提供管理员工作流通过客户端WFManager进行操作的服务
    /// </summary>
    public class WFManager : IWFManager
    {
        /// <summary>
        /// Set once by the private constructor; every service lookup below goes through it.
        /// </summary>
        private IServiceProvider serviceProvider;
        private WFManager(IServiceProvider sProvider)
        {
            this.serviceProvider = sProvider;
        }
        static object syncObj = new object();
        private static WFManager manager;
        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both passed the first check from each building
        /// their own manager.
        /// </summary>
        public static WFManager Manager
        {
            get
            {
                if (manager == null)
                {
                    lock (syncObj)
                    {
                        if (manager == null)
                        {
                            manager = new WFManager(CalnoRixServicesContainer.GeneralServiceContainer);
                        }
                    }

                }
                return manager;
            }
        }

        /// <summary>
        /// 通过IServiceProvider的GetService取得服务
        /// </summary>
        /// <typeparam name="T">服务类型T</typeparam>
        /// <returns>对应的服务类型类</returns>
        private T GetService<T>()
        {
            // The cast uses whatever the provider returns for typeof(T), so the registered object
            // must be assignable to T.
            return (T)serviceProvider.GetService(typeof(T));
        }
        /// <summary>
        /// 自定义服务接口，用于管理服务
        /// 内部实现更新、添加、删除等操作及结对应的事件
        /// </summary>
        ICalnoRixChangeService ChangeService
        {
            get
            {
                // Resolved again on every access rather than stored, so each use gets whatever the
                // provider currently holds.
                return this.GetService<ICalnoRixChangeService>();
            }
        }

        /// <summary>
        /// 缓存服务,桌面层可直接操作缓存对象，用于直接取得缓存对象及操作对象，提高效率
        /// </summary>
        ICalnoRixCacheService Cache
        {
            get
            {
                return this.GetService<ICalnoRixCacheService>();
            }
        }
        /// <summary>
        /// 如果缓存包含对象则触发更新缓存对象，否则添加
        /// </summary>
        /// <param name="objs">对象</param>
        void UpdateCache(IEnumerable<CalnoRixBase> objs)
        {
            // The input is enumerated twice, once per pass, and each pass runs its items in
            // parallel with no fixed order, so the cache and the change service receive concurrent
            // calls.
            objs.AsParallel().Where(item => !this.Cache.Contains(item)).ForAll(item =>
            {
                this.Cache.Add(item);
                this.ChangeService.OnComponentAdded(item);
            });

            objs.AsParallel().Where(item => this.Cache.Contains(item)).ForAll(item =>
            {
                this.ChangeService.OnComponentChanged(item, null, null, null);
            });
        }
        /// <summary>
        /// 如果缓存包含对象则触发删除缓存对象
        /// </summary>
        /// <param name="objs">对象</param>
        void DeleteObjsCache(IEnumerable<CalnoRixBase> objs)
        {

            //通过判断对象的缓存是否存在来判断是否需要触发对象改变事件
            objs.AsParallel().Where(item => this.Cache.Contains(item)).ForAll(item =>
            {
                // Removes the item from the cache before raising the removed event.
                this.Cache.Remove(item);
                this.ChangeService.OnComponentRemoved(item);
            });
        }

        /// <summary>
        /// 工作流开始流转
        /// </summary>
        /// <param name="wfTemplateID">工作流模版id</param>
        /// <param name="instance">工作流实例</param>
        /// <param name="startStatus">开始状态</param>
        /// <param name="nextStatus">下一步状态</param>
        /// <param name="otherStatusList">其他状态列表</param>
        /// <param name="form">表单</param>
        /// <returns>工作流ID</returns>
        public Guid StartWorkflow(string wfTemplateID, WFInstanceWrapper instance, WFStatusWrapper startStatus, WFStatusWrapper nextStatus, IEnumerable<WFStatusWrapper> otherStatusList, IEnumerable<FormTemplateItemWrapper> form)
        {
            // Runs the call on a pooled client for the "BPMService" endpoint, with a CYSqlFault
            // handler passed in as well.
            Guid _result = ChannelPoolWrapper<IBPMService>.Using<Guid>(
                    "BPMService",
                    client => client.StartWorkflow(wfTemplateID, instance.OrginalWFInstance, startStatus.OrginalWFStatus, nextStatus.OrginalWFStatus, otherStatusList.Select(status => status.OrginalWFStatus).ToArray(), form.Select(temp => temp.OriginalFormTemplateItem).ToArray()),
                    new ExceptionHit<CYSqlFault>()
                );
            // Whatever the remote StartWorkflow returns is passed back unchanged; the client
            // throws NullReferenceException if instance, startStatus or nextStatus is null, and
            // Select throws ArgumentNullException if otherStatusList or form is null.
            return _result;

        }

        /// <summary>
        /// Resumes a running workflow at the named bookmark for one task instance, sending the
        /// unwrapped submit data over the same pooled channel and fault handler as StartWorkflow.
        /// </summary>
        public bool SubmitWorkflow(string taskInstanceID, Guid instanceGuid, string bookmarkName, SubmitDataWrapper submitData)
        {
            bool _result = ChannelPoolWrapper<IBPMService>.Using<bool>(
              "BPMService",
              client => client.SubmitWorkflow(taskInstanceID, instanceGuid, bookmarkName, submitData.OriginalSubmitData),
              new ExceptionHit<CYSqlFault>()
              );

            return _result;
        }

        /// <summary>
        /// Submits against a workflow instance ID alone, with no task instance or bookmark given,
        /// and returns the service's success flag.
        /// </summary>
        public bool submitWorkflowByWFInstanceID(string wfInstanceID, SubmitDataWrapper submitData)
        {
            bool _result = ChannelPoolWrapper<IBPMService>.Using<bool>(
             "BPMService",
             client => client.SubmitWorkflowByWFInstanceID(wfInstanceID, submitData.OriginalSubmitData),
             new ExceptionHit<CYSqlFault>()
             );

            return _result;
        }
    }
}
