using System;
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
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            var faultEx = new FaultException<string>(error.Message, new FaultReason(error.Message));

            fault = Message.CreateMessage(version, faultEx.CreateMessageFault(), faultEx.Action);
        }

        #endregion
    }
}
