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
    public class GettablePolicyStateValues : ConstantClass
    {
        public static readonly GettablePolicyStateValues DISABLED = new GettablePolicyStateValues("DISABLED");
        public static readonly GettablePolicyStateValues ENABLED = new GettablePolicyStateValues("ENABLED");
        public static readonly GettablePolicyStateValues ERROR = new GettablePolicyStateValues("ERROR");

        public GettablePolicyStateValues(string value) : base(value)
        {
        }

        public static implicit operator GettablePolicyStateValues(string value) => value == null ? null : new GettablePolicyStateValues(value);
    }

    public class PolicyTypeValues : ConstantClass
    {
        public static readonly PolicyTypeValues EBS_SNAPSHOT_MANAGEMENT = new PolicyTypeValues("EBS_SNAPSHOT_MANAGEMENT");
        public static readonly PolicyTypeValues EVENT_BASED_POLICY = new PolicyTypeValues("EVENT_BASED_POLICY");
        public static readonly PolicyTypeValues IMAGE_MANAGEMENT = new PolicyTypeValues("IMAGE_MANAGEMENT");

        public PolicyTypeValues(string value) : base(value)
        {
        }

        public static implicit operator PolicyTypeValues(string value) => value == null ? null : new PolicyTypeValues(value);
    }

    public class IntervalUnitValues : ConstantClass
    {
        public static readonly IntervalUnitValues HOURS = new IntervalUnitValues("HOURS");

        public IntervalUnitValues(string value) : base(value)
        {
        }

        public static implicit operator IntervalUnitValues(string value) => value == null ? null : new IntervalUnitValues(value);
    }

    public class RetentionIntervalUnitValues : ConstantClass
    {
        public static readonly RetentionIntervalUnitValues DAYS = new RetentionIntervalUnitValues("DAYS");
        public static readonly RetentionIntervalUnitValues MONTHS = new RetentionIntervalUnitValues("MONTHS");
        public static readonly RetentionIntervalUnitValues WEEKS = new RetentionIntervalUnitValues("WEEKS");
        public static readonly RetentionIntervalUnitValues YEARS = new RetentionIntervalUnitValues("YEARS");

        public RetentionIntervalUnitValues(string value) : base(value)
        {
        }

        public static implicit operator RetentionIntervalUnitValues(string value) => value == null ? null : new RetentionIntervalUnitValues(value);
    }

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
        public string PolicyId { get; set; }
    }

    public class GetLifecyclePolicyResponse : AmazonWebServiceResponse
    {
        public LifecyclePolicy Policy { get; set; }
    }

    public class GetLifecyclePoliciesRequest : AmazonWebServiceRequest
    {
        public List<string> PolicyIds { get; set; } = new List<string>();
        public GettablePolicyStateValues State { get; set; }
    }

    public class GetLifecyclePoliciesResponse : AmazonWebServiceResponse
    {
        public List<LifecyclePolicySummary> Policies { get; set; } = new List<LifecyclePolicySummary>();
    }

    public class LifecyclePolicySummary
    {
        public string Description { get; set; }
        public string PolicyId { get; set; }
        public PolicyTypeValues PolicyType { get; set; }
        public GettablePolicyStateValues State { get; set; }
        public Dictionary<string, string> Tags { get; set; } = new Dictionary<string, string>();
    }

    public class LifecyclePolicy
    {
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public string Description { get; set; }
        public string ExecutionRoleArn { get; set; }
        public string PolicyArn { get; set; }
        public PolicyDetails PolicyDetails { get; set; }
        public string PolicyId { get; set; }
        public GettablePolicyStateValues State { get; set; }
        public string StatusMessage { get; set; }
        public Dictionary<string, string> Tags { get; set; } = new Dictionary<string, string>();
    }

    public class PolicyDetails
    {
        public PolicyTypeValues PolicyType { get; set; }
        public List<string> ResourceTypes { get; set; } = new List<string>();
        public List<Schedule> Schedules { get; set; } = new List<Schedule>();
        public List<Tag> TargetTags { get; set; } = new List<Tag>();
    }

    public class Schedule
    {
        public CreateRule CreateRule { get; set; }
        public string Name { get; set; }
        public RetainRule RetainRule { get; set; }
        public List<Tag> TagsToAdd { get; set; } = new List<Tag>();
    }

    public class CreateRule
    {
        public string CronExpression { get; set; }
        public int Interval { get; set; }
        public IntervalUnitValues IntervalUnit { get; set; }
        public List<string> Times { get; set; } = new List<string>();
    }

    public class RetainRule
    {
        public int Count { get; set; }
        public int Interval { get; set; }
        public RetentionIntervalUnitValues IntervalUnit { get; set; }
    }

    public class Tag
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
