/*
 * Runs a caller's delegate against a pooled WCF channel for a named endpoint and retries on
 * transport failures. Using finds or lazily builds the ChannelPool for the name from the
 * channelPools section. It then takes a channel, calls the delegate and hands the channel to
 * Release on both success and failure. The pools are cached in a static dictionary. Because the
 * class is generic, each TChannel type gets its own dictionary, so one pool name used with two
 * contract types gives two separate pools.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;

namespace JalriMex.Service.Utility
{
    /// <summary>
    /// 通过通道池调用服务。池的名字对应配置节channelPools中的一项，
    /// 该项的endpointConfiguration是&lt;client&gt;中终结点的名字。
    /// </summary>
    public static class ChannelPoolWrapper<TChannel>
    {
        /// <summary>
        /// Guarded by locking on itself in GetPool. Entries are added there and never removed.
        /// </summary>
        private static readonly Dictionary<string, ChannelPool> pools = new Dictionary<string, ChannelPool>();

        /// <summary>
        /// 调用服务，通信失败时不重试
        /// </summary>
        public static TResult Using<TResult>(string poolName, Func<TChannel, TResult> func, params IExceptionHit[] hits)
        {
            // Zero retries means exactly one attempt, and the first failure is rethrown.
            return Using(poolName, 0, func, hits);
        }

        /// <summary>
        /// 调用服务。通信失败（CommunicationException、TimeoutException）最多重试retries次；
        /// 服务返回的错误不重试，直接抛给调用方
        /// </summary>
        public static TResult Using<TResult>(string poolName, int retries, Func<TChannel, TResult> func, params IExceptionHit[] hits)
        {
            ChannelPool pool = GetPool(poolName);
            // With retries = 2, a call that keeps timing out is tried at attempts 0, 1 and 2. The
            // third failure is rethrown because attempt 2 >= retries 2.
            for (int attempt = 0; ; attempt++)
            {
                TChannel channel = pool.Take();
                try
                {
                    TResult result = func(channel);
                    // On success the channel goes back through Release, which pools it only while
                    // it is still Opened.
                    pool.Release(channel);
                    return result;
                }
                catch (Exception exception)
                {
                    // 服务返回的错误（FaultException）不是通信失败，不重试
                    bool communication = (exception is CommunicationException && !(exception is FaultException)) || exception is TimeoutException;
                    // A channel hit by a transport failure is aborted first. Release then finds it
                    // no longer Opened and does not pool it.
                    if (communication)
                    {
                        ((ICommunicationObject)channel).Abort();
                    }
                    // A channel that failed for any other reason is released as it is, so if it is
                    // still Opened it can be reused.
                    pool.Release(channel);
                    // Rethrows on any non-transport exception, once the retries are used up, or
                    // when one of the caller's hits matches. Otherwise the loop takes another
                    // channel and tries again.
                    if (!communication || attempt >= retries || hits.Any(hit => hit.IsHit(exception)))
                    {
                        // A bare throw keeps the original exception and its stack trace.
                        throw;
                    }
                }
            }
        }

        private static ChannelPool GetPool(string poolName)
        {
            lock (pools)
            {
                ChannelPool pool;
                if (!pools.TryGetValue(poolName, out pool))
                {
                    // A missing section or pool entry throws before anything is cached, so a later
                    // call reads the configuration again.
                    var section = (ChannelPoolSection)Helper.GetSection(ChannelPoolSection.SectionName, typeof(ChannelPoolSection));
                    ChannelPoolSettings settings = section == null ? null : section.Pools[poolName];
                    if (settings == null)
                    {
                        throw new ConfigurationErrorsException("No channel pool " + poolName + " in section " + ChannelPoolSection.SectionName);
                    }
                    // The pool is built once per name and shared by all later callers of this
                    // TChannel.
                    pool = new ChannelPool(settings);
                    pools.Add(poolName, pool);
                }
                return pool;
            }
        }

        /// <summary>
        /// 一个池：同一终结点的通道，最多保留maxChannels个空闲通道。
        /// 每个通道用自己的ChannelFactory创建：Mono中断一个通道时会关闭创建它的工厂。
        /// </summary>
        private class ChannelPool
        {
            private readonly string endpointConfiguration;
            private readonly int maxChannels;
            /// <summary>
            /// A stack, so the most recently released channel is the first one reused.
            /// </summary>
            private readonly Stack<TChannel> idle = new Stack<TChannel>();

            public ChannelPool(ChannelPoolSettings settings)
            {
                endpointConfiguration = settings.EndpointConfiguration;
                maxChannels = settings.MaxChannels;
            }

            /// <summary>
            /// The lock covers only the pop. When the stack is empty, concurrent callers each build
            /// a new channel outside the lock.
            /// </summary>
            public TChannel Take()
            {
                lock (idle)
                {
                    if (idle.Count > 0)
                    {
                        return idle.Pop();
                    }
                }
                // Each new channel gets its own ChannelFactory built from the endpoint
                // configuration name. The channel is not opened here.
                return new ChannelFactory<TChannel>(endpointConfiguration).CreateChannel();
            }

            /// <summary>
            /// 打开着的通道放回池中，其余的（出错的、池已满的）中断
            /// </summary>
            public void Release(TChannel channel)
            {
                var communicationObject = (ICommunicationObject)channel;
                lock (idle)
                {
                    // maxChannels limits only how many idle channels are kept, not how many are in
                    // use at once. With maxChannels 0, nothing is ever kept.
                    if (communicationObject.State == CommunicationState.Opened && idle.Count < maxChannels)
                    {
                        idle.Push(channel);
                        return;
                    }
                }
                // Runs outside the lock for a channel that is not Opened or that does not fit in
                // the full stack.
                communicationObject.Abort();
            }
        }
    }
}
