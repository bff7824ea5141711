/*
 * Collects RDS inventory for one region. It builds a client, collects cluster data, then pages
 * through DB instances, recording each one as an image record and remembering it in idToInstance.
 * It then pages through DB snapshots to build snapshot entries whose policy and expiry depend on
 * those remembered instances, so the instance pass must finish before the snapshot pass. Entries
 * go into the caller's dictionaries keyed by identifier, so a repeated key overwrites the earlier
 * entry. Any exception stops collection and is recorded as an RDS failure in the summary.
 */
using Amazon;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.Runtime;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AwsNative.Utils;

namespace AwsNative
{
    public partial class OccupancyDataCollector
    {
        private void CollectRDSv1(AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, RequestExtension.DataCollectionSummary summary)
        {
            Logger.LogInfo("CollectRDS...");
            try
            {
                // With null credentials the client is built from the region alone, leaving
                // credential resolution to the SDK.
                AmazonRDSClient rdsClient = awsCredentials != null ? new AmazonRDSClient(awsCredentials, aregion) : new AmazonRDSClient(aregion);

                // Cluster collection runs first and writes into the same dictionaries and summary.
                CollectRDSforDBCluster(rdsClient, aregion, ref mediaSnapshots, ref imageRecords, summary);

                DescribeDBInstancesRequest instancesRequest = new DescribeDBInstancesRequest();
                var instancesResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBInstancesResponse>(() => rdsClient.DescribeDBInstances(instancesRequest));
                while (true)
                {
                    foreach (DBInstance aDBInstance in instancesResponse.DBInstances)
                    {
                        // idToInstance is a shared field that the snapshot loop below reads to
                        // find each snapshot's retention period.
                        idToInstance[aDBInstance.DBInstanceIdentifier] = aDBInstance;

                        imageRecords[aDBInstance.DBInstanceIdentifier] = new MediaImageInventoryRecord()
                        {
                            ClientName = aDBInstance.DBInstanceIdentifier,
                            InventoryID = 1,
                            MediaGroupName = aregion.DisplayName,
                            MediaServerName = ServerName
                        };
                        // If we actually add an instance we know there is AWS Backup Activity
                        runAwsBackup = true;
                    }

                    // Paging ends when the response carries no Marker; otherwise the marker is
                    // copied into the same request and the next page is fetched.
                    if (string.IsNullOrEmpty(instancesResponse.Marker)) break;
                    instancesRequest.Marker = instancesResponse.Marker;
                    // Later pages pass a factory that builds an empty response; such a response
                    // has a null Marker, so the loop ends if it is used.
                    instancesResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBInstancesResponse>(() => rdsClient.DescribeDBInstances(instancesRequest), null, true, () => { return new DescribeDBInstancesResponse(); });
                }

                DescribeDBSnapshotsRequest snapshotRequest = new DescribeDBSnapshotsRequest();
                DescribeDBSnapshotsResponse snapshotResponse;
                snapshotResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBSnapshotsResponse>(() => rdsClient.DescribeDBSnapshots(snapshotRequest));
                while (true)
                {
                    foreach (DBSnapshot snapshot in snapshotResponse.DBSnapshots)
                    {
                        // Snapshots default to the "Manual" policy with the maximum date as
                        // expiry.
                        long? expDate = SelrifenUtils.ToSelrifenDate(DateTime.MaxValue);
                        string policyName = "Manual";
                        // A snapshot counts as automated only if its type contains "Automated"
                        // (case-insensitive), its instance was seen above, and that instance keeps
                        // backups for more than zero days. Example: with a retention of 7, the
                        // expiry is seven days after the creation time, converted to UTC.
                        if (snapshot.SnapshotType.IndexOf("Automated", StringComparison.OrdinalIgnoreCase) >= 0
                            && idToInstance.ContainsKey(snapshot.DBInstanceIdentifier)
                            && idToInstance[snapshot.DBInstanceIdentifier].BackupRetentionPeriod > 0)
                        {
                            expDate = SelrifenUtils.ToSelrifenDate(snapshot.SnapshotCreateTime.AddDays(idToInstance[snapshot.DBInstanceIdentifier].BackupRetentionPeriod).ToUniversalTime());
                            policyName = "Automated";
                        }
                        string sourceRegion = snapshot.SourceRegion;
                        if (!string.IsNullOrEmpty(snapshot.SourceRegion))
                        {
                            // The region's system name, such as "us-east-1", is replaced by its
                            // display name.
                            sourceRegion = RegionEndpoint.GetBySystemName(snapshot.SourceRegion).DisplayName;
                        }
                        string sourceSnapshot = snapshot.SourceDBSnapshotIdentifier;
                        if(!string.IsNullOrEmpty(sourceSnapshot))
                        {
                            // When snapshotReg matches, only the trimmed "snapshot" group is kept;
                            // otherwise the full source identifier is used.
                            Match match = snapshotReg.Match(sourceSnapshot);
                            if(match != null && match.Success)
                            {
                                sourceSnapshot = match.Groups["snapshot"].Value.Trim();
                            }
                        }
                        // ByteCount treats AllocatedStorage as GiB, and the 1024L factors keep the
                        // product in long. For example, 20 becomes 21,474,836,480 bytes.
                        mediaSnapshots[snapshot.DBSnapshotIdentifier] = new MediaSnapshotInventory()
                        {
                            SnapshotID = snapshot.DBSnapshotIdentifier,
                            ClientName = snapshot.DBInstanceIdentifier,
                            TargetName = snapshot.Engine+" "+snapshot.EngineVersion,
                            Region = aregion.DisplayName,
                            RegionFrom= sourceRegion,
                            SnapshotIDFrom = sourceSnapshot,
                            PolicyName = policyName,
                            ScheduleName = policyName,
                            CanonicalType = AwsConstants.canonicalType,
                            ProprietaryType = "RDS",
                            StartDate = SelrifenUtils.ToSelrifenDate(snapshot.SnapshotCreateTime.ToUniversalTime()),
                            ExpirationDate = expDate,
                            ByteCount = snapshot.AllocatedStorage * 1024L * 1024L * 1024L
                        };

                    }

                    if (string.IsNullOrEmpty(snapshotResponse.Marker)) break;
                    snapshotRequest.Marker = snapshotResponse.Marker;
                    snapshotResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBSnapshotsResponse>(() => rdsClient.DescribeDBSnapshots(snapshotRequest), null, true, () => { return new DescribeDBSnapshotsResponse(); });

                }
                // Success is recorded only after both paging loops complete without an exception.
                SummaryManager.AddSuccessResourceStatus(summary, "RDS");

            }
            catch (Exception e)
            {
                // Entries added before the exception stay in the caller's dictionaries; only the
                // summary records the failure.
                string Msg = "CollectRDS: " + e.Message;
                Logger.LogWarn(Msg);
                SummaryManager.AddFailureResourceStatus(summary, "RDS", Msg);
            }
        }
    }
}
