using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.DraviTec;
using JalriMex.ObjectBase;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>015's object cache and change notifications, through the services its managers resolve.</summary>
    public class ClientTests
    {
        [Fact]
        public void WrappersCachedAndRemovedAsTheManagersDoRaiseTheirEvents()
        {
            // The services as BPMManager, WFManager and Budget/ContractManager look them up.
            var services = CalnoRixServicesContainer.GeneralServiceContainer;
            var cache = (ICalnoRixCacheService)services.GetService(typeof(ICalnoRixCacheService));
            var changes = (ICalnoRixChangeService)services.GetService(typeof(ICalnoRixChangeService));
            var added = new List<IComponent>();
            var removed = new List<IComponent>();
            changes.ComponentAdded += (s, e) => added.Add(e.Component);
            changes.ComponentRemoved += (s, e) => removed.Add(e.Component);

            var template = new WFTemplateWrapper(new WFTemplate());
            var org = new CYOrgWrapper(new CYOrg());
            var items = new CalnoRixBase[] { template, org };
            // A new container clears itself once at once (then every 3 minutes): let that pass.
            foreach (var item in items)
            {
                cache.IsLoaded(item.ObjectType, item.CacheKey);
            }
            Thread.Sleep(500);

            // UpdateCache's steps.
            foreach (var item in items)
            {
                if (!cache.Contains(item))
                {
                    cache.Add(item);
                    changes.OnComponentAdded(item);
                }
            }
            Assert.Equal(items, added);
            Assert.True(cache.IsLoaded(CalnoRixType.WFTemplate, template.CacheKey));
            Assert.Contains(template, cache.GetResult(CalnoRixType.WFTemplate, template.CacheKey));
            Assert.Same(org, cache.Find(CalnoRixType.CYOrg, org.CacheKey, org.ID));
            // An organisation is kept with the authorization services.
            Assert.Same(AuthorizationWrapperManager.Manager, org.Site.GetService(typeof(IAuthorizationWrapperManager)));

            // DeleteObjsCache's steps.
            foreach (var item in items)
            {
                if (cache.Contains(item))
                {
                    cache.Remove(item);
                    changes.OnComponentRemoved(item);
                }
            }
            Assert.Equal(items, removed);
            Assert.False(cache.Contains(template));
            Assert.Null(org.Site);
        }

        [Fact]
        public void EachTypeAndKeyHasItsOwnContainerAndAnyContainerDisposes()
        {
            // Two keys whose "type_key" strings have the same hash code.
            var seen = new Dictionary<int, long>();
            long key = 0, other;
            for (; ; key++)
            {
                int hash = (((int)CalnoRixType.WFTemplate).ToString() + "_" + key.ToString()).GetHashCode();
                if (seen.TryGetValue(hash, out other)) break;
                seen[hash] = key;
            }
            Assert.NotSame(CalnoRixCacheContainer.GetObjectCache(CalnoRixType.WFTemplate, other), CalnoRixCacheContainer.GetObjectCache(CalnoRixType.WFTemplate, key));

            // A container that is not emptied on a timer has no timer to stop.
            ((System.IDisposable)new CalnoRixsContainer(CalnoRixServicesContainer.GeneralServiceContainer, CacheType.None)).Dispose();
        }
    }
}
