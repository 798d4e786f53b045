/*
 * Contract for a cache of CalnoRixBase objects addressed by object type, cache key and ID, with
 * single and batch forms of Add and Remove.
 */
using System.Collections.Generic;

namespace JalriMex.ObjectBase
{
    /// <summary>
    /// 客户端对象缓存
    /// </summary>
    public interface ICalnoRixCacheService
    {
        void Add(CalnoRixBase item);
        void Add(IEnumerable<CalnoRixBase> items);
        void Remove(CalnoRixBase item);
        void Remove(IEnumerable<CalnoRixBase> items);
        CalnoRixBase Find(CalnoRixBase item);
        /// <summary>
        /// The three arguments match the ObjectType, CacheKey and ID that CalnoRixBase exposes.
        /// </summary>
        CalnoRixBase Find(CalnoRixType objType, long cacheKey, long id);
        void Clear(CalnoRixType objType, long cacheKey);
        bool Contains(CalnoRixBase item);
        bool IsLoaded(CalnoRixType objType, long cacheKey);
        bool IsLoaded(CalnoRixType objType, long cacheKey, string propName, object propValue);
        IEnumerable<CalnoRixBase> GetResult(CalnoRixType objType, long cacheKey);
    }
}
