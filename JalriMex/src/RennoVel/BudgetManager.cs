/*
 * Client-side facade for budget data: each public method makes one call to the remote BPM service
 * through ChannelPoolWrapper.Using with the endpoint name "BPMService", and most readers wrap the
 * returned records in wrapper objects. The wrapping readers turn their results into lists and pass
 * them to UpdateCache. UpdateCache puts new objects into the shared cache service and raises add
 * or change notifications on the change service. Both services are looked up from the service
 * provider on every access, not held in fields. One instance is created lazily through the Manager
 * property, and since the constructor is private that property is the only way to get it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.FormObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.ObjectBase;
using JalriMex.DraviTec;
using System.ComponentModel.Design;


namespace JalriMex.RennoVel
{
    /// <summary>
    /// 预算管理对象
    /// </summary>
    public class BudgetManager:IBudgetManager
    {

        #region Constructors

        /// <summary>
        /// Stores the provider that every GetService lookup goes through; only the Manager property
        /// calls this, passing the general service container.
        /// </summary>
        private BudgetManager(IServiceProvider sProvider)
        {
            this.serviceProvider = sProvider;
        }

        /// <summary>
        /// 获取预算管理器的静态实例
        /// </summary>
        public static BudgetManager Manager
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test under syncObj stops two threads that both saw null from each
                // building an instance.
                if (manager == null)
                {
                    lock (syncObj)
                    {
                        if (manager == null)
                        {
                            manager = new BudgetManager(CalnoRixServicesContainer.GeneralServiceContainer);
                        }
                    }
                }
                return manager;
            }
        }

        //预算管理器静态实例
        private static BudgetManager manager;
        //_syncObj lock非静态实例时使用
        private static Object syncObj = new Object();
        //ServiceProvider       
        private IServiceProvider serviceProvider;

        #endregion

        /// <summary>
        /// Casts whatever the provider returns for typeof(T); a registered object of some other
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        private T GetService<T>()
        {
            return (T)serviceProvider.GetService(typeof(T));
        }

        /// <summary>
        /// Resolved again on each read, so inside the parallel loops below every item causes its
        /// own provider lookup, as does Cache.
        /// </summary>
        private JalriMex.ObjectBase.ICalnoRixChangeService ChangeService
        {
            get { return this.GetService<JalriMex.ObjectBase.ICalnoRixChangeService>(); }
        }

        private ICalnoRixCacheService Cache
        {
            get { return this.GetService<ICalnoRixCacheService>(); }
        }

        /// <summary>
        /// objs is enumerated twice, once per pass, so callers hand in a list; a lazy Select would
        /// build new wrapper objects on each pass and the two passes would see different instances.
        /// </summary>
        private void UpdateCache(IEnumerable<CalnoRixBase> objs)
        {
            // First pass adds each object the cache does not hold and raises OnComponentAdded for
            // it. ForAll blocks until every item is done, so the second query starts only
            // afterwards. Items run on several threads, so notifications do not follow input order
            // and the cache and change services are called concurrently.
            objs.AsParallel().Where(item => (!Cache.Contains(item))).ForAll(item =>
            {
                Cache.Add(item);
                ChangeService.OnComponentAdded(item);
            });

            // Raises OnComponentChanged, with null member and values, for each object the cache
            // now holds; if Contains reports the items just added, they receive both an added and
            // a changed notification.
            objs.AsParallel().Where(item => (Cache.Contains(item))).ForAll(item =>
            {
                ChangeService.OnComponentChanged(item, null, null, null);
            });
        }

        /// <summary>
        /// Mirror of the first pass of UpdateCache: each cached object is removed and
        /// OnComponentRemoved is raised, in no fixed order, while objects not in the cache are
        /// passed over.
        /// </summary>
        private void DeleteObjsCache(IEnumerable<CalnoRixBase> objs)
        {
            objs.AsParallel().Where(item => (Cache.Contains(item))).ForAll(item =>
            {
                Cache.Remove(item);
                ChangeService.OnComponentRemoved(item);
            });
        }
        /// <summary>
        /// 调整任务调整后数据
        /// </summary>
        /// <param name="bTask"></param>
        /// <param name="bValues"></param>
        /// <returns></returns>
        public bool SaveBudgetAdjustTaskAndValue(BudgeTask bTask, IEnumerable<BudgetValue> bValues)
        {
            // bValues is copied to an array inside the lambda, at the moment the call is made,
            // because the service takes an array; the bool is returned as is and the cache is not
            // touched.
            bool result = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, item => item.SaveBudgetAdjustTaskAndValue(bTask, bValues.ToArray()), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());

            return result;
        }
        /// <summary>
        /// 预算任务预算数据保存
        /// </summary>
        /// <param name="bTask">预算任务</param>
        /// <param name="bValues">预算数据</param>
        /// <returns></returns>
        public bool SaveBudgetTaskAndValue(BudgeTask bTask, IEnumerable<BudgetValue> bValues)
        {
            bool result = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, item => item.SaveBudgetTaskAndValue(bTask, bValues.ToArray()), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());

            return result;
        }

        /// <summary>
        ///  获取预算年度
        /// </summary>
        /// <returns></returns>
        public IEnumerable<short> GetBudgetFiscalYears()
        {
            var result = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, item => item.GetBudgetFiscalYears(), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 获取预算指标序列根据指定年份和部门ID
        /// </summary>
        /// <param name="year"></param>
        /// <param name="orgId"></param>
        /// <returns></returns>
        public IEnumerable<BudgeValueWrapper> GetBudgetFiscalYearOrgBudgetIndicators(int year, string orgId = null)
        {
            var objs = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, item => item.GetBudgetFiscalYearOrgBudgetIndicators(year, orgId), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());

            // Unlike the other wrapping readers, this Select is neither materialized nor cached,
            // so each enumeration by the caller builds fresh BudgeValueWrapper objects over the
            // same records; orgId left at its default is sent as null.
            var results = objs.Select(d => new BudgeValueWrapper(d));
            return results;
        }

        /// <summary>
        /// 获得预算调整情况查询列表
        /// </summary>
        /// <param name="year"></param>
        /// <param name="budgeIndicator"></param>
        /// <param name="deptId"></param>
        /// <returns></returns>
        public IEnumerable<BudgetAdjustmentQueryWrapper> GetBudgeAdjustmentQuery(string year, string budgeIndicator, string deptId)
        {
            var objs = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, item => item.GetBudgeAdjustmentQuery(year, budgeIndicator, deptId), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());

            // ToList fixes one set of wrappers so that the instances placed in the cache are the
            // very ones returned to the caller; the readers below repeat this list-then-cache
            // pattern.
            var results = objs.Select(d => new BudgetAdjustmentQueryWrapper(d)).ToList();
            UpdateCache(results);
            return results;
        }
        /// <summary>
        /// 获取部门预算指示标
        /// </summary>
        /// <param name="orgId"></param>
        /// <returns></returns>
        public IEnumerable<BudgeIndicatorWrapper> GetBudgetIndicatorByOrgId(string orgId)
        {
            var objs = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, item => item.GetBudgetIndicatorByOrgId(orgId), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());

            var results = objs.Select(d => new BudgeIndicatorWrapper(d)).ToList();
            UpdateCache(results);
            return results;
        }

        /// <summary>
        /// 自动预算指标
        /// </summary>
        /// <param name="pBudgetIndicator"></param>
        /// <returns></returns>
        public IEnumerable<BudgeIndicatorWrapper> GetBudgetIndicatorByPBudgetIndicator(string pBudgetIndicator)
        {
            var objs = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, item => item.GetBudgetIndicatorByPBudgetIndicator(pBudgetIndicator), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());

            var results = objs.Select(d => new BudgeIndicatorWrapper(d)).ToList();
            UpdateCache(results);
            return results;
        }

        /// <summary>
        /// 预算做版本
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <returns></returns>
        public bool CreateBudgeValueVer(string wfInstanceID)
        {
            // The service's bool is returned without wrapping or any cache work.
            var result = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, client => client.CreateBudgeValueVer(wfInstanceID), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());

            return result;
        }
        /// <summary>
        /// 按部门获取预算信息
        /// </summary>
        /// <param name="wfTaskInstanceId">工作流任务实例ID</param>
        /// <param name="deptId">部门Id</param>
        /// <returns></returns>
        public IEnumerable<BudgeValueWrapper> GetBudgetValueByDeptIDWFTaskInstanceId(string wfTaskInstanceId, string deptId)
        {
            var objs = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, item => item.GetBudgetValueByDeptIDWFTaskInstanceId(wfTaskInstanceId, deptId), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());
            var results = objs.Select(d => new BudgeValueWrapper(d)).ToList();
            UpdateCache(results);
            return results;

        }
        /// <summary>
        /// 按工作流任务实例ID
        /// </summary>
        /// <param name="wfTaskInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<BudgeTaskWrapper> GetBudgetTaskByWFTaskInstanceId(string wfTaskInstanceId)
        {
            var objs = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, item => item.GetBudgetTaskByWFTaskInstanceId(wfTaskInstanceId), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());
            var results = objs.Select(d => new BudgeTaskWrapper(d)).ToList();
            UpdateCache(results);
            return results;

        }
      
        /// <summary>
        /// 更新预算指标信息
        /// </summary>
        /// <param name="budgetValues"></param>
        /// <returns></returns>
        public bool UpdateBudgeValue(IEnumerable<BudgeValueWrapper> budgetValues)
        {
            // Only each wrapper's OriginalBudgeValue is sent to the service. budgetValues is
            // enumerated again by UpdateCache, so it should be a fixed collection. The cache is
            // refreshed once the call returns, whatever bool it carries, and wrappers already
            // cached get change notifications.
            var result = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, client => client.UpdateBudgeValue(budgetValues.Select(wfTemp => wfTemp.OriginalBudgeValue).ToArray()), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());
            UpdateCache(budgetValues);
            return result;
        }

        /// <summary>
        /// 获取预算数据， 来自最新工作流版本小計值
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<BudgeValueWrapper> GetBudgetSummaryValue(string wfInstanceId)
        {
            // Summary rows are wrapped and cached the same way as the per-department values, so a
            // wrapper equal to one already cached is reported as changed rather than added.
            var objs = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, c => c.GetBudgetSummaryValue(wfInstanceId), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());

            var results = objs.Select(d => new BudgeValueWrapper(d)).ToList();
            UpdateCache(results);
            return results;
        }

        /// <summary>
        /// 按工作流实例ID和预算指标ID获取预算数据
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <param name="budgetIndicatorID"></param>
        /// <returns></returns>
        public IEnumerable<BudgeValueWrapper> GetBudgetValueByWFInstanceIDAndBudgetIndicatorID(string wfInstanceId, string budgetIndicatorID)
        {
            var objs = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, c => c.GetBudgetValueByWFInstanceIDAndBudgetIndicatorID(wfInstanceId, budgetIndicatorID), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());

            var results = objs.Select(d => new BudgeValueWrapper(d)).ToList();
            UpdateCache(results);
            return results;

        }
        /// <summary>
        /// 获取指定会计年度的预算任务ID
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public string GetBudgetTaskId(int year)
        {
            // The year is passed through and the id string is returned exactly as the service
            // gives it, with no wrapping or caching.
            var result = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, c => c.GetBudgetTaskId(year), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 查询预算簿
        /// </summary>
        /// <param name="year"></param>
        /// <param name="orgId"></param>
        /// <returns></returns>
        public IEnumerable<BudgeBook> GetBudgeBookFiscalYearOrg(int year, string orgId = null) 
        {
           // Budget books come back as plain BudgeBook records, neither wrapped nor placed in the
           // cache, so no change notifications are raised for them.
           var result = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, c => c.GetBudgeBookFiscalYearOrg(year, orgId), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>()); return result;
        }
        /// <summary>
        /// 保存预算簿
        /// </summary>
        /// <param name="budgeBooks"></param>
        /// <returns></returns>
        public bool SaveBudgeBook(IEnumerable<BudgeBook> budgeBooks) 
        {
           // The sequence is handed to the service as it stands, without the ToArray copy that the
           // task and value savers make.
           var result = Service.Utility.ChannelPoolWrapper<ApplicationServices.IBPMService>.Using("BPMService", 3, c => c.SaveBudgeBook(budgeBooks), new Service.Utility.ExceptionHit<Service.Utility.CYSqlFault>());
           return result;
        }
    }
}
