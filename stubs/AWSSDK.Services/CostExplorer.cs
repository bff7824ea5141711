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
    public class Dimension : ConstantClass
    {
        public static readonly Dimension AZ = new Dimension("AZ");
        public static readonly Dimension INSTANCE_TYPE = new Dimension("INSTANCE_TYPE");
        public static readonly Dimension LINKED_ACCOUNT = new Dimension("LINKED_ACCOUNT");
        public static readonly Dimension OPERATION = new Dimension("OPERATION");
        public static readonly Dimension PURCHASE_TYPE = new Dimension("PURCHASE_TYPE");
        public static readonly Dimension RECORD_TYPE = new Dimension("RECORD_TYPE");
        public static readonly Dimension REGION = new Dimension("REGION");
        public static readonly Dimension RESOURCE_ID = new Dimension("RESOURCE_ID");
        public static readonly Dimension SERVICE = new Dimension("SERVICE");
        public static readonly Dimension USAGE_TYPE = new Dimension("USAGE_TYPE");
        public static readonly Dimension USAGE_TYPE_GROUP = new Dimension("USAGE_TYPE_GROUP");

        public Dimension(string value) : base(value)
        {
        }

        public static implicit operator Dimension(string value) => value == null ? null : new Dimension(value);
    }

    public class Granularity : ConstantClass
    {
        public static readonly Granularity DAILY = new Granularity("DAILY");
        public static readonly Granularity HOURLY = new Granularity("HOURLY");
        public static readonly Granularity MONTHLY = new Granularity("MONTHLY");

        public Granularity(string value) : base(value)
        {
        }

        public static implicit operator Granularity(string value) => value == null ? null : new Granularity(value);
    }

    public class GroupDefinitionType : ConstantClass
    {
        public static readonly GroupDefinitionType COST_CATEGORY = new GroupDefinitionType("COST_CATEGORY");
        public static readonly GroupDefinitionType DIMENSION = new GroupDefinitionType("DIMENSION");
        public static readonly GroupDefinitionType TAG = new GroupDefinitionType("TAG");

        public GroupDefinitionType(string value) : base(value)
        {
        }

        public static implicit operator GroupDefinitionType(string value) => value == null ? null : new GroupDefinitionType(value);
    }

    public class MatchOption : ConstantClass
    {
        public static readonly MatchOption ABSENT = new MatchOption("ABSENT");
        public static readonly MatchOption CASE_INSENSITIVE = new MatchOption("CASE_INSENSITIVE");
        public static readonly MatchOption CASE_SENSITIVE = new MatchOption("CASE_SENSITIVE");
        public static readonly MatchOption CONTAINS = new MatchOption("CONTAINS");
        public static readonly MatchOption ENDS_WITH = new MatchOption("ENDS_WITH");
        public static readonly MatchOption EQUALS = new MatchOption("EQUALS");
        public static readonly MatchOption GREATER_THAN_OR_EQUAL = new MatchOption("GREATER_THAN_OR_EQUAL");
        public static readonly MatchOption STARTS_WITH = new MatchOption("STARTS_WITH");

        public MatchOption(string value) : base(value)
        {
        }

        public static implicit operator MatchOption(string value) => value == null ? null : new MatchOption(value);
    }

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
        public Expression Filter { get; set; }
        public Granularity Granularity { get; set; }
        public List<GroupDefinition> GroupBy { get; set; } = new List<GroupDefinition>();
        public List<string> Metrics { get; set; } = new List<string>();
        public string NextPageToken { get; set; }
        public DateInterval TimePeriod { get; set; }
    }

    public class GetCostAndUsageWithResourcesResponse : AmazonWebServiceResponse
    {
        public List<DimensionValuesWithAttributes> DimensionValueAttributes { get; set; } = new List<DimensionValuesWithAttributes>();
        public List<GroupDefinition> GroupDefinitions { get; set; } = new List<GroupDefinition>();
        public string NextPageToken { get; set; }
        public List<ResultByTime> ResultsByTime { get; set; } = new List<ResultByTime>();
    }

    public class Expression
    {
        public List<Expression> And { get; set; } = new List<Expression>();
        public CostCategoryValues CostCategories { get; set; }
        public DimensionValues Dimensions { get; set; }
        public Expression Not { get; set; }
        public List<Expression> Or { get; set; } = new List<Expression>();
        public TagValues Tags { get; set; }
    }

    public class DimensionValues
    {
        public Dimension Key { get; set; }
        public List<string> MatchOptions { get; set; } = new List<string>();
        public List<string> Values { get; set; } = new List<string>();
    }

    public class TagValues
    {
        public string Key { get; set; }
        public List<string> MatchOptions { get; set; } = new List<string>();
        public List<string> Values { get; set; } = new List<string>();
    }

    public class CostCategoryValues
    {
        public string Key { get; set; }
        public List<string> MatchOptions { get; set; } = new List<string>();
        public List<string> Values { get; set; } = new List<string>();
    }

    public class GroupDefinition
    {
        public string Key { get; set; }
        public GroupDefinitionType Type { get; set; }
    }

    public class DateInterval
    {
        public string End { get; set; }
        public string Start { get; set; }
    }

    public class DimensionValuesWithAttributes
    {
        public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();
        public string Value { get; set; }
    }

    public class ResultByTime
    {
        public bool Estimated { get; set; }
        public List<Group> Groups { get; set; } = new List<Group>();
        public DateInterval TimePeriod { get; set; }
        public Dictionary<string, MetricValue> Total { get; set; } = new Dictionary<string, MetricValue>();
    }

    public class Group
    {
        public List<string> Keys { get; set; } = new List<string>();
        public Dictionary<string, MetricValue> Metrics { get; set; } = new Dictionary<string, MetricValue>();
    }

    public class MetricValue
    {
        public string Amount { get; set; }
        public string Unit { get; set; }
    }
}
