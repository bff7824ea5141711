// Stand-in for the common part of Google's generated API client libraries: a service with a base URI and requests
// whose [RequestParameter] properties make the path and query. The base URI is the real one
// (https://<service>.googleapis.com/<path>), or, when the environment variable GOOGLE_APIS_STAND_IN names a root
// URL (the stand-in server), <root>/<service>/<path>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Google.Apis.Discovery;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.StandIn
{
    public abstract class StandInService : BaseClientService
    {
        private readonly string _name, _basePath;

        protected StandInService(Initializer initializer, string name, string basePath) : base(initializer)
        {
            _name = name;
            _basePath = basePath;
            string root = Environment.GetEnvironmentVariable("GOOGLE_APIS_STAND_IN");
            BaseUri = BaseUriOverride ?? (string.IsNullOrEmpty(root) ? $"https://{name}.googleapis.com/" : root.TrimEnd('/') + "/" + name + "/") + basePath;
        }

        public override string Name => _name;
        public override string BaseUri { get; }
        public override string BasePath => _basePath;
        public override IList<string> Features => new string[0];
    }

    /// <summary>A GET request; its path and query parameters are its properties marked [RequestParameter].</summary>
    public abstract class StandInRequest<TResponse> : ClientServiceRequest<TResponse>
    {
        private readonly string _methodName, _restPath;

        protected StandInRequest(IClientService service, string methodName, string restPath) : base(service)
        {
            _methodName = methodName;
            _restPath = restPath;
            InitParameters();
        }

        public override string MethodName => _methodName;
        public override string HttpMethod => "GET";
        public override string RestPath => _restPath;

        protected override void InitParameters()
        {
            base.InitParameters();
            foreach (var property in GetType().GetProperties())
            {
                var attribute = CustomAttributeExtensions.GetCustomAttribute<RequestParameterAttribute>(property);
                if (attribute != null)
                    RequestParameters.Add(attribute.Name, new Parameter
                    {
                        Name = attribute.Name,
                        IsRequired = attribute.Type == RequestParameterType.Path,
                        ParameterType = attribute.Type == RequestParameterType.Path ? "path" : "query",
                    });
            }
        }
    }
}
