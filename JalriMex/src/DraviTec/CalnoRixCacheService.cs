/*
 * Caches CalnoRixBase objects in containers obtained from CalnoRixCacheContainer.GetObjectCache
 * for each object type and cache key. It exposes add, remove, lookup and load checks through one
 * process-wide instance. Each operation resolves a container, either from the item's ObjectType
 * and CacheKey or from an explicit type and key, and then delegates to it. Matching inside a
 * container is by hash code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalriMex.ObjectBase;

namespace JalriMex.DraviTec
{
    public class CalnoRixCacheService : ICalnoRixCacheService
    {
        private static ICalnoRixCacheService objectCache;
        private static object syncObject = new Object();
        /// <summary>
        /// Lazily created singleton with a double check. BuildServices registers this same instance
        /// as the ICalnoRixCacheService.
        /// </summary>
        public static ICalnoRixCacheService ObjectCache
        {
            get 
            {
                if (objectCache == null)
                {
                    lock (syncObject)
                    {
                        if (objectCache == null)
                        {
                            objectCache = new CalnoRixCacheService();
                        }
                    }
                }
                return objectCache;
            }
        }

        /// <summary>
        /// Picks the container from the item's ObjectType and CacheKey; every item-based method
        /// below goes through here.
        /// </summary>
        private CalnoRixsContainer GetCahce(CalnoRixBase item)
        {
            long key = item.CacheKey;
            return CalnoRixCacheContainer.GetObjectCache(item.ObjectType, key);
        }

        public void Add(CalnoRixBase item)
        {
            CalnoRixsContainer cache = GetCahce(item);
            cache.Add(item);
        }

        /// <summary>
        /// Returns the argument itself, not the stored instance, when the container holds an entry
        /// with the same hash code; otherwise it returns null.
        /// </summary>
        public CalnoRixBase Find(CalnoRixBase item)
        {
            CalnoRixsContainer cache = GetCahce(item);
            if (cache.Contains(item))
            {
                return item;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Linear scan of the container's components; the first one whose ID equals id is returned,
        /// and null when none does or the container is empty.
        /// </summary>
        public CalnoRixBase Find(CalnoRixType objType, long cacheKey, long id)
        {
            CalnoRixsContainer cache = CalnoRixCacheContainer.GetObjectCache(objType, cacheKey);
            foreach (CalnoRixBase item in cache.Components)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }

        public void Remove(CalnoRixBase item)
        {
            CalnoRixsContainer cache = GetCahce(item);
            cache.Remove(item);
        }

        public void Clear(CalnoRixType objType, long cacheKey)
        {
            CalnoRixsContainer cache = CalnoRixCacheContainer.GetObjectCache(objType, cacheKey);
            cache.Clear();

        }

        /// <summary>
        /// Every item goes into the container chosen by the first item, whatever its own type or
        /// key; an empty sequence makes First throw InvalidOperationException before anything is
        /// added.
        /// </summary>
        public void Add(IEnumerable<CalnoRixBase> items)
        {
            CalnoRixsContainer cashContainer = GetCahce(items.First());
            foreach (CalnoRixBase subItem in items)
            {
                cashContainer.Add(subItem);
            }
        }

        /// <summary>
        /// As with Add, the first item's container receives every removal, and an empty sequence
        /// throws from First.
        /// </summary>
        public void Remove(IEnumerable<CalnoRixBase> items)
        {
            CalnoRixsContainer cashContainer = GetCahce(items.First());
            foreach (CalnoRixBase subItem in items)
            {
                cashContainer.Remove(subItem);
            }
        }

        public bool Contains(CalnoRixBase item)
        {
            CalnoRixsContainer cache = GetCahce(item);
            return cache.Contains(item);
        }

        /// <summary>
        /// True while the container holds at least one component; after Clear, or after a timed
        /// container's timer empties it, this reports false again.
        /// </summary>
        public bool IsLoaded(CalnoRixType objType, long cacheKey)
        {
            CalnoRixsContainer cache = CalnoRixCacheContainer.GetObjectCache(objType, cacheKey);
            return !cache.IsEmpty();
        }

        /// <summary>
        /// Deferred: Cast and the live component collection read the container when the caller
        /// enumerates, not when this returns.
        /// </summary>
        public IEnumerable<CalnoRixBase> GetResult(CalnoRixType objType, long cacheKey)
        {
            CalnoRixsContainer cache = CalnoRixCacheContainer.GetObjectCache(objType, cacheKey);
            return cache.Components.Cast<CalnoRixBase>();
        }


        /// <summary>
        /// propName must name a public instance property on each component's runtime type. Values
        /// compare with object.Equals, so a null propValue matches a null property value, while a
        /// boxed int 5 does not match a boxed long 5.
        /// </summary>
        public bool IsLoaded(CalnoRixType objType, long cacheKey, string propName, object propValue)
        {
            CalnoRixsContainer cache = CalnoRixCacheContainer.GetObjectCache(objType, cacheKey);
            foreach (var item in cache.Components)
            {
                PropertyInfo prop = item.GetType().GetProperty(propName);
                var v = prop.GetValue(item, null);
                if (object.Equals(v, propValue))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
