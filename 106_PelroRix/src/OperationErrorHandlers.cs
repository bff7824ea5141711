using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace PelroRix
{
    /// <summary>
    /// Mono's dispatcher hands the service's error handlers' HandleError (where the server logs the error) the
    /// TargetInvocationException its operation invoker throws, not the operation's own exception, which .NET's hands
    /// them (as Mono's ProvideFault gets it). Added after the error handler's behavior, it gives each handler the
    /// operation's own exception.
    /// </summary>
    internal sealed class OperationErrorHandlers : IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase dispatcher in serviceHostBase.ChannelDispatchers)
            {
                var handlers = ((ChannelDispatcher)dispatcher).ErrorHandlers;
                for (int i = 0; i < handlers.Count; i++)
                    handlers[i] = new OperationErrorHandler(handlers[i]);
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }

        private sealed class OperationErrorHandler : IErrorHandler
        {
            private readonly IErrorHandler handler;

            public OperationErrorHandler(IErrorHandler handler)
            {
                this.handler = handler;
            }

            public bool HandleError(Exception error) => handler.HandleError(Unwrap(error));

            public void ProvideFault(Exception error, MessageVersion version, ref Message fault) => handler.ProvideFault(Unwrap(error), version, ref fault);

            private static Exception Unwrap(Exception error) => error is TargetInvocationException && error.InnerException != null ? error.InnerException : error;
        }
    }
}
