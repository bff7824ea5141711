// AWS Backup (AWSSDK.Backup): the client, its config and exception, and the model members the collector uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Stubs;
using Amazon.Backup.Model;

namespace Amazon.Backup
{
    public class BackupJobState : ConstantClass
    {
        public static readonly BackupJobState ABORTED = new BackupJobState("ABORTED");
        public static readonly BackupJobState ABORTING = new BackupJobState("ABORTING");
        public static readonly BackupJobState COMPLETED = new BackupJobState("COMPLETED");
        public static readonly BackupJobState CREATED = new BackupJobState("CREATED");
        public static readonly BackupJobState EXPIRED = new BackupJobState("EXPIRED");
        public static readonly BackupJobState FAILED = new BackupJobState("FAILED");
        public static readonly BackupJobState PARTIAL = new BackupJobState("PARTIAL");
        public static readonly BackupJobState PENDING = new BackupJobState("PENDING");
        public static readonly BackupJobState RUNNING = new BackupJobState("RUNNING");

        public BackupJobState(string value) : base(value)
        {
        }

        public static implicit operator BackupJobState(string value) => value == null ? null : new BackupJobState(value);
    }

    public class CopyJobState : ConstantClass
    {
        public static readonly CopyJobState COMPLETED = new CopyJobState("COMPLETED");
        public static readonly CopyJobState CREATED = new CopyJobState("CREATED");
        public static readonly CopyJobState FAILED = new CopyJobState("FAILED");
        public static readonly CopyJobState PARTIAL = new CopyJobState("PARTIAL");
        public static readonly CopyJobState RUNNING = new CopyJobState("RUNNING");

        public CopyJobState(string value) : base(value)
        {
        }

        public static implicit operator CopyJobState(string value) => value == null ? null : new CopyJobState(value);
    }

    public class RestoreJobStatus : ConstantClass
    {
        public static readonly RestoreJobStatus ABORTED = new RestoreJobStatus("ABORTED");
        public static readonly RestoreJobStatus COMPLETED = new RestoreJobStatus("COMPLETED");
        public static readonly RestoreJobStatus FAILED = new RestoreJobStatus("FAILED");
        public static readonly RestoreJobStatus PENDING = new RestoreJobStatus("PENDING");
        public static readonly RestoreJobStatus RUNNING = new RestoreJobStatus("RUNNING");

        public RestoreJobStatus(string value) : base(value)
        {
        }

        public static implicit operator RestoreJobStatus(string value) => value == null ? null : new RestoreJobStatus(value);
    }

    public class RecoveryPointStatus : ConstantClass
    {
        public static readonly RecoveryPointStatus AVAILABLE = new RecoveryPointStatus("AVAILABLE");
        public static readonly RecoveryPointStatus COMPLETED = new RecoveryPointStatus("COMPLETED");
        public static readonly RecoveryPointStatus CREATING = new RecoveryPointStatus("CREATING");
        public static readonly RecoveryPointStatus DELETING = new RecoveryPointStatus("DELETING");
        public static readonly RecoveryPointStatus EXPIRED = new RecoveryPointStatus("EXPIRED");
        public static readonly RecoveryPointStatus PARTIAL = new RecoveryPointStatus("PARTIAL");
        public static readonly RecoveryPointStatus STOPPED = new RecoveryPointStatus("STOPPED");

        public RecoveryPointStatus(string value) : base(value)
        {
        }

        public static implicit operator RecoveryPointStatus(string value) => value == null ? null : new RecoveryPointStatus(value);
    }

    public class AmazonBackupConfig : ServiceConfig
    {
    }

    public class AmazonBackupException : AmazonServiceException
    {
        public AmazonBackupException(string message, ErrorType errorType, string errorCode, string requestId, HttpStatusCode statusCode)
            : base(message, errorType, errorCode, requestId, statusCode)
        {
        }
    }

