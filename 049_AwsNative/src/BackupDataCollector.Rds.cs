/*
 * Gathers Amazon RDS clusters, instances, snapshots and events for one region into the collector's
 * shared state. Each database is registered once as a client, and snapshots and events are turned
 * into completed or in-progress backup jobs. CollectRDS builds the client and runs the cluster
 * pass first, then the instance, snapshot and event passes; every AWS list call is paged by
 * feeding the response Marker back into the request until it comes back empty. The dictionaries
 * idToRdsCluster, idToInstance, idToSnapshot, _clients, _clientExtensions and _backupJobs carry
 * results between these passes. Each method catches its own exceptions and records the outcome in
 * the summary under "RDS" instead of rethrowing.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.AccessControl;
using Amazon;
using Amazon.CloudWatch;
using Amazon.CloudWatch.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.RDS;
using Amazon.Redshift;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Amazon.RDS.Model;
using System.Diagnostics.Metrics;
using AwsNative.Utils;
using System.Xml.Serialization;
using Amazon.Runtime;
using AwsNative.Factories;
using Amazon.ElasticFileSystem.Model;
using Amazon.ElasticFileSystem;
using Amazon.FSx.Model;
using Amazon.FSx;
using Amazon.Backup;
using Amazon.Backup.Model;

namespace AwsNative
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Registers every DB cluster as a client, then walks all cluster snapshots and passes
        /// those in the time window to the job collectors. A failure here is recorded in the
        /// summary but does not stop the caller, which goes on with instances.
        /// </summary>
        protected void CollectRDSforDBCluster(AmazonRDSClient client, RegionEndpoint aregion, bool isInProgress, RequestExtension.DataCollectionSummary summary, TagResourceOrigin resourceOrigin)
        {
            Logger.LogInfo("CollectRDSforDBCluster...");

            var summaryResource = "RDS";

            try
            {
                var clusterReq = new DescribeDBClustersRequest();
                DescribeDBClustersResponse clusterRsp =
                    AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusters(clusterReq));
                // The map is emptied only after the first page has been fetched, so if that first
                // call throws, the previous contents remain.
                idToRdsCluster.Clear();

                while (true)
                {
                    foreach (DBCluster d in clusterRsp.DBClusters)
                    {
                        // The map is refreshed for every cluster on every run, but client creation
                        // below happens only for identifiers not yet in _clients.
                        idToRdsCluster[d.DBClusterIdentifier] = d;
                        // first we need to find all the clients
                        if (!_clients.ContainsKey(d.DBClusterIdentifier))
                        {
                            var aclient = new ClientData();
                            aclient.ClientName = d.DBClusterIdentifier;
                            aclient.ClientOs = $"{d.Engine} {d.EngineVersion}";
                            // The format string has no placeholders, so the result is just the
                            // account number and the region display name joined by an underscore.
                            aclient.Contact = String.Format(AccountNumber + "_" + aregion.DisplayName);
                            aclient.CanonicalClientType = AwsConstants.cloudDatabase;
                            // Engines missing from the map fall back to the generic awsRDS type.
                            aclient.ProprietaryClientType = ResorceTypeMapProprietary.ContainsKey(d.Engine)
                                ? ResorceTypeMapProprietary[d.Engine]
                                : AwsConstants.awsRDS;
                            _clients.Add(d.DBClusterIdentifier, aclient);
                            if (CollectTags)
                            {
                                // Tags are fetched only when the client is first registered, not
                                // for clusters already known.
                                CollectTagsForResource(client, d.DBClusterArn, aclient.ClientName, "RDS", resourceOrigin);
                            }
                            if (!_clientExtensions.ContainsKey(aclient.ClientName))
                            {
                                _clientExtensions.Add(aclient.ClientName, _clientExtensionFactory.Factory(aclient.ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                            }
                        }
                        // Set for every cluster seen, including ones already registered earlier.
                        runAwsBackup = true;
                    }
                    // check to see if there are more cluster!
                    if (string.IsNullOrEmpty(clusterRsp.Marker))
                        break;
                    clusterReq.Marker = clusterRsp.Marker;
                    // Later pages use the overload that also takes a factory for an empty
                    // response, which the first call does not pass.
                    clusterRsp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusters(clusterReq), null, true, () => new DescribeDBClustersResponse());
                }

                var clusterSnapshotReq = new DescribeDBClusterSnapshotsRequest();
                DescribeDBClusterSnapshotsResponse clusterSnapshotRsp =
                    AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusterSnapshots(clusterSnapshotReq));

                while (true)
                {
                    foreach (DBClusterSnapshot s in clusterSnapshotRsp.DBClusterSnapshots)
                    {
                        // In-progress mode checks only the lower bound and ignores status.
                        // Completed mode needs StartTime <= created <= EndTime and a status of
                        // exactly "available". For example, a snapshot taken one hour after
                        // StartTime with status "creating" goes to CollectRdsInProgressJob in
                        // in-progress mode and is skipped in completed mode.
                        if (isInProgress)
                        {
                            if (s.SnapshotCreateTime.ToUniversalTime() >= this.StartTime)
                            {
                                CollectRdsInProgressJob(s, aregion);
                            }
                        }
                        else
                        {
                            if (s.SnapshotCreateTime.ToUniversalTime() >= this.StartTime)
                            {
                                if (s.SnapshotCreateTime.ToUniversalTime() <= this.EndTime && String.Compare(s.Status, "available") == 0)
                                {
                                    CollectRDSBackupJob(s, aregion);
                                }
                            }
                        }
                    }
                    // check to see if there are more cluster!
                    if (string.IsNullOrEmpty(clusterSnapshotRsp.Marker))
                        break;
                    clusterSnapshotReq.Marker = clusterSnapshotRsp.Marker;
                    clusterSnapshotRsp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBClusterSnapshots(clusterSnapshotReq), null, true, () => new DescribeDBClusterSnapshotsResponse());
                }
                // Success is recorded only after both the cluster loop and the snapshot loop have
                // finished.
                SummaryManager.AddSuccessResourceStatus(summary, summaryResource);
            }
            catch (Exception ex)
            {
                var exceptionDetails = $"CollectRDSforDBCluster: {ex.Message}";
                Logger.LogWarn($"CollectRDSforDBCluster: {ex.Message}");
                SummaryManager.AddFailureResourceStatus(summary, summaryResource, exceptionDetails);
            }
        }
        protected void CollectRDS(
            Amazon.Runtime.AWSCredentials awsCredentials,
            RegionEndpoint aregion,
            RequestExtension.DataCollectionSummary summary,
            TagResourceOrigin resourceOrigin,
            bool isInProgress = false)
        {
            Logger.LogInfo("CollectRDS...");

            var summaryResource = "RDS";

            try
            {
                // With null credentials the client falls back to the SDK's default credential
                // resolution for the region.
                var client = awsCredentials != null ? new AmazonRDSClient(awsCredentials, aregion) : new AmazonRDSClient(aregion);

                // first get all the cluster, since they are the top level container resource in RDS
                CollectRDSforDBCluster(client, aregion, isInProgress, summary, resourceOrigin);

                // Runs after the cluster pass, so any identifier that pass already put in _clients
                // is not registered again here.
                var instanceReq = new DescribeDBInstancesRequest();
                DescribeDBInstancesResponse instanceRsp =
                    AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBInstances(instanceReq));
                while (true)
                {
                    foreach (DBInstance d in instanceRsp.DBInstances)
                    {
                        // Unlike the cluster and snapshot maps, idToInstance is never cleared
                        // here; entries are only overwritten by identifier.
                        idToInstance[d.DBInstanceIdentifier] = d;
                        if (!_clients.ContainsKey(d.DBInstanceIdentifier))
                        {
                            var aclient = new ClientData();
                            aclient.ClientName = d.DBInstanceIdentifier;
                            aclient.ClientOs = $"{d.Engine} {d.EngineVersion}";
                            aclient.Contact = String.Format(AccountNumber + "_" + aregion.DisplayName);
                            aclient.CanonicalClientType = AwsConstants.cloudDatabase;
                            aclient.ProprietaryClientType = ResorceTypeMapProprietary.ContainsKey(d.Engine)
                                ? ResorceTypeMapProprietary[d.Engine]
                                : AwsConstants.awsRDS;
                            _clients.Add(d.DBInstanceIdentifier, aclient);
                            if (CollectTags)
                            {
                                CollectTagsForResource(client, d.DBInstanceArn, aclient.ClientName, "RDS", resourceOrigin);
                            }
                            if (!_clientExtensions.ContainsKey(aclient.ClientName))
                            {
                                _clientExtensions.Add(aclient.ClientName, _clientExtensionFactory.Factory(aclient.ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                            }
                        }

                        runAwsBackup = true;
                    }
                    // check to see if there are more instances!
                    if (string.IsNullOrEmpty(instanceRsp.Marker))
                        break;
                    instanceReq.Marker = instanceRsp.Marker;
                    instanceRsp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBInstances(instanceReq), null, true, () => new DescribeDBInstancesResponse());
                }

                //Initiate snapshot request
                var snapshotReq = new DescribeDBSnapshotsRequest();

                DescribeDBSnapshotsResponse snapshotRsp =
                    AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBSnapshots(snapshotReq));

                // Cleared after the first page arrives; the map then holds every instance snapshot
                // across all pages, keyed by snapshot identifier.
                idToSnapshot.Clear();
                while (true)
                {
                    foreach (DBSnapshot s in snapshotRsp.DBSnapshots)
                    {
                        // get the snapshot info from this.

                        idToSnapshot[s.DBSnapshotIdentifier] = s;
                    }

                    // check to see if there are more cluster!
                    if (string.IsNullOrEmpty(snapshotRsp.Marker))
                        break;
                    snapshotReq.Marker = snapshotRsp.Marker;
                    snapshotRsp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeDBSnapshots(snapshotReq), null, true, () => new DescribeDBSnapshotsResponse());
                }

                var eventReq = new DescribeEventsRequest();
                // collecting RDS events is allowed by Amazon API for last 14 days only
                double maxDaysAllowedByAWS = 13.9;
                // Keeps the event window inside the roughly 14-day limit. If StartTime is 3 days
                // ago, StartTime + 13.9 days is in the future, so StartTime is used. If StartTime
                // is 20 days ago, the start is clamped to now minus 13.9 days. The comparison is
                // made against DateTime.UtcNow, so StartTime is treated as UTC.
                eventReq.StartTimeUtc = this.StartTime.AddDays(maxDaysAllowedByAWS) > DateTime.UtcNow ? this.StartTime : DateTime.UtcNow.AddDays(-maxDaysAllowedByAWS);

                // In-progress mode leaves the end open so that events up to now are returned.
                if (!isInProgress)
                    eventReq.EndTimeUtc = this.EndTime;
                // The first page of events is requested even when job collection turns out to be
                // disabled just below.
                DescribeEventsResponse eventRsp =
                    AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeEvents(eventReq));

                // Returning here skips the success status at the end, so this method adds no RDS
                // summary entry in that case.
                if (IsBackupJobsCollection() == false)
                {
                    return;
                }

                while (true)
                {
                    // Each page of events is handed whole to the matching collector; paging
                    // continues until no Marker is returned.
                    if (isInProgress)
                    {
                        CollectRdsInProgressJob(eventRsp, aregion, summary);
                    }
                    else
                    {
                        CollectRdsBackupJob(eventRsp, aregion, summary);
                    }
                    // check to see if there are more instances!
                    if (string.IsNullOrEmpty(eventRsp.Marker))
                        break;
                    eventReq.Marker = eventRsp.Marker;
                    eventRsp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeEvents(eventReq), null, true, () => new DescribeEventsResponse());
                }

                // because of the time restriction applied with DescribeEvents, not all jobs are captured
                // so we will start with the list of snapshots and keep only the ones that are not created by the source RDS/PostgreSQL
                // the remaining only exist in the snapshots collection
                foreach (String snapshotName in idToSnapshot.Keys)
                {
                    // This second pass catches snapshots that the event window missed, for example
                    // those older than the 13.9-day event limit.
                    DBSnapshot snapshot = idToSnapshot[snapshotName];
                    // In-progress mode does no _backupJobs check, so a snapshot may be passed on
                    // even if a job with that name was already recorded.
                    if (isInProgress)
                    {
                        if (snapshot.SnapshotCreateTime.ToUniversalTime() >= this.StartTime)
                        {
                            CollectRdsInProgressJob(snapshot, aregion);
                        }
                    }
                    else
                    {
                        // Skipping names already in _backupJobs stops a snapshot from being added
                        // twice when the event pass has already recorded it under the same
                        // identifier.
                        if (!_backupJobs.ContainsKey(snapshotName))
                        {
                            if (snapshot.SnapshotCreateTime.ToUniversalTime() >= this.StartTime)
                            {
                                // Same rule as for cluster snapshots: the snapshot must be created
                                // within StartTime..EndTime inclusive and have a status of exactly
                                // "available".
                                if (snapshot.SnapshotCreateTime.ToUniversalTime() <= this.EndTime && String.Compare(snapshot.Status, "available") == 0)
                                {
                                    CollectRdsBackupJob(snapshot, aregion);
                                }
                            }
                        }
                    }
                }
                // Reached only when the instance, snapshot and event passes have all completed
                // without an exception.
                SummaryManager.AddSuccessResourceStatus(summary, summaryResource);

            }
            catch (Exception ex)
            {
                // Failures are prefixed with the method name, logged as a warning and recorded
                // under "RDS"; they are not rethrown, so the caller's collection run goes on.
                var exceptionDetails = $"CollectRDS: {ex.Message}";
                Logger.LogWarn($"CollectRDS: {ex.Message}");
                SummaryManager.AddFailureResourceStatus(summary, summaryResource, exceptionDetails);
            }


        }

    }
}
