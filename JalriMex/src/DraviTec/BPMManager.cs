/*
 * Gives the program one shared object for workflow templates and cache updates. It is created
 * lazily with a double-checked lock. Its templates come from the remote BPM service, fetched
 * through a pooled channel and wrapped one by one. Cache and change services are looked up from
 * the container on every access, never kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.FormObject;
using JalriMex.ObjectBase;
using JalriMex.Service.Utility;

namespace JalriMex.DraviTec
{
    public partial class BPMManager : IBPMManager
    {
        private IServiceProvider serviceProvider;
        /// <summary>
        /// Holds the single instance, which is built on the first read of Manager.
        /// </summary>
        private static BPMManager manager;

        private BPMManager(IServiceProvider sProvider)
        {
            this.serviceProvider = sProvider;
        }

        public static BPMManager Manager
        {
            get
            {
                // The outer check avoids taking the lock once the instance exists. The inner check
                // stops a thread that was waiting on the lock from building a second instance.
                if (manager == null)
                {
                    lock (syncObj)
                    {
                        if (manager == null)
                        {
                            manager = new BPMManager(CalnoRixServicesContainer.GeneralServiceContainer);
                        }
                    }
                }
                return manager;
            }
        }

        /// <summary>
        /// Resolves the service from the provider on every call and casts it to T, so nothing is
        /// cached in fields.
        /// </summary>
        private T GetService<T>()
        {
            return (T)serviceProvider.GetService(typeof(T));
        }

        private ICalnoRixChangeService ChangeService
        {
            get
            {
                return GetService<ICalnoRixChangeService>();
            }
        }

        private ICalnoRixCacheService Cache
        {
            get
            {
                return GetService<ICalnoRixCacheService>();
            }
        }

        /// <summary>
        /// Works in two parallel passes. The first adds items missing from Cache and raises an
        /// added event for each. The second pass starts after the first ends, so items just added
        /// are in Cache too and also get a changed event. Event order across items is not fixed.
        /// </summary>
        private void UpdateCache(IEnumerable<CalnoRixBase> objs)
        {
            objs.AsParallel().Where(item => !Cache.Contains(item)).ForAll(item =>
            {
                Cache.Add(item);
                ChangeService.OnComponentAdded(item);
            });

            objs.AsParallel().Where(item => Cache.Contains(item)).ForAll(item =>
            {
                ChangeService.OnComponentChanged(item, null, null, null);
            });
        }

        /// <summary>
        /// Only items already in Cache are removed and reported; any others are skipped without an
        /// event.
        /// </summary>
        private void DeleteObjsCache(IEnumerable<CalnoRixBase> objs)
        {
            objs.AsParallel().Where(item => Cache.Contains(item)).ForAll(item =>
            {
                Cache.Remove(item);
                ChangeService.OnComponentRemoved(item);
            });
        }

        public IEnumerable<WFTemplateWrapper> GetWFTemplates(string userId, short flag)
        {
            // ToList inside the lambda enumerates the templates before the call returns; each one
            // is then wrapped into a new list.
            var wfTemplateList = ChannelPoolWrapper<IBPMService>.Using<List<WFTemplate>>("BPMService", client => client.GetWFTemplates(userId, flag).ToList(), new ExceptionHit<CYSqlFault>());
            var list = wfTemplateList.Select(template => new WFTemplateWrapper(template)).ToList();
            return list;
        }

        /// <summary>
        /// Follows the same pattern as GetWFTemplates, but filters by user only.
        /// </summary>
        public IEnumerable<WFTemplateWrapper> GetWFTemplatesByUserID(string userId)
        {
            var wfTemplateList = ChannelPoolWrapper<IBPMService>.Using<List<WFTemplate>>("BPMService", client => client.GetWFTemplatesByUserID(userId).ToList(), new ExceptionHit<CYSqlFault>());
            var list = wfTemplateList.Select(template => new WFTemplateWrapper(template)).ToList();
            return list;
        }

        /// <summary>
        /// Follows the same pattern, but selects templates by the given business-type id.
        /// </summary>
        public IEnumerable<WFTemplateWrapper> GetWFTemplatesByWBisID(string wfBussinessTypeId)
        {
            var wfTemplateList =
               ChannelPoolWrapper<IBPMService>.Using<List<WFTemplate>>("BPMService", client => client.GetWFTemplatesByWBisID(wfBussinessTypeId).ToList(), new ExceptionHit<CYSqlFault>());
            var list = wfTemplateList.Select(template => new WFTemplateWrapper(template)).ToList();
            return list;
        }
    }
}
