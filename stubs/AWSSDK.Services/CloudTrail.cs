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
    public class LookupAttributeKey : ConstantClass
    {
        public static readonly LookupAttributeKey AccessKeyId = new LookupAttributeKey("AccessKeyId");
        public static readonly LookupAttributeKey EventId = new LookupAttributeKey("EventId");
        public static readonly LookupAttributeKey EventName = new LookupAttributeKey("EventName");
        public static readonly LookupAttributeKey EventSource = new LookupAttributeKey("EventSource");
        public static readonly LookupAttributeKey ReadOnly = new LookupAttributeKey("ReadOnly");
        public static readonly LookupAttributeKey ResourceName = new LookupAttributeKey("ResourceName");
        public static readonly LookupAttributeKey ResourceType = new LookupAttributeKey("ResourceType");
        public static readonly LookupAttributeKey Username = new LookupAttributeKey("Username");

        public LookupAttributeKey(string value) : base(value)
        {
        }

        public static implicit operator LookupAttributeKey(string value) => value == null ? null : new LookupAttributeKey(value);
    }

    public class EventCategory : ConstantClass
    {
        public static readonly EventCategory Insight = new EventCategory("insight");

        public EventCategory(string value) : base(value)
        {
        }

        public static implicit operator EventCategory(string value) => value == null ? null : new EventCategory(value);
    }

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
        public DateTime EndTime { get; set; }
        public EventCategory EventCategory { get; set; }
        public List<LookupAttribute> LookupAttributes { get; set; } = new List<LookupAttribute>();
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
        public DateTime StartTime { get; set; }
    }

    public class LookupEventsResponse : AmazonWebServiceResponse
    {
        public List<Event> Events { get; set; } = new List<Event>();
        public string NextToken { get; set; }
    }

    public class LookupAttribute
    {
        public LookupAttributeKey AttributeKey { get; set; }
        public string AttributeValue { get; set; }
    }

    public class Resource
    {
        public string ResourceName { get; set; }
        public string ResourceType { get; set; }
    }

    public class Event
    {
        public string AccessKeyId { get; set; }
        public string CloudTrailEvent { get; set; }
        public string EventId { get; set; }
        public string EventName { get; set; }
        public string EventSource { get; set; }
        public DateTime EventTime { get; set; }
        public string ReadOnly { get; set; }
        public List<Resource> Resources { get; set; } = new List<Resource>();
        public string Username { get; set; }
    }
}
