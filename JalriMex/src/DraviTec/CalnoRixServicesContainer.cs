/*
 * Holds two process-wide service containers, both created lazily under one shared lock. The
 * general one holds the cache and change services. The authorization one adds the authorization
 * wrapper manager and, for any other service type, falls back to the general container as its
 * parent.
 */
using System;
using System.ComponentModel.Design;
using JalriMex.ObjectBase;


namespace JalriMex.DraviTec
{
    public sealed class CalnoRixServicesContainer : ServiceContainer
    {
        private static CalnoRixServicesContainer generalServiceContainer;
        private static CalnoRixServicesContainer authServiceContainer;

        private CalnoRixServicesContainer():base()
        {
        }

        private CalnoRixServicesContainer(IServiceProvider parentProvider)
            : base(parentProvider)
        {
        }
        
        /// <summary>
        /// Runs once, when GeneralServiceContainer is first created. Calling it again makes
        /// ServiceContainer.AddService throw, because the type is already registered.
        /// </summary>
        public static void BuildServices()
        {
            // Reads GeneralServiceContainer while that getter may still be inside its lock; this
            // works because the field is assigned before BuildServices runs and the lock is
            // reentrant.
            GeneralServiceContainer.AddService(typeof(ICalnoRixCacheService), CalnoRixCacheService.ObjectCache);
            GeneralServiceContainer.AddService(typeof(ICalnoRixChangeService), new CalnoRixChangeService());
        }

        private static object syncObject = new Object();

        public static CalnoRixServicesContainer GeneralServiceContainer
        {
            get
            {
                if (generalServiceContainer == null)
                {
                    lock (syncObject)
                    {
                        if (generalServiceContainer == null)
                        {
                            // Assigning before BuildServices matters: BuildServices reads this
                            // property, and with the field still null the getter would construct
                            // another container and recurse.
                            generalServiceContainer = new CalnoRixServicesContainer();
                            BuildServices();
                        }
                    }
                }
                return generalServiceContainer;
            }
        }

        public static CalnoRixServicesContainer AuthorizationServiceContainer
        {
            get
            {
                if (authServiceContainer == null)
                {
                    lock (syncObject)
                    {
                        if (authServiceContainer == null)
                        {
                            // Built in a local and published only after its service is added, so a
                            // thread on the unlocked fast path never sees a container without that
                            // service.
                            CalnoRixServicesContainer container = new CalnoRixServicesContainer(GeneralServiceContainer);
                            container.AddService(typeof(IAuthorizationWrapperManager), AuthorizationWrapperManager.Manager);
                            authServiceContainer = container;
                        }
                    }
                }
                return authServiceContainer;
            }
        }
    }
}
