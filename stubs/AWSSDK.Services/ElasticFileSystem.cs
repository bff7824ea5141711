// Amazon Elastic File System (AWSSDK.ElasticFileSystem): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.ElasticFileSystem.Model;

namespace Amazon.ElasticFileSystem
{
    public class LifeCycleState : ConstantClass
    {
        public static readonly LifeCycleState Available = new LifeCycleState("available");
        public static readonly LifeCycleState Creating = new LifeCycleState("creating");
        public static readonly LifeCycleState Deleted = new LifeCycleState("deleted");
        public static readonly LifeCycleState Deleting = new LifeCycleState("deleting");
        public static readonly LifeCycleState Error = new LifeCycleState("error");
        public static readonly LifeCycleState Updating = new LifeCycleState("updating");

        public LifeCycleState(string value) : base(value)
        {
        }

        public static implicit operator LifeCycleState(string value) => value == null ? null : new LifeCycleState(value);
    }

    public class PerformanceMode : ConstantClass
    {
        public static readonly PerformanceMode GeneralPurpose = new PerformanceMode("generalPurpose");
        public static readonly PerformanceMode MaxIO = new PerformanceMode("maxIO");

        public PerformanceMode(string value) : base(value)
        {
        }

        public static implicit operator PerformanceMode(string value) => value == null ? null : new PerformanceMode(value);
    }

    public class AmazonElasticFileSystemConfig : ServiceConfig
    {
    }

    public class AmazonElasticFileSystemException : AmazonServiceException
    {
        public AmazonElasticFileSystemException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonElasticFileSystemClient : ServiceClient
    {
        public AmazonElasticFileSystemClient() : this(null, new AmazonElasticFileSystemConfig()) { }
        public AmazonElasticFileSystemClient(RegionEndpoint region) : this(null, new AmazonElasticFileSystemConfig { RegionEndpoint = region }) { }
        public AmazonElasticFileSystemClient(AmazonElasticFileSystemConfig config) : this(null, config) { }
        public AmazonElasticFileSystemClient(AWSCredentials credentials) : this(credentials, new AmazonElasticFileSystemConfig()) { }
        public AmazonElasticFileSystemClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonElasticFileSystemConfig { RegionEndpoint = region }) { }
        public AmazonElasticFileSystemClient(AWSCredentials credentials, AmazonElasticFileSystemConfig config)
            : base(credentials, config, "MagnolioAPIService_v20150201", "elasticfilesystem", "EFS")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonElasticFileSystemException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<DescribeFileSystemsResponse> DescribeFileSystemsAsync(DescribeFileSystemsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeFileSystemsResponse>("DescribeFileSystems", request, cancellationToken);
    }
}

namespace Amazon.ElasticFileSystem.Model
{
    public class DescribeFileSystemsRequest : AmazonWebServiceRequest
    {
        public string CreationToken { get; set; }
        public string FileSystemId { get; set; }
        public string Marker { get; set; }
        public int MaxItems { get; set; }
    }

    public class DescribeFileSystemsResponse : AmazonWebServiceResponse
    {
        public List<FileSystemDescription> FileSystems { get; set; } = new List<FileSystemDescription>();
        public string Marker { get; set; }
        public string NextMarker { get; set; }
    }

    public class Tag
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class FileSystemSize
    {
        public DateTime Timestamp { get; set; }
        public long Value { get; set; }
        public long ValueInIA { get; set; }
        public long ValueInStandard { get; set; }
    }

    public class FileSystemDescription
    {
        public DateTime CreationTime { get; set; }
        public string CreationToken { get; set; }
        public bool Encrypted { get; set; }
        public string FileSystemArn { get; set; }
        public string FileSystemId { get; set; }
        public string KmsKeyId { get; set; }
        public LifeCycleState LifeCycleState { get; set; }
        public string Name { get; set; }
        public int NumberOfMountTargets { get; set; }
        public string OwnerId { get; set; }
        public PerformanceMode PerformanceMode { get; set; }
        public FileSystemSize SizeInBytes { get; set; }
        public List<Tag> Tags { get; set; } = new List<Tag>();
    }
}
