/*
 * Gives the AWS SDK clients blocking, synchronous call forms by wrapping each asynchronous SDK
 * request in an extension method that waits for the task to finish. Callers build the SDK request
 * object as usual, call the method on the client and get the response back on the same thread. No
 * state is kept: every method forwards its arguments to one Async call and returns that call's
 * response unchanged. Paging, retries and error handling therefore stay with the SDK client and
 * the caller.
 */
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.CloudTrail;
using Amazon.CloudTrail.Model;
using Amazon.CloudWatch;
using Amazon.CloudWatch.Model;
using Amazon.CostExplorer;
using Amazon.CostExplorer.Model;
using Amazon.DLM;
using Amazon.DLM.Model;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.ElasticFileSystem;
using Amazon.ElasticFileSystem.Model;
using Amazon.FSx;
using Amazon.FSx.Model;
using Amazon.IdentityManagement;
using Amazon.Organizations;
using Amazon.Organizations.Model;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.SecurityToken;
using Amazon.SecurityToken.Model;

namespace AwsNative
{
    /// <summary>
    /// Every member waits with GetAwaiter().GetResult(), which rethrows the task's own exception
    /// rather than wrapping it in an AggregateException, so callers can catch SDK exception types
    /// directly. If a client type already has an instance method with the same name and a matching
    /// parameter list, C# binds to that instance method and the extension here is not used.
    /// </summary>
    public static class CyrorixExtensions
    {
        public static DescribeRegionsResponse DescribeRegions(this AmazonEC2Client client, DescribeRegionsRequest request)
            => client.DescribeRegionsAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// Extends the service interface rather than the concrete client, so any
        /// IAmazonSecurityTokenService implementation can be passed.
        /// </summary>
        public static GetCallerIdentityResponse GetCallerIdentity(this IAmazonSecurityTokenService client, GetCallerIdentityRequest request)
            => client.GetCallerIdentityAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// Takes no request object and calls the parameterless Async overload, so the SDK's default
        /// request is used; like GetCallerIdentity it accepts any implementation of the service
        /// interface.
        /// </summary>
        public static Amazon.IdentityManagement.Model.ListAccountAliasesResponse ListAccountAliases(this Amazon.IdentityManagement.IAmazonIdentityManagementService client) 
            => client.ListAccountAliasesAsync().GetAwaiter().GetResult();

        /// <summary>
        /// Returns one page of reservations; when the response carries a NextToken, the caller must
        /// set it on the request and call again to get the rest.
        /// </summary>
        public static DescribeInstancesResponse DescribeInstances(this AmazonEC2Client client, DescribeInstancesRequest request)
            => client.DescribeInstancesAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// RDS pages with Marker rather than NextToken; a loop over this wrapper must copy the
        /// response Marker into the request until none is returned.
        /// </summary>
        public static DescribeDBInstancesResponse DescribeDBInstances(this AmazonRDSClient client, DescribeDBInstancesRequest request)
            => client.DescribeDBInstancesAsync(request).GetAwaiter().GetResult();

        public static DescribeClustersResponse DescribeClusters(this AmazonRedshiftClient client, DescribeClustersRequest request)
            => client.DescribeClustersAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// Fully qualified names keep this FSx overload apart from the EFS DescribeFileSystems
        /// further down; both share the method name, and the extended client type decides which one
        /// binds.
        /// </summary>
        public static Amazon.FSx.Model.DescribeFileSystemsResponse DescribeFileSystems(this AmazonFSxClient client, Amazon.FSx.Model.DescribeFileSystemsRequest request)
            => client.DescribeFileSystemsAsync(request).GetAwaiter().GetResult();

        public static Amazon.EC2.Model.DescribeVolumesResponse DescribeVolumes(this AmazonEC2Client client, Amazon.EC2.Model.DescribeVolumesRequest request)
            => client.DescribeVolumesAsync(request).GetAwaiter().GetResult();

        public static Amazon.EC2.Model.DescribeSnapshotsResponse DescribeSnapshots(this AmazonEC2Client client, Amazon.EC2.Model.DescribeSnapshotsRequest request)
            => client.DescribeSnapshotsAsync(request).GetAwaiter().GetResult();

