/*
 * Gathers RDS inventory for one region: DB clusters and DB instances become image records keyed by
 * their identifiers, and their snapshots become snapshot inventory entries keyed by snapshot
 * identifier. CollectRDS builds the client and runs CollectRDSforDBCluster first, then reads
 * instances and instance snapshots. Every listing is paged by copying the returned Marker into the
 * reused request until the Marker is empty. Resources are stored in idToRdsCluster and
 * idToInstance before their snapshots are read, because an automated snapshot's expiry comes from
 * its owner's BackupRetentionPeriod. Each method catches its own exceptions and records an RDS
 * success or failure in the summary, so a cluster failure does not stop instance collection.
 */
using AwsNative;
using AwsNative.Utils;
using Amazon.CloudWatch;
using Amazon.CostExplorer;
using Amazon.DynamoDBv2;
using Amazon.EC2.Model;
using Amazon.EC2;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.S3;
using Amazon.S3.Model;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Microsoft.CSharp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text.RegularExpressions;


namespace AwsNative
{
    public partial class OccupancyDataCollector
    {
        #region RDS
        /// <summary>
        /// Fills idToRdsCluster and imageRecords from every page of clusters, then turns each
        /// cluster snapshot into a mediaSnapshots entry; the cluster pass must finish first so the
        /// snapshot pass can look up retention periods.
        /// </summary>
        private void CollectRDSforDBCluster(AmazonRDSClient client, Amazon.RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots,
            ref Dictionary<string, MediaImageInventoryRecord> imageRecords, RequestExtension.DataCollectionSummary summary)
        {
            Logger.LogInfo("CollectRDSforDBCluster...");
            try
            {
                //cluster
                DescribeDBClustersRequest clusterReq = new DescribeDBClustersRequest();
                // The first page is fetched without the extra fallback arguments given for later
                // pages; an exception here goes straight to the catch below.
                DescribeDBClustersResponse clusters = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusters(clusterReq));
                while (true)
                {
                    foreach (DBCluster c in clusters.DBClusters)
                    {
                        // Indexer assignment, so a repeated identifier replaces the earlier
                        // cluster instead of throwing.
                        idToRdsCluster[c.DBClusterIdentifier] = c;
                        // imageRecords is shared with the instance pass in CollectRDS, so an
                        // instance with the same identifier as a cluster replaces this record.
                        imageRecords[c.DBClusterIdentifier] = new MediaImageInventoryRecord
                        {
                            ClientName = c.DBClusterIdentifier,
                            InventoryID = 1,
                            MediaGroupName = aregion.DisplayName,
                            MediaServerName = ServerName
                        };
                        // Only set when at least one cluster is listed; an empty region leaves the
                        // flag as it was.
                        runAwsBackup = true;
                    }

                    // A non-empty Marker means more pages remain; the same request object is
                    // reused with only its Marker changed.
                    if (!string.IsNullOrEmpty(clusters.Marker))
                    {
                        clusterReq.Marker = clusters.Marker;
                        // Later pages supply a factory for an empty response; such a response has
                        // no clusters and no Marker, so the loop ends after it.
                        clusters = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusters(clusterReq), null, true
                            , () => new DescribeDBClustersResponse());
                        continue;
                    }
                    break;
                }

