/*
 * Forwards contract, contract item and payment operations to a remote BPM service and returns what
 * the service returns. Every call goes through ChannelPoolWrapper<IBPMService>.Using with the
 * "BPMService" name, the value 3, a lambda that makes the channel call, and an ExceptionHit for
 * CYSqlFault. Paged queries read the row count through a local variable and then copy it to the
 * out parameter total. The three lookups by workflow instance also wrap each record and sync the
 * wrappers into the cache service. That sync raises added or changed notifications on the change
 * service before the wrappers are returned. The cache and the change service are fetched from the
 * service provider each time they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.ApplicationServices;
using JalriMex.Service.Utility;
using JalriMex.ObjectBase;
using JalriMex.DraviTec;

namespace JalriMex.RennoVel
{
    /// <summary>
    /// 合同管理器
    /// </summary>
    public class ContractManager : IContractManager
    {
        /// <summary>
        /// Set once by the private constructor. Every service this class uses, including the cache
        /// and the change service, is resolved through it.
        /// </summary>
        private IServiceProvider serviceProvider;
        /// <summary>
        /// The single shared instance. It is written only inside the lock in Manager and is never
        /// reset.
        /// </summary>
        private static ContractManager manager;
        /// <summary>
        /// A static lock object used only by Manager, so that construction of the instance is
        /// serialized.
        /// </summary>
        private static object syncObj = new object();

        /// <summary>
        /// The constructor is private, so the Manager property is the only way to get an instance.
        /// </summary>
        private ContractManager(IServiceProvider sProvider)
        {
            this.serviceProvider = sProvider;
        }

        #region IContractManager 成员

        /// <summary>
        /// Lazily created singleton with double-checked locking. The outer null test avoids taking
        /// the lock once the instance exists; the inner test stops a second thread that waited on
        /// the lock from building another instance. It is always bound to
        /// CalnoRixServicesContainer.GeneralServiceContainer.
        /// </summary>
        public static ContractManager Manager
        {
            get
            {
                if (manager == null)
                {
                    lock (syncObj)
                    {
                        if (manager == null)
                            manager = new ContractManager(CalnoRixServicesContainer.GeneralServiceContainer);
                    }
                }
                return manager;
            }
        }

        /// <summary>
        /// Resolves a service by its type and casts the result to T. If the provider returns an
        /// object of another type, the cast throws InvalidCastException. Nothing is cached here, so
        /// each call asks the provider again.
        /// </summary>
        private T GetService<T>()
        {
            return (T)serviceProvider.GetService(typeof(T));
        }

        /// <summary>
        /// Resolved again on every read. Inside the UpdateCache and DeleteObjsCache lambdas, that
        /// means one lookup for each item, made from parallel worker threads.
        /// </summary>
        private ICalnoRixChangeService ChangeService
        {
            get 
            {
                return this.GetService<ICalnoRixChangeService>();
            }
        }

        private ICalnoRixCacheService Cache
        {
            get 
            {
                return this.GetService<ICalnoRixCacheService>();
            }
        }

        /// <summary>
        /// Runs in two passes, and the first one finishes before the second starts, because ForAll
        /// blocks until all items are processed. Pass one adds each item the cache does not yet
        /// contain and raises OnComponentAdded for it. Pass two raises OnComponentChanged for each
        /// item the cache now contains, which includes the ones just added. Example: three items,
        /// one already cached. Pass one gives two Add calls and two added events; pass two gives
        /// three changed events. Items run in parallel, so the order of events across items is not
        /// defined. Contains and Add are separate calls on the cache.
        /// </summary>
        private void UpdateCache(IEnumerable<CalnoRixBase> objs)
        {
            objs
            .AsParallel()
            .Where(item => !Cache.Contains(item))
            .ForAll(
                item=>
                {
                    Cache.Add(item);
                    this.ChangeService.OnComponentAdded(item);
                }
            );
            // This pass enumerates objs again. The wrapper queries here pass in a list, so it sees
            // the same instances as the first pass.
            objs
            .AsParallel()
            .Where(item => Cache.Contains(item))
            .ForAll(
                item =>
                {
                    // Only the item is supplied; the other three arguments are passed as null.
                    this.ChangeService.OnComponentChanged(item,null,null,null);
                }
            );
        }

        /// <summary>
        /// Removes each cached item from the cache and raises OnComponentRemoved for it. Items the
        /// cache does not contain are skipped without an event. The work runs in parallel, so the
        /// order of removals is not defined.
        /// </summary>
        private void DeleteObjsCache(IEnumerable<CalnoRixBase> objs)
        {
            objs
            .AsParallel()
            .Where(item => Cache.Contains(item))
            .ForAll(
                item =>
                {
                    Cache.Remove(item);
                    ChangeService.OnComponentRemoved(item);
                }
            );
        }

        /// <summary>
        /// C# does not allow an out parameter to be used inside a lambda, so the channel call
        /// writes into the captured local count. Once Using returns, count is copied into total. If
        /// the lambda never runs, total stays 0.
        /// </summary>
        public IEnumerable<Contract> GetPageContracts(int limit, int startRow, string dir, string sort, out int total)
        {
            int count = 0;
            // The service result is returned as is; this method neither wraps it nor touches the
            // cache.
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetPageContracts(limit, startRow, dir, sort, out count),
                new ExceptionHit<CYSqlFault>()
                );
            total = count;
            return result;
        }

        /// <summary>
        /// A single-record lookup by id that returns whatever the service gives back. No cache is
        /// involved.
        /// </summary>
        public Contract GetContractByID(string id)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetContractByID(id),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public Contract GetContractByCode(string code, int status)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetContractByCode(code, status),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public Contract GetContractByContractCode(string contractCode)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetContractByContractCode(contractCode),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        /// <summary>
        /// Paged lookup by code and status. It uses the same count-to-total hand-off as
        /// GetPageContracts, because the out parameter cannot be captured by the lambda.
        /// </summary>
        public IEnumerable<Contract> GetContractsByCode(string code, int status, int limit, int startRow, string dir, string sort, out int total)
        {
            int count = 0;
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetContractsByCode(code, status, limit, startRow, dir, sort, out count),
                new ExceptionHit<CYSqlFault>()
                );
            total = count;
            return result;
        }

        /// <summary>
        /// Returns the service's answer for whether the code exists. No local check is made.
        /// </summary>
        public bool ExistCode(string code)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.ExistCode(code),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        /// <summary>
        /// The contract is passed to the service unchanged, and the int result comes straight back
        /// from it.
        /// </summary>
        public int AddContract(Contract conract)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.AddContract(conract),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        /// <summary>
        /// ids is passed as a single string and is not split here. The service decides what the
        /// string format means.
        /// </summary>
        public int DeleteContract(string ids)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.DeleteContract(ids),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public int UpdateContract(Contract contract)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.UpdateContract(contract),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public int ReleaseContract(string ids)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.ReleaseContract(ids),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        /// <summary>
        /// Paged lookup of the items of one contract. It copies count into total in the same way as
        /// the other paged queries.
        /// </summary>
        public IEnumerable<ContractItem> GetContractItemByContractID(string id, int limit, int startRow, string dir, string sort, out int total)
        {
            int count = 0;
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetContractItemByContractID(id, limit, startRow, dir, sort, out count),
                new ExceptionHit<CYSqlFault>()
                );
            total = count;
            return result;
        }

        public int AddContractItem(ContractItem item)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.AddContractItem(item),
                 new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public int DeleteContractItem(string ids)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.DeleteContractItem(ids),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public int UpdateContractItem(ContractItem item)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.UpdateContractItem(item),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        /// <summary>
        /// Passes the item id and the amount straight through and returns the service's bool.
        /// </summary>
        public bool PayMentContractItem(string contractItemID, decimal paymoney)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.PayMentContractItem(contractItemID, paymoney),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public int AddPayment(ContractPayment payment)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.AddPayment(payment),
                 new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        /// <summary>
        /// Returns the payments of one contract as the service returns them, with no wrapping and
        /// no cache update.
        /// </summary>
        public IEnumerable<ContractPayment> GetContractPayMents(string contractId)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetContractPayMents(contractId),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public IEnumerable<ContractPaymentItem> GetContractPayMentItems(string contractPayMentID)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetContractPayMentItems(contractPayMentID),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public int ContractPayment(ContractPayment payment)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.ContractPayment(payment),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        public int DeletePayment(string id)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.DeletePayment(id),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        /// <summary>
        /// Unlike the plain lookups, the records are wrapped and synced to the cache before they
        /// are returned. If the service returns null, Select throws ArgumentNullException.
        /// </summary>
        public IEnumerable<JalriMex.BPMObjectWrapper.ContractWrapper> GetContractByWFInstanceID(string wfInstanceId)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetContractByWFInstanceID(wfInstanceId),
                new ExceptionHit<CYSqlFault>()
                );
            // The wrappers are built once into a list. UpdateCache enumerates it twice and the
            // caller may enumerate it again, and all of them see the same ContractWrapper
            // instances.
            var resultWrapper = result.Select(d => new JalriMex.BPMObjectWrapper.ContractWrapper(d)).ToList();
            // The cache sync completes before the return, so callers receive wrappers that are
            // already in the cache and have already had their notifications raised.
            this.UpdateCache(resultWrapper);
            return resultWrapper;
        }

        public IEnumerable<ContractPaymentItem> GetPaymentItemsByContractID(string id)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetPaymentItemsByContractID(id),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        /// <summary>
        /// Wraps the payments once, as GetContractByWFInstanceID does, and syncs them to the cache.
        /// </summary>
        public IEnumerable<JalriMex.BPMObjectWrapper.ContractPaymentWrapper> GetContractPaymentByWFInstanceID(string wfInstanceId)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetContractPaymentByWFInstanceID(wfInstanceId),
                new ExceptionHit<CYSqlFault>()
                );
            // The wrapper list is materialized once, so both UpdateCache passes and the caller see
            // the same instances. If result is null, Select throws ArgumentNullException.
            var resultWrapper = result.Select(d => new JalriMex.BPMObjectWrapper.ContractPaymentWrapper(d)).ToList();
            // Raises added events for new payments and then changed events for every payment in
            // the list, as described at UpdateCache.
            this.UpdateCache(resultWrapper);
            return resultWrapper;
        }

        /// <summary>
        /// Same pattern for payment items: the wrappers are built once into a list.
        /// </summary>
        public IEnumerable<JalriMex.BPMObjectWrapper.ContractPaymentItemWrapper> GetContractPaymentItemByWFInstanceID(string wfInstanceId)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.GetContractPaymentItemByWFInstanceID(wfInstanceId),
                new ExceptionHit<JalriMex.Service.Utility.CYSqlFault>()
                );
            // As with the other wrapper lookups, ToList builds each ContractPaymentItemWrapper
            // exactly once.
            var resultWrapper = result.Select(d => new JalriMex.BPMObjectWrapper.ContractPaymentItemWrapper(d)).ToList();
            this.UpdateCache(resultWrapper);
            return resultWrapper;
        }

        /// <summary>
        /// Returns the service's result directly. The cache is not touched here.
        /// </summary>
        public int DeletePaymentItem(string id)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                3,
                channel => channel.DeletePaymentItem(id),
                new ExceptionHit<CYSqlFault>()
                );
            return result;
        }

        #endregion
    }
}
