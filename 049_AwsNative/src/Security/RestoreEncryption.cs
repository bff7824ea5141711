/*
 * Works out whether the resource created by a completed AWS Backup restore job is encrypted,
 * returning true, false, or null when it cannot tell. TryResolve tests the job's
 * CreatedResourceArn against service and resource-type markers in a fixed order, and the first
 * match decides. It takes the resource ID with ExtractLastSegment and then either reads a
 * dictionary the caller has already filled or builds a client for the region that
 * ExtractRegionFromArn parses and describes the resource. That client path covers EBS volumes,
 * DynamoDB tables, and RDS snapshots missing from their dictionary. Any exception is logged and
 * reported as null, so a failed lookup does not reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Amazon;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.Runtime;
using AwsNative.Utils;
using Amazon.EC2;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.ElasticFileSystem.Model;
using Amazon.FSx.Model;

namespace AwsNative.Security;
public static class RestoreEncryption
{
    /// <summary>
    /// Attempts to resolve whether the restored resource is encrypted using the restore job + resource ARN.
    /// Returns null when not determinable.
    /// </summary>
    public static bool? TryResolve(
        RestoreJobsListMember? restore,
        IDictionary<string, DBCluster> rdsClustersById,
        IDictionary<string, DBInstance> rdsInstancesById,
        IDictionary<string, DBSnapshot> rdsSnapshotsById,
        IDictionary<string, FileSystemDescription> efsById,
        IDictionary<string, FileSystem> fsxById,
        AWSCredentials credentials)
    {
        // This is set as each branch is entered, so the warning in the catch names the kind of
        // resource; it stays empty when a failure happens before any branch is reached.
        string dataTypeName = string.Empty;
        if (restore == null)
            return null;

        try
        {
            // Only completed restores should be treated as encrypted for reporting.
            if (!IsCompleted(restore.Status))
                return null;

            // The created resource's ARN drives every branch below; without it nothing can be
            // looked up.
            var arn = restore.CreatedResourceArn;
            if (string.IsNullOrEmpty(arn))
                return null;

            // FSx file-system restores
            if (arn.Contains(":fsx:", StringComparison.OrdinalIgnoreCase) &&
                arn.Contains(":file-system/", StringComparison.OrdinalIgnoreCase))
            {
                // Both markers must appear; for example, arn:aws:fsx:r:a:file-system/fs-1 gives
                // the ID fs-1.
                dataTypeName = "FSx file system";
                var fsId = ExtractLastSegment(arn);
                if (string.IsNullOrEmpty(fsId))
                    return null;

                // Only presence in fsxById is checked, with no call to FSx, so a file system
                // missing from the dictionary gives null rather than false.
                if (fsxById != null && fsxById.TryGetValue(fsId, out var fs) && fs != null)
                {
                    // A known FSx file system is reported as encrypted.
                    return true;
                }

                return null;
            }

            // EFS file-system restores
            if (arn.Contains(":elasticfilesystem:", StringComparison.OrdinalIgnoreCase) &&
                arn.Contains(":file-system/", StringComparison.OrdinalIgnoreCase))
            {
                dataTypeName = "EFS file system";
                var fsId = ExtractLastSegment(arn);
                if (string.IsNullOrEmpty(fsId))
                    return null;

                // EFS uses the Encrypted flag of the cached description; nothing is requested from
                // EFS when the ID is absent.
                if (efsById != null && efsById.TryGetValue(fsId, out var fs) && fs != null)
                    return fs.Encrypted;

                return null;
            }

            // RDS DB instance restores
            if (arn.Contains(":rds:", StringComparison.OrdinalIgnoreCase) &&
                arn.Contains(":db:", StringComparison.OrdinalIgnoreCase))
            {
                // This branch is tested before the cluster branch, so an RDS ARN containing both
                // ":db:" and ":cluster:" is treated as an instance.
                dataTypeName = "RDS DB instance";
                // For arn:aws:rds:us-east-1:111:db:mydb there is no slash, so the ID is the text
                // after the last colon, mydb.
                var dbInstanceIdentifier = ExtractLastSegment(arn);
                if (string.IsNullOrEmpty(dbInstanceIdentifier))
                    return null;

                // Reads StorageEncrypted from the cached instance; an instance absent from the
                // dictionary gives null.
                if (rdsInstancesById != null && rdsInstancesById.TryGetValue(dbInstanceIdentifier, out var instance) && instance != null)
                    return instance.StorageEncrypted;

                return null;
            }

            // RDS Aurora cluster restores
            if (arn.Contains(":rds:", StringComparison.OrdinalIgnoreCase) &&
                arn.Contains(":cluster:", StringComparison.OrdinalIgnoreCase))
            {
                dataTypeName = "RDS DB cluster";
                var clusterId = ExtractLastSegment(arn);
                if (string.IsNullOrEmpty(clusterId))
                    return null;

                // Reads StorageEncrypted from the cached cluster; no request is made when the
                // cluster is missing.
                if (rdsClustersById != null && rdsClustersById.TryGetValue(clusterId, out var cluster) && cluster != null)
                    return cluster.StorageEncrypted;

                return null;
            }

            // RDS snapshot restores (cluster snapshots use :snapshot: too).
            if (arn.Contains(":rds:", StringComparison.OrdinalIgnoreCase) &&
                arn.Contains(":snapshot:", StringComparison.OrdinalIgnoreCase))
            {
                dataTypeName = "RDS snapshot / cluster snapshot";
                var snapId = ExtractLastSegment(arn);
                if (string.IsNullOrEmpty(snapId))
                    return null;

                // A hit in rdsSnapshotsById answers from its Encrypted flag without any request.
                if (rdsSnapshotsById != null && rdsSnapshotsById.TryGetValue(snapId, out var snap) && snap != null)
                    return snap.Encrypted;

                // Not a known DB snapshot: describe it as a cluster snapshot.
                var snapRegion = ExtractRegionFromArn(arn);
                // Returns null when the ARN has fewer than six colon-separated parts or an empty
                // region field.
                if (string.IsNullOrEmpty(snapRegion))
                    return null;

                // The client is built for the region named in the snapshot's own ARN, and the
                // using declaration disposes it when the branch ends.
                var snapEndpoint = RegionEndpoint.GetBySystemName(snapRegion);
                var snapConfig = new AmazonRDSConfig { RegionEndpoint = snapEndpoint };

                // Without credentials the SDK client falls back to its default credential lookup.
                using var rds = credentials != null
                    ? new AmazonRDSClient(credentials, snapConfig)
                    : new AmazonRDSClient(snapConfig);

                // The describe call is passed through AWSCaptureUtility.GetWithCaptureJsonAutoTag,
                // and its return value serves as the response; if the call fails, the catch below
                // turns that into null.
                var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() =>
                    rds.DescribeDBClusterSnapshots(new DescribeDBClusterSnapshotsRequest { DBClusterSnapshotIdentifier = snapId }));
                // Only the first returned cluster snapshot is read, and an empty or missing list
                // gives null.
                var dbClusterSnapshot = response?.DBClusterSnapshots?.FirstOrDefault();
                if (dbClusterSnapshot != null)
                    return dbClusterSnapshot.StorageEncrypted;

                return null;
            }

            // EC2 EBS volume restores
            if (arn.Contains(":ec2:", StringComparison.OrdinalIgnoreCase) &&
                arn.Contains(":volume/", StringComparison.OrdinalIgnoreCase))
            {
                dataTypeName = "EC2 EBS volume";
                // For arn:aws:ec2:us-east-1:111:volume/vol-1, the volume ID is vol-1 and the
                // region parsed below is us-east-1.
                var volId = ExtractLastSegment(arn);
                if (string.IsNullOrEmpty(volId))
                    return null;

                var volRegion = ExtractRegionFromArn(arn);
                if (string.IsNullOrEmpty(volRegion))
                    return null;

                var volEndpoint = RegionEndpoint.GetBySystemName(volRegion);
                var volConfig = new AmazonEC2Config { RegionEndpoint = volEndpoint };

                using var ec2 = credentials != null
                    ? new AmazonEC2Client(credentials, volConfig)
                    : new AmazonEC2Client(volConfig);

                var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() =>
                    ec2.DescribeVolumes(new Amazon.EC2.Model.DescribeVolumesRequest
                    {
                        VolumeIds = new List<string> { volId }
                    }));

                // An empty or missing volume list leaves volume null, and volume?.Encrypted then
                // yields null.
                var volume = (response.Volumes != null && response.Volumes.Count > 0)
                    ? response.Volumes[0]
                    : null;
                return volume?.Encrypted;
            }

            // DynamoDB table restores
            if (arn.Contains(":dynamodb:", StringComparison.OrdinalIgnoreCase) &&
                arn.Contains(":table/", StringComparison.OrdinalIgnoreCase))
            {
                dataTypeName = "DynamoDB table";
                // The table name is the text after the last slash, e.g. Orders in
                // ...:table/Orders.
                var tableName = ExtractLastSegment(arn);
                if (string.IsNullOrEmpty(tableName))
                    return null;

                var ddbRegion = ExtractRegionFromArn(arn);
                if (string.IsNullOrEmpty(ddbRegion))
                    return null;

                var ddbEndpoint = RegionEndpoint.GetBySystemName(ddbRegion);
                var ddbConfig = new AmazonDynamoDBConfig { RegionEndpoint = ddbEndpoint };

                using var ddb = credentials != null
                    ? new AmazonDynamoDBClient(credentials, ddbConfig)
                    : new AmazonDynamoDBClient(ddbConfig);

                // .Result blocks until the asynchronous describe finishes; a failure arrives
                // wrapped in an AggregateException, which the general catch also handles.
                var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() =>
                    ddb.DescribeTableAsync(new DescribeTableRequest { TableName = tableName }, CancellationToken.None).Result);


                // A response without a table description cannot be judged, so the result is null.
                var table = response.Table;
                if (table == null)
                    return null;

                // SSE may be entirely missing/null when the table is not encrypted with CMK.
                if (table.SSEDescription == null || string.IsNullOrEmpty(table.SSEDescription.Status))
                    return null;

                // If SSE status is ENABLED, treat as encrypted.
                return string.Equals(table.SSEDescription.Status, SSEStatus.ENABLED, StringComparison.OrdinalIgnoreCase);
            }
        }
        catch (Exception ex)
        {
            // The warning carries dataTypeName and only the exception message, not the stack.
            Selrifen.ManagedAPI.Logger.LogWarn($"It wasn't able to collect Encryption for restore {dataTypeName}. Error: {ex.Message}");
            // Gracefully degrade: treat as not determinable.
            return null;
        }

        // Reached when the ARN matches none of the seven markers, e.g. an S3 restore, which is
        // then reported as not determinable.
        return null;
    }

    /// <summary>
    /// Returns the text after the last slash if it is non-empty, otherwise the text after the last
    /// colon, otherwise the whole ARN. For example, "a:b/c" gives "c", "a:b:c" gives "c", and
    /// "a:b/" gives "b/" because the trailing slash leaves nothing after it.
    /// </summary>
    private static string? ExtractLastSegment(string arn)
    {
        if (string.IsNullOrEmpty(arn))
            return null;

        var lastSlash = arn.LastIndexOf('/');
        // The length check skips a slash at the very end, which would otherwise yield an empty ID.
        if (lastSlash >= 0 && lastSlash + 1 < arn.Length)
            return arn.Substring(lastSlash + 1);

        var lastColon = arn.LastIndexOf(':');
        if (lastColon >= 0 && lastColon + 1 < arn.Length)
            return arn.Substring(lastColon + 1);

        // With neither separator usable, e.g. "abc", the input is returned unchanged.
        return arn;
    }

    /// <summary>
    /// A null status counts as not completed; otherwise the status value is compared with COMPLETED
    /// ignoring case, so "completed" also matches.
    /// </summary>
    private static bool IsCompleted(RestoreJobStatus status)
    {
        if (status == null)
            return false;

        return string.Equals(status.Value, RestoreJobStatus.COMPLETED, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Splits on every colon and returns the fourth field. For
    /// arn:aws:ec2:us-east-1:111:volume/vol-1, the parts are arn, aws, ec2, us-east-1, 111 and
    /// volume/vol-1, so the result is us-east-1.
    /// </summary>
    private static string ExtractRegionFromArn(string arn)
    {
        if (string.IsNullOrEmpty(arn))
            return null;

        // ARN format: arn:aws:service:region:account-id:resource
        var parts = arn.Split(':');
        // Fewer than six fields cannot hold a region and account before the resource, so null is
        // returned; an ARN with an empty region field returns "" instead, which callers also
        // reject through IsNullOrEmpty.
        if (parts.Length < 6)
            return null;

        return parts[3];
    }
}
