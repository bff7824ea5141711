// Amazon FSx (AWSSDK.FSx): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.FSx.Model;

namespace Amazon.FSx
{
    public class FilterName : ConstantClass
    {
        public static readonly FilterName BackupType = new FilterName("backup-type");
        public static readonly FilterName DataRepositoryType = new FilterName("data-repository-type");
        public static readonly FilterName FileCacheId = new FilterName("file-cache-id");
        public static readonly FilterName FileCacheType = new FilterName("file-cache-type");
        public static readonly FilterName FileSystemId = new FilterName("file-system-id");
        public static readonly FilterName FileSystemType = new FilterName("file-system-type");
        public static readonly FilterName VolumeId = new FilterName("volume-id");

        public FilterName(string value) : base(value)
        {
        }

        public static implicit operator FilterName(string value) => value == null ? null : new FilterName(value);
    }

    public class DataRepositoryTaskFilterName : ConstantClass
    {
        public static readonly DataRepositoryTaskFilterName DataRepositoryAssociationId = new DataRepositoryTaskFilterName("data-repository-association-id");
        public static readonly DataRepositoryTaskFilterName FileCacheId = new DataRepositoryTaskFilterName("file-cache-id");
        public static readonly DataRepositoryTaskFilterName FileSystemId = new DataRepositoryTaskFilterName("file-system-id");
        public static readonly DataRepositoryTaskFilterName TaskLifecycle = new DataRepositoryTaskFilterName("task-lifecycle");

        public DataRepositoryTaskFilterName(string value) : base(value)
        {
        }

        public static implicit operator DataRepositoryTaskFilterName(string value) => value == null ? null : new DataRepositoryTaskFilterName(value);
    }

    public class FileSystemType : ConstantClass
    {
        public static readonly FileSystemType LUSTRE = new FileSystemType("LUSTRE");
        public static readonly FileSystemType ONTAP = new FileSystemType("ONTAP");
        public static readonly FileSystemType OPENZFS = new FileSystemType("OPENZFS");
        public static readonly FileSystemType WINDOWS = new FileSystemType("WINDOWS");

        public FileSystemType(string value) : base(value)
        {
        }

        public static implicit operator FileSystemType(string value) => value == null ? null : new FileSystemType(value);
    }

    public class FileSystemLifecycle : ConstantClass
    {
        public static readonly FileSystemLifecycle AVAILABLE = new FileSystemLifecycle("AVAILABLE");
        public static readonly FileSystemLifecycle CREATING = new FileSystemLifecycle("CREATING");
        public static readonly FileSystemLifecycle DELETING = new FileSystemLifecycle("DELETING");
        public static readonly FileSystemLifecycle FAILED = new FileSystemLifecycle("FAILED");
        public static readonly FileSystemLifecycle MISCONFIGURED = new FileSystemLifecycle("MISCONFIGURED");
        public static readonly FileSystemLifecycle MISCONFIGURED_UNAVAILABLE = new FileSystemLifecycle("MISCONFIGURED_UNAVAILABLE");
        public static readonly FileSystemLifecycle UPDATING = new FileSystemLifecycle("UPDATING");

        public FileSystemLifecycle(string value) : base(value)
        {
        }

        public static implicit operator FileSystemLifecycle(string value) => value == null ? null : new FileSystemLifecycle(value);
    }

    public class StorageType : ConstantClass
    {
        public static readonly StorageType HDD = new StorageType("HDD");
        public static readonly StorageType INTELLIGENT_TIERING = new StorageType("INTELLIGENT_TIERING");
        public static readonly StorageType SSD = new StorageType("SSD");

        public StorageType(string value) : base(value)
        {
        }

        public static implicit operator StorageType(string value) => value == null ? null : new StorageType(value);
    }

    public class BackupLifecycle : ConstantClass
    {
        public static readonly BackupLifecycle AVAILABLE = new BackupLifecycle("AVAILABLE");
        public static readonly BackupLifecycle COPYING = new BackupLifecycle("COPYING");
        public static readonly BackupLifecycle CREATING = new BackupLifecycle("CREATING");
        public static readonly BackupLifecycle DELETED = new BackupLifecycle("DELETED");
        public static readonly BackupLifecycle FAILED = new BackupLifecycle("FAILED");
        public static readonly BackupLifecycle PENDING = new BackupLifecycle("PENDING");
        public static readonly BackupLifecycle TRANSFERRING = new BackupLifecycle("TRANSFERRING");

        public BackupLifecycle(string value) : base(value)
        {
        }

        public static implicit operator BackupLifecycle(string value) => value == null ? null : new BackupLifecycle(value);
    }

