// Stand-in for two things .NET Framework does for a WCF service and Mono 6.8 doesn't: (1) the serviceAuthorization
// behaviour with principalPermissionMode="Custom" and authorizationPolicies (Mono's <serviceAuthorization> element
// throws NotImplementedException): each configured IAuthorizationPolicy is evaluated for every call and the
// principal it leaves in the evaluation context's "Principal" property becomes Thread.CurrentPrincipal; (2) the
// CLR's enforcement of declarative [PrincipalPermission(SecurityAction.Demand, ...)] on the service's methods (Mono
// ignores declarative security): before the method runs, the demands written on it are made, several attributes on
// one method granting as their union, as the CLR does. A policy that throws, or a failed demand, refuses the call.
// Config: <behaviorExtensions><add name="serviceAuthorizationStandIn" type="WcfServiceAuthorization.
// ServiceAuthorizationElement, WcfServiceAuthorization"/></behaviorExtensions>, then in a service behaviour
// <serviceAuthorizationStandIn policyTypes="Type, Assembly[;Type, Assembly]"/>.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;
using System.Threading.Tasks;

namespace WcfServiceAuthorization
{
    public sealed class ServiceAuthorizationElement : BehaviorExtensionElement
    {
        [ConfigurationProperty("policyTypes", IsRequired = true)]
        public string PolicyTypes
        {
            get { return (string)this["policyTypes"]; }
            set { this["policyTypes"] = value; }
        }

        public override Type BehaviorType => typeof(ServiceAuthorizationBehavior);

        protected override object CreateBehavior()
        {
            var types = PolicyTypes.Split(';').Select(t => t.Trim()).Where(t => t.Length > 0).Select(t => Type.GetType(t, true)).ToList();
            return new ServiceAuthorizationBehavior(types);
        }
    }

    public sealed class ServiceAuthorizationBehavior : IServiceBehavior
    {
        private readonly List<Type> _policyTypes;

        public ServiceAuthorizationBehavior(List<Type> policyTypes)
        {
            _policyTypes = policyTypes;
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            Type serviceType = serviceDescription.ServiceType;
            foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers.OfType<ChannelDispatcher>())
            {
                foreach (EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints)
                {
                    ServiceEndpoint endpoint = serviceDescription.Endpoints.FirstOrDefault(e =>
                        e.Contract.Name == endpointDispatcher.ContractName && e.Contract.Namespace == endpointDispatcher.ContractNamespace);
                    if (endpoint == null || endpoint.Contract.ContractType == null || !endpoint.Contract.ContractType.IsAssignableFrom(serviceType))
                        continue;
                    InterfaceMapping map = serviceType.GetInterfaceMap(endpoint.Contract.ContractType);
                    for (int i = 0; i < map.InterfaceMethods.Length; i++)
                    {
                        string operationName = OperationName(map.InterfaceMethods[i]);
                        DispatchOperation operation = endpointDispatcher.DispatchRuntime.Operations.FirstOrDefault(o => o.Name == operationName);
                        if (operation == null)
                            continue;
                        var demands = map.TargetMethods[i].GetCustomAttributes(typeof(PrincipalPermissionAttribute), true)
                            .Cast<PrincipalPermissionAttribute>().Where(a => a.Action == SecurityAction.Demand).ToList();
                        operation.ParameterInspectors.Add(new CallAuthorizer(_policyTypes, demands));
                    }
                }
            }
        }

        private static string OperationName(MethodInfo contractMethod)
        {
            var contract = (OperationContractAttribute)contractMethod.GetCustomAttributes(typeof(OperationContractAttribute), false).FirstOrDefault();
            if (contract != null && !string.IsNullOrEmpty(contract.Name))
                return contract.Name;
            string name = contractMethod.Name;
            bool isTask = typeof(Task).IsAssignableFrom(contractMethod.ReturnType);
            return isTask && name.EndsWith("Async", StringComparison.Ordinal) ? name.Substring(0, name.Length - 5) : name;
        }
    }

    internal sealed class CallAuthorizer : IParameterInspector
    {
        private readonly List<Type> _policyTypes;
        private readonly IPermission _demand;

        internal CallAuthorizer(List<Type> policyTypes, List<PrincipalPermissionAttribute> demands)
        {
            _policyTypes = policyTypes;
            foreach (var attribute in demands)
            {
                IPermission permission = attribute.CreatePermission();
                _demand = _demand == null ? permission : _demand.Union(permission);
            }
        }

        public object BeforeCall(string operationName, object[] inputs)
        {
            var context = new CallEvaluationContext();
            foreach (Type policyType in _policyTypes)
            {
                var policy = (IAuthorizationPolicy)Activator.CreateInstance(policyType, true);
                object state = null;
                policy.Evaluate(context, ref state);
            }
            object principal;
            if (context.Properties.TryGetValue("Principal", out principal) && principal is IPrincipal)
                Thread.CurrentPrincipal = (IPrincipal)principal;
            _demand?.Demand();
            return null;
        }

        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState) { }
    }

    /// <summary>The evaluation context of one call: its properties, and the identities its transport proved (none here).</summary>
    internal sealed class CallEvaluationContext : EvaluationContext
    {
        private readonly List<ClaimSet> _claimSets = new List<ClaimSet>();
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public override ReadOnlyCollection<ClaimSet> ClaimSets => _claimSets.AsReadOnly();
        public override int Generation => 0;
        public override IDictionary<string, object> Properties => _properties;

        public override void AddClaimSet(IAuthorizationPolicy policy, ClaimSet claimSet)
        {
            _claimSets.Add(claimSet);
        }

        public override void RecordExpirationTime(DateTime expirationTime) { }
    }
}