        public static GetLifecyclePolicyResponse GetLifecyclePolicy(this AmazonDLMClient client, GetLifecyclePolicyRequest request)
            => client.GetLifecyclePolicyAsync(request).GetAwaiter().GetResult();

        public static DescribeDBClustersResponse DescribeDBClusters(this AmazonRDSClient client, DescribeDBClustersRequest request)
            => client.DescribeDBClustersAsync(request).GetAwaiter().GetResult();

        public static DescribeDBClusterSnapshotsResponse DescribeDBClusterSnapshots(this AmazonRDSClient client, DescribeDBClusterSnapshotsRequest request)
            => client.DescribeDBClusterSnapshotsAsync(request).GetAwaiter().GetResult();

        public static DescribeDBSnapshotsResponse DescribeDBSnapshots(this AmazonRDSClient client, DescribeDBSnapshotsRequest request)
            => client.DescribeDBSnapshotsAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// Results are limited by the request's time range, lookup attributes and MaxResults;
        /// further events come back through NextToken.
        /// </summary>
        public static LookupEventsResponse LookupEvents(this AmazonCloudTrailClient client, LookupEventsRequest request)
            => client.LookupEventsAsync(request).GetAwaiter().GetResult();

        public static ListBackupsResponse ListBackups(this AmazonDynamoDBClient client, ListBackupsRequest request)
            => client.ListBackupsAsync(request).GetAwaiter().GetResult();

        public static DescribeClusterSnapshotsResponse DescribeClusterSnapshots(this AmazonRedshiftClient client, DescribeClusterSnapshotsRequest request)
            => client.DescribeClusterSnapshotsAsync(request).GetAwaiter().GetResult();

        public static DescribeBackupsResponse DescribeBackups(this AmazonFSxClient client, DescribeBackupsRequest request)
            => client.DescribeBackupsAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// EFS counterpart of the FSx DescribeFileSystems overload; request and response types are
        /// spelled out because the two SDK namespaces define classes with the same names.
        /// </summary>
        public static Amazon.ElasticFileSystem.Model.DescribeFileSystemsResponse DescribeFileSystems(this AmazonElasticFileSystemClient client, Amazon.ElasticFileSystem.Model.DescribeFileSystemsRequest request) => client.DescribeFileSystemsAsync(request).GetAwaiter().GetResult();

        public static ListBackupVaultsResponse ListBackupVaults(this AmazonBackupClient client, ListBackupVaultsRequest request)
            => client.ListBackupVaultsAsync(request).GetAwaiter().GetResult();

        public static ListRecoveryPointsByBackupVaultResponse ListRecoveryPointsByBackupVault(this AmazonBackupClient client, ListRecoveryPointsByBackupVaultRequest request)
            => client.ListRecoveryPointsByBackupVaultAsync(request).GetAwaiter().GetResult();

        public static GetBackupPlanResponse GetBackupPlan(this AmazonBackupClient client, Amazon.Backup.Model.GetBackupPlanRequest request)
            => client.GetBackupPlanAsync(request).GetAwaiter().GetResult();

        public static ListCopyJobsResponse ListCopyJobs(this AmazonBackupClient client, Amazon.Backup.Model.ListCopyJobsRequest request)
            => client.ListCopyJobsAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// Parameterless like ListAccountAliases, so the bucket list is fetched with the SDK's
        /// default request.
        /// </summary>
        public static Amazon.S3.Model.ListBucketsResponse ListBuckets(this AmazonS3Client client)
            => client.ListBucketsAsync().GetAwaiter().GetResult();

        /// <summary>
        /// Takes the bucket name string directly and uses the SDK overload that builds the request
        /// from it.
        /// </summary>
        public static Amazon.S3.Model.GetBucketLocationResponse GetBucketLocation(this AmazonS3Client client, string bucketName) => client.GetBucketLocationAsync(bucketName).GetAwaiter().GetResult();

        public static Amazon.S3.Model.GetBucketTaggingResponse GetBucketTagging(this AmazonS3Client client, Amazon.S3.Model.GetBucketTaggingRequest request) => client.GetBucketTaggingAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// The period, time range and statistics for the metric all come from the caller's request.
        /// </summary>
        public static GetMetricStatisticsResponse GetMetricStatistics(this AmazonCloudWatchClient client, GetMetricStatisticsRequest request) => client.GetMetricStatisticsAsync(request).GetAwaiter().GetResult();

