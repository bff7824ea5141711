// Stand-in for the Windows identity a tool's net.tcp call to the application server carries on Windows (transport
// security, the account the tool runs as), which Mono can't send: every request gets the account configured here
// in the SelrifenUser/SelrifenSid headers (namespace urn:selrifen:auth) that the server turns into its principal.
// Config: <behaviorExtensions><add name="clientIdentityStandIn" type="WcfClientIdentity.ClientIdentityElement,
// WcfClientIdentity"/></behaviorExtensions>, then in an endpoint behaviour <clientIdentityStandIn user="DOMAIN\user"
// sid="S-1-..."/>. It also leaves Mono's transaction flow out of the endpoint's binding (see AddBindingParameters).
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WcfClientIdentity
{
    public class ClientIdentityElement : BehaviorExtensionElement
    {
        [ConfigurationProperty("user", IsRequired = true)]
        public string User => (string)this["user"];

        [ConfigurationProperty("sid", IsRequired = true)]
        public string Sid => (string)this["sid"];

        public override Type BehaviorType => typeof(ClientIdentityBehavior);

        protected override object CreateBehavior() => new ClientIdentityBehavior(User, Sid);
    }

    public class ClientIdentityBehavior : IEndpointBehavior, IClientMessageInspector
    {
        private readonly string _user, _sid;

        public ClientIdentityBehavior(string user, string sid)
        {
            _user = user;
            _sid = sid;
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) => clientRuntime.MessageInspectors.Add(this);

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            request.Headers.Add(MessageHeader.CreateHeader("SelrifenUser", "urn:selrifen:auth", _user));
            request.Headers.Add(MessageHeader.CreateHeader("SelrifenSid", "urn:selrifen:auth", _sid));
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState) { }
        /// <summary>
        /// Mono's NetTcpBinding always holds a TransactionFlowBindingElement (whatever transactionFlow says), whose channel
        /// factory, as it opens, leaves a TransactionScope of its own, never completed, on the opening thread: the caller's
        /// later database work (SqlClient enlists in it) would never be committed. The binding is used without it; the
        /// factory is built from the binding only after this call.
        /// </summary>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
            var binding = new CustomBinding(endpoint.Binding);
            if (binding.Elements.Remove(binding.Elements.Find<TransactionFlowBindingElement>()))
                endpoint.Binding = binding;
        }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
        public void Validate(ServiceEndpoint endpoint) { }
    }
}
