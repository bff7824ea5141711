// Amazon RDS (AWSSDK.RDS): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.RDS.Model;

namespace Amazon.RDS
{
    public class SourceType : ConstantClass
    {
        public static readonly SourceType BlueGreenDeployment = new SourceType("blue-green-deployment");
        public static readonly SourceType CustomEngineVersion = new SourceType("custom-engine-version");
        public static readonly SourceType DbCluster = new SourceType("db-cluster");
        public static readonly SourceType DbClusterSnapshot = new SourceType("db-cluster-snapshot");
        public static readonly SourceType DbInstance = new SourceType("db-instance");
        public static readonly SourceType DbParameterGroup = new SourceType("db-parameter-group");
        public static readonly SourceType DbProxy = new SourceType("db-proxy");
        public static readonly SourceType DbSecurityGroup = new SourceType("db-security-group");
        public static readonly SourceType DbSnapshot = new SourceType("db-snapshot");

        public SourceType(string value) : base(value)
        {
        }

        public static implicit operator SourceType(string value) => value == null ? null : new SourceType(value);
    }

    public class AmazonRDSConfig : ServiceConfig
    {
    }

    public class AmazonRDSException : AmazonServiceException
    {
        public AmazonRDSException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonRDSClient : ServiceClient
    {
        public AmazonRDSClient() : this(null, new AmazonRDSConfig()) { }
        public AmazonRDSClient(RegionEndpoint region) : this(null, new AmazonRDSConfig { RegionEndpoint = region }) { }
        public AmazonRDSClient(AmazonRDSConfig config) : this(null, config) { }
        public AmazonRDSClient(AWSCredentials credentials) : this(credentials, new AmazonRDSConfig()) { }
        public AmazonRDSClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonRDSConfig { RegionEndpoint = region }) { }
        public AmazonRDSClient(AWSCredentials credentials, AmazonRDSConfig config)
            : base(credentials, config, "AmazonRDSv19", "rds", "RDS")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonRDSException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<DescribeDBInstancesResponse> DescribeDBInstancesAsync(DescribeDBInstancesRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeDBInstancesResponse>("DescribeDBInstances", request, cancellationToken);

        public Task<DescribeDBClustersResponse> DescribeDBClustersAsync(DescribeDBClustersRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeDBClustersResponse>("DescribeDBClusters", request, cancellationToken);

        public Task<DescribeDBSnapshotsResponse> DescribeDBSnapshotsAsync(DescribeDBSnapshotsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeDBSnapshotsResponse>("DescribeDBSnapshots", request, cancellationToken);

        public Task<DescribeDBClusterSnapshotsResponse> DescribeDBClusterSnapshotsAsync(DescribeDBClusterSnapshotsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeDBClusterSnapshotsResponse>("DescribeDBClusterSnapshots", request, cancellationToken);

        public Task<DescribeEventsResponse> DescribeEventsAsync(DescribeEventsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeEventsResponse>("DescribeEvents", request, cancellationToken);

        public Task<ListTagsForResourceResponse> ListTagsForResourceAsync(ListTagsForResourceRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListTagsForResourceResponse>("ListTagsForResource", request, cancellationToken);
    }
}

namespace Amazon.RDS.Model
{
    public class DescribeDBInstancesRequest : AmazonWebServiceRequest
    {
        public string DBInstanceIdentifier { get; set; }
        public List<Filter> Filters { get; set; } = new List<Filter>();
        public string Marker { get; set; }
        public int MaxRecords { get; set; }
    }

    public class DescribeDBInstancesResponse : AmazonWebServiceResponse
    {
        public List<DBInstance> DBInstances { get; set; } = new List<DBInstance>();
        public string Marker { get; set; }
    }

    public class DescribeDBClustersRequest : AmazonWebServiceRequest
    {
        public string DBClusterIdentifier { get; set; }
        public List<Filter> Filters { get; set; } = new List<Filter>();
        public string Marker { get; set; }
        public int MaxRecords { get; set; }
        public bool IncludeShared { get; set; }
    }

    public class DescribeDBClustersResponse : AmazonWebServiceResponse
    {
        public List<DBCluster> DBClusters { get; set; } = new List<DBCluster>();
        public string Marker { get; set; }
    }

    public class DescribeDBSnapshotsRequest : AmazonWebServiceRequest
    {
        public string DBInstanceIdentifier { get; set; }
        public string DBSnapshotIdentifier { get; set; }
        public string DbiResourceId { get; set; }
        public List<Filter> Filters { get; set; } = new List<Filter>();
        public bool IncludePublic { get; set; }
        public bool IncludeShared { get; set; }
        public string Marker { get; set; }
        public int MaxRecords { get; set; }
        public string SnapshotType { get; set; }
    }

    public class DescribeDBSnapshotsResponse : AmazonWebServiceResponse
    {
        public List<DBSnapshot> DBSnapshots { get; set; } = new List<DBSnapshot>();
        public string Marker { get; set; }
    }

    public class DescribeDBClusterSnapshotsRequest : AmazonWebServiceRequest
    {
        public string DBClusterIdentifier { get; set; }
        public string DBClusterSnapshotIdentifier { get; set; }
        public List<Filter> Filters { get; set; } = new List<Filter>();
        public bool IncludePublic { get; set; }
        public bool IncludeShared { get; set; }
        public string Marker { get; set; }
        public int MaxRecords { get; set; }
        public string SnapshotType { get; set; }
    }

    public class DescribeDBClusterSnapshotsResponse : AmazonWebServiceResponse
    {
        public List<DBClusterSnapshot> DBClusterSnapshots { get; set; } = new List<DBClusterSnapshot>();
        public string Marker { get; set; }
    }

    public class DescribeEventsRequest : AmazonWebServiceRequest
    {
        public int Duration { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime? EndTimeUtc { get; set; }
        public List<string> EventCategories { get; set; } = new List<string>();
        public List<Filter> Filters { get; set; } = new List<Filter>();
        public string Marker { get; set; }
        public int MaxRecords { get; set; }
        public string SourceIdentifier { get; set; }
        public SourceType SourceType { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? StartTimeUtc { get; set; }
    }

    public class DescribeEventsResponse : AmazonWebServiceResponse
    {
        public List<Event> Events { get; set; } = new List<Event>();
        public string Marker { get; set; }
    }

    public class ListTagsForResourceRequest : AmazonWebServiceRequest
    {
        public List<Filter> Filters { get; set; } = new List<Filter>();
        public string ResourceName { get; set; }
    }

    public class ListTagsForResourceResponse : AmazonWebServiceResponse
    {
        public List<Tag> TagList { get; set; } = new List<Tag>();
    }

    public class Filter
    {
        public string Name { get; set; }
        public List<string> Values { get; set; } = new List<string>();
    }

    public class Tag
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class Endpoint
    {
        public string Address { get; set; }
        public string HostedZoneId { get; set; }
        public int Port { get; set; }
    }

    public class DBInstance
    {
        public int AllocatedStorage { get; set; }
        public string AvailabilityZone { get; set; }
        public int BackupRetentionPeriod { get; set; }
        public string DBClusterIdentifier { get; set; }
        public string DbiResourceId { get; set; }
        public string DBInstanceArn { get; set; }
        public string DBInstanceClass { get; set; }
        public string DBInstanceIdentifier { get; set; }
        public string DBInstanceStatus { get; set; }
        public string DBName { get; set; }
        public Endpoint Endpoint { get; set; }
        public string Engine { get; set; }
        public string EngineVersion { get; set; }
        public DateTime InstanceCreateTime { get; set; }
        public string KmsKeyId { get; set; }
        public DateTime LatestRestorableTime { get; set; }
        public bool MultiAZ { get; set; }
        public bool StorageEncrypted { get; set; }
        public string StorageType { get; set; }
        public List<Tag> TagList { get; set; } = new List<Tag>();
    }

    public class DBClusterMember
    {
        public string DBInstanceIdentifier { get; set; }
        public bool IsClusterWriter { get; set; }
    }

    public class DBCluster
    {
        public int AllocatedStorage { get; set; }
        public List<string> AvailabilityZones { get; set; } = new List<string>();
        public int BackupRetentionPeriod { get; set; }
        public DateTime ClusterCreateTime { get; set; }
        public string DatabaseName { get; set; }
        public string DBClusterArn { get; set; }
        public string DBClusterIdentifier { get; set; }
        public List<DBClusterMember> DBClusterMembers { get; set; } = new List<DBClusterMember>();
        public string DbClusterResourceId { get; set; }
        public string Endpoint { get; set; }
        public string Engine { get; set; }
        public string EngineMode { get; set; }
        public string EngineVersion { get; set; }
        public string KmsKeyId { get; set; }
        public DateTime LatestRestorableTime { get; set; }
        public bool MultiAZ { get; set; }
        public string Status { get; set; }
        public bool StorageEncrypted { get; set; }
        public List<Tag> TagList { get; set; } = new List<Tag>();
    }

    public class DBSnapshot
    {
        public int AllocatedStorage { get; set; }
        public string AvailabilityZone { get; set; }
        public string DbiResourceId { get; set; }
        public string DBInstanceIdentifier { get; set; }
        public string DBSnapshotArn { get; set; }
        public string DBSnapshotIdentifier { get; set; }
        public bool Encrypted { get; set; }
        public string Engine { get; set; }
        public string EngineVersion { get; set; }
        public DateTime InstanceCreateTime { get; set; }
        public string KmsKeyId { get; set; }
        public DateTime OriginalSnapshotCreateTime { get; set; }
        public int PercentProgress { get; set; }
        public DateTime SnapshotCreateTime { get; set; }
        public string SnapshotType { get; set; }
        public string SourceDBSnapshotIdentifier { get; set; }
        public string SourceRegion { get; set; }
        public string Status { get; set; }
        public string StorageType { get; set; }
        public List<Tag> TagList { get; set; } = new List<Tag>();
    }

    public class DBClusterSnapshot
    {
        public int AllocatedStorage { get; set; }
        public List<string> AvailabilityZones { get; set; } = new List<string>();
        public DateTime ClusterCreateTime { get; set; }
        public string DBClusterIdentifier { get; set; }
        public string DBClusterSnapshotArn { get; set; }
        public string DBClusterSnapshotIdentifier { get; set; }
        public string DbClusterResourceId { get; set; }
        public string Engine { get; set; }
        public string EngineMode { get; set; }
        public string EngineVersion { get; set; }
        public string KmsKeyId { get; set; }
        public int PercentProgress { get; set; }
        public DateTime SnapshotCreateTime { get; set; }
        public string SnapshotType { get; set; }
        public string SourceDBClusterSnapshotArn { get; set; }
        public string Status { get; set; }
        public bool StorageEncrypted { get; set; }
        public List<Tag> TagList { get; set; } = new List<Tag>();
    }

    public class Event
    {
        public DateTime Date { get; set; }
        public List<string> EventCategories { get; set; } = new List<string>();
        public string Message { get; set; }
        public string SourceArn { get; set; }
        public string SourceIdentifier { get; set; }
        public SourceType SourceType { get; set; }
    }
}
