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
    }

    public class ListBackupVaultsResponse : AmazonWebServiceResponse
    {
    }

    public class ListRecoveryPointsByBackupVaultRequest : AmazonWebServiceRequest
    {
    }

    public class ListRecoveryPointsByBackupVaultResponse : AmazonWebServiceResponse
    {
    }

    public class GetBackupPlanRequest : AmazonWebServiceRequest
    {
    }

    public class GetBackupPlanResponse : AmazonWebServiceResponse
    {
    }

    public class ListCopyJobsRequest : AmazonWebServiceRequest
    {
    }

    public class ListCopyJobsResponse : AmazonWebServiceResponse
    {
    }

    public class ListRestoreJobsRequest : AmazonWebServiceRequest
    {
    }

    public class ListRestoreJobsResponse : AmazonWebServiceResponse
    {
    }

    public class ListBackupJobsRequest : AmazonWebServiceRequest
    {
    }

    public class ListBackupJobsResponse : AmazonWebServiceResponse
    {
    }

    public class DescribeBackupJobRequest : AmazonWebServiceRequest
    {
    }

    public class DescribeBackupJobResponse : AmazonWebServiceResponse
    {
    }
}
