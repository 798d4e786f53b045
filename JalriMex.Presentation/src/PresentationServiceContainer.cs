using System;
using System.Collections.Generic;

namespace JalriMex.Presentation
{
    /// <summary>
    /// Holds one presentation service of each type for the whole application.
    /// </summary>
    public static class PresentationServiceContainer
    {
        private static Dictionary<Type, IPresentationService> services = new Dictionary<Type, IPresentationService>();

        /// <summary>
        /// Adds the service under its type T.
        /// </summary>
        /// <exception cref="PresentationServiceDuplicatedException">A service of type T was added before.</exception>
        public static void AddService<T>(T service) where T : IPresentationService
        {
            lock (services)
            {
                if (services.ContainsKey(typeof(T)))
                {
                    throw new PresentationServiceDuplicatedException(typeof(T) + " duplicated");
                }
                services.Add(typeof(T), service);
            }
        }

        /// <summary>
        /// Gets the service added under type T.
        /// </summary>
        /// <exception cref="PresentationServiceNotFoundException">No service of type T was added.</exception>
        public static T GetService<T>() where T : IPresentationService
        {
            IPresentationService service;
            lock (services)
            {
                if (!services.TryGetValue(typeof(T), out service))
                {
                    throw new PresentationServiceNotFoundException(typeof(T) + " not found");
                }
            }
            return (T)service;
        }
    }
}
