// AWS Cost Explorer (AWSSDK.CostExplorer): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.CostExplorer.Model;

namespace Amazon.CostExplorer
{
    public class AmazonCostExplorerConfig : ServiceConfig
    {
    }

    public class AmazonCostExplorerException : AmazonServiceException
    {
        public AmazonCostExplorerException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonCostExplorerClient : ServiceClient
    {
        public AmazonCostExplorerClient() : this(null, new AmazonCostExplorerConfig()) { }
        public AmazonCostExplorerClient(RegionEndpoint region) : this(null, new AmazonCostExplorerConfig { RegionEndpoint = region }) { }
        public AmazonCostExplorerClient(AmazonCostExplorerConfig config) : this(null, config) { }
        public AmazonCostExplorerClient(AWSCredentials credentials) : this(credentials, new AmazonCostExplorerConfig()) { }
        public AmazonCostExplorerClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonCostExplorerConfig { RegionEndpoint = region }) { }
        public AmazonCostExplorerClient(AWSCredentials credentials, AmazonCostExplorerConfig config)
            : base(credentials, config, "AWSInsightsIndexService", "ce", "Cost Explorer")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonCostExplorerException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<GetCostAndUsageWithResourcesResponse> GetCostAndUsageWithResourcesAsync(GetCostAndUsageWithResourcesRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<GetCostAndUsageWithResourcesResponse>("GetCostAndUsageWithResources", request, cancellationToken);
    }
}

namespace Amazon.CostExplorer.Model
{
    public class GetCostAndUsageWithResourcesRequest : AmazonWebServiceRequest
    {
    }

    public class GetCostAndUsageWithResourcesResponse : AmazonWebServiceResponse
    {
    }
}
