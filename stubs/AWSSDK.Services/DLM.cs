// Amazon Data Lifecycle Manager (AWSSDK.DLM): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.DLM.Model;

namespace Amazon.DLM
{
    public class AmazonDLMConfig : ServiceConfig
    {
    }

    public class AmazonDLMException : AmazonServiceException
    {
        public AmazonDLMException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonDLMClient : ServiceClient
    {
        public AmazonDLMClient() : this(null, new AmazonDLMConfig()) { }
        public AmazonDLMClient(RegionEndpoint region) : this(null, new AmazonDLMConfig { RegionEndpoint = region }) { }
        public AmazonDLMClient(AmazonDLMConfig config) : this(null, config) { }
        public AmazonDLMClient(AWSCredentials credentials) : this(credentials, new AmazonDLMConfig()) { }
        public AmazonDLMClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonDLMConfig { RegionEndpoint = region }) { }
        public AmazonDLMClient(AWSCredentials credentials, AmazonDLMConfig config)
            : base(credentials, config, "dlm_20180112", "dlm", "DLM")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonDLMException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<GetLifecyclePolicyResponse> GetLifecyclePolicyAsync(GetLifecyclePolicyRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<GetLifecyclePolicyResponse>("GetLifecyclePolicy", request, cancellationToken);

        public Task<GetLifecyclePoliciesResponse> GetLifecyclePoliciesAsync(GetLifecyclePoliciesRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<GetLifecyclePoliciesResponse>("GetLifecyclePolicies", request, cancellationToken);
    }
}

namespace Amazon.DLM.Model
{
    public class GetLifecyclePolicyRequest : AmazonWebServiceRequest
    {
    }

    public class GetLifecyclePolicyResponse : AmazonWebServiceResponse
    {
    }

    public class GetLifecyclePoliciesRequest : AmazonWebServiceRequest
    {
    }

    public class GetLifecyclePoliciesResponse : AmazonWebServiceResponse
    {
    }
}
