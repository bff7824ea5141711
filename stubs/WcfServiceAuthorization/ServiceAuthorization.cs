// Stand-in for two things .NET Framework does for a WCF service and Mono 6.8 doesn't: (1) the serviceAuthorization
// behaviour with principalPermissionMode="Custom" and authorizationPolicies (Mono's <serviceAuthorization> element
// throws NotImplementedException): each configured IAuthorizationPolicy is evaluated for every call and the
// principal it leaves in the evaluation context's "Principal" property becomes Thread.CurrentPrincipal; (2) the
// CLR's enforcement of declarative [PrincipalPermission(SecurityAction.Demand, ...)] on the service's methods (Mono
// ignores declarative security): before the method runs (a wrapper round each operation's invoker), the demands written on it are made, several attributes on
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
            Dictionary<int, List<PrincipalPermissionAttribute>> declaredDemands = DeclaredDemands(serviceType);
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
                        List<PrincipalPermissionAttribute> demands;
                        declaredDemands.TryGetValue(map.TargetMethods[i].MetadataToken, out demands);
                        operation.Invoker = new AuthorizingInvoker(operation.Invoker, new CallAuthorizer(_policyTypes, demands));
                    }
                }
            }
        }

        /// <summary>
        /// The [PrincipalPermission] demands written on the service type's methods, by metadata token. The compiler stores
        /// them as declarative security (DeclSecurity), not as custom attributes, so they are read from the assembly file.
        /// </summary>
        private static Dictionary<int, List<PrincipalPermissionAttribute>> DeclaredDemands(Type serviceType)
        {
            var result = new Dictionary<int, List<PrincipalPermissionAttribute>>();
            using (var module = Mono.Cecil.ModuleDefinition.ReadModule(serviceType.Assembly.Location))
            {
                Mono.Cecil.TypeDefinition type = module.GetType(serviceType.FullName);
                foreach (Mono.Cecil.MethodDefinition method in type.Methods.Where(m => m.HasSecurityDeclarations))
                {
                    foreach (var declaration in method.SecurityDeclarations.Where(d => d.Action == Mono.Cecil.SecurityAction.Demand))
                    {
                        foreach (var attribute in declaration.SecurityAttributes.Where(a => a.AttributeType.FullName == typeof(PrincipalPermissionAttribute).FullName))
                        {
                            var demand = new PrincipalPermissionAttribute(SecurityAction.Demand);
                            foreach (var property in attribute.Properties)
                            {
                                if (property.Name == "Role") demand.Role = (string)property.Argument.Value;
                                else if (property.Name == "Name") demand.Name = (string)property.Argument.Value;
                                else if (property.Name == "Authenticated") demand.Authenticated = (bool)property.Argument.Value;
                                else if (property.Name == "Unrestricted") demand.Unrestricted = (bool)property.Argument.Value;
                            }
                            int token = method.MetadataToken.ToInt32();
                            if (!result.ContainsKey(token))
                                result[token] = new List<PrincipalPermissionAttribute>();
                            result[token].Add(demand);
                        }
                    }
                }
            }
            return result;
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

    /// <summary>Authorizes the call on the thread that then runs the service method.</summary>
    internal sealed class AuthorizingInvoker : IOperationInvoker
    {
        private readonly IOperationInvoker _inner;
        private readonly CallAuthorizer _authorizer;

        internal AuthorizingInvoker(IOperationInvoker inner, CallAuthorizer authorizer)
        {
            _inner = inner;
            _authorizer = authorizer;
        }

        public bool IsSynchronous => _inner.IsSynchronous;

        public object[] AllocateInputs() => _inner.AllocateInputs();

        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            Authorize(inputs);
            return _inner.Invoke(instance, inputs, out outputs);
        }

        public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
        {
            Authorize(inputs);
            return _inner.InvokeBegin(instance, inputs, callback, state);
        }

        /// <summary>
        /// A refusal reaches the dispatcher as the service method's own exceptions do (wrapped in a
        /// TargetInvocationException), so that the service's error handlers turn it into a fault for the caller.
        /// </summary>
        private void Authorize(object[] inputs)
        {
            try
            {
                _authorizer.BeforeCall(null, inputs);
            }
            catch (Exception refusal)
            {
                throw new TargetInvocationException(refusal);
            }
        }

        public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) => _inner.InvokeEnd(instance, out outputs, result);
    }

    internal sealed class CallAuthorizer : IParameterInspector
    {
        private readonly List<Type> _policyTypes;
        private readonly IPermission _demand;

        internal CallAuthorizer(List<Type> policyTypes, List<PrincipalPermissionAttribute> demands)
        {
            _policyTypes = policyTypes;
            foreach (var attribute in demands ?? new List<PrincipalPermissionAttribute>())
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