    public class BackupType : ConstantClass
    {
        public static readonly BackupType AUTOMATIC = new BackupType("AUTOMATIC");
        public static readonly BackupType AWS_BACKUP = new BackupType("AWS_BACKUP");
        public static readonly BackupType USER_INITIATED = new BackupType("USER_INITIATED");

        public BackupType(string value) : base(value)
        {
        }

        public static implicit operator BackupType(string value) => value == null ? null : new BackupType(value);
    }

    public class ResourceType : ConstantClass
    {
        public static readonly ResourceType FILE_SYSTEM = new ResourceType("FILE_SYSTEM");
        public static readonly ResourceType VOLUME = new ResourceType("VOLUME");

        public ResourceType(string value) : base(value)
        {
        }

        public static implicit operator ResourceType(string value) => value == null ? null : new ResourceType(value);
    }

    public class VolumeType : ConstantClass
    {
        public static readonly VolumeType ONTAP = new VolumeType("ONTAP");
        public static readonly VolumeType OPENZFS = new VolumeType("OPENZFS");

        public VolumeType(string value) : base(value)
        {
        }

        public static implicit operator VolumeType(string value) => value == null ? null : new VolumeType(value);
    }

    public class DataRepositoryTaskLifecycle : ConstantClass
    {
        public static readonly DataRepositoryTaskLifecycle CANCELED = new DataRepositoryTaskLifecycle("CANCELED");
        public static readonly DataRepositoryTaskLifecycle CANCELING = new DataRepositoryTaskLifecycle("CANCELING");
        public static readonly DataRepositoryTaskLifecycle EXECUTING = new DataRepositoryTaskLifecycle("EXECUTING");
        public static readonly DataRepositoryTaskLifecycle FAILED = new DataRepositoryTaskLifecycle("FAILED");
        public static readonly DataRepositoryTaskLifecycle PENDING = new DataRepositoryTaskLifecycle("PENDING");
        public static readonly DataRepositoryTaskLifecycle SUCCEEDED = new DataRepositoryTaskLifecycle("SUCCEEDED");

        public DataRepositoryTaskLifecycle(string value) : base(value)
        {
        }

        public static implicit operator DataRepositoryTaskLifecycle(string value) => value == null ? null : new DataRepositoryTaskLifecycle(value);
    }

    public class DataRepositoryTaskType : ConstantClass
    {
        public static readonly DataRepositoryTaskType AUTO_RELEASE_DATA = new DataRepositoryTaskType("AUTO_RELEASE_DATA");
        public static readonly DataRepositoryTaskType EXPORT_TO_REPOSITORY = new DataRepositoryTaskType("EXPORT_TO_REPOSITORY");
        public static readonly DataRepositoryTaskType IMPORT_METADATA_FROM_REPOSITORY = new DataRepositoryTaskType("IMPORT_METADATA_FROM_REPOSITORY");
        public static readonly DataRepositoryTaskType RELEASE_DATA_FROM_FILESYSTEM = new DataRepositoryTaskType("RELEASE_DATA_FROM_FILESYSTEM");

        public DataRepositoryTaskType(string value) : base(value)
        {
        }

        public static implicit operator DataRepositoryTaskType(string value) => value == null ? null : new DataRepositoryTaskType(value);
    }

    public class AmazonFSxConfig : ServiceConfig
    {
    }

