/*
 * Gathers Amazon RDS clusters, instances, snapshots and events for one region and turns them into
 * client records and backup or in-progress jobs in the collector's shared dictionaries. CollectRDS
 * builds the region client and calls CollectRDSforDBCluster first, then walks instances, snapshots
 * and events. Every list call is paged by copying the response Marker into the request until the
 * Marker comes back empty. A client is registered once per identifier, and the isInProgress flag
 * with the StartTime/EndTime window decides which snapshots and events become jobs. Exceptions are
 * caught per method and written to the summary as an "RDS" failure instead of being rethrown.
 */
using Amazon;
using Amazon.RDS;
using Amazon.RDS.Model;
using AwsNative.Factories;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using DataCollectionSummary = Selrifen.ManagedAPI.Extensions.RequestExtension.DataCollectionSummary;

namespace AwsNative
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// Records every cluster in idToRdsCluster and registers new ones as clients, then pages
        /// through cluster snapshots and passes those in the collection window to the job
        /// collectors.
        /// </summary>
        protected void CollectRDSforDBCluster(AmazonRDSClient client, RegionEndpoint aregion, Boolean isInProgress, DataCollectionSummary summary, TagResourceOrigin resourceOrigin)
        {
            Logger.LogInfo("CollectRDSforDBCluster...");
            try
            {
                DescribeDBClustersRequest clusterReq = new DescribeDBClustersRequest();
                // Later pages pass true and a factory for an empty response; if that empty
                // response is used, its Marker is null and the paging loop stops.
                DescribeDBClustersResponse clusterRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusters(clusterReq), null, false, null);

                // Clearing first means the map holds only clusters from this call's region, not
                // from an earlier region.
                idToRdsCluster.Clear();

                do
                {
                    foreach (DBCluster cluster in clusterRes.DBClusters)
                    {
                        // The indexer overwrites an existing key, so a repeated identifier
                        // replaces the entry instead of throwing.
                        idToRdsCluster[cluster.DBClusterIdentifier] = cluster;
                        // An identifier already in _clients is neither rebuilt nor re-tagged, but
                        // it still sets runAwsBackup below.
                        if (!_clients.ContainsKey(cluster.DBClusterIdentifier))
                        {
                            ClientData c = new ClientData();
                            c.ClientName = cluster.DBClusterIdentifier;
                            // For example, Engine "aurora-mysql" and EngineVersion "8.0" give
                            // "aurora-mysql 8.0".
                            c.ClientOs = cluster.Engine + " " + cluster.EngineVersion;
                            // String.Format gets no arguments here, so the result is the
                            // concatenation, e.g. "123456789012_US East (N. Virginia)".
                            c.Contact = String.Format(AccountNumber + "_" + aregion.DisplayName);
                            c.CanonicalClientType = AwsConstants.cloudDatabase;
                            // Engines missing from the map fall back to the generic awsRDS type.
                            c.ProprietaryClientType = (ResorceTypeMapProprietary.ContainsKey(cluster.Engine) ? ResorceTypeMapProprietary[cluster.Engine] : AwsConstants.awsRDS);
                            _clients.Add(cluster.DBClusterIdentifier, c);

                            if (CollectTags)
                            {
                                // Tags are looked up by the cluster ARN and only for clients added
                                // in this pass.
                                CollectTagsForResource(client, cluster.DBClusterArn, c.ClientName, "RDS", resourceOrigin);
                            }

                            // The extension row carries the region display name and is added only
                            // when none exists for the name.
                            if (!_clientExtensions.ContainsKey(c.ClientName))
                            {
                                _clientExtensions.Add(
                                    c.ClientName,
                                    _clientExtensionFactory.Factory(
                                        c.ClientName,
                                        ClientExtensionFactory.COLUMN_REGION,
                                        aregion.DisplayName
                                    )
                                );
                            }
                        }

                        // Set for every cluster returned, including ones already registered.
                        runAwsBackup = true;
                    }

                    // An empty Marker marks the last page.
                    if (String.IsNullOrEmpty(clusterRes.Marker))
                    {
                        break;
                    }
                    else
                    {
                        // The same request object is reused, with only the Marker advanced.
                        clusterReq.Marker = clusterRes.Marker;
                        clusterRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                                         () => client.DescribeDBClusters(clusterReq), null, true, () => new DescribeDBClustersResponse()
                                     );
                    }
                } while (true);


                DescribeDBClusterSnapshotsRequest clusterSnapshotReq = new DescribeDBClusterSnapshotsRequest();
                DescribeDBClusterSnapshotsResponse clusterSnapshotRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusterSnapshots(clusterSnapshotReq), null, false, null);

                do
                {
                    foreach (DBClusterSnapshot snapshot in clusterSnapshotRes.DBClusterSnapshots)
                    {
                        if (isInProgress)
                        {
                            // In-progress mode checks only the lower bound: no EndTime and no
                            // status test.
                            if (snapshot.SnapshotCreateTime.ToUniversalTime() >= StartTime)
                            {
                                CollectRdsInProgressJob(snapshot, aregion);
                            }
                        }
                        else
                        {
                            // Creation times are converted to UTC before being compared with
                            // StartTime and EndTime, and both bounds are inclusive.
                            if (snapshot.SnapshotCreateTime.ToUniversalTime() >= StartTime)
                            {
                                if (snapshot.SnapshotCreateTime.ToUniversalTime() <= EndTime)
                                {
                                    // Only an exact, case-sensitive "available" counts, so
                                    // snapshots still "creating" are left out of completed jobs.
                                    if (String.Compare(snapshot.Status, "available") == 0)
                                    {
                                        CollectRDSBackupJob(snapshot, aregion);
                                    }
                                }
                            }
                        }

                    }

                    if (String.IsNullOrEmpty(clusterSnapshotRes.Marker))
                    {
                        break;
                    }
                    else
                    {
                        clusterSnapshotReq.Marker = clusterSnapshotRes.Marker;
                        clusterSnapshotRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusterSnapshots(clusterSnapshotReq),
                            null,
                            true,
                            () => new DescribeDBClusterSnapshotsResponse());
                    }
                } while (true);

                // Success is recorded only after both paging loops finish; any exception before
                // that goes to the catch instead.
                SummaryManager.AddSuccessResourceStatus(summary, "RDS");

            }
            catch (Exception exception)
            {
                // The prefix names this method, so the logged warning and the summary entry show
                // which stage failed.
                var msg = $"CollectRDSforDBCluster: {exception.Message}";
                Logger.LogWarn(msg);
                SummaryManager.AddFailureResourceStatus(summary, "RDS", msg);
            }
        }

        /// <summary>
        /// Collects clusters, instances, snapshots and events for one region, in that order;
        /// isInProgress selects in-progress rather than completed job collection and leaves the
        /// event window open-ended.
        /// </summary>
        protected void CollectRDS(Amazon.Runtime.AWSCredentials awsCredentials, RegionEndpoint aregion, DataCollectionSummary summary, TagResourceOrigin resourceOrigin, Boolean isInProgress = false)
        {
            Logger.LogInfo("CollectRDS...");

            try
            {
                // Without explicit credentials the SDK client uses its default credential chain.
                AmazonRDSClient client = awsCredentials != null ? new AmazonRDSClient(awsCredentials, aregion) : new AmazonRDSClient(aregion);

                // The cluster pass has its own try/catch, so a failure there is recorded and
                // instance collection still continues.
                CollectRDSforDBCluster(client, aregion, isInProgress, summary, resourceOrigin);

                DescribeDBInstancesRequest instanceReq = new DescribeDBInstancesRequest();
                DescribeDBInstancesResponse instanceRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBInstances(instanceReq), null, false, null);

                do
                {
                    foreach (DBInstance instance in instanceRes.DBInstances)
                    {
                        // Instances are stored by identifier, and duplicates overwrite earlier
                        // entries.
                        idToInstance[instance.DBInstanceIdentifier] = instance;
                        if (!_clients.ContainsKey(instance.DBInstanceIdentifier))
                        {
                            ClientData c = new ClientData();
                            c.ClientName = instance.DBInstanceIdentifier;
                            c.ClientOs = instance.Engine + " " + instance.EngineVersion;
                            c.Contact = String.Format(AccountNumber + "_" + aregion.DisplayName);
                            c.CanonicalClientType = AwsConstants.cloudDatabase;
                            c.ProprietaryClientType = (ResorceTypeMapProprietary.ContainsKey(instance.Engine) ? ResorceTypeMapProprietary[instance.Engine] : AwsConstants.awsRDS);
                            _clients.Add(instance.DBInstanceIdentifier, c);

                            if (CollectTags)
                            {
                                CollectTagsForResource(client, instance.DBInstanceArn, c.ClientName, "RDS", resourceOrigin);
                            }

                            if (!_clientExtensions.ContainsKey(c.ClientName))
                            {
                                _clientExtensions.Add(
                                    c.ClientName,
                                    _clientExtensionFactory.Factory(
                                        c.ClientName,
                                        ClientExtensionFactory.COLUMN_REGION,
                                        aregion.DisplayName
                                    )
                                );
                            }
                        }

                        runAwsBackup = true;
                    }

                    if (String.IsNullOrEmpty(instanceRes.Marker))
                    {
                        break;
                    }
                    else
                    {
                        instanceReq.Marker = instanceRes.Marker;
                        instanceRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                                          () => client.DescribeDBInstances(instanceReq), null, true, () => new DescribeDBInstancesResponse()
                                      );
                    }
                } while (true);

                //snapshot begin

                DescribeDBSnapshotsRequest snapshotReq = new DescribeDBSnapshotsRequest();
                // All snapshot pages are loaded before events are read, so the final pass below
                // sees the full set.
                DescribeDBSnapshotsResponse snapshotRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBSnapshots(snapshotReq), null, false, null);

                // Cleared so that only this region's snapshots are considered.
                idToSnapshot.Clear();

                do
                {
                    foreach (DBSnapshot snapshot in snapshotRes.DBSnapshots)
                    {
                        idToSnapshot[snapshot.DBSnapshotIdentifier] = snapshot;
                    }

                    if (String.IsNullOrEmpty(snapshotRes.Marker))
                    {
                        break;
                    }
                    else
                    {
                        snapshotReq.Marker = snapshotRes.Marker;
                        snapshotRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBSnapshots(snapshotReq),
                            null,
                            true,
                            () => new DescribeDBSnapshotsResponse());
                    }
                } while (true);

                DescribeEventsRequest eventReq = new DescribeEventsRequest();

                // Lookback limit, in days, for the events request start time.
                const double extD = 13.9;

                // If StartTime is within 13.9 days of now it is used as is; e.g. StartTime 20 days
                // ago gives 6.1 days ago, which is before now, so the start becomes now minus 13.9
                // days.
                eventReq.StartTimeUtc = (StartTime.AddDays(extD) > DateTime.UtcNow) ? StartTime : DateTime.UtcNow.AddDays(-extD);
                // In-progress mode leaves the end open so events up to the present are returned.
                if (!isInProgress)
                    eventReq.EndTimeUtc = EndTime;

                // The first events page is fetched even when the check below then returns.
                DescribeEventsResponse eventRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeEvents(eventReq), null, false, null);

                // Returning here skips the event and snapshot job passes, and no RDS success
                // status is recorded.
                if (!IsBackupJobsCollection())
                    return;

                do
                {
                    // Each whole page of events goes to the in-progress or completed collector,
                    // with the summary passed along.
                    if (isInProgress)
                    {
                        CollectRdsInProgressJob(eventRes, aregion, summary);
                    }
                    else
                    {
                        CollectRdsBackupJob(eventRes, aregion, summary);
                    }

                    // Events page through with the same Marker pattern as the other lists.
                    if (String.IsNullOrEmpty(eventRes.Marker))
                    {
                        break;
                    }
                    else
                    {
                        eventReq.Marker = eventRes.Marker;
                        eventRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeEvents(eventReq), null, true, () => new DescribeEventsResponse());
                    }
                } while (true);

                // Runs after the events are processed, so entries they put in _backupJobs are
                // already present.
                foreach (string id in idToSnapshot.Keys)
                {
                    DBSnapshot snapshot = idToSnapshot[id];

                    if (isInProgress)
                    {
                        // In-progress mode uses only the creation-time lower bound, as in the
                        // cluster pass.
                        if (snapshot.SnapshotCreateTime.ToUniversalTime() >= StartTime)
                        {
                            CollectRdsInProgressJob(snapshot, aregion);
                        }
                    }
                    else
                    {
                        // An identifier already recorded in _backupJobs is not passed to
                        // CollectRdsBackupJob again.
                        if (!_backupJobs.ContainsKey(id))
                        {
                            if (snapshot.SnapshotCreateTime.ToUniversalTime() >= StartTime)
                            {
                                // Inclusive upper bound, matching the cluster snapshot filter.
                                if (snapshot.SnapshotCreateTime.ToUniversalTime() <= EndTime)
                                {
                                    // Only snapshots whose status is exactly "available" become
                                    // completed jobs.
                                    if (String.Compare(snapshot.Status, "available") == 0)
                                    {
                                        CollectRdsBackupJob(snapshot, aregion);
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached only when every stage finished without throwing and job collection was
                // enabled.
                SummaryManager.AddSuccessResourceStatus(summary, "RDS");

            }
            catch (Exception exception)
            {
                // Cluster failures are caught inside CollectRDSforDBCluster, so this catch sees
                // errors from the client setup, instance, snapshot and event stages.
                var msg = $"CollectRDS: {exception.Message}";
                Logger.LogWarn(msg);
                SummaryManager.AddFailureResourceStatus(summary, "RDS", msg);
            }
        }
    }
}
