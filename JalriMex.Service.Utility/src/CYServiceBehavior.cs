/*
 * Adds a ServiceErrorHandler to every channel dispatcher of a service host when WCF applies
 * dispatch behaviors, so server-side exceptions become faults built by that handler. The
 * binding-parameter and validation hooks do nothing.
 */
using System.Collections.ObjectModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;

namespace JalriMex.Service.Utility
{
    public class CYServiceBehavior : IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {

        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // Each dispatcher gets its own new handler instance, which is appended after any
            // handlers already in its list.
            foreach (ChannelDispatcher dispatcher in serviceHostBase.ChannelDispatchers)
            {
                dispatcher.ErrorHandlers.Add(new ServiceErrorHandler());               
            }            
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {

        }      
    }    
}
