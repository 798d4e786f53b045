/*
 * Debounces repeated requests: each Start names a timer by category type and name, and the latest
 * callback runs once that timer goes dueTime milliseconds without another Start. The first Start
 * for a key creates a Value holding a one-shot System.Threading.Timer; later Starts call Update,
 * which replaces the callback and pushes the due time back, or, after maxReduce updates, makes it
 * fire at once. When the timer fires, Value.Invoke resets the counters, removes the entry from its
 * category dictionary if no Update arrived since the last firing, and runs the callback on a
 * thread-pool thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalriMex.Shared
{
    /// <summary>
    /// 降噪计时器，主要解决频繁请求后台而造成的资源浪费问题。当某时间点，计时器被一直刷新延时时，停止刷新转由固定触发操作.
    /// <para>
    /// 通过静态方法 <see cref="Start(Type,string,long,Action)"/> 创建一个计时器,如果该计时器已经启动并已经执行过了指定的操作(即已经无效了), 将一个返回复位降噪计时器效果. 
    /// 否则, 启动定时器, 参数dueTime指定的时间之前反复降低噪音, 当指定时间到来(无继续被Start方法停止计时器)后将执行指定的动作.
    /// </para>
    /// </summary>
    public class ReduceTimer
    {
        private static ReduceTimer instance = new ReduceTimer();

        private object categoriesLock;
        /// <summary>
        /// The outer key is the category type and the inner key the timer name, so the same name
        /// under two types gives two independent timers.
        /// </summary>
        private Dictionary<Type, Dictionary<string, Value>> timerCategories;


        private ReduceTimer()
        {
            categoriesLock = new object();
            timerCategories = new Dictionary<Type, Dictionary<string, Value>>(30);
        }


        /// <summary>
        /// 启动计时器。并根据方法参数执行降噪操作。
        /// </summary>
        /// <param name="type">计时器类别类型</param>
        /// <param name="name">计时器名称</param>
        /// <param name="dueTime">多长时间后执行指定的操作</param>
        /// <param name="callback">降噪操作</param>
        public static void Start(Type type, string name, long dueTime, Action callback)
        {
            Start(type, name, dueTime, 0, callback);
        }

        /// <summary>
        /// 启动计时器。并根据方法参数执行降噪操作。
        /// </summary>
        /// <param name="type">计时器类别类型</param>
        /// <param name="name">计时器名称</param>
        /// <param name="dueTime">多长时间后执行指定的操作</param>
        /// <param name="maxReduce">最大忽略刷新次数，当计时器启动次数超过该值后忽略刷新操作，直至触发操作被执行时复位</param>
        /// <param name="callback">降噪操作</param>
        public static void Start(Type type, string name, long dueTime, int maxReduce, Action callback)
        {
            // Wraps the delegate in a Callback so the timer code runs parameterless and
            // state-carrying callbacks alike through ICallback.
            instance.StartTimerValue(type, name, dueTime, maxReduce, new Callback(callback));
        }

        /// <summary>
        /// 启动计时器。并根据方法参数执行降噪操作。
        /// </summary>
        /// <param name="type">计时器类别类型</param>
        /// <param name="name">计时器名称</param>
        /// <param name="dueTime">多长时间后执行指定的操作</param>
        /// <param name="callback">降噪操作</param>
        /// <param name="state">降噪操作参数</param>
        public static void Start<T>(Type type, string name, long dueTime, Action<T> callback, T state)
        {
            Start(type, name, dueTime, 0, callback, state);
        }

        /// <summary>
        /// 启动计时器。并根据方法参数执行降噪操作。
        /// </summary>
        /// <param name="type">计时器类别类型</param>
        /// <param name="name">计时器名称</param>
        /// <param name="dueTime">多长时间后执行指定的操作</param>
        /// <param name="maxReduce">最大忽略刷新次数，当计时器启动次数超过该值后忽略刷新操作，直至触发操作被执行时复位</param>
        /// <param name="callback">降噪操作</param>
        /// <param name="state">降噪操作参数</param>
        public static void Start<T>(Type type, string name, long dueTime, int maxReduce, Action<T> callback, T state)
        {
            instance.StartTimerValue(type, name, dueTime, maxReduce, new Callback<T>(callback, state));
        }


        private void StartTimerValue(Type type, string name, long dueTime, int maxReduce, ICallback callback)
        {
            Dictionary<string, Value> timers = EnsureTypeCategory(type);
            Value timerValue;
            lock (timers)
            {
                // Update always returns true, so an existing entry is rescheduled and no new timer
                // is made; the lock on the category dictionary keeps a concurrent Start from
                // adding the same name twice.
                if (timers.TryGetValue(name, out timerValue) && timerValue.Update(dueTime, maxReduce, callback))
                {
                    return;
                }

                timerValue = new Value(dueTime, callback);
                // The entry removes itself when it fires without having been updated, so the next
                // Start for that name builds a new Value.
                timerValue.Remove += () =>
                {
                    //从字典中移除当前计时器
                    lock (timers)
                    {
                        timers.Remove(name);
                    }
                };
                timers.Add(name, timerValue);
            }
        }

        private Dictionary<string, Value> EnsureTypeCategory(Type type)
        {
            // Checked again under the lock so that racing callers add the category only once.
            if (!timerCategories.ContainsKey(type))
            {
                lock (categoriesLock)
                {
                    if (!timerCategories.ContainsKey(type))
                        timerCategories.Add(type, new Dictionary<string, Value>(200));
                }
            }
            return timerCategories[type];
        }


        /// <summary>
        /// 计时器的值对象
        /// </summary>
        private class Value : IDisposable
        {
            private object syncObject;
            /// <summary>
            /// Set once maxReduce forces an immediate firing; further Updates wait until Invoke
            /// clears it.
            /// </summary>
            private bool blocked;
            /// <summary>
            /// Records whether Update ran since the last firing; Invoke uses it to decide whether
            /// the entry is removed.
            /// </summary>
            private bool updated;
            private int reducedCount;
            private ICallback callback;

            private Timer timer;

            public event Action Remove;

            #region 构造函数

            public Value(long dueTime, ICallback action)
            {
                blocked = false;
                updated = false;
                reducedCount = 0;
                syncObject = new object();
                callback = action;
                // Timeout.Infinite as the period makes the timer fire once after dueTime; Update
                // re-arms it with Change.
                timer = new Timer(new TimerCallback(TimerCallback), null, dueTime, Timeout.Infinite);
            }

            #endregion 构造函数

            private void TimerCallback(object state)
            {
                Invoke();
            }

            public bool Update(long dueTime, int maxReduce, ICallback action)
            {
                lock (syncObject)
                {
                    // The flag is set first, then the call waits while a forced firing is pending,
                    // so an Update can't reschedule a timer that is about to run its forced
                    // callback; the Pulse in Invoke releases the wait.
                    updated = true;
                    while (blocked) Monitor.Wait(syncObject);
                }

                //重置定时器
                reducedCount++;
                callback = action;
                // With maxReduce 3, the Start that creates the entry leaves the count at 0, the
                // next three Starts raise it to 1, 2 and 3, and the third of them fires the
                // callback immediately; a maxReduce of 0 never forces a firing.
                if (maxReduce > 0 && reducedCount >= maxReduce)
                {
                    //超过定时器重置最大次数级禁止刷新，强制调用操作
                    lock (syncObject)
                    {
                        blocked = true;
                    }
                    dueTime = 0;
                }
                timer.Change(dueTime, Timeout.Infinite);
                return true;
            }

            private void Invoke()
            {
                ICallback cb;
                bool remove = false;
                //1.禁止其他线程刷新
                lock (syncObject)
                {
                    //2.初始化计时器
                    reducedCount = 0;
                    cb = callback;
                    blocked = false;

                    //3.操作的最后判断计时器是否有过刷新
                    if (updated)
                    {
                        // When Update ran since the last firing, the entry stays in the dictionary
                        // and only the flag is cleared; the next Start for that name re-arms this
                        // same Value.
                        updated = false;
                    }
                    else
                    {
                        //4.执行后复位计时器
                        remove = true;
                    }

                    Monitor.Pulse(syncObject);
                }
                // Removal and the callback run outside the lock; exceptions thrown by the callback
                // are swallowed, so the timer thread never sees them.
                if (remove) Remove();
                try
                {
                    cb.Invoke();
                }
                catch { }
            }

            /// <summary>
            /// Stops the timer and drops the callback reference.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (timer != null)
                    {
                        timer.Dispose();
                        timer = null;
                    }
                    callback = null;
                }
            }

            #region IDisposable 成员

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion IDisposable 成员
        }

        /// <summary>
        /// 计时器定时完成后执行的操作
        /// </summary>
        private class Callback : ICallback
        {
            private Action callback;

            public Callback(Action action)
            { callback = action; }

            public void Invoke()
            {
                callback();
            }
        }

        /// <summary>
        /// 无返回值的计时器异步委托
        /// </summary>
        private class Callback<T> : ICallback
        {
            private Action<T> callback;
            private T obj;
            public Callback(Action<T> action, T state)
            {
                callback = action; obj = state;
            }
            public void Invoke()
            {
                callback(obj);
            }
        }

        private interface ICallback
        {
            void Invoke();
        }

    }
}