    public class AmazonBackupClient : ServiceClient
    {
        public AmazonBackupClient() : this(null, new AmazonBackupConfig()) { }
        public AmazonBackupClient(RegionEndpoint region) : this(null, new AmazonBackupConfig { RegionEndpoint = region }) { }
        public AmazonBackupClient(AmazonBackupConfig config) : this(null, config) { }
        public AmazonBackupClient(AWSCredentials credentials) : this(credentials, new AmazonBackupConfig()) { }
        public AmazonBackupClient(AWSCredentials credentials, RegionEndpoint region) : this(credentials, new AmazonBackupConfig { RegionEndpoint = region }) { }
        public AmazonBackupClient(AWSCredentials credentials, AmazonBackupConfig config)
            : base(credentials, config, "CryoControllerUserManager", "backup", "Backup")
        {
        }

        protected override AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode) =>
            new AmazonBackupException(message, ErrorType.Sender, errorCode, null, statusCode);

        public Task<ListBackupVaultsResponse> ListBackupVaultsAsync(ListBackupVaultsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListBackupVaultsResponse>("ListBackupVaults", request, cancellationToken);

        public Task<ListRecoveryPointsByBackupVaultResponse> ListRecoveryPointsByBackupVaultAsync(ListRecoveryPointsByBackupVaultRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListRecoveryPointsByBackupVaultResponse>("ListRecoveryPointsByBackupVault", request, cancellationToken);

        public Task<GetBackupPlanResponse> GetBackupPlanAsync(GetBackupPlanRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<GetBackupPlanResponse>("GetBackupPlan", request, cancellationToken);

        public Task<ListCopyJobsResponse> ListCopyJobsAsync(ListCopyJobsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListCopyJobsResponse>("ListCopyJobs", request, cancellationToken);

        public Task<ListRestoreJobsResponse> ListRestoreJobsAsync(ListRestoreJobsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListRestoreJobsResponse>("ListRestoreJobs", request, cancellationToken);

        public Task<ListBackupJobsResponse> ListBackupJobsAsync(ListBackupJobsRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<ListBackupJobsResponse>("ListBackupJobs", request, cancellationToken);

        public Task<DescribeBackupJobResponse> DescribeBackupJobAsync(DescribeBackupJobRequest request, CancellationToken cancellationToken = default) =>
            InvokeAsync<DescribeBackupJobResponse>("DescribeBackupJob", request, cancellationToken);
    }
}

namespace Amazon.Backup.Model
{
    public class ListBackupVaultsRequest : AmazonWebServiceRequest
    {
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
    }

    public class ListBackupVaultsResponse : AmazonWebServiceResponse
    {
        public List<BackupVaultListMember> BackupVaultList { get; set; } = new List<BackupVaultListMember>();
        public string NextToken { get; set; }
    }

    public class ListRecoveryPointsByBackupVaultRequest : AmazonWebServiceRequest
    {
        public string BackupVaultName { get; set; }
        public string ByBackupPlanId { get; set; }
        public DateTime ByCreatedAfter { get; set; }
        public DateTime ByCreatedBefore { get; set; }
        public string ByResourceArn { get; set; }
        public string ByResourceType { get; set; }
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
    }

    public class ListRecoveryPointsByBackupVaultResponse : AmazonWebServiceResponse
    {
        public string NextToken { get; set; }
        public List<RecoveryPointByBackupVault> RecoveryPoints { get; set; } = new List<RecoveryPointByBackupVault>();
    }

    public class GetBackupPlanRequest : AmazonWebServiceRequest
    {
        public string BackupPlanId { get; set; }
        public string VersionId { get; set; }
    }

    public class GetBackupPlanResponse : AmazonWebServiceResponse
    {
        public BackupPlan BackupPlan { get; set; }
        public string BackupPlanArn { get; set; }
        public string BackupPlanId { get; set; }
        public DateTime CreationDate { get; set; }
        public string VersionId { get; set; }
    }

    public class ListCopyJobsRequest : AmazonWebServiceRequest
    {
        public string ByAccountId { get; set; }
        public DateTime ByCompleteAfter { get; set; }
        public DateTime ByCompleteBefore { get; set; }
        public DateTime ByCreatedAfter { get; set; }
        public DateTime ByCreatedBefore { get; set; }
        public string ByDestinationVaultArn { get; set; }
        public string ByResourceArn { get; set; }
        public string ByResourceType { get; set; }
        public CopyJobState ByState { get; set; }
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
    }

    public class ListCopyJobsResponse : AmazonWebServiceResponse
    {
        public List<CopyJob> CopyJobs { get; set; } = new List<CopyJob>();
        public string NextToken { get; set; }
    }

    public class ListRestoreJobsRequest : AmazonWebServiceRequest
    {
        public string ByAccountId { get; set; }
        public DateTime ByCompleteAfter { get; set; }
        public DateTime ByCompleteBefore { get; set; }
        public DateTime ByCreatedAfter { get; set; }
        public DateTime ByCreatedBefore { get; set; }
        public string ByResourceType { get; set; }
        public RestoreJobStatus ByStatus { get; set; }
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
    }

    public class ListRestoreJobsResponse : AmazonWebServiceResponse
    {
        public string NextToken { get; set; }
        public List<RestoreJobsListMember> RestoreJobs { get; set; } = new List<RestoreJobsListMember>();
    }

    public class ListBackupJobsRequest : AmazonWebServiceRequest
    {
        public string ByAccountId { get; set; }
        public string ByBackupVaultName { get; set; }
        public DateTime ByCompleteAfter { get; set; }
        public DateTime ByCompleteBefore { get; set; }
        public DateTime ByCreatedAfter { get; set; }
        public DateTime ByCreatedBefore { get; set; }
        public string ByResourceArn { get; set; }
        public string ByResourceType { get; set; }
        public BackupJobState ByState { get; set; }
        public int MaxResults { get; set; }
        public string NextToken { get; set; }
    }

    public class ListBackupJobsResponse : AmazonWebServiceResponse
    {
        public List<BackupJob> BackupJobs { get; set; } = new List<BackupJob>();
        public string NextToken { get; set; }
    }

    public class DescribeBackupJobRequest : AmazonWebServiceRequest
    {
        public string BackupJobId { get; set; }
    }

    public class DescribeBackupJobResponse : AmazonWebServiceResponse
    {
        public string AccountId { get; set; }
        public string BackupJobId { get; set; }
        public long BackupSizeInBytes { get; set; }
        public string BackupVaultName { get; set; }
        public DateTime CompletionDate { get; set; }
        public DateTime CreationDate { get; set; }
        public string PercentDone { get; set; }
        public string ResourceArn { get; set; }
        public string ResourceType { get; set; }
        public BackupJobState State { get; set; }
        public string StatusMessage { get; set; }
    }

    public class BackupVaultListMember
    {
        public string BackupVaultArn { get; set; }
        public string BackupVaultName { get; set; }
        public DateTime CreationDate { get; set; }
        public string EncryptionKeyArn { get; set; }
        public bool Locked { get; set; }
        public long NumberOfRecoveryPoints { get; set; }
    }

    public class RecoverySourceCalculatedLifecycle
    {
        public DateTime DeleteAt { get; set; }
        public DateTime MoveToColdStorageAt { get; set; }
    }

    public class Lifecycle
    {
        public long DeleteAfterDays { get; set; }
        public long MoveToColdStorageAfterDays { get; set; }
    }

    public class RecoveryPointCreator
    {
        public string BackupPlanArn { get; set; }
        public string BackupPlanId { get; set; }
        public string BackupPlanVersion { get; set; }
        public string BackupRuleId { get; set; }
    }

    public class RecoveryPointByBackupVault
    {
        public long BackupSizeInBytes { get; set; }
        public string BackupVaultArn { get; set; }
        public string BackupVaultName { get; set; }
        public CalculatedLifecycle CalculatedLifecycle { get; set; }
        public DateTime CompletionDate { get; set; }
        public RecoveryPointCreator CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string EncryptionKeyArn { get; set; }
        public string IamRoleArn { get; set; }
        public bool IsEncrypted { get; set; }
        public DateTime LastRestoreTime { get; set; }
        public Lifecycle Lifecycle { get; set; }
        public string RecoveryPointArn { get; set; }
        public string ResourceArn { get; set; }
        public string ResourceName { get; set; }
        public string ResourceType { get; set; }
        public string SourceBackupVaultArn { get; set; }
        public RecoveryPointStatus Status { get; set; }
        public string StatusMessage { get; set; }
    }

    public class CalculatedLifecycle
    {
        public DateTime DeleteAt { get; set; }
        public DateTime MoveToColdStorageAt { get; set; }
    }

    public class BackupPlan
    {
        public List<BackupRule> Rules { get; set; } = new List<BackupRule>();
        public string BackupPlanName { get; set; }
    }

    public class CopyAction
    {
        public string DestinationBackupVaultArn { get; set; }
        public Lifecycle Lifecycle { get; set; }
    }

    public class BackupRule
    {
        public long CompletionWindowMinutes { get; set; }
        public List<CopyAction> CopyActions { get; set; } = new List<CopyAction>();
        public bool EnableContinuousBackup { get; set; }
        public Lifecycle Lifecycle { get; set; }
        public string RuleId { get; set; }
        public string RuleName { get; set; }
        public string ScheduleExpression { get; set; }
        public long StartWindowMinutes { get; set; }
        public string TargetBackupVaultName { get; set; }
    }

    public class CopyJob
    {
        public string AccountId { get; set; }
        public long BackupSizeInBytes { get; set; }
        public DateTime CompletionDate { get; set; }
        public string CopyJobId { get; set; }
        public RecoveryPointCreator CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string DestinationBackupVaultArn { get; set; }
        public string DestinationRecoveryPointArn { get; set; }
        public string IamRoleArn { get; set; }
        public string ResourceArn { get; set; }
        public string ResourceName { get; set; }
        public string ResourceType { get; set; }
        public string SourceBackupVaultArn { get; set; }
        public string SourceRecoveryPointArn { get; set; }
        public CopyJobState State { get; set; }
        public string StatusMessage { get; set; }
    }

    public class RestoreJobsListMember
    {
        public string AccountId { get; set; }
        public long BackupSizeInBytes { get; set; }
        public DateTime CompletionDate { get; set; }
        public string CreatedResourceArn { get; set; }
        public DateTime CreationDate { get; set; }
        public long ExpectedCompletionTimeMinutes { get; set; }
        public string IamRoleArn { get; set; }
        public string PercentDone { get; set; }
        public string RecoveryPointArn { get; set; }
        public string ResourceType { get; set; }
        public string RestoreJobId { get; set; }
        public RestoreJobStatus Status { get; set; }
        public string StatusMessage { get; set; }
    }

    public class BackupJob
    {
        public string AccountId { get; set; }
        public string BackupJobId { get; set; }
        public string BackupType { get; set; }
        public long BackupSizeInBytes { get; set; }
        public string BackupVaultArn { get; set; }
        public string BackupVaultName { get; set; }
        public long BytesTransferred { get; set; }
        public DateTime CompletionDate { get; set; }
        public RecoveryPointCreator CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime ExpectedCompletionDate { get; set; }
        public string IamRoleArn { get; set; }
        public bool IsParent { get; set; }
        public string ParentJobId { get; set; }
        public string PercentDone { get; set; }
        public string RecoveryPointArn { get; set; }
        public string ResourceArn { get; set; }
        public string ResourceName { get; set; }
        public string ResourceType { get; set; }
        public DateTime StartBy { get; set; }
        public BackupJobState State { get; set; }
        public string StatusMessage { get; set; }
    }
}
