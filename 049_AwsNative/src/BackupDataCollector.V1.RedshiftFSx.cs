/*
 * Turns Amazon Redshift clusters and snapshots, and FSx backups and data repository tasks, into
 * the collector's finished and in-progress backup job records. CollectRedshiftV1 pages through
 * DescribeClusters and registers each cluster as a client. When job collection is on, it passes
 * clusters that have a restore status to the cluster builders, then pages through
 * DescribeClusterSnapshots and hands snapshots inside the time window to the snapshot builders.
 * Each builder fills a record, adds it under its key only if that key is new, and marks the
 * matching client as protected. Clusters must be collected first, because automated snapshot
 * expiry reads retention from idToCluster, which is filled during the cluster pass.
 */
using Amazon;
using Amazon.FSx;
using Amazon.FSx.Model;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using Amazon.Runtime;
using AwsNative.Factories;
using AwsNative.Tags;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;

namespace AwsNative
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// Builds an in-progress record for a cluster's restore at the restore level, keyed by
        /// cluster identifier, so each cluster yields at most one entry per collection.
        /// </summary>
        private void CollectRedshiftInProgressJobV1(Cluster cluster, RegionEndpoint aregion)
        {
            InProgressBackupJob ibj = new InProgressBackupJob()
            {
                ProprietaryLevel = restoreLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = AwsConstants.rsName,
                CanonicalType = AwsConstants.canonicalType
            };

            ibj.Key = cluster.ClusterIdentifier;
            // A missing identifier leaves ClientName empty, which makes the protection step at the
            // end of the method do nothing.
            ibj.ClientName = cluster.ClusterIdentifier ?? string.Empty;
            ibj.TargetName = cluster.DBName;
            // The level name is looked up once for the numeric code and once for the canonical
            // name, so both always come from the same map entry.
            ibj.LevelCode = BackupLevelNameMap[ibj.ProprietaryLevel].LevelCode;
            ibj.CanonicalLevel = BackupLevelNameMap[ibj.ProprietaryLevel].CanonicalName;
            ibj.Description = cluster.NodeType;
            // A restore creates the cluster, so the cluster creation time, converted to UTC,
            // stands in for the job start, and the elapsed restore seconds give the duration.
            ibj.StartDateTime = cluster.ClusterCreateTime.ToUniversalTime().ToSelrifenDate();
            ibj.BackupDurationSeconds = cluster.RestoreStatus.ElapsedTimeInSeconds;
            ibj.ExpirationDate = null;
            // Size arrives in megabytes, and multiplying by 1024 twice gives bytes: 2 MB becomes
            // 2,097,152.
            ibj.ByteCount = cluster.RestoreStatus.SnapshotSizeInMegaBytes * 1024 * 1024;
            ibj.QueuedDateTime = ibj.StartDateTime;

            // Uses a case-sensitive comparison: "completed" maps to SuccessIP, "failed" to
            // FailedIP, and any other status, such as starting or restoring, to Running.
            if (string.Compare(cluster.RestoreStatus.Status, "completed") == 0)
                ibj.Status = "SuccessIP";
            else if (string.Compare(cluster.RestoreStatus.Status, "failed") == 0)
                ibj.Status = "FailedIP";
            else ibj.Status = "Running";

            ibj.GroupDateTime = ibj.StartDateTime;

            // A key that is already present is left alone, so the first record and its region win
            // over later duplicates.
            if (!_inProgressBackupJobs.ContainsKey(ibj.Key))
                _inProgressBackupJobs.Add(ibj.Key, ibj);

            if (!_jobKeyByRegion.ContainsKey(ibj.Key))
                _jobKeyByRegion.Add(ibj.Key, aregion);

            // Protection is set only when a client was already registered under exactly this
            // cluster identifier.
            if (!string.IsNullOrEmpty(ibj.ClientName) && _clients.ContainsKey(ibj.ClientName))
                _clients[ibj.ClientName].IsProtected = true;
        }

        /// <summary>
        /// Builds a finished job for a cluster restore, grouped under the region's group name plus
        /// a space and the availability zone when the cluster has one.
        /// </summary>
        private void CollectRedshiftBackupJobV1(Cluster cluster, RegionEndpoint aregion)
        {
            BackupJob job = new BackupJob()
            {
                LevelName = restoreLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                GroupName = GetGroupName(aregion),
                ProprietaryType = AwsConstants.rsName,
                CanonicalType = AwsConstants.canonicalType
            };

            if (!string.IsNullOrWhiteSpace(cluster.AvailabilityZone))
                job.GroupName += " " + cluster.AvailabilityZone;

            job.Key = cluster.ClusterIdentifier;
            job.ClientName = cluster.ClusterIdentifier ?? string.Empty;
            job.TargetName = cluster.DBName;
            job.RemediationUrl = _linkFactory.Factory(cluster, aregion);
            job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
            job.Description = cluster.NodeType;
            job.StartDate = cluster.ClusterCreateTime.ToUniversalTime().ToSelrifenDate();
            // JobDuration is in milliseconds, unlike the in-progress record's seconds: 90 elapsed
            // seconds become 90000.
            job.JobDuration = cluster.RestoreStatus.ElapsedTimeInSeconds * 1000;
            job.ByteCount = cluster.RestoreStatus.SnapshotSizeInMegaBytes * 1024 * 1024;
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;
            job.GroupSession = cluster.ClusterIdentifier;

            // Only the exact status "failed" yields an error event. CollectRedshiftV1 already
            // drops "starting" and "restoring", so every other status that reaches here is
            // reported as a success.
            if (cluster.RestoreStatus.Status == "failed")
            {
                BackupEvent be = new BackupEvent { ErrorCount = 1, ErrorSet = (long)ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode() };
                be.EventDate = job.StartDate + job.JobDuration;
                be.MessageText = "It's a failed restore.";
                job.BackupEvent.Add(be);
            }
            else
            {
                BackupEvent be = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
                be.EventDate = job.StartDate + job.JobDuration;
                be.MessageText = "Request completed successfully.";
                job.BackupEvent.Add(be);
            }

            if (!_backupJobs.ContainsKey(job.Key))
                _backupJobs.Add(job.Key, job);

            // The end time is the creation time plus the elapsed seconds, in UTC; a creation at
            // 10:00:00 with 600 seconds elapsed gives 10:10:00. _latestCompletionDate only ever
            // moves forward.
            DateTime TempDateTime = cluster.ClusterCreateTime;
            TempDateTime = TempDateTime.AddSeconds(cluster.RestoreStatus.ElapsedTimeInSeconds);
            DateTime endTime = TempDateTime.ToUniversalTime(); ;
            if (endTime > _latestCompletionDate)
                _latestCompletionDate = endTime;

            if (!string.IsNullOrEmpty(job.ClientName) && _clients.ContainsKey(job.ClientName))
                _clients[job.ClientName].IsProtected = true;

        }

        /// <summary>
        /// Snapshot counterpart of the cluster's in-progress record, at the full level and keyed by
        /// snapshot identifier. ClientName is the owning cluster, so a snapshot marks that
        /// cluster's client as protected.
        /// </summary>
        private void CollectRedshiftInProgressJobV1(Snapshot snapshot, RegionEndpoint aregion)
        {
            InProgressBackupJob ibj = new InProgressBackupJob()
            {
                ProprietaryLevel = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = AwsConstants.rsName,
                CanonicalType = AwsConstants.canonicalType
            };

            ibj.Key = snapshot.SnapshotIdentifier;
            ibj.ClientName = snapshot.ClusterIdentifier ?? string.Empty;
            ibj.TargetName = snapshot.DBName;
            ibj.LevelCode = BackupLevelNameMap[ibj.ProprietaryLevel].LevelCode;
            ibj.CanonicalLevel = BackupLevelNameMap[ibj.ProprietaryLevel].CanonicalName;
            ibj.Description = snapshot.SnapshotType;
            ibj.StartDateTime = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();
            ibj.BackupDurationSeconds = snapshot.ElapsedTimeInSeconds;
            ibj.ExpirationDate = null;
            // The size is cast to long before scaling, so the multiplication is done in whole
            // megabytes with 64-bit arithmetic.
            ibj.ByteCount = (long)snapshot.TotalBackupSizeInMegaBytes * 1024 * 1024;
            ibj.QueuedDateTime = ibj.StartDateTime;

            // Both "available" and "final snapshot" count as success and "failed" as failure;
            // anything else, such as "creating", stays Running.
            if (string.Compare(snapshot.Status, "available") == 0 || string.Compare(snapshot.Status, "final snapshot") == 0)
                ibj.Status = "SuccessIP";
            else if (string.Compare(snapshot.Status, "failed") == 0)
                ibj.Status = "FailedIP";
            else ibj.Status = "Running";

            ibj.GroupDateTime = ibj.StartDateTime;

            if (!_inProgressBackupJobs.ContainsKey(ibj.Key))
                _inProgressBackupJobs.Add(ibj.Key, ibj);

            if (!_jobKeyByRegion.ContainsKey(ibj.Key))
                _jobKeyByRegion.Add(ibj.Key, aregion);

            if (!string.IsNullOrEmpty(ibj.ClientName) && _clients.ContainsKey(ibj.ClientName))
                _clients[ibj.ClientName].IsProtected = true;
        }

        /// <summary>
        /// Builds a finished job for a snapshot. A snapshot with a SourceRegion is moved to the
        /// copy level before the level lookup, so that check must stay ahead of the lookup.
        /// </summary>
        private void CollectRedshiftBackupJobV1(Snapshot snapshot, RegionEndpoint aregion)
        {
            BackupJob job = new BackupJob()
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                GroupName = GetGroupName(aregion),
                ProprietaryType = AwsConstants.rsName,
                CanonicalType = AwsConstants.canonicalType
            };

            if (!string.IsNullOrWhiteSpace(snapshot.AvailabilityZone))
                job.GroupName += " " + snapshot.AvailabilityZone;

            job.Key = snapshot.SnapshotIdentifier;
            job.ClientName = snapshot.ClusterIdentifier ?? string.Empty;
            job.TargetName = snapshot.DBName;
            job.RemediationUrl = _linkFactory.Factory(snapshot, aregion);

            if (!string.IsNullOrWhiteSpace(snapshot.SourceRegion))
                job.LevelName = copyLevelName;

            job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
            job.Description = snapshot.SnapshotType;
            job.StartDate = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();
            job.JobDuration = snapshot.ElapsedTimeInSeconds * 1000;
            job.ByteCount = (long)snapshot.TotalBackupSizeInMegaBytes * 1024 * 1024;
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;
            job.GroupSession = snapshot.SnapshotIdentifier;
            // The expiry defaults to DateTime.MaxValue and is replaced below only when a retention
            // period can be worked out.
            job.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();
            job.RemediationUrl = _linkFactory.Factory(snapshot, aregion);

            // A manual snapshot keeps the default expiry unless its retention period is positive;
            // a period of 7 gives the creation time plus 7 days.
            if (snapshot.SnapshotType == "manual")
            {
                if (snapshot.ManualSnapshotRetentionPeriod > 0)
                    job.ExpirationDate = snapshot.SnapshotCreateTime.AddDays(snapshot.ManualSnapshotRetentionPeriod).ToUniversalTime().ToSelrifenDate();
            }
            else
            {
                // Every non-manual type is treated as automated. Its retention comes from the
                // owning cluster's AutomatedSnapshotRetentionPeriod, counted from midnight of the
                // creation day, and applies only if the cluster pass stored that cluster in
                // idToCluster.
                job.PolicyName = "Automated";
                job.ScheduleName = "Automated";
                if (idToCluster.ContainsKey(snapshot.ClusterIdentifier))
                    job.ExpirationDate = snapshot.SnapshotCreateTime.Date.AddDays(idToCluster[snapshot.ClusterIdentifier].AutomatedSnapshotRetentionPeriod).ToUniversalTime().ToSelrifenDate();
            }

            // The first event records the node count at the start time, and a copied snapshot gets
            // a second event naming its source region.
            BackupEvent be = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
            be.EventDate = job.StartDate;
            be.MessageText = "NumberOfNodes: " + snapshot.NumberOfNodes;
            job.BackupEvent.Add(be);

            if (!string.IsNullOrWhiteSpace(snapshot.SourceRegion))
            {
                be = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
                be.EventDate = job.StartDate;
                be.MessageText = "SourceRegion: " + snapshot.SourceRegion;
                job.BackupEvent.Add(be);
            }

            // The final event is an error only for status "failed". CollectRedshiftV1 never passes
            // "creating" here, so other statuses are reported as completed, stamped at start plus
            // JobDuration.
            if (snapshot.Status == "failed")
            {
                be = new BackupEvent { ErrorCount = 1, ErrorSet = (long)ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode() };
                be.EventDate = job.StartDate + job.JobDuration;
                be.MessageText = "It's a failed snapshot.";
                job.BackupEvent.Add(be);
            }
            else
            {
                be = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
                be.EventDate = job.StartDate + job.JobDuration;
                be.MessageText = "Request completed successfully.";
                job.BackupEvent.Add(be);
            }

            if (!_backupJobs.ContainsKey(job.Key))
                _backupJobs.Add(job.Key, job);

            // Same end-time rule as for clusters: the creation time plus the elapsed seconds, in
            // UTC, feeding the running latest completion date.
            DateTime TempDateTime = snapshot.SnapshotCreateTime;
            TempDateTime = TempDateTime.AddSeconds(snapshot.ElapsedTimeInSeconds);
            DateTime endTime = TempDateTime.ToUniversalTime();
            if (endTime > _latestCompletionDate)
                _latestCompletionDate = endTime;

            if (!string.IsNullOrEmpty(job.ClientName) && _clients.ContainsKey(job.ClientName))
                _clients[job.ClientName].IsProtected = true;
        }

        /// <summary>
        /// Collects Redshift data for one region, using the given credentials or, when they are
        /// null, the SDK client's default credential lookup. isInProgress picks the in-progress
        /// builders instead of the finished-job builders.
        /// </summary>
        protected void CollectRedshiftV1(AWSCredentials awsCredentials, RegionEndpoint aregion, RequestExtension.DataCollectionSummary summary, TagResourceOrigin resourceOrigin, bool isInProgress = false)
        {
            Logger.LogInfo("CollectRedshiftV1...");

            try
            {
                AmazonRedshiftClient rclient = (awsCredentials != null) ? new AmazonRedshiftClient(awsCredentials, aregion) : new AmazonRedshiftClient(aregion);

                #region CollectCluster
                DescribeClustersRequest clreq = new DescribeClustersRequest();
                DescribeClustersResponse clres = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => rclient.DescribeClusters(clreq));

                while (true)
                {
                    foreach (Cluster c in clres.Clusters)
                    {
                        // Each cluster overwrites its entry in idToCluster, so a repeated
                        // identifier keeps the last description seen; snapshot expiry depends on
                        // this map.
                        idToCluster[c.ClusterIdentifier] = c;
                        // A cluster is registered as a client only on first sight. Its tags and
                        // region extension are added only then, so this method never adds the same
                        // key to _clientExtensions twice.
                        if (!_clients.ContainsKey(c.ClusterIdentifier))
                        {
                            _clients.Add(c.ClusterIdentifier, new ClientData()
                            {
                                ClientName = c.ClusterIdentifier,
                                ClientOs = c.NodeType,
                                Contact = AccountNumber
                            });

                            if (CollectTags)
                                TagManager.GetTags(c.Tags, _clients[c.ClusterIdentifier].ClientName, resourceOrigin);

                            _clientExtensions.Add(_clients[c.ClusterIdentifier].ClientName,
                                 _clientExtensionFactory.Factory(_clients[c.ClusterIdentifier].ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                        }

                        // Clusters without a RestoreStatus produce no job; they are only recorded
                        // as clients.
                        if (IsBackupJobsCollection() && c.RestoreStatus != null)
                        {
                            // The window test uses the restore end time: the creation time plus
                            // the elapsed seconds, in UTC.
                            DateTime timeZoneIndependentDateTime = c.ClusterCreateTime.AddSeconds(c.RestoreStatus.ElapsedTimeInSeconds).ToUniversalTime();
                            // In-progress mode only needs the end at or after StartTime, so every
                            // status passes. Finished mode needs the end inside StartTime to
                            // EndTime, inclusive, and skips "starting" and "restoring".
                            if (isInProgress)
                            {
                                if (timeZoneIndependentDateTime >= StartTime)
                                    CollectRedshiftInProgressJobV1(c, aregion);
                            }
                            else
                            {
                                if (timeZoneIndependentDateTime >= StartTime && timeZoneIndependentDateTime <= EndTime)
                                    if ((string.Compare(c.RestoreStatus.Status, "starting") != 0) && (string.Compare(c.RestoreStatus.Status, "restoring") != 0))
                                        CollectRedshiftBackupJobV1(c, aregion);
                            }
                        }
                    }

                    // An empty or null Marker ends paging. Otherwise the marker is copied into the
                    // same request and the next page is fetched.
                    if (string.IsNullOrEmpty(clres.Marker)) break;

                    clreq.Marker = clres.Marker;
                    clres = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => rclient.DescribeClusters(clreq), null, true, () => new DescribeClustersResponse());
                }
                #endregion CollectCluster

                // Without job collection only the client inventory is needed, so snapshots are not
                // listed and no success status is added to the summary.
                if (!IsBackupJobsCollection())
                    return;

                #region CollectClusterSnapshot
                DescribeClusterSnapshotsRequest csreq = new DescribeClusterSnapshotsRequest();
                DescribeClusterSnapshotsResponse csres = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => rclient.DescribeClusterSnapshots(csreq));

                while (true)
                {
                    foreach (Snapshot s in csres.Snapshots)
                    {
                        // A snapshot's end time is its creation time plus the elapsed seconds, in
                        // UTC, tested with the same window rules as clusters. Finished mode drops
                        // only "creating" snapshots.
                        DateTime TempDateTime = s.SnapshotCreateTime;
                        TempDateTime = TempDateTime.AddSeconds(s.ElapsedTimeInSeconds);
                        DateTime timeZoneIndependentDateTime = TempDateTime.ToUniversalTime();
                        if (isInProgress)
                        {
                            if (timeZoneIndependentDateTime >= StartTime)
                                CollectRedshiftInProgressJobV1(s, aregion);
                        }
                        else
                        {
                            if (timeZoneIndependentDateTime >= StartTime && timeZoneIndependentDateTime <= EndTime)
                                if ((string.Compare(s.Status, "creating") != 0))
                                    CollectRedshiftBackupJobV1(s, aregion);
                        }
                    }
                    if (string.IsNullOrEmpty(csres.Marker)) break;

                    csreq.Marker = csres.Marker;
                    csres = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => rclient.DescribeClusterSnapshots(csreq), null, true, () => new DescribeClusterSnapshotsResponse());

                }
                #endregion CollectClusterSnapshot
                // Success is recorded only after both paging loops finish. Any exception,
                // including one on a later page, goes to the catch, which logs a warning and
                // records a failure, while records already added stay in the collections.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.rsName);
            }
            catch (Exception ex)
            {
                string message = "CollectRedshiftV1: " + ex.Message;
                Logger.LogWarn(message);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.rsName, message);
            }
        }

        /// <summary>
        /// In-progress record for an FSx backup, keyed by backup ID. The client name is the
        /// file-system ID, or "name (id)" when fsIdToName holds a non-empty name; name data and ID
        /// fs-1 give "data (fs-1)".
        /// </summary>
        private void CollectInProgressJobV1(Backup backup, RegionEndpoint aregion)
        {
            InProgressBackupJob ibj = new InProgressBackupJob()
            {
                ProprietaryLevel = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = AwsConstants.fsName,
                CanonicalType = AwsConstants.canonicalType
            };

            ibj.Key = backup.BackupId;
            ibj.ClientName = backup.FileSystem?.FileSystemId ?? string.Empty;
            if (fsIdToName.ContainsKey(ibj.ClientName) && !string.IsNullOrEmpty(fsIdToName[ibj.ClientName]))
                ibj.ClientName = $"{fsIdToName[ibj.ClientName]} ({ibj.ClientName})";
            ibj.TargetName = ibj.ClientName;
            ibj.LevelCode = BackupLevelNameMap[ibj.ProprietaryLevel].LevelCode;
            ibj.CanonicalLevel = BackupLevelNameMap[ibj.ProprietaryLevel].CanonicalName;
            ibj.Description = backup.FileSystem.FileSystemType;
            ibj.StartDateTime = backup.CreationTime.ToUniversalTime().ToSelrifenDate();
            ibj.ExpirationDate = null;
            // The size is the file system's storage capacity scaled by 1024 three times in 64-bit
            // arithmetic, so 32 becomes 34,359,738,368. The backup's own size is not used.
            ibj.ByteCount = backup.FileSystem.StorageCapacity * 1024L * 1024L * 1024L;
            ibj.QueuedDateTime = ibj.StartDateTime;

            // A backup at 100 percent counts as success first. Below that, any FailureDetails
            // marks a failure, and everything else is Running.
            if (backup.ProgressPercent == 100)
                ibj.Status = "SuccessIP";
            else if (backup.FailureDetails != null)
                ibj.Status = "FailedIP";
            else ibj.Status = "Running";

            ibj.GroupDateTime = ibj.StartDateTime;

            if (!_inProgressBackupJobs.ContainsKey(ibj.Key))
                _inProgressBackupJobs.Add(ibj.Key, ibj);

            if (!_jobKeyByRegion.ContainsKey(ibj.Key))
                _jobKeyByRegion.Add(ibj.Key, aregion);

            // The composed "name (id)" form has to match a registered client key for protection to
            // be set.
            if (_clients.ContainsKey(ibj.ClientName))
                _clients[ibj.ClientName].IsProtected = true;
        }

        /// <summary>
        /// Finished job for an FSx backup; the key, client name and size follow the same rules as
        /// the in-progress record.
        /// </summary>
        private void CollectFSxBackupJobV1(Backup backup, RegionEndpoint aregion)
        {
            BackupJob job = new BackupJob()
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                GroupName = GetGroupName(aregion),
                ProprietaryType = AwsConstants.fsName,
                CanonicalType = AwsConstants.canonicalType
            };

            job.Key = backup.BackupId;

            job.RemediationUrl = _linkFactory.Factory(backup, aregion);
            job.ClientName = backup.FileSystem?.FileSystemId ?? string.Empty;
            if (fsIdToName.ContainsKey(job.ClientName) && !string.IsNullOrEmpty(fsIdToName[job.ClientName]))
                job.ClientName = $"{fsIdToName[job.ClientName]} ({job.ClientName})";

            job.TargetName = job.ClientName;
            job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
            job.Description = backup.FileSystem.FileSystemType;
            job.StartDate = backup.CreationTime.ToUniversalTime().ToSelrifenDate();
            job.ByteCount = backup.FileSystem.StorageCapacity * 1024L * 1024L * 1024L;
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;
            job.GroupSession = backup.BackupId;
            job.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();

            // The type match ignores case. An automatic backup takes retention days from its file
            // system in idToFs, counted from midnight of the creation day, but only when that file
            // system has a WindowsConfiguration; otherwise it keeps the maximum expiry.
            if (string.Compare(backup.Type, "automatic", true) == 0)
            {
                job.PolicyName = "Automated";
                job.ScheduleName = "Automated";
                if (idToFs.ContainsKey(backup.FileSystem.FileSystemId) && idToFs[backup.FileSystem.FileSystemId].WindowsConfiguration != null)
                    job.ExpirationDate = backup.CreationTime.Date.AddDays(idToFs[backup.FileSystem.FileSystemId].WindowsConfiguration.AutomaticBackupRetentionDays).ToUniversalTime().ToSelrifenDate();
            }

            // Only 100 percent progress yields a success event. Anything lower is an error event
            // whose text is the FailureDetails message, stamped at the start date.
            if (backup.ProgressPercent == 100)
            {
                BackupEvent be = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
                be.EventDate = job.StartDate;
                be.MessageText = "Request completed successfully.";
                job.BackupEvent.Add(be);
            }
            else
            {
                BackupEvent be = new BackupEvent { ErrorCount = 1, ErrorSet = (long)ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode() };
                be.EventDate = job.StartDate;
                be.MessageText = backup.FailureDetails.Message;
                job.BackupEvent.Add(be);
            }

            if (!_backupJobs.ContainsKey(job.Key))
                _backupJobs.Add(job.Key, job);

            // The end time is the creation time alone, in UTC, because no duration is added for
            // FSx backups.
            DateTime TempDateTime = backup.CreationTime;
            DateTime endTime = TempDateTime.ToUniversalTime();
            if (endTime > _latestCompletionDate)
                _latestCompletionDate = endTime;

            if (_clients.ContainsKey(job.ClientName))
                _clients[job.ClientName].IsProtected = true;
        }

        /// <summary>
        /// In-progress record for an FSx data repository task, keyed by task ID and using the same
        /// client naming rule as backups.
        /// </summary>
        private void CollectInProgressJobV1(DataRepositoryTask drt, RegionEndpoint aregion)
        {
            InProgressBackupJob ibj = new InProgressBackupJob()
            {
                ProprietaryLevel = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = AwsConstants.fsName,
                CanonicalType = AwsConstants.canonicalType
            };

            ibj.Key = drt.TaskId;
            ibj.ClientName = drt.FileSystemId ?? string.Empty;
            if (fsIdToName.ContainsKey(ibj.ClientName) && !string.IsNullOrEmpty(fsIdToName[ibj.ClientName]))
                ibj.ClientName = $"{fsIdToName[ibj.ClientName]} ({ibj.ClientName})";
            ibj.TargetName = ibj.ClientName;
            ibj.LevelCode = BackupLevelNameMap[ibj.ProprietaryLevel].LevelCode;
            ibj.CanonicalLevel = BackupLevelNameMap[ibj.ProprietaryLevel].CanonicalName;
            // The description is the task type's text, and no byte count or duration is set for
            // tasks.
            ibj.Description = drt.Type.ToString();
            ibj.StartDateTime = drt.StartTime.ToUniversalTime().ToSelrifenDate();
            ibj.ExpirationDate = null;
            ibj.QueuedDateTime = ibj.StartDateTime;

            // SUCCEEDED maps to SuccessIP, FAILED or CANCELED to FailedIP, PENDING to its own
            // Pending status, and any other lifecycle to Running.
            if (drt.Lifecycle == DataRepositoryTaskLifecycle.SUCCEEDED)
                ibj.Status = "SuccessIP";
            else if (drt.Lifecycle == DataRepositoryTaskLifecycle.FAILED || drt.Lifecycle == DataRepositoryTaskLifecycle.CANCELED)
                ibj.Status = "FailedIP";
            else if (drt.Lifecycle == DataRepositoryTaskLifecycle.PENDING)
                ibj.Status = "Pending";
            else ibj.Status = "Running";

            ibj.GroupDateTime = ibj.StartDateTime;

            if (!_inProgressBackupJobs.ContainsKey(ibj.Key))
                _inProgressBackupJobs.Add(ibj.Key, ibj);

            if (!_jobKeyByRegion.ContainsKey(ibj.Key))
                _jobKeyByRegion.Add(ibj.Key, aregion);

            if (_clients.ContainsKey(ibj.ClientName))
                _clients[ibj.ClientName].IsProtected = true;
        }
    }
}
