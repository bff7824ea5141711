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
    public class StandardUnit : ConstantClass
    {
        public static readonly StandardUnit Bits = new StandardUnit("Bits");
        public static readonly StandardUnit Bytes = new StandardUnit("Bytes");
        public static readonly StandardUnit Count = new StandardUnit("Count");
        public static readonly StandardUnit Gigabytes = new StandardUnit("Gigabytes");
        public static readonly StandardUnit Kilobytes = new StandardUnit("Kilobytes");
        public static readonly StandardUnit Megabytes = new StandardUnit("Megabytes");
        public static readonly StandardUnit None = new StandardUnit("None");
        public static readonly StandardUnit Percent = new StandardUnit("Percent");
        public static readonly StandardUnit Seconds = new StandardUnit("Seconds");
        public static readonly StandardUnit Terabytes = new StandardUnit("Terabytes");

        public StandardUnit(string value) : base(value)
        {
        }

        public static implicit operator StandardUnit(string value) => value == null ? null : new StandardUnit(value);
    }

    public class Statistic : ConstantClass
    {
        public static readonly Statistic Average = new Statistic("Average");
        public static readonly Statistic Maximum = new Statistic("Maximum");
        public static readonly Statistic Minimum = new Statistic("Minimum");
        public static readonly Statistic SampleCount = new Statistic("SampleCount");
        public static readonly Statistic Sum = new Statistic("Sum");

        public Statistic(string value) : base(value)
        {
        }

        public static implicit operator Statistic(string value) => value == null ? null : new Statistic(value);
    }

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

        public Task<GetMetricDataResponse> GetMetricDataAsync(GetMetricDataRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<GetMetricDataResponse>("GetMetricData", request, cancellationToken);
    }
}

namespace Amazon.CloudWatch.Model
{
    public class GetMetricStatisticsRequest : AmazonWebServiceRequest
    {
        public List<Dimension> Dimensions { get; set; } = new List<Dimension>();
        public DateTime? EndTime { get; set; }
        public DateTime? EndTimeUtc { get; set; }
        public List<string> ExtendedStatistics { get; set; } = new List<string>();
        public string MetricName { get; set; }
        public string Namespace { get; set; }
        public int Period { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? StartTimeUtc { get; set; }
        public List<string> Statistics { get; set; } = new List<string>();
        public StandardUnit Unit { get; set; }
    }

    public class GetMetricStatisticsResponse : AmazonWebServiceResponse
    {
        public List<Datapoint> Datapoints { get; set; } = new List<Datapoint>();
        public string Label { get; set; }
    }

    // GetMetricData: the members the AWS storage connector (034) uses.
    public class GetMetricDataRequest : AmazonWebServiceRequest
    {
        public DateTime? EndTimeUtc { get; set; }
        public List<MetricDataQuery> MetricDataQueries { get; set; } = new List<MetricDataQuery>();
        public DateTime? StartTimeUtc { get; set; }
    }

    public class MetricDataQuery
    {
        public string Expression { get; set; }
        public string Id { get; set; }
        public MetricStat MetricStat { get; set; }
    }

    public class MetricStat
    {
        public Metric Metric { get; set; }
        public int Period { get; set; }
        public string Stat { get; set; }
    }

    public class GetMetricDataResponse : AmazonWebServiceResponse
    {
        public List<MetricDataResult> MetricDataResults { get; set; } = new List<MetricDataResult>();
    }

    public class MetricDataResult
    {
        public string Id { get; set; }
        public List<double> Values { get; set; } = new List<double>();
    }

    public class Dimension
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class Metric
    {
        public List<Dimension> Dimensions { get; set; } = new List<Dimension>();
        public string MetricName { get; set; }
        public string Namespace { get; set; }
    }

    public class Datapoint
    {
        public double Average { get; set; }
        public double Maximum { get; set; }
        public double Minimum { get; set; }
        public double SampleCount { get; set; }
        public double Sum { get; set; }
        public DateTime Timestamp { get; set; }
        public StandardUnit Unit { get; set; }
    }
}
