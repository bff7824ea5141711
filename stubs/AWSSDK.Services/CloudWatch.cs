// Amazon CloudWatch (AWSSDK.CloudWatch): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.CloudWatch.Model;

namespace Amazon.CloudWatch
{
    public class AmazonCloudWatchConfig : ServiceConfig
    {
    }

    public class AmazonCloudWatchException : AmazonServiceException
    {
        public AmazonCloudWatchException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonCloudWatchClient : ServiceClient
    {
        public AmazonCloudWatchClient() : this(null, new AmazonCloudWatchConfig()) { }
        public AmazonCloudWatchClient(RegionEndpoint region) : this(null, new AmazonCloudWatchConfig { RegionEndpoint = region }) { }
        public AmazonCloudWatchClient(AmazonCloudWatchConfig config) : this(null, config) { }
        public AmazonCloudWatchClient(AWSCredentials credentials) : this(credentials, new AmazonCloudWatchConfig()) { }
        public AmazonCloudWatchClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonCloudWatchConfig { RegionEndpoint = region }) { }
        public AmazonCloudWatchClient(AWSCredentials credentials, AmazonCloudWatchConfig config)
            : base(credentials, config, "GraniteServiceVersion20100801", "monitoring", "CloudWatch")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonCloudWatchException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<GetMetricStatisticsResponse> GetMetricStatisticsAsync(GetMetricStatisticsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<GetMetricStatisticsResponse>("GetMetricStatistics", request, cancellationToken);
    }
}

namespace Amazon.CloudWatch.Model
{
    public class GetMetricStatisticsRequest : AmazonWebServiceRequest
    {
    }

    public class GetMetricStatisticsResponse : AmazonWebServiceResponse
    {
    }
}
