using System;
using System.Data.Common;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace JalriMex.Service.Utility
{
    /// <summary>
    /// this class was implemented to handle all exception on server side and return
    /// the appropriated fault then.
    /// </summary>
    public class ServiceErrorHandler : IErrorHandler
    {
        #region IErrorHandler Members

        public bool HandleError(Exception error)
        {
            // Returning true tells WCF the error is handled, so the session and instance context
            // are not aborted.
            return true;
        }

        /// <summary>
        /// Database errors become FaultException&lt;CYSqlFault&gt;, all others
        /// FaultException&lt;string&gt;; both pass the exception message to the client.
        /// </summary>
        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // 数据库出错时返回契约声明的CYSqlFault
            FaultException faultEx = error is DbException
                ? new FaultException<CYSqlFault>(new CYSqlFault(), new FaultReason(error.Message))
                : (FaultException)new FaultException<string>(error.Message, new FaultReason(error.Message));

            fault = Message.CreateMessage(version, faultEx.CreateMessageFault(), faultEx.Action);
        }

        #endregion
    }
}