    public class AmazonFSxException : AmazonServiceException
    {
        public AmazonFSxException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonFSxClient : ServiceClient
    {
        public AmazonFSxClient() : this(null, new AmazonFSxConfig()) { }
        public AmazonFSxClient(RegionEndpoint region) : this(null, new AmazonFSxConfig { RegionEndpoint = region }) { }
        public AmazonFSxClient(AmazonFSxConfig config) : this(null, config) { }
        public AmazonFSxClient(AWSCredentials credentials) : this(credentials, new AmazonFSxConfig()) { }
        public AmazonFSxClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonFSxConfig { RegionEndpoint = region }) { }
        public AmazonFSxClient(AWSCredentials credentials, AmazonFSxConfig config)
            : base(credentials, config, "AWSSimbaAPIService_v20180301", "fsx", "FSx")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonFSxException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<DescribeFileSystemsResponse> DescribeFileSystemsAsync(DescribeFileSystemsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeFileSystemsResponse>("DescribeFileSystems", request, cancellationToken);

        public Task<DescribeBackupsResponse> DescribeBackupsAsync(DescribeBackupsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeBackupsResponse>("DescribeBackups", request, cancellationToken);

        public Task<DescribeDataRepositoryTasksResponse> DescribeDataRepositoryTasksAsync(DescribeDataRepositoryTasksRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeDataRepositoryTasksResponse>("DescribeDataRepositoryTasks", request, cancellationToken);
    }
}

namespace Amazon.FSx.Model
{
    public class DescribeFileSystemsRequest : AmazonWebServiceRequest
    {
        public List<string> FileSystemIds { get; set; } = new List<string>();
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
    }

    public class DescribeFileSystemsResponse : AmazonWebServiceResponse
    {
        public List<FileSystem> FileSystems { get; set; } = new List<FileSystem>();
        public string NextToken { get; set; }
    }

    public class DescribeBackupsRequest : AmazonWebServiceRequest
    {
        public List<string> BackupIds { get; set; } = new List<string>();
        public List<Filter> Filters { get; set; } = new List<Filter>();
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
    }

    public class DescribeBackupsResponse : AmazonWebServiceResponse
    {
        public List<Backup> Backups { get; set; } = new List<Backup>();
        public string NextToken { get; set; }
    }

    public class DescribeDataRepositoryTasksRequest : AmazonWebServiceRequest
    {
        public List<DataRepositoryTaskFilter> Filters { get; set; } = new List<DataRepositoryTaskFilter>();
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
        public List<string> TaskIds { get; set; } = new List<string>();
    }

    public class DescribeDataRepositoryTasksResponse : AmazonWebServiceResponse
    {
        public List<DataRepositoryTask> DataRepositoryTasks { get; set; } = new List<DataRepositoryTask>();
        public string NextToken { get; set; }
    }

    public class Filter
    {
        public FilterName Name { get; set; }
        public List<string> Values { get; set; } = new List<string>();
    }

    public class DataRepositoryTaskFilter
    {
        public DataRepositoryTaskFilterName Name { get; set; }
        public List<string> Values { get; set; } = new List<string>();
    }

    public class Tag
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class FileSystem
    {
        public DateTime CreationTime { get; set; }
        public string DNSName { get; set; }
        public string FileSystemId { get; set; }
        public FileSystemType FileSystemType { get; set; }
        public string FileSystemTypeVersion { get; set; }
        public string KmsKeyId { get; set; }
        public FileSystemLifecycle Lifecycle { get; set; }
        public string OwnerId { get; set; }
        public string ResourceARN { get; set; }
        public int StorageCapacity { get; set; }
        public StorageType StorageType { get; set; }
        public string SubnetIds { get; set; }
        public List<Tag> Tags { get; set; } = new List<Tag>();
        public string VpcId { get; set; }
        public WindowsFileSystemConfiguration WindowsConfiguration { get; set; }
    }

    public class WindowsFileSystemConfiguration
    {
        public int AutomaticBackupRetentionDays { get; set; }
        public bool CopyTagsToBackups { get; set; }
        public string DailyAutomaticBackupStartTime { get; set; }
        public int ThroughputCapacity { get; set; }
    }

    public class BackupFailureDetails
    {
        public string Message { get; set; }
    }

    public class Backup
    {
        public string BackupId { get; set; }
        public DateTime CreationTime { get; set; }
        public BackupFailureDetails FailureDetails { get; set; }
        public FileSystem FileSystem { get; set; }
        public string KmsKeyId { get; set; }
        public BackupLifecycle Lifecycle { get; set; }
        public string OwnerId { get; set; }
        public int ProgressPercent { get; set; }
        public string ResourceARN { get; set; }
        public ResourceType ResourceType { get; set; }
        public long SizeInBytes { get; set; }
        public string SourceBackupId { get; set; }
        public string SourceBackupRegion { get; set; }
        public List<Tag> Tags { get; set; } = new List<Tag>();
        public BackupType Type { get; set; }
        public Volume Volume { get; set; }
    }

    public class Volume
    {
        public DateTime CreationTime { get; set; }
        public string FileSystemId { get; set; }
        public string Name { get; set; }
        public string ResourceARN { get; set; }
        public string VolumeId { get; set; }
        public VolumeType VolumeType { get; set; }
    }

    public class DataRepositoryTask
    {
        public DateTime CreationTime { get; set; }
        public DateTime EndTime { get; set; }
        public string FileSystemId { get; set; }
        public DataRepositoryTaskLifecycle Lifecycle { get; set; }
        public List<string> Paths { get; set; } = new List<string>();
        public string ResourceARN { get; set; }
        public DateTime StartTime { get; set; }
        public DataRepositoryTaskStatus Status { get; set; }
        public List<Tag> Tags { get; set; } = new List<Tag>();
        public string TaskId { get; set; }
        public DataRepositoryTaskType Type { get; set; }
        public DataRepositoryTaskFailureDetails FailureDetails { get; set; }
    }

    public class DataRepositoryTaskStatus
    {
        public long FailedCount { get; set; }
        public DateTime LastUpdatedTime { get; set; }
        public long ReleasedCapacity { get; set; }
        public long SucceededCount { get; set; }
        public long TotalCount { get; set; }
    }

    public class DataRepositoryTaskFailureDetails
    {
        public string Message { get; set; }
    }
}