                //cluster snapshots
                DescribeDBClusterSnapshotsRequest clusterSnapshotReq = new DescribeDBClusterSnapshotsRequest();
                DescribeDBClusterSnapshotsResponse snapshots = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusterSnapshots(clusterSnapshotReq));
                while (true)
                {
                    foreach (DBClusterSnapshot s in snapshots.DBClusterSnapshots)
                    {
                        // Default for manual snapshots and unmatched automated ones: no real
                        // expiry, shown as DateTime.MaxValue.
                        long? expiresAt = DateTime.MaxValue.ToSelrifenDate();
                        string type = "Manual";

                        // Treated as automated only when the type contains "Automated" in any
                        // case, the owning cluster was seen in this run, and its retention is
                        // above zero; for example a snapshot created at 10:00 UTC with 7 days
                        // retention expires at 10:00 UTC seven days later.
                        if ((s.SnapshotType.IndexOf("Automated",StringComparison.OrdinalIgnoreCase) >= 0)
                            && idToRdsCluster.ContainsKey(s.DBClusterIdentifier) && (idToRdsCluster[s.DBClusterIdentifier].BackupRetentionPeriod > 0))
                        {
                            expiresAt = s.SnapshotCreateTime.AddDays(idToRdsCluster[s.DBClusterIdentifier].BackupRetentionPeriod).ToUniversalTime().ToSelrifenDate();
                            type = "Automated";
                        }

                        // Only when snapshotReg matches is the value replaced by its trimmed
                        // "snapshot" group; otherwise the source value is kept as given, and null
                        // or empty stays unchanged.
                        string sourceSnapshotId = s.SourceDBClusterSnapshotArn;
                        if (!string.IsNullOrEmpty(sourceSnapshotId))
                        {
                            Match m = snapshotReg.Match(sourceSnapshotId);
                            if ((m != null) && m.Success)
                            {
                                sourceSnapshotId = m.Groups["snapshot"].Value.Trim();
                            }
                        }

                        // Keyed by snapshot identifier, so a repeated identifier overwrites.
                        // ByteCount treats AllocatedStorage as GiB and uses long literals so the
                        // product is 64-bit: 20 gives 21,474,836,480 bytes.
                        mediaSnapshots[s.DBClusterSnapshotIdentifier] = new MediaSnapshotInventory
                        {
                            SnapshotID = s.DBClusterSnapshotIdentifier,
                            ClientName = s.DBClusterIdentifier,
                            TargetName = $"{s.Engine} {s.EngineVersion}",
                            Region = aregion.DisplayName,
                            SnapshotIDFrom = sourceSnapshotId,
                            PolicyName = type,
                            ScheduleName = type,
                            CanonicalType = AwsConstants.canonicalType,
                            ProprietaryType = "RDS",
                            StartDate = s.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate(),
                            ExpirationDate = expiresAt,
                            ByteCount = s.AllocatedStorage * 1024L * 1024L * 1024L,
                        };
                    }

                    if (!string.IsNullOrEmpty(snapshots.Marker))
                    {
                        clusterSnapshotReq.Marker = snapshots.Marker;
                        snapshots = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusterSnapshots(clusterSnapshotReq), null, true
                            , () => new DescribeDBClusterSnapshotsResponse());
                        continue;
                    }
                    break;
                }

                // Reached only after both paging loops complete; any exception skips it and
                // records a failure instead.
                SummaryManager.AddSuccessResourceStatus(summary, "RDS");
            }
            catch (Exception e)
            {
                // The method-name prefix tells this failure apart from the one CollectRDS records
                // under the same RDS key.
                string fail = $"CollectRDSforDBCluster: {e.Message}";
                Logger.LogWarn(fail);
                SummaryManager.AddFailureResourceStatus(summary, "RDS", fail);
            }
        }

        /// <summary>
        /// Entry point for RDS in one region: creates the client, collects clusters, then pages
        /// through instances and instance snapshots in the same way as the cluster pass.
        /// </summary>
        private void CollectRDS(Amazon.Runtime.AWSCredentials awsCredentials, Amazon.RegionEndpoint aregion, 
            ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots,
            ref Dictionary<string, MediaImageInventoryRecord> imageRecords, RequestExtension.DataCollectionSummary summary)
        {
            Logger.LogDomInfo("CollectRDS...");
            try
            {
                // With null credentials the client falls back to the SDK's default credential
                // resolution.
                AmazonRDSClient client = awsCredentials != null ? new AmazonRDSClient(awsCredentials, aregion) : new AmazonRDSClient(aregion);

                //cluster
                CollectRDSforDBCluster(client, aregion, ref mediaSnapshots, ref imageRecords, summary);

                //instance
                DescribeDBInstancesRequest instanceReq = new DescribeDBInstancesRequest();
                // Despite its name, this variable holds DB instance pages.
                DescribeDBInstancesResponse clusters = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBInstances(instanceReq));
                while (true)
                {
                    foreach (DBInstance i in clusters.DBInstances)
                    {
                        // Filled before the snapshot loop so automated instance snapshots can find
                        // their retention period.
                        idToInstance[i.DBInstanceIdentifier] = i;
                        imageRecords[i.DBInstanceIdentifier] = new MediaImageInventoryRecord
                        {
                            ClientName = i.DBInstanceIdentifier,
                            InventoryID = 1,
                            MediaGroupName = aregion.DisplayName,
                            MediaServerName = ServerName
                        };
                        // Set for each instance listed, as in the cluster pass.
                        runAwsBackup = true;
                    }

                    // Same Marker paging as the cluster loops, with an empty-response factory for
                    // later pages.
                    if (!string.IsNullOrEmpty(clusters.Marker))
                    {
                        instanceReq.Marker = clusters.Marker;
                        clusters = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBInstances(instanceReq), null, true
                            , () => new DescribeDBInstancesResponse());
                        continue;
                    }
                    break;
                }

                DescribeDBSnapshotsRequest snapshotReq = new DescribeDBSnapshotsRequest();
                DescribeDBSnapshotsResponse snapshots = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBSnapshots(snapshotReq));
                while (true)
                {
                    foreach (DBSnapshot s in snapshots.DBSnapshots)
                    {
                        long? expiresAt = DateTime.MaxValue.ToSelrifenDate();
                        string type = "Manual";

                        // Same automated rule as for cluster snapshots, looked up in idToInstance
                        // by the snapshot's instance identifier.
                        if ((s.SnapshotType.IndexOf("Automated", StringComparison.OrdinalIgnoreCase) >= 0) 
                            && idToInstance.ContainsKey(s.DBInstanceIdentifier) && (idToInstance[s.DBInstanceIdentifier].BackupRetentionPeriod > 0))
                        {
                            expiresAt = s.SnapshotCreateTime.AddDays(idToInstance[s.DBInstanceIdentifier].BackupRetentionPeriod).ToUniversalTime().ToSelrifenDate();
                            type = "Automated";
                        }

                        // SourceRegion is a system name; when present it is turned into the
                        // region's display name to match Region below, and when null or empty it
                        // is passed on unchanged.
                        string sourceRegionName = s.SourceRegion;
                        if (!string.IsNullOrEmpty(s.SourceRegion))
                        {
                            sourceRegionName = Amazon.RegionEndpoint.GetBySystemName(s.SourceRegion).DisplayName;
                        }

                        // The same snapshotReg extraction as for cluster snapshots; a failed match
                        // keeps the raw source identifier.
                        string sourceSnapshotId = s.SourceDBSnapshotIdentifier;
                        if (!string.IsNullOrEmpty(sourceSnapshotId))
                        {
                            Match m = snapshotReg.Match(sourceSnapshotId);
                            if ((m != null) && m.Success)
                            {
                                sourceSnapshotId = m.Groups["snapshot"].Value.Trim();
                            }
                        }

                        // Unlike cluster snapshots, instance snapshots also carry RegionFrom; size
                        // uses the same GiB-to-bytes conversion.
                        mediaSnapshots[s.DBSnapshotIdentifier] = new MediaSnapshotInventory
                        {
                            SnapshotID = s.DBSnapshotIdentifier,
                            ClientName = s.DBInstanceIdentifier,
                            TargetName = $"{s.Engine} {s.EngineVersion}",
                            Region = aregion.DisplayName,
                            RegionFrom = sourceRegionName,
                            SnapshotIDFrom = sourceSnapshotId,
                            PolicyName = type,
                            ScheduleName = type,
                            CanonicalType = AwsConstants.canonicalType,
                            ProprietaryType = "RDS",
                            StartDate = s.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate(),
                            ExpirationDate = expiresAt,
                            ByteCount = s.AllocatedStorage * 1024L * 1024L * 1024L,
                        };
                    }

                    if (!string.IsNullOrEmpty(snapshots.Marker))
                    {
                        snapshotReq.Marker = snapshots.Marker;
                        snapshots = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBSnapshots(snapshotReq), null, true
                            , () => new DescribeDBSnapshotsResponse());
                        continue;
                    }
                    break;
                }
               
                // Recorded in addition to the status written by CollectRDSforDBCluster, so a run
                // can hold two RDS statuses.
                SummaryManager.AddSuccessResourceStatus(summary, "RDS");
            }
            catch (Exception e)
            {
                // Any failure in client creation, instance paging or snapshot paging ends up here;
                // entries already added to the dictionaries stay in place.
                string fail = $"CollectRDS: {e.Message}";
                Logger.LogWarn(fail);
                SummaryManager.AddFailureResourceStatus(summary, "RDS", fail);
            }
        }
        #endregion RDS
    }
}
