/*
 * Keeps one process-wide registry that maps a Type key to a single object instance. Callers
 * register an instance through Instance.AddConfigService and read it back with the static
 * GetConfigService<T>, which looks up typeof(T). Both paths go through the lazily created
 * singleton, and its creation and each insertion share one static lock.
 */
using System;
using System.Collections.Generic;

namespace JalriMex.Shared.ConfigManage
{
    /// <summary>
    /// 配置服务。
    /// </summary>
    public class ConfigService
    {
        /// <summary>
        /// Keys come from the Type passed to AddConfigService, and values are not checked against
        /// that type, so the cast in GetConfigService throws InvalidCastException when a stored
        /// object is not a T.
        /// </summary>
        private Dictionary<Type, object> configManager;

        private ConfigService()
        {
            this.configManager = new Dictionary<Type, object>();
        }

        /// <summary>
        /// 获取单一实例。
        /// </summary>
        public static ConfigService Instance
        {
            get
            {
                // The first check skips the lock once the instance exists, and the check inside
                // the lock makes two threads racing on first use create only one instance.
                if (ConfigService.configSer == null)
                {
                    lock (ConfigService.syncObj)
                    {
                        if (ConfigService.configSer == null)
                        {
                            ConfigService.configSer = new ConfigService();
                        }
                    }
                }

                return ConfigService.configSer;
            }
        }

        /// <summary>
        /// 获取指定配置服务对象。
        /// </summary>
        /// <typeparam name="T">配置服务类型。</typeparam>
        /// <returns>配置服务对象。</returns>
        public static T GetConfigService<T>()
        {
            object temp;
            if (ConfigService.Instance.configManager.TryGetValue(typeof(T), out temp))
            {
                return (T)temp;
            }

            // An unregistered type yields null for reference types and the zero value for value
            // types, not an exception.
            return default(T);
        }

        /// <summary>
        /// 添加配置服务。
        /// </summary>
        /// <param name="serviceType">服务类型。</param>
        /// <param name="serviceInstance">服务实例。</param>
        public void AddConfigService(Type serviceType, object serviceInstance)
        {
            // The first registration wins: a later call with the same type is ignored, so an
            // instance is never replaced.
            if (!this.configManager.ContainsKey(serviceType))
            {
                lock (ConfigService.syncObj)
                {
                    if (!this.configManager.ContainsKey(serviceType))
                    {
                        this.configManager.Add(serviceType, serviceInstance);
                    }
                }
            }
        }


        #region object sync

        private static object syncObj = new object();

        private static ConfigService configSer = null;

        #endregion

    }
}