        public static Amazon.S3.Model.ListObjectsV2Response ListObjectsV2(this AmazonS3Client client, Amazon.S3.Model.ListObjectsV2Request request)
            => client.ListObjectsV2Async(request).GetAwaiter().GetResult();

        /// <summary>
        /// Extends the concrete IAM client type, unlike ListAccountAliases, so these two policy
        /// calls need an AmazonIdentityManagementServiceClient instance.
        /// </summary>
        public static Amazon.IdentityManagement.Model.GetPolicyVersionResponse GetPolicyVersion(this AmazonIdentityManagementServiceClient client, Amazon.IdentityManagement.Model.GetPolicyVersionRequest request)
            => client.GetPolicyVersionAsync(request).GetAwaiter().GetResult();

        public static Amazon.IdentityManagement.Model.GetPolicyResponse GetPolicy(this AmazonIdentityManagementServiceClient client, Amazon.IdentityManagement.Model.GetPolicyRequest request)
            => client.GetPolicyAsync(request).GetAwaiter().GetResult();

        public static Amazon.RDS.Model.DescribeEventsResponse DescribeEvents(this AmazonRDSClient client, Amazon.RDS.Model.DescribeEventsRequest request)
            => client.DescribeEventsAsync(request).GetAwaiter().GetResult();

        public static DescribeImagesResponse DescribeImages(this AmazonEC2Client client, DescribeImagesRequest request) 
            =>  client.DescribeImagesAsync(request).GetAwaiter().GetResult();

        public static DescribeDataRepositoryTasksResponse DescribeDataRepositoryTasks(this AmazonFSxClient client, DescribeDataRepositoryTasksRequest request) 
            => client.DescribeDataRepositoryTasksAsync(request).GetAwaiter().GetResult();
        
        public static ListRestoreJobsResponse ListRestoreJobs(this AmazonBackupClient client, ListRestoreJobsRequest request) 
            => client.ListRestoreJobsAsync(request).GetAwaiter().GetResult();
        public static ListBackupJobsResponse ListBackupJobs(this AmazonBackupClient client, ListBackupJobsRequest request)
            => client.ListBackupJobsAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// Extends the STS interface, like GetCallerIdentity, and returns the AssumeRole response
        /// for the role named in the request.
        /// </summary>
        public static AssumeRoleResponse AssumeRole(this IAmazonSecurityTokenService client, AssumeRoleRequest request)
            => client.AssumeRoleAsync(request).GetAwaiter().GetResult();

        public static Amazon.RDS.Model.ListTagsForResourceResponse ListTagsForResource(this AmazonRDSClient client, Amazon.RDS.Model.ListTagsForResourceRequest request)
            => client.ListTagsForResourceAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// Organizations listings page with NextToken; each call here returns only the page the
        /// service sends for the given request.
        /// </summary>
        public static ListAccountsResponse ListAccounts(this AmazonOrganizationsClient client, ListAccountsRequest request)
            => client.ListAccountsAsync(request).GetAwaiter().GetResult();

        public static ListRootsResponse ListRoots(this AmazonOrganizationsClient client, ListRootsRequest request)
            => client.ListRootsAsync(request).GetAwaiter().GetResult();

        public static ListOrganizationalUnitsForParentResponse ListOrganizationalUnitsForParent(this AmazonOrganizationsClient client, ListOrganizationalUnitsForParentRequest request)
            => client.ListOrganizationalUnitsForParentAsync(request).GetAwaiter().GetResult();

        public static ListAccountsForParentResponse ListAccountsForParent(this AmazonOrganizationsClient client, ListAccountsForParentRequest request)
            => client.ListAccountsForParentAsync(request).GetAwaiter().GetResult();

        /// <summary>
        /// The time period, granularity and filter for the cost query are all set on the caller's
        /// request.
        /// </summary>
        public static GetCostAndUsageWithResourcesResponse GetCostAndUsageWithResources(this AmazonCostExplorerClient client, GetCostAndUsageWithResourcesRequest request)
            => client.GetCostAndUsageWithResourcesAsync(request).GetAwaiter().GetResult();
    }
}
