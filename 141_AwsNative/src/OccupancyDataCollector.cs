/*
 * Builds the RDS part of one region's inventory. It creates an RDS client and runs the cluster
 * collection first. It then pages through DB instances, caching each in idToInstance and adding an
 * image record for it, then pages through DB snapshots and adds a snapshot record for each. A
 * snapshot's policy and expiration come from its cached instance. All results go into the caller's
 * dictionaries, keyed by identifier, and the outcome is recorded in the summary as a success or
 * failure status for "RDS".
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Amazon;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.FSx;
using Amazon.FSx.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.CostExplorer;
using Amazon.CostExplorer.Model;
using Amazon.ElasticFileSystem;
using Amazon.ElasticFileSystem.Model;
using Amazon.Auth.AccessControlPolicy;
using Amazon.IdentityManagement;
using Amazon.IdentityManagement.Model;
using Amazon.DataLifecycleManager;
using Amazon.DataLifecycleManager.Model;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.CloudWatch;

using Amazon.Runtime;
using Amazon.Runtime.CredentialManagement;

using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.ManagedAPI.AwsCommon;

using AwsNative.Utils;
using AwsNative.Mappers;
using static Selrifen.ManagedAPI.Extensions.RequestExtension;
using EfsTag = Amazon.ElasticFileSystem.Model.Tag;


namespace AwsNative
{
    public partial class OccupancyDataCollector
    {
        private void CollectRDSv1(AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, DataCollectionSummary summary)
        {
            Logger.LogInfo("CollectRDS...");
            try
            {

                // When no credentials are passed, the region-only constructor is used, so the SDK
                // resolves credentials through its default chain.
                AmazonRDSClient rdsClient = (awsCredentials != null) ? new AmazonRDSClient(awsCredentials, aregion) : new AmazonRDSClient(aregion);

                // Cluster collection runs before instance and snapshot collection and writes into
                // the same two dictionaries, so entries with matching keys can later be replaced
                // by the instance or snapshot entries below.
                CollectRDSforDBCluster(rdsClient, aregion, ref mediaSnapshots, ref imageRecords, summary);

                DescribeDBInstancesRequest instanceReq = new DescribeDBInstancesRequest();
                // The first page is fetched with the short overload; later pages pass extra
                // arguments, including a factory that builds an empty response.
                DescribeDBInstancesResponse awsInstanceResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => rdsClient.DescribeDBInstances(instanceReq));
                while (true)
                {
                    foreach (var instance in awsInstanceResponse.DBInstances)
                    {
                        // The cache must be filled for every instance page before the snapshot
                        // loop starts, because the automated-snapshot check below looks up each
                        // snapshot's instance here.
                        this.idToInstance[instance.DBInstanceIdentifier] = instance;
                        imageRecords[instance.DBInstanceIdentifier] = new MediaImageInventoryRecord()
                        {
                            ClientName = instance.DBInstanceIdentifier,
                            InventoryID = 1,
                            MediaGroupName = aregion.DisplayName,
                            MediaServerName = ServerName
                        };
                        // The flag is only ever set to true here, once at least one instance is
                        // found; with no instances its earlier value stays unchanged.
                        runAwsBackup = true;
                    }
                    // A null or empty Marker means the last page has been read; otherwise the
                    // Marker is copied into the same request to fetch the next page.
                    if (string.IsNullOrEmpty(awsInstanceResponse.Marker))
                        break;
                    instanceReq.Marker = awsInstanceResponse.Marker;
                    awsInstanceResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                        () => rdsClient.DescribeDBInstances(instanceReq),
                        null,
                        true,
                        () => new DescribeDBInstancesResponse());
                }

                DescribeDBSnapshotsRequest snapshotReq = new DescribeDBSnapshotsRequest();
                DescribeDBSnapshotsResponse dbSnapshotResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => rdsClient.DescribeDBSnapshots(snapshotReq));

                while (true)
                {
                    foreach (DBSnapshot dbSnapshot in dbSnapshotResponse.DBSnapshots)
                    {
                        long? expiration = SelrifenUtils.ToSelrifenDate(DateTime.MaxValue);
                        string policyName = "Manual";
                        // A snapshot counts as Automated only when its type contains "Automated"
                        // (ignoring case), its instance was cached in this run, and that instance
                        // keeps backups for more than zero days. Every other snapshot stays Manual
                        // with an expiration at DateTime.MaxValue. For example, with a retention
                        // of 7, the expiration is the creation time plus 7 days, in UTC.
                        if (dbSnapshot.SnapshotType.IndexOf("Automated", StringComparison.OrdinalIgnoreCase) >= 0 && idToInstance.ContainsKey(dbSnapshot.DBInstanceIdentifier) && idToInstance[dbSnapshot.DBInstanceIdentifier].BackupRetentionPeriod > 0)
                        {
                            expiration = SelrifenUtils.ToSelrifenDate(dbSnapshot.SnapshotCreateTime.AddDays(this.idToInstance[dbSnapshot.DBInstanceIdentifier].BackupRetentionPeriod).ToUniversalTime());
                            policyName = "Automated";
                        }

                        // The source region's system name is turned into its display name; a null
                        // or empty value is kept as it is.
                        string regionFrom = dbSnapshot.SourceRegion;
                        if (!string.IsNullOrEmpty(dbSnapshot.SourceRegion))
                        {
                            regionFrom = RegionEndpoint.GetBySystemName(dbSnapshot.SourceRegion).DisplayName;
                        }

                        string snapshotIdFrom = dbSnapshot.SourceDBSnapshotIdentifier;
                        if (!string.IsNullOrEmpty(snapshotIdFrom))
                        {
                            // When snapshotReg matches, only its trimmed "snapshot" group is kept;
                            // otherwise the full source identifier is used.
                            Match match = snapshotReg.Match(snapshotIdFrom);
                            if (match != null && match.Success)
                            {
                                snapshotIdFrom = match.Groups["snapshot"].Value.Trim();
                            }
                        }

                        // The record is keyed by snapshot identifier, so a repeated identifier
                        // overwrites the earlier entry. AllocatedStorage is counted as GiB and
                        // cast to Int64 before multiplying so the product cannot overflow int; for
                        // example, 100 becomes 107,374,182,400 bytes.
                        mediaSnapshots[dbSnapshot.DBSnapshotIdentifier] = new MediaSnapshotInventory()
                        {
                            SnapshotID = dbSnapshot.DBSnapshotIdentifier,
                            ClientName = dbSnapshot.DBInstanceIdentifier,
                            TargetName = dbSnapshot.Engine + " " + dbSnapshot.EngineVersion,
                            Region = aregion.DisplayName,
                            RegionFrom = regionFrom,
                            SnapshotIDFrom = snapshotIdFrom,
                            PolicyName = policyName,
                            ScheduleName = policyName,
                            StartDate = SelrifenUtils.ToSelrifenDate(dbSnapshot.SnapshotCreateTime.ToUniversalTime()),
                            ExpirationDate = expiration,
                            ByteCount = ((Int64)dbSnapshot.AllocatedStorage) * 1024 * 1024 * 1024,
                            CanonicalType = AwsConstants.canonicalType,
                            ProprietaryType = "RDS"
                        };
                    }
                    if (string.IsNullOrEmpty(dbSnapshotResponse.Marker))
                        break;

                    snapshotReq.Marker = dbSnapshotResponse.Marker;
                    dbSnapshotResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                        () => rdsClient.DescribeDBSnapshots(snapshotReq),
                        null,
                        true,
                        () => new DescribeDBSnapshotsResponse());
                }

                // Success is only recorded after every instance and snapshot page has been read
                // without an exception.
                SummaryManager.AddSuccessResourceStatus(summary, "RDS");
            }
            catch (Exception ex)
            {
                // An exception from any step, including the cluster collection, ends the method.
                // Records added before the failure stay in the dictionaries.
                Logger.LogWarn("CollectRDS: " + ex.Message);
                SummaryManager.AddFailureResourceStatus(summary, "RDS", "CollectRDS: " + ex.Message);
            }
        }
    }
}
