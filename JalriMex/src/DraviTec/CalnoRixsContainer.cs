/*
 * Implements IContainer as an in-memory cache of components keyed by each component's hash code,
 * with access guarded by locking the dictionary. Adding a component gives it a site whose service
 * lookups go to the service container passed in at construction. Removing a component clears that
 * site. A DependOnTime container also runs a timer that empties it every three minutes, starting
 * at once. Components wraps the same dictionary rather than a snapshot, so counts, indexing and
 * enumeration reflect later changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading;
using JalriMex.ObjectBase;

namespace JalriMex.DraviTec
{
    public class CalnoRixsContainer:IContainer,IDisposable
    {
        protected IServiceContainer serviceContainer;
        /// <summary>
        /// Site handed to each added component; service requests are forwarded to the owning
        /// container's serviceContainer.
        /// </summary>
        private class CalnoRixSite : ISite
        {
            private CalnoRixsContainer container;
            private IComponent component;

            public CalnoRixSite(CalnoRixsContainer container, IComponent component)
            {
                this.container = container;
                this.component = component;
            }

            IComponent ISite.Component
            {
                get
                {
                    return component;
                }
            }

            IContainer ISite.Container
            {
                get
                {
                    return container;
                }
            }

            bool ISite.DesignMode
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Name reports the component's ToString and ignores assignments.
            /// </summary>
            string ISite.Name
            {
                get
                {
                    return component.ToString();
                }
                set
                {
                }
            }

            object IServiceProvider.GetService(Type serviceType)
            {
                return container.serviceContainer.GetService(serviceType);
            }
        }
        /// <summary>
        /// Live view over the owner's dictionary: the base gets an empty array, and Count,
        /// enumeration, indexing and CopyTo read innerList each time.
        /// </summary>
        private class CYComponentCollection : ComponentCollection
        {
            private CalnoRixsContainer container;
            private static IComponent[] emptyComponents = new IComponent[0];       
            public CYComponentCollection(CalnoRixsContainer container)
                : base(emptyComponents)
            {
                this.container = container;
            }
            public override int Count
            {
                get
                {
                    return container.innerList.Count;
                }
            }
            public override IEnumerator GetEnumerator()
            {
                return container.innerList.Values.GetEnumerator();
            }
            /// <summary>
            /// Walks the dictionary values counting down, so lookup is linear; index 2 returns the
            /// third value in dictionary enumeration order. A negative index passes the check and
            /// never reaches zero, so null is returned.
            /// </summary>
            public override IComponent this[int index]
            {
                get
                {
                    if (index >= Count)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    foreach (IComponent component in container.innerList.Values)
                    {
                        if (index-- == 0)
                        {
                            return component;
                        }
                    }
                    return null;
                }
            }
            /// <summary>
            /// Copies in dictionary order from index onward; array needs Count free slots past
            /// index.
            /// </summary>
            public void CopyTo(IComponent[] array, int index)
            {
                foreach (IComponent component in container.innerList.Values)
                {
                    array[index++] = component;
                }
            }
        }
        #region container


        private System.Threading.Timer timer;
        /// <summary>
        /// Key is the component's GetHashCode, so two components with equal hash codes occupy one
        /// slot.
        /// </summary>
        protected Dictionary<int,IComponent> innerList = new Dictionary<int,IComponent>();

        private CacheType cacheType = CacheType.DependOnTime;

        public CalnoRixsContainer(IServiceContainer serviceContainer,CacheType type)
        {
            this.serviceContainer = serviceContainer;
            cacheType = type;
            if (cacheType == CacheType.DependOnTime)
            {
                // Due time 0 makes the first callback fire immediately, then every 180000 ms.
                timer = new Timer(new TimerCallback(TimerSplash), null, 0, 3 * 60 * 1000); 
            }
        }

        /// <summary>
        /// Timer callback: checks emptiness before and after taking the lock on this, so an empty
        /// container skips the lock entirely.
        /// </summary>
        private void TimerSplash(object obj)
        {
            
            if (!IsEmpty())
            {
                lock (this)
                {
                    if (!IsEmpty())
                    {
                        Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Locks innerList as Add and Remove do; the components' Site properties are left as they are.
        /// </summary>
        public void Clear()
        {
            lock (innerList)
            {
                innerList.Clear();
            }
        }

        public bool Contains(IComponent component)
        {
            bool Exist = false;
            lock (innerList)
            {
                // Membership is by hash code only, so another object with the same hash code
                // counts as contained.
                Exist = innerList.ContainsKey(component.GetHashCode());
            }
            return Exist;
        }

        public bool IsEmpty()
        {
            bool isempty = false;
            lock (innerList)
            {
                isempty = innerList.Count == 0;
            }
            return isempty;
        }

        protected IComponent Find(Func<IComponent, bool> findDelgate)
        {
            IComponent foundComponent = null;
            lock (innerList)
            {
                foundComponent = innerList.Values.FirstOrDefault(findDelgate);
            }
            return foundComponent;
        }

        /// <summary>
        /// name is ignored; the call goes through IContainer.Add to the single-argument Add, and
        /// the nested lock on innerList is reentrant.
        /// </summary>
        public void Add(IComponent component, string name)
        {
            lock (innerList)
            {
                ((IContainer)this).Add(component);
            }
        }

        public void Add(IComponent component)
        {
            lock (innerList)
            {
                // Indexer assignment replaces any earlier component with the same hash code
                // instead of throwing; the replaced one keeps its site.
                innerList[component.GetHashCode()] = component;
                component.Site = new CalnoRixSite(this, component);
            }
        }

        public ComponentCollection Components
        {
            get
            {
                return new CYComponentCollection(this);
            }
        }

        public void Remove(IComponent component)
        {
            lock (innerList)
            {
                // Site is cleared only when an entry with this hash code existed and was removed.
                if (innerList.Remove(component.GetHashCode()))
                {
                    component.Site = null;
                }
            }
        }

        #endregion
        #region IDisposable 成员

        /// <summary>
        /// timer is null when the cache type is not DependOnTime; there is then no timer to stop.
        /// </summary>
        void IDisposable.Dispose()
        {
            innerList.Clear();
            if (timer != null) timer.Dispose();
        }

        #endregion
    }
}
