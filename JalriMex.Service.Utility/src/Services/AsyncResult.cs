/*
 * Base for IAsyncResult implementations. A subclass passes the callback and state in, calls
 * Complete once its work finishes, and has its End method go through the static End. The wait
 * handle is made only when someone asks for it. Completion and handle creation share one lock, so
 * a waiter cannot miss the signal.
 */
using System;
using System.Threading;

namespace JalriMex.Service.Utility.Services
{
    /// <summary>
    /// 异步操作结果的基类
    /// </summary>
    abstract class AsyncResult : IAsyncResult
    {
        AsyncCallback callback;
        object state;
        bool completedSynchronously;
        bool isCompleted;
        /// <summary>
        /// Left null until AsyncWaitHandle is first read, so results that nobody waits on never
        /// allocate one.
        /// </summary>
        ManualResetEvent waitHandle;
        object thisLock = new object();

        protected AsyncResult(AsyncCallback callback, object state)
        {
            this.callback = callback;
            this.state = state;
        }

        public object AsyncState
        {
            get { return state; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                lock (thisLock)
                {
                    if (waitHandle == null)
                    {
                        // A handle created after completion starts already signalled, so WaitOne
                        // returns at once.
                        waitHandle = new ManualResetEvent(isCompleted);
                    }
                }
                return waitHandle;
            }
        }

        public bool CompletedSynchronously
        {
            get { return completedSynchronously; }
        }

        public bool IsCompleted
        {
            get { return isCompleted; }
        }

        /// <summary>
        /// Within the lock the flag is set before the handle is signalled, so a handle created at
        /// the same moment is either born set or is set here. The callback runs after the lock is
        /// released.
        /// </summary>
        protected void Complete(bool completedSynchronously)
        {
            this.completedSynchronously = completedSynchronously;
            lock (thisLock)
            {
                isCompleted = true;
                if (waitHandle != null)
                {
                    waitHandle.Set();
                }
            }
            if (callback != null)
            {
                callback(this);
            }
        }

        /// <summary>
        /// Rejects a result of another type with ArgumentException. If the operation is not yet
        /// complete, it blocks until Complete signals the handle.
        /// </summary>
        protected static TAsyncResult End<TAsyncResult>(IAsyncResult result) where TAsyncResult : AsyncResult
        {
            TAsyncResult asyncResult = result as TAsyncResult;
            if (asyncResult == null)
            {
                throw new ArgumentException("Invalid async result.", "result");
            }
            if (!asyncResult.isCompleted)
            {
                asyncResult.AsyncWaitHandle.WaitOne();
            }
            return asyncResult;
        }
    }
}
