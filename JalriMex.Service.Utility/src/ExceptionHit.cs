/*
 * Lets callers name the fault types that Using must rethrow at once instead of retrying.
 */
using System;
using System.ServiceModel;

namespace JalriMex.Service.Utility
{
    /// <summary>
    /// 调用方要直接得到的服务错误
    /// </summary>
    public interface IExceptionHit
    {
        bool IsHit(Exception exception);
    }

    /// <summary>
    /// 命中FaultException&lt;TFault&gt;，该错误不重试，直接抛给调用方
    /// </summary>
    public class ExceptionHit<TFault> : IExceptionHit
    {
        /// <summary>
        /// Matches FaultException of TFault and its subclasses. A FaultException with no detail, or
        /// with another detail type, is not a hit.
        /// </summary>
        public bool IsHit(Exception exception)
        {
            return exception is FaultException<TFault>;
        }
    }
}
