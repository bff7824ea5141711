// AWS CloudTrail (AWSSDK.CloudTrail): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.CloudTrail.Model;

namespace Amazon.CloudTrail
{
    public class AmazonCloudTrailConfig : ServiceConfig
    {
    }

    public class AmazonCloudTrailException : AmazonServiceException
    {
        public AmazonCloudTrailException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonCloudTrailClient : ServiceClient
    {
        public AmazonCloudTrailClient() : this(null, new AmazonCloudTrailConfig()) { }
        public AmazonCloudTrailClient(RegionEndpoint region) : this(null, new AmazonCloudTrailConfig { RegionEndpoint = region }) { }
        public AmazonCloudTrailClient(AmazonCloudTrailConfig config) : this(null, config) { }
        public AmazonCloudTrailClient(AWSCredentials credentials) : this(credentials, new AmazonCloudTrailConfig()) { }
        public AmazonCloudTrailClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonCloudTrailConfig { RegionEndpoint = region }) { }
        public AmazonCloudTrailClient(AWSCredentials credentials, AmazonCloudTrailConfig config)
            : base(credentials, config, "com.amazonaws.cloudtrail.v20131101.CloudTrail_20131101", "cloudtrail", "CloudTrail")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonCloudTrailException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<LookupEventsResponse> LookupEventsAsync(LookupEventsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<LookupEventsResponse>("LookupEvents", request, cancellationToken);
    }
}

namespace Amazon.CloudTrail.Model
{
    public class LookupEventsRequest : AmazonWebServiceRequest
    {
    }

    public class LookupEventsResponse : AmazonWebServiceResponse
    {
    }
}
