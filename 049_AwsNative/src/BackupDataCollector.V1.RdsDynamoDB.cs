/*
 * Turns Amazon RDS clusters, instances, snapshots and events, and DynamoDB backup summaries, into
 * backup job and in-progress job records kept in the collector's shared dictionaries. CollectRDSv1
 * is the per-region entry point. It builds an RDS client and runs the cluster pass first, so
 * idToRdsCluster is filled before any cluster snapshot becomes a job. It then pages through
 * instances, snapshots and events. Every describe call is paged by feeding the response Marker
 * back into the request until the Marker comes back empty. The isInProgress flag chooses between
 * the in-progress builders, which only need a creation time at or after StartTime, and the
 * completed-job builders, which also need the EndTime bound and an "available" status; the
 * builders mark matching _clients entries as protected.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AwsNative.Factories;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using Amazon;
using Amazon.Runtime;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;

namespace AwsNative
{
    internal partial class BackupDataCollector
    {
        #region Private Methods

        /// <summary>
        /// Builds an in-progress record for one DB cluster snapshot and records which region it
        /// came from, using the full backup level and a Manual policy and schedule.
        /// </summary>
        private void CollectRdsInProgressJobV1(DBClusterSnapshot snapshot, RegionEndpoint aregion)
        {

            InProgressBackupJob ipbackupJob = new InProgressBackupJob
            {
                ProprietaryLevel = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = "RDS",
                CanonicalType = AwsConstants.canonicalType
            };

            ipbackupJob.Key = snapshot.DBClusterSnapshotIdentifier;
            ipbackupJob.ClientName = snapshot.DBClusterIdentifier ?? string.Empty;
            ipbackupJob.TargetName = snapshot.Engine + " " + snapshot.EngineVersion;
            ipbackupJob.LevelCode = BackupLevelNameMap[ipbackupJob.ProprietaryLevel].LevelCode;
            ipbackupJob.CanonicalLevel = BackupLevelNameMap[ipbackupJob.ProprietaryLevel].CanonicalName;
            ipbackupJob.Description = snapshot.SourceDBClusterSnapshotArn;
            ipbackupJob.StartDateTime = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();
            ipbackupJob.ExpirationDate = null;
            ipbackupJob.ByteCount = 0;
            ipbackupJob.QueuedDateTime = ipbackupJob.StartDateTime;
            // string.Compare is case-sensitive here, so only the exact status "available" reports
            // SuccessIP; "creating", any other value or a null status reports Running.
            ipbackupJob.Status = string.Compare(snapshot.Status, "available") == 0 ? "SuccessIP" : "Running";
            ipbackupJob.GroupDateTime = ipbackupJob.StartDateTime;

            // The first record for a snapshot identifier wins: a later call with the same key
            // leaves the existing job and its region unchanged.
            if (!_inProgressBackupJobs.ContainsKey(ipbackupJob.Key))
            {
                _inProgressBackupJobs.Add(ipbackupJob.Key, ipbackupJob);
            }
            if (!_jobKeyByRegion.ContainsKey(ipbackupJob.Key))
            {
                _jobKeyByRegion.Add(ipbackupJob.Key, aregion);
            }
            // Only clients already registered by a describe pass are flagged; an unknown cluster
            // identifier adds nothing to _clients.
            if (_clients.ContainsKey(ipbackupJob.ClientName))
            {
                _clients[ipbackupJob.ClientName].IsProtected = true;
            }
        }
        /// <summary>
        /// Builds a completed backup job for one DB cluster snapshot. When the snapshot's cluster
        /// is in idToRdsCluster, which CollectRDSforDBClusterV1 fills, the cluster supplies the
        /// engine, the retention period and the member list.
        /// </summary>
        private void CollectRDSBackupJobV1(DBClusterSnapshot snapshot, RegionEndpoint aregion)
        {

            BackupJob backupJob = new BackupJob
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                GroupName = GetGroupName(aregion) + " " + snapshot.AvailabilityZones.FirstOrDefault(),
                ProprietaryType = (ResorceTypeMapProprietary.ContainsKey(snapshot.Engine)) ? ResorceTypeMapProprietary[snapshot.Engine] : AwsConstants.awsRDS,
                CanonicalType = AwsConstants.canonicalType
            };
            backupJob.Key = snapshot.DBClusterSnapshotIdentifier;
            backupJob.ClientName = snapshot.DBClusterIdentifier ?? string.Empty;
            backupJob.TargetName = snapshot.Engine + " " + snapshot.EngineVersion;
            // A snapshot with a source ARN is reported under copyLevelName. The level code and
            // canonical level are looked up after this switch, so they follow the chosen level.
            if (snapshot.SourceDBClusterSnapshotArn != null)
            {
                backupJob.LevelName = copyLevelName;
            }
            backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
            backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;
            backupJob.Description = snapshot.DBClusterSnapshotArn;
            backupJob.StartDate = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();
            backupJob.ExpirationDate = null;
            backupJob.JobDuration = 0;
            // The value is cast to long before the multiplications, so the product is computed in
            // 64 bits: 100 gives 107,374,182,400 bytes, a size that 32-bit int arithmetic could
            // not hold.
            backupJob.ByteCount = (long)snapshot.AllocatedStorage * 1024 * 1024 * 1024;
            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupSession = snapshot.DBClusterSnapshotIdentifier;
            backupJob.RemediationUrl = _linkFactory.Factory(snapshot, aregion);
            // The substring test ignores case, so any snapshot type containing "automated" takes
            // this branch; every other type takes the else branch and is given an expiration that
            // never comes.
            if (snapshot.SnapshotType.IndexOf("Automated", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                backupJob.PolicyName = "Automated";
                backupJob.ScheduleName = "Automated";
                // If the cluster is no longer listed, TargetName keeps the snapshot's own engine
                // and version and ExpirationDate stays null.
                if (idToRdsCluster.ContainsKey(snapshot.DBClusterIdentifier))
                {
                    backupJob.TargetName = idToRdsCluster[snapshot.DBClusterIdentifier].Engine + " " + idToRdsCluster[snapshot.DBClusterIdentifier].EngineVersion;
                    // A retention of 7 days gives an expiration exactly 7 days after the
                    // snapshot's creation time; a retention of 0 leaves ExpirationDate null.
                    if (idToRdsCluster[snapshot.DBClusterIdentifier].BackupRetentionPeriod > 0)
                    {
                        backupJob.ExpirationDate = snapshot.SnapshotCreateTime.AddDays(idToRdsCluster[snapshot.DBClusterIdentifier].BackupRetentionPeriod).ToUniversalTime().ToSelrifenDate();
                    }
                }
            }
            else
            {
                backupJob.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();//kept forever
            }

            var backupEvent = new BackupEvent()
            {
                ErrorCount = 0,
                ErrorSet = 0
            };

            // When the cluster is known, a first event lists its member instances, for example
            // "DBClusterMembers: db-1, db-2"; isFirst keeps the separator off the first name.
            if (idToRdsCluster.ContainsKey(snapshot.DBClusterIdentifier))
            {
                backupEvent.EventDate = backupJob.StartDate;
                StringBuilder memebers = new StringBuilder();
                memebers.Append("DBClusterMembers: ");
                bool isFirst = true;
                foreach (var instance in idToRdsCluster[snapshot.DBClusterIdentifier].DBClusterMembers)
                {
                    if (isFirst)
                    {
                        memebers.Append(instance.DBInstanceIdentifier);
                        isFirst = false;
                    }
                    else
                    {
                        memebers.Append(", " + instance.DBInstanceIdentifier);
                    }
                }
                backupEvent.MessageText = memebers.ToString();
                backupJob.BackupEvent.Add(backupEvent);
                // A new event object is needed because the first one is already in the job's list;
                // reusing it would overwrite the member list with the success text below.
                backupEvent = new BackupEvent()
                {
                    ErrorCount = 0,
                    ErrorSet = 0
                };
            }
            backupEvent.EventDate = backupJob.StartDate;
            backupEvent.MessageText = "Request completed successfully.";
            backupJob.BackupEvent.Add(backupEvent);

            // The first job built for a snapshot identifier is kept; duplicates are dropped.
            if (!_backupJobs.ContainsKey(backupJob.Key))
            {
                _backupJobs.Add(backupJob.Key, backupJob);
            }
            // _latestCompletionDate only moves forward, to the newest snapshot creation time seen
            // across all calls.
            if (snapshot.SnapshotCreateTime.ToUniversalTime() > _latestCompletionDate)
            {
                _latestCompletionDate = snapshot.SnapshotCreateTime.ToUniversalTime();
            }
            if (!String.IsNullOrEmpty(backupJob.ClientName) && _clients.ContainsKey(backupJob.ClientName))
            {
                _clients[backupJob.ClientName].IsProtected = true;
            }

        }

        /// <summary>
        /// Loads every DB cluster in the region into idToRdsCluster and _clients, then turns the
        /// region's cluster snapshots into jobs. Any exception from either pass is caught, logged
        /// as a warning and recorded as an RDS failure in summary. Success is recorded only when
        /// both paged loops finish.
        /// </summary>
        protected void CollectRDSforDBClusterV1(AmazonRDSClient client, RegionEndpoint aregion, bool isInProgress, Selrifen.ManagedAPI.Extensions.RequestExtension.DataCollectionSummary summary, TagResourceOrigin resourceOrigin)
        {
            Logger.LogInfo("CollectRDSforDBCluster...");
            try
            {
                var clusterReq = new DescribeDBClustersRequest();
                var clusterResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBClustersResponse>(() => CyrorixExtensions.DescribeDBClusters(client, clusterReq), null, false, null);
                // Cleared after the first page arrives, so the map holds only the clusters of this
                // listing when the snapshot pass and CollectRDSBackupJobV1 read it.
                idToRdsCluster.Clear();

                while (true)
                {
                    foreach (var cluster in clusterResp.DBClusters)
                    {
                        idToRdsCluster[cluster.DBClusterIdentifier] = cluster;
                        // Clients already registered are left as they are, so tags and the region
                        // column are set only when an identifier is first seen.
                        if (!_clients.ContainsKey(cluster.DBClusterIdentifier))
                        {
                            ClientData clientData = new ClientData()
                            {
                                ClientName = cluster.DBClusterIdentifier,
                                ClientOs = cluster.Engine + " " + cluster.EngineVersion,
                                Contact = AccountNumber
                            };
                            _clients.Add(cluster.DBClusterIdentifier, clientData);
                            if (CollectTags)
                            {
                                CollectTagsForResource(client, cluster.DBClusterArn, clientData.ClientName, "RDS", resourceOrigin);
                            }
                            // Guards against a client extension that already exists for this name,
                            // since Add would throw on a duplicate key.
                            if (!_clientExtensions.ContainsKey(clientData.ClientName))
                            {
                                _clientExtensions.Add(clientData.ClientName, _clientExtensionFactory.Factory(clientData.ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                            }
                        }
                        // Set for each cluster listed, so it ends true whenever at least one
                        // cluster exists; nothing here resets it.
                        runAwsBackup = true;
                    }
                    // A null or empty Marker means this was the last page.
                    if (String.IsNullOrEmpty(clusterResp.Marker))
                    {
                        break;
                    }
                    clusterReq.Marker = clusterResp.Marker;
                    clusterResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBClustersResponse>(() => CyrorixExtensions.DescribeDBClusters(client, clusterReq), null, true, () => new DescribeDBClustersResponse());
                }
                var clusterSnapshotReq = new DescribeDBClusterSnapshotsRequest();
                var clusterSnapshotResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBClusterSnapshotsResponse>(() => CyrorixExtensions.DescribeDBClusterSnapshots(client, clusterSnapshotReq), null, false, null);
                while (true)
                {
                    foreach (var clusterSnapshot in clusterSnapshotResp.DBClusterSnapshots)
                    {
                        if (isInProgress)
                        {
                            // In-progress mode needs only a creation time at or after StartTime,
                            // whatever the status, so snapshots still being created are included.
                            if (clusterSnapshot.SnapshotCreateTime.ToUniversalTime() >= StartTime)
                            {
                                CollectRdsInProgressJobV1(clusterSnapshot, aregion);
                            }
                        }
                        else
                        {
                            if (clusterSnapshot.SnapshotCreateTime.ToUniversalTime() >= StartTime)
                            {
                                // Completed mode keeps snapshots created between StartTime and
                                // EndTime, both inclusive, whose status is exactly "available".
                                if (clusterSnapshot.SnapshotCreateTime.ToUniversalTime() <= EndTime && string.Compare(clusterSnapshot.Status, "available") == 0)
                                {
                                    CollectRDSBackupJobV1(clusterSnapshot, aregion);
                                }
                            }
                        }
                    }
                    if (String.IsNullOrEmpty(clusterSnapshotResp.Marker))
                    {
                        break;
                    }
                    clusterSnapshotReq.Marker = clusterSnapshotResp.Marker;
                    clusterSnapshotResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBClusterSnapshotsResponse>(() => CyrorixExtensions.DescribeDBClusterSnapshots(client, clusterSnapshotReq), null, true, () => new DescribeDBClusterSnapshotsResponse());
                }

                SummaryManager.AddSuccessResourceStatus(summary, "RDS");

            }
            catch (Exception ex)
            {
                var errorMsg = "CollectRDSforDBCluster: " + ex.Message;
                Logger.LogWarn(errorMsg);
                SummaryManager.AddFailureResourceStatus(summary, "RDS", errorMsg);
            }
        }

        /// <summary>
        /// Collects RDS data for one region. A null awsCredentials builds the client without
        /// explicit credentials. The cluster pass catches its own exceptions, so a failure there is
        /// recorded but does not stop the instance, snapshot and event passes. Exceptions from
        /// those later passes are logged and recorded as an RDS failure.
        /// </summary>
        protected void CollectRDSv1(AWSCredentials awsCredentials, RegionEndpoint aregion, Selrifen.ManagedAPI.Extensions.RequestExtension.DataCollectionSummary summary, TagResourceOrigin resourceOrigin, bool isInProgress = false)
        {
            Logger.LogInfo("CollectRDSv1...");
            try
            {
                var client = awsCredentials != null ? new AmazonRDSClient(awsCredentials, aregion) : new AmazonRDSClient(aregion);
                CollectRDSforDBClusterV1(client, aregion, isInProgress, summary, resourceOrigin);

                var instanceReq = new DescribeDBInstancesRequest();
                var instanceResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBInstancesResponse>(() => CyrorixExtensions.DescribeDBInstances(client, instanceReq), null, false, null);
                while (true)
                {
                    foreach (var instance in instanceResp.DBInstances)
                    {
                        // idToInstance is not cleared here, so an entry for the same identifier is
                        // overwritten and entries from earlier calls stay.
                        idToInstance[instance.DBInstanceIdentifier] = instance;
                        if (!_clients.ContainsKey(instance.DBInstanceIdentifier))
                        {
                            ClientData clientData = new ClientData()
                            {
                                ClientName = instance.DBInstanceIdentifier,
                                ClientOs = instance.Engine + " " + instance.EngineVersion,
                                Contact = AccountNumber
                            };
                            _clients.Add(instance.DBInstanceIdentifier, clientData);
                            if (CollectTags)
                            {
                                CollectTagsForResource(client, instance.DBInstanceArn, clientData.ClientName, "RDS", resourceOrigin);
                            }
                            _clientExtensions.Add(clientData.ClientName, _clientExtensionFactory.Factory(clientData.ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                        }
                        // Set for each instance listed, like the cluster pass.
                        runAwsBackup = true;
                    }
                    if (String.IsNullOrEmpty(instanceResp.Marker))
                    {
                        break;
                    }
                    instanceReq.Marker = instanceResp.Marker;
                    instanceResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBInstancesResponse>(() => CyrorixExtensions.DescribeDBInstances(client, instanceReq), null, true, () => new DescribeDBInstancesResponse());
                }

                var snapshotReq = new DescribeDBSnapshotsRequest();
                var snapshotResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBSnapshotsResponse>(() => CyrorixExtensions.DescribeDBSnapshots(client, snapshotReq), null, false, null);
                // Cleared so the final loop walks only the snapshots from this listing.
                idToSnapshot.Clear();
                while (true)
                {
                    foreach (var snapshot in snapshotResp.DBSnapshots)
                    {
                        // Snapshots are only gathered here; they become jobs after the event pages
                        // have been handled.
                        idToSnapshot[snapshot.DBSnapshotIdentifier] = snapshot;
                    }
                    if (String.IsNullOrEmpty(snapshotResp.Marker))
                    {
                        break;
                    }
                    snapshotReq.Marker = snapshotResp.Marker;
                    snapshotResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDBSnapshotsResponse>(() => CyrorixExtensions.DescribeDBSnapshots(client, snapshotReq), null, true, () => new DescribeDBSnapshotsResponse());
                }

                var eventReq = new DescribeEventsRequest();
                double neededBackupEventDays = 13.9;
                // The window starts at StartTime unless StartTime lies more than 13.9 days back,
                // in which case it starts 13.9 days before now. A StartTime 5 days ago is kept;
                // one 20 days ago is moved up to 13.9 days ago.
                eventReq.StartTimeUtc = StartTime.AddDays(neededBackupEventDays) > DateTime.UtcNow ? StartTime : DateTime.UtcNow.AddDays(-neededBackupEventDays);
                // In-progress mode leaves the end open, so events up to the present are returned.
                if (!isInProgress)
                {
                    eventReq.EndTimeUtc = EndTime;
                }

                var eventResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeEventsResponse>(() => CyrorixExtensions.DescribeEvents(client, eventReq), null, false, null);
                // The first events page is already fetched at this point. When backup jobs are not
                // being collected the method returns here, building no jobs and recording no RDS
                // success status.
                if(!IsBackupJobsCollection())
                {
                    return;
                }

                while (true)
                {
                    // Each events page goes as a whole to the in-progress or completed builder,
                    // with summary passed along.
                    if (isInProgress)
                    {
                        CollectRdsInProgressJobV1(eventResp, aregion, summary);
                    }
                    else
                    {
                        CollectRdsBackupJob(eventResp, aregion, summary);
                    }
                    if (String.IsNullOrEmpty(eventResp.Marker))
                    {
                        break;
                    }
                    eventReq.Marker = eventResp.Marker;
                    eventResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeEventsResponse>(() => CyrorixExtensions.DescribeEvents(client, eventReq), null, true, () => new DescribeEventsResponse());
                }
                foreach (var backupId in idToSnapshot.Keys)
                {
                    var backupSnapshot = idToSnapshot[backupId];
                    if (isInProgress)
                    {
                        // In-progress mode takes every snapshot created at or after StartTime,
                        // with no status check.
                        if (backupSnapshot.SnapshotCreateTime.ToUniversalTime() >= StartTime)
                        {
                            CollectRdsInProgressJobV1(backupSnapshot, aregion);
                        }
                    }
                    else
                    {
                        // In completed mode a snapshot whose identifier already keys a job in
                        // _backupJobs is skipped, so a job built earlier under that key is not
                        // rebuilt. Other snapshots pass the same time window and "available" test
                        // as cluster snapshots.
                        if (!_backupJobs.ContainsKey(backupId))
                        {
                            if (backupSnapshot.SnapshotCreateTime.ToUniversalTime() >= StartTime)
                            {
                                if (backupSnapshot.SnapshotCreateTime.ToUniversalTime() <= EndTime && string.Compare(backupSnapshot.Status, "available") == 0)
                                {
                                    CollectRdsBackupJob(backupSnapshot, aregion);
                                }
                            }
                        }
                    }
                }
                SummaryManager.AddSuccessResourceStatus(summary, "RDS");
            }
            catch (Exception ex)
            {
                var errorMsg = "CollectRDSv1: " + ex.Message;
                Logger.LogWarn(errorMsg);
                SummaryManager.AddFailureResourceStatus(summary, "RDS", errorMsg);
            }
        }

        /// <summary>
        /// Builds an in-progress record for one DynamoDB backup summary, keyed by the backup ARN.
        /// </summary>
        private void CollectDynamoDBInProgressJobV1(BackupSummary backup, RegionEndpoint aregion)
        {

            InProgressBackupJob ipbackupJob = new InProgressBackupJob
            {
                ProprietaryLevel = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = AwsConstants.dynamoDBName,
                CanonicalType = AwsConstants.canonicalType
            };

            ipbackupJob.Key = backup.BackupArn;
            ipbackupJob.LevelCode = BackupLevelNameMap[ipbackupJob.ProprietaryLevel].LevelCode;
            ipbackupJob.CanonicalLevel = BackupLevelNameMap[ipbackupJob.ProprietaryLevel].CanonicalName;
            ipbackupJob.Description = backup.BackupArn;
            ipbackupJob.ClientName = backup.TableName ?? string.Empty;
            ipbackupJob.TargetName = backup.TableName;
            ipbackupJob.StartDateTime = backup.BackupCreationDateTime.ToUniversalTime().ToSelrifenDate();
            ipbackupJob.ExpirationDate = null;
            ipbackupJob.ByteCount = backup.BackupSizeBytes;
            ipbackupJob.QueuedDateTime = ipbackupJob.StartDateTime;
            ipbackupJob.GroupDateTime = ipbackupJob.StartDateTime;
            // The backup type is appended to the type name, so a type of USER gives the DynamoDB
            // name followed by " (USER)".
            ipbackupJob.ProprietaryType = ipbackupJob.ProprietaryType + " (" + backup.BackupType + ")";
            // The key joins the UTC creation date, with no time of day, to the backup name and
            // table name, so it matches userNames entries built the same way. Two backups of one
            // table with the same name on the same day share a key.
            string backupKey = backup.BackupCreationDateTime.ToUniversalTime().ToLongDateString();//BackupCreationDateTime could be local but this is for grouping, so not a real issue.
            backupKey += backup.BackupName;
            backupKey += backup.TableName;
            // A matching key marks the backup as automated and names the user in the policy.
            // Without a match the backup counts as manual, never expires, and the schedule carries
            // the backup name, for example "Manual (nightly)".
            if (userNames.ContainsKey(backupKey))
            {
                ipbackupJob.PolicyName = "Automated (" + userNames[backupKey] + ")";
                ipbackupJob.ScheduleName = "Automated (" + backup.BackupName + ")";
            }
            else
            {
                ipbackupJob.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();//kept forever
                ipbackupJob.ScheduleName = ipbackupJob.ScheduleName + " (" + backup.BackupName + ")";
            }
            // Only CREATING counts as running; every other status reports SuccessIP.
            if (backup.BackupStatus == BackupStatus.CREATING)
            {
                ipbackupJob.Status = "Running";
            }
            else
            {
                ipbackupJob.Status = "SuccessIP";
            }

            // Unlike the RDS builder, the indexer replaces any earlier record and region for the
            // same ARN, so the latest call wins.
            _inProgressBackupJobs[ipbackupJob.Key] = ipbackupJob;
            _jobKeyByRegion[ipbackupJob.Key] = aregion;
            if (_clients.ContainsKey(ipbackupJob.ClientName))
            {
                _clients[ipbackupJob.ClientName].IsProtected = true;
            }
        }

        /// <summary>
        /// Builds a completed job for one DynamoDB backup; a backup whose status is not AVAILABLE
        /// produces nothing.
        /// </summary>
        private void CollectDynamoDBBackupJobV1(BackupSummary backup, RegionEndpoint aregion)
        {
            if (backup.BackupStatus != BackupStatus.AVAILABLE)
            {
                return;
            }

            BackupJob backupJob = new BackupJob
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                GroupName = GetGroupName(aregion),
                ProprietaryType = AwsConstants.dynamoDBName,
                CanonicalType = AwsConstants.canonicalType
            };
            backupJob.RemediationUrl = _linkFactory.Factory(backup, aregion);
            backupJob.Key = backup.BackupArn;
            backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
            backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;
            backupJob.Description = backup.BackupArn;
            backupJob.ClientName = backup.TableName ?? string.Empty;
            backupJob.TargetName = backup.TableName;
            backupJob.GroupSession = backup.BackupArn;
            // GroupSession defaults to the full ARN. When AwsConstants.backupId matches the ARN in
            // Description, the trimmed "backupID" group replaces it.
            Match match = AwsConstants.backupId.Match(backupJob.Description);
            if (match != null && match.Success)
            {
                backupJob.GroupSession = match.Groups["backupID"].Value.Trim();
            }
            backupJob.StartDate = backup.BackupCreationDateTime.ToUniversalTime().ToSelrifenDate();
            backupJob.ExpirationDate = null;
            backupJob.JobDuration = 0;
            // Unlike RDS, the size comes straight from the backup summary in bytes.
            backupJob.ByteCount = backup.BackupSizeBytes;
            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.ProprietaryType = backupJob.ProprietaryType + " (" + backup.BackupType + ")";
            string backupKey = backup.BackupCreationDateTime.ToUniversalTime().ToLongDateString();//BackupCreationDateTime could be local but this is for grouping, so not a real issue.
            backupKey += backup.BackupName;
            backupKey += backup.TableName;
            // Same policy, schedule and expiration rules as the in-progress DynamoDB builder,
            // using the same date, name and table key.
            if (userNames.ContainsKey(backupKey))
            {
                backupJob.PolicyName = "Automated (" + userNames[backupKey] + ")";
                backupJob.ScheduleName = "Automated (" + backup.BackupName + ")";
            }
            else
            {
                backupJob.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();//kept forever
                backupJob.ScheduleName = backupJob.ScheduleName + " (" + backup.BackupName + ")";
            }

            var backupEvent = new BackupEvent()
            {
                ErrorCount = 0,
                ErrorSet = 0
            };
            backupEvent.EventDate = backupJob.StartDate;
            backupEvent.MessageText = "Request completed successfully.";
            backupJob.BackupEvent.Add(backupEvent);
            // The first job for a backup ARN wins; a duplicate leaves the stored job unchanged.
            if (!_backupJobs.ContainsKey(backupJob.Key))
            {
                _backupJobs.Add(backupJob.Key, backupJob);
            }
            // _latestCompletionDate moves forward to the newest backup creation time seen.
            if (backup.BackupCreationDateTime.ToUniversalTime() > _latestCompletionDate)
            {
                _latestCompletionDate = backup.BackupCreationDateTime.ToUniversalTime();
            }
            // Tables without a name are never flagged; a named table is flagged only if a describe
            // pass registered it in _clients.
            if (!String.IsNullOrEmpty(backupJob.ClientName) && _clients.ContainsKey(backupJob.ClientName))
            {
                _clients[backupJob.ClientName].IsProtected = true;
            }
        }
        #endregion Private Methods
    }
}
