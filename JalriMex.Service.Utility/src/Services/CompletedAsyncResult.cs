/*
 * An AsyncResult that completes inside its own constructor, for Begin methods whose work is
 * already done; End returns no value.
 */
using System;
using System.ServiceModel.Dispatcher;

namespace JalriMex.Service.Utility.Services
{
    class CompletedAsyncResult : AsyncResult
    {
        public CompletedAsyncResult(AsyncCallback callback, object state) : base(callback, state)
        {
            Complete(true);
        }

        public static void End(IAsyncResult result)
        {
            AsyncResult.End<CompletedAsyncResult>(result);
        }
    }
}
