// Amazon Redshift (AWSSDK.Redshift): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.Redshift.Model;

namespace Amazon.Redshift
{
    public class AmazonRedshiftConfig : ServiceConfig
    {
    }

    public class AmazonRedshiftException : AmazonServiceException
    {
        public AmazonRedshiftException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonRedshiftClient : ServiceClient
    {
        public AmazonRedshiftClient() : this(null, new AmazonRedshiftConfig()) { }
        public AmazonRedshiftClient(RegionEndpoint region) : this(null, new AmazonRedshiftConfig { RegionEndpoint = region }) { }
        public AmazonRedshiftClient(AmazonRedshiftConfig config) : this(null, config) { }
        public AmazonRedshiftClient(AWSCredentials credentials) : this(credentials, new AmazonRedshiftConfig()) { }
        public AmazonRedshiftClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonRedshiftConfig { RegionEndpoint = region }) { }
        public AmazonRedshiftClient(AWSCredentials credentials, AmazonRedshiftConfig config)
            : base(credentials, config, "RedshiftServiceVersion20121201", "redshift", "Redshift")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonRedshiftException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<DescribeClustersResponse> DescribeClustersAsync(DescribeClustersRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeClustersResponse>("DescribeClusters", request, cancellationToken);

        public Task<DescribeClusterSnapshotsResponse> DescribeClusterSnapshotsAsync(DescribeClusterSnapshotsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeClusterSnapshotsResponse>("DescribeClusterSnapshots", request, cancellationToken);
    }
}

namespace Amazon.Redshift.Model
{
    public class DescribeClustersRequest : AmazonWebServiceRequest
    {
        public string ClusterIdentifier { get; set; }
        public string Marker { get; set; }
        public int MaxRecords { get; set; }
        public List<string> TagKeys { get; set; } = new List<string>();
        public List<string> TagValues { get; set; } = new List<string>();
    }

    public class DescribeClustersResponse : AmazonWebServiceResponse
    {
        public List<Cluster> Clusters { get; set; } = new List<Cluster>();
        public string Marker { get; set; }
    }

    public class DescribeClusterSnapshotsRequest : AmazonWebServiceRequest
    {
        public string ClusterIdentifier { get; set; }
        public bool ClusterExists { get; set; }
        public DateTime EndTime { get; set; }
        public string Marker { get; set; }
        public int MaxRecords { get; set; }
        public string OwnerAccount { get; set; }
        public string SnapshotArn { get; set; }
        public string SnapshotIdentifier { get; set; }
        public string SnapshotType { get; set; }
        public DateTime StartTime { get; set; }
        public List<string> TagKeys { get; set; } = new List<string>();
        public List<string> TagValues { get; set; } = new List<string>();
    }

    public class DescribeClusterSnapshotsResponse : AmazonWebServiceResponse
    {
        public string Marker { get; set; }
        public List<Snapshot> Snapshots { get; set; } = new List<Snapshot>();
    }

    public class Tag
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class Endpoint
    {
        public string Address { get; set; }
        public int Port { get; set; }
    }

    public class Cluster
    {
        public int AutomatedSnapshotRetentionPeriod { get; set; }
        public string AvailabilityZone { get; set; }
        public DateTime ClusterCreateTime { get; set; }
        public string ClusterIdentifier { get; set; }
        public string ClusterNamespaceArn { get; set; }
        public string ClusterStatus { get; set; }
        public string ClusterVersion { get; set; }
        public string DBName { get; set; }
        public bool Encrypted { get; set; }
        public Endpoint Endpoint { get; set; }
        public string KmsKeyId { get; set; }
        public int ManualSnapshotRetentionPeriod { get; set; }
        public string MasterUsername { get; set; }
        public string NodeType { get; set; }
        public int NumberOfNodes { get; set; }
        public RestoreStatus RestoreStatus { get; set; }
        public List<Tag> Tags { get; set; } = new List<Tag>();
        public double TotalStorageCapacityInMegaBytes { get; set; }
    }

    public class RestoreStatus
    {
        public double CurrentRestoreRateInMegaBytesPerSecond { get; set; }
        public long ElapsedTimeInSeconds { get; set; }
        public long EstimatedTimeToCompletionInSeconds { get; set; }
        public long ProgressInMegaBytes { get; set; }
        public long SnapshotSizeInMegaBytes { get; set; }
        public string Status { get; set; }
    }

    public class Snapshot
    {
        public double ActualIncrementalBackupSizeInMegaBytes { get; set; }
        public string AvailabilityZone { get; set; }
        public double BackupProgressInMegaBytes { get; set; }
        public DateTime ClusterCreateTime { get; set; }
        public string ClusterIdentifier { get; set; }
        public string ClusterVersion { get; set; }
        public double CurrentBackupRateInMegaBytesPerSecond { get; set; }
        public string DBName { get; set; }
        public long ElapsedTimeInSeconds { get; set; }
        public bool Encrypted { get; set; }
        public long EstimatedSecondsToCompletion { get; set; }
        public string KmsKeyId { get; set; }
        public int ManualSnapshotRetentionPeriod { get; set; }
        public string NodeType { get; set; }
        public int NumberOfNodes { get; set; }
        public string OwnerAccount { get; set; }
        public int Port { get; set; }
        public DateTime SnapshotCreateTime { get; set; }
        public string SnapshotIdentifier { get; set; }
        public DateTime SnapshotRetentionStartTime { get; set; }
        public string SnapshotType { get; set; }
        public string SourceRegion { get; set; }
        public string Status { get; set; }
        public List<Tag> Tags { get; set; } = new List<Tag>();
        public double TotalBackupSizeInMegaBytes { get; set; }
    }
}
