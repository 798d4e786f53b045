/*
 * An already-completed TypedAsyncResult that holds the value passed to its constructor, for
 * returning a known result from a Begin method.
 */
using System;
using System.ServiceModel.Dispatcher;

namespace JalriMex.Service.Utility.Services
{
    class TypedCompletedAsyncResult<T> : TypedAsyncResult<T>
    {

        public TypedCompletedAsyncResult(T data, AsyncCallback callback, object state) : base(callback, state)
        {
            Complete(data, true);
        }

        public static new T End(IAsyncResult result)
        {
            // Null or any other IAsyncResult type is rejected with ArgumentException before the
            // base End runs.
            TypedCompletedAsyncResult<T> completedResult = result as TypedCompletedAsyncResult<T>;
            if (completedResult == null)
            {
                throw new ArgumentException("Invalid async result.", "result");
            }

            return TypedAsyncResult<T>.End(completedResult);
        }
    }
}
