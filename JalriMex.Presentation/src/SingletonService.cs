/*
 * Keeps at most one instance per Type key in a dictionary, and builds it with new T(), a caller's
 * factory, or Activator on a derived type. Each Create overload does the check-then-add under a
 * lock on this and throws ArgumentException if the key is already taken. AddSingleton hooks the
 * instance's public Disposed event, if the key type has one, so an instance that disposes itself
 * drops out of the dictionary and can be created again. Dispose(true) unhooks and disposes every
 * IDisposable entry, then sets the dictionary to null, so no other member may be called
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace JalriMex.Presentation
{
    /// <summary>
    /// 页面展示单例服务。
    /// </summary>
    public class SingletonService : IPresentationService, IDisposable
    {
        /// <summary>
        /// Key is typeof(T) for the parameterless and factory overloads, but the runtime type
        /// passed in for the Type overloads, so a Get must use the same form of key as the Create
        /// that stored the instance.
        /// </summary>
        private Dictionary<Type, object> objects;
        /// <summary>
        /// Set by Dispose so that Disposed events raised while it walks the dictionary do not
        /// remove entries mid-enumeration.
        /// </summary>
        private bool isDisposing;

        /// <summary>
        /// 实例化“SingletonService”类的新实例
        /// </summary>
        public SingletonService()
        {
            objects = new Dictionary<Type, object>();
        }

        /// <summary>
        /// 判断展示设备里是否包含指定类型的单例。
        /// </summary>
        /// <typeparam name="T">指定的页面展示服务类型。</typeparam>
        /// <returns>
        /// 如果展示设备中已存在指定类型的单例，如果为 true；否则为 false。
        /// </returns>
        public bool ContainsSingleton<T>()
        {
            return objects.ContainsKey(typeof(T));
        }

        /// <summary>
        /// 判断展示设备里是否包含指定类型的单例。
        /// </summary>
        /// <param name="type">指定的页面展示服务类型。</param>
        /// <returns>
        /// 如果展示设备中已存在指定类型的单例，如果为 true；否则为 false。
        /// </returns>
        public bool ContainsSingleton(Type type)
        {
            return objects.ContainsKey(type);
        }

        /// <summary>
        /// 创建指定类型的页面展示服务单例。
        /// </summary>
        /// <typeparam name="T">指定的页面展示服务类型。</typeparam>
        /// <returns>
        /// 指定类型的页面展示服务单例。
        /// </returns>
        public T CreateSingleton<T>() where T : new()
        {
            Type type = typeof(T);
            // Double-checked: the cheap unlocked test skips the lock when the key already exists,
            // and the locked re-test keeps two threads from both building an instance.
            if (!objects.ContainsKey(type))
            {
                lock (this)
                {
                    if (!objects.ContainsKey(type))
                    {
                        T t = new T();
                        this.AddSingleton(t, type);
                        return t;
                    }
                }
            }
            // Reached when either test finds the key, so a second Create for the same key fails
            // instead of returning the existing instance.
            throw new ArgumentException(type + " duplicated");
        }

        /// <summary>
        /// 根据指定类型创建页面展示服务单例。
        /// </summary>
        /// <typeparam name="T">指定的页面展示服务类型。</typeparam>
        /// <param name="creator">指定的页面展示服务单例创建器。</param>
        /// <returns>
        /// 指定类型的页面展示服务单例。
        /// </returns>
        public T CreateSingleton<T>(Func<T> creator)
        {
            Type type = typeof(T);
            if (!objects.ContainsKey(type))
            {
                lock (this)
                {
                    if (!objects.ContainsKey(type))
                    {
                        // The factory runs inside the lock, so a slow or re-entrant creator holds
                        // up every other Create on this service.
                        T t = creator.Invoke();
                        this.AddSingleton(t, type);
                        return t;
                    }
                }
            }
            throw new ArgumentException(type + " duplicated");
        }

        /// <summary>
        /// 创建指定派生类型的页面展示服务单例。
        /// </summary>
        /// <typeparam name="T">指定的页面展示服务类型。</typeparam>
        /// <param name="type">继承自指定页面展示服务类型的派生类型。</param>
        /// <returns>
        /// 指定类型的页面展示服务单例。
        /// </returns>
        /// <exception cref="System.ArgumentException">type is not derived from generic T.</exception>
        public T CreateSingleton<T>(Type type)
        {
            Type baseType = typeof(T);
            // IsSubclassOf is false when type equals T, so passing typeof(T) itself is rejected
            // here.
            if (!type.IsSubclassOf(baseType))
            {
                throw new ArgumentException(String.Format("{0} is not derived from generic {1}.", type.Name, baseType.Name));
            }
            if (!objects.ContainsKey(type))
            {
                lock (this)
                {
                    if (!objects.ContainsKey(type))
                    {
                        // Needs a public parameterless constructor on type; the cast to T succeeds
                        // because of the subclass check above.
                        T t = (T)Activator.CreateInstance(type);
                        this.AddSingleton(t, type);
                        return t;
                    }
                }
            }
            throw new ArgumentException(type + " duplicated");
        }

        /// <summary>
        /// 获取指定类型的页面展示服务单例。
        /// </summary>
        /// <typeparam name="T">指定的页面展示服务类型。</typeparam>
        /// <returns>
        /// 指定类型的页面展示服务单例。如果展示设备里不存在指定类型的单例，则为null。
        /// </returns>
        public T GetSingleton<T>()
        {
            Type type = typeof(T);
            if (objects.ContainsKey(type))
            {
                return (T)objects[type];
            }
            // A missing key gives default(T): null for reference types, zero or empty for value
            // types.
            return default(T);
        }

        /// <summary>
        /// 获取指定派生类型的页面展示服务单例。
        /// </summary>
        /// <typeparam name="T">指定的页面展示服务类型。</typeparam>
        /// <param name="type">继承自指定页面展示服务类型的派生类型。</param>
        /// <returns>
        /// 指定类型的页面展示服务单例。如果展示设备里不存在指定类型的单例，则为null。
        /// </returns>
        /// <exception cref="System.ArgumentException">type is not derived from generic T.</exception>
        public T GetSingleton<T>(Type type)
        {
            Type baseType = typeof(T);
            if (!type.IsSubclassOf(baseType))
            {
                throw new ArgumentException(String.Format("{0} is not derived from generic {1}.", type.Name, baseType.Name));
            }
            if (objects.ContainsKey(type))
            {
                return (T)objects[type];
            }
            return default(T);
        }

        private void AddSingleton<T>(T obj, Type type)
        {
            // The Disposed event is looked up on the key type, not always the runtime type, so a
            // key type without that event leaves the instance unhooked.
            objects.Add(type, obj);

            EventInfo eventInfo = type.GetEvent("Disposed");
            if (eventInfo != null)
            {
                eventInfo.AddEventHandler(obj, new EventHandler(SingletonControlDisposed));
            }
        }

        void SingletonControlDisposed(object sender, EventArgs e)
        {
            // The loop matches by reference rather than by sender.GetType(), because the entry may
            // have been stored under a base type.
            if (!isDisposing)
            {
                // Removal looks up the key the instance was registered under, which may be a base
                // type rather than its runtime type.
                Type key = null;
                foreach (var pair in objects)
                {
                    if (ReferenceEquals(pair.Value, sender))
                    {
                        key = pair.Key;
                        break;
                    }
                }
                if (key != null)
                {
                    objects.Remove(key);
                }
            }
        }

        /// <summary>
        /// Runs only when Dispose() was never called; Dispose(false) does not touch the stored
        /// instances.
        /// </summary>
        ~SingletonService()
        {
            Dispose(false);
        }

        /// <summary>
        /// 释放此页面展示单例服务占用的所有资源。
        /// </summary>
        /// <param name="disposing">
        /// true为释放托管和非托管资源；false仅释放非托管资源。
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            this.isDisposing = disposing;
            // The null test makes a second Dispose() a no-op.
            if (disposing && objects != null)
            {
                foreach (var item in objects.Keys)
                {
                    var obj = objects[item];
                    var disposable = obj as IDisposable;
                    if (disposable != null)
                    {
                        EventInfo eventInfo = item.GetEvent("Disposed");
                        if (eventInfo != null)
                        {
                            // A new delegate on the same target and method compares equal to the
                            // one added in AddSingleton, so this removes the original handler.
                            eventInfo.RemoveEventHandler(obj, new EventHandler(SingletonControlDisposed));
                        }

                        disposable.Dispose();
                        disposable = null;
                    }

                    obj = null;
                }

                // Entries that are not IDisposable are only dropped from the dictionary, never
                // cleaned up.
                objects.Clear();
                objects = null;
            }
        }
        /// <summary>
        /// 释放此页面展示单例服务占用的所有资源。
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Finalization is skipped because every entry has already been released above.
            GC.SuppressFinalize(this);
        }
    }
}
