/*
 * An AsyncResult that carries a value of type T, set by subclasses through Complete(data, ...) and
 * returned by the static End.
 */
using System;
using System.ServiceModel.Dispatcher;

namespace JalriMex.Service.Utility.Services
{
    abstract class TypedAsyncResult<T> : AsyncResult
    {
        T data;

        public TypedAsyncResult(AsyncCallback callback, object state) : base(callback, state)
        {

        }

        public T Data
        {
            get { return data; }
        }

        protected void Complete(T data, bool completedSynchronously)
        {
            // The data is stored before completion is signalled, so a caller woken by completion
            // already sees it.
            this.data = data;
            Complete(completedSynchronously);
        }

        public static T End(IAsyncResult result)
        {
            TypedAsyncResult<T> typedAsyncResult = AsyncResult.End<TypedAsyncResult<T>>(result);
            return typedAsyncResult.Data;
        }
    }
}
