/*
 * Turns Redshift snapshots, restored Redshift clusters, FSx backups and FSx data repository tasks
 * into the collector's job and client records. Finished work becomes a BackupJob in _backupJobs;
 * FSx backups and tasks can also become an InProgressBackupJob in _inProgressBackupJobs, with its
 * region saved in _jobKeyByRegion. Every method adds a record only if its key is new, and marks or
 * creates a ClientData entry in _clients. Methods that build a BackupJob also raise
 * _latestCompletionDate when their job ends later. Lookups in idToCluster, idToFs and fsIdToName
 * only take effect if those maps are filled before these methods run; otherwise the code falls
 * back to defaults or raw identifiers.
 */
using System;
using System.Net.Http;
using Amazon;
using Amazon.CloudTrail;
using Amazon.IdentityManagement;
using Amazon.SecurityToken;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

using AwsNative.Factories;

using backup = Amazon.Backup;
using Amazon.FSx;
using Amazon.FSx.Model;

namespace AwsNative
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Builds a full, or copy, job from one Redshift snapshot. Expiration comes from the
        /// snapshot's own retention for manual snapshots, or from the owning cluster's automated
        /// retention otherwise. The job carries a node-count event, a source-region event for
        /// copies, and a final success or error event.
        /// </summary>
        private void CollectRedshiftBackupJob(Amazon.Redshift.Model.Snapshot snapshot, RegionEndpoint aregion)
        {
            BackupJob backupJob = new BackupJob
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType,
            };

            // The availability zone is only a provisional group name; it is replaced by the policy
            // name further down.
            if (!string.IsNullOrWhiteSpace(snapshot.AvailabilityZone))
            {
                backupJob.GroupName = snapshot.AvailabilityZone;
            }
            backupJob.Key = snapshot.SnapshotIdentifier;
            backupJob.ClientName = snapshot.ClusterIdentifier ?? string.Empty;
            backupJob.TargetName = snapshot.DBName;
            backupJob.RemediationUrl = _linkFactory.Factory(snapshot, aregion);

            // A snapshot with a source region was copied from another region, so it is reported at
            // the copy level instead of the full level.
            if (!string.IsNullOrWhiteSpace(snapshot.SourceRegion))
            {
                backupJob.LevelName = copyLevelName;
            }

            // Both level code and canonical level come from BackupLevelNameMap, so whichever level
            // name is chosen above must be a key there.
            backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
            backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;

            backupJob.Description = snapshot.SnapshotIdentifier;
            backupJob.StartDate = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();

            // The Redshift elapsed time is in seconds and is stored in milliseconds, e.g. 90
            // seconds becomes 90000.
            backupJob.JobDuration = snapshot.ElapsedTimeInSeconds * 1000;

            // The cast makes the scaling run in 64-bit arithmetic and drops any fractional
            // megabytes, e.g. 512 MB becomes 536,870,912 bytes. The same figure is used for both
            // byte counts.
            backupJob.ByteCount = (long)snapshot.TotalBackupSizeInMegaBytes * 1024 * 1024;
            backupJob.BytesProtected = (long)snapshot.TotalBackupSizeInMegaBytes * 1024 * 1024;
            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupSession = snapshot.SnapshotIdentifier;

            // Max date is the default meaning no known expiry; it stays unless a retention period
            // below gives a real date.
            backupJob.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();

            backupJob.RemediationUrl = _linkFactory.Factory(snapshot, aregion);
            
            if (snapshot.SnapshotType == "manual")
            {
                // Only a positive manual retention sets an expiry, counted from the exact creation
                // time, e.g. created at 14:30 with 7 days expires 7 days later at 14:30. Zero or
                // negative keeps the max date.
                if (snapshot.ManualSnapshotRetentionPeriod > 0)
                    backupJob.ExpirationDate = snapshot.SnapshotCreateTime.AddDays(snapshot.ManualSnapshotRetentionPeriod).ToUniversalTime().ToSelrifenDate();
            }
            else
            {
                backupJob.PolicyName = "Automated";
                backupJob.ScheduleName = "Automated";
                // Automated retention is read from the owning cluster, counted from midnight of
                // the creation day, e.g. created at 14:30 with a 5-day period expires at midnight
                // five days later. If the cluster was never stored in idToCluster, the max date
                // stays.
                if(idToCluster.ContainsKey(snapshot.ClusterIdentifier)){
                    backupJob.ExpirationDate = snapshot.SnapshotCreateTime.Date.AddDays(idToCluster[snapshot.ClusterIdentifier].AutomatedSnapshotRetentionPeriod).ToUniversalTime().ToSelrifenDate();
                }
            }

            // Groups follow the policy, Manual or Automated, replacing any availability zone
            // assigned above.
            backupJob.GroupName = backupJob.PolicyName;

            BackupEvent backupEvent = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
            backupEvent.EventDate = backupJob.StartDate;
            backupEvent.MessageText = "NumberOfNodes: " + snapshot.NumberOfNodes;
            backupJob.BackupEvent.Add(backupEvent);

            // Second informational event, added only for snapshots copied from another region.
            if (!string.IsNullOrWhiteSpace(snapshot.SourceRegion))
            {
                backupEvent = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
                backupEvent.EventDate = backupJob.StartDate;
                backupEvent.MessageText = "SourceRegion: " + snapshot.SourceRegion;
                backupJob.BackupEvent.Add(backupEvent);
            }

            // The closing event is placed at start plus duration, so it marks the job's end; only
            // a "failed" status makes it an error event, and every other status counts as success.
            if (snapshot.Status == "failed")
            {
                backupEvent = new BackupEvent { ErrorCount = 1, ErrorSet = (int)ErrorSet.BACKUP_SOFTWARE_ERROR };
                backupEvent.EventDate = backupJob.StartDate + backupJob.JobDuration;
                backupEvent.MessageText = "It's a failed snapshot.";
                backupJob.BackupEvent.Add(backupEvent);
            }
            else
            {
                backupEvent = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
                backupEvent.EventDate = backupJob.StartDate + backupJob.JobDuration;
                backupEvent.MessageText = "Request completed successfully.";
                backupJob.BackupEvent.Add(backupEvent);
            }

            AddEncryptedAndImmutableValues(backupJob, snapshot);

            // The first record with a given key is kept and later duplicates are dropped, so a
            // snapshot seen twice does not overwrite the earlier job.
            if (!_backupJobs.ContainsKey(backupJob.Key))
            {
                _backupJobs.Add(backupJob.Key, backupJob);
            }

            // The end time is creation plus elapsed seconds, in UTC; _latestCompletionDate only
            // ever moves forward across calls.
            DateTime jobCompletionDate = snapshot.SnapshotCreateTime.AddSeconds(snapshot.ElapsedTimeInSeconds).ToUniversalTime();

            if (jobCompletionDate > _latestCompletionDate)
            {
                _latestCompletionDate = jobCompletionDate;
            }

            // The cluster identifier is the client key, so several snapshots of one cluster share
            // a single client entry that is marked as protected.
            if (_clients.ContainsKey(backupJob.ClientName))
            {
                _clients[backupJob.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = backupJob.ClientName;
                client.ClientDescription = backupJob.Description;
                client.IsProtected = true;
                // The contact joins account number and region display name with an underscore,
                // e.g. "123456789012_US East (N. Virginia)".
                client.Contact = string.Format($"{AccountNumber}_{aregion.DisplayName}");
                client.CanonicalClientType = AwsConstants.cloudDataWarehouse;
                client.ProprietaryClientType = AwsConstants.awsRedshift;

                _clients.Add(client.ClientName, client);
            }
        }

        /// <summary>
        /// Builds a restore-level job for a Redshift cluster, keyed by the cluster identifier, from
        /// the cluster's restore status. RestoreStatus must be non-null, since it is read here
        /// without a check.
        /// </summary>
        private void CollectRedshiftBackupJob(Amazon.Redshift.Model.Cluster cluster, RegionEndpoint aregion)
        {
            BackupJob backupJob = new BackupJob
            {
                LevelName = restoreLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType,
            };

            if (!string.IsNullOrWhiteSpace(cluster.AvailabilityZone))
            {
                backupJob.GroupName = cluster.AvailabilityZone;
            }
            backupJob.Key = cluster.ClusterIdentifier;
            backupJob.ClientName = cluster.ClusterIdentifier ?? string.Empty;
            backupJob.TargetName = cluster.DBName;
            backupJob.RemediationUrl = _linkFactory.Factory(cluster, aregion);

            backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
            backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;

            // The node type serves as the description, and the new client below takes it on as
            // well.
            backupJob.Description = cluster.NodeType;
            // The restore is dated from cluster creation, with its duration taken from the restore
            // status in milliseconds.
            backupJob.StartDate = cluster.ClusterCreateTime.ToUniversalTime().ToSelrifenDate();

            backupJob.JobDuration = cluster.RestoreStatus.ElapsedTimeInSeconds * 1000;

            // Restored snapshot size in megabytes scaled to bytes, e.g. 2048 MB becomes
            // 2,147,483,648.
            backupJob.ByteCount = cluster.RestoreStatus.SnapshotSizeInMegaBytes * 1024 * 1024;

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupSession = cluster.ClusterIdentifier;

            backupJob.GroupName = backupJob.PolicyName;

            // Exactly one event is added, an error only when the restore status is "failed".
            if (cluster.RestoreStatus.Status == "failed")
            {
                BackupEvent backupEvent = new BackupEvent { ErrorCount = 1, ErrorSet = (int)ErrorSet.BACKUP_SOFTWARE_ERROR };
                backupEvent.EventDate = backupJob.StartDate + backupJob.JobDuration;
                backupEvent.MessageText = "It's a failed restore.";
                backupJob.BackupEvent.Add(backupEvent);
            }
            else
            {
                BackupEvent backupEvent = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
                backupEvent.EventDate = backupJob.StartDate + backupJob.JobDuration;
                backupEvent.MessageText = "Request completed successfully.";
                backupJob.BackupEvent.Add(backupEvent);
            }

            AddEncryptedAndImmutableValues(backupJob, cluster);

            // Keyed by cluster identifier, so a cluster whose key is already stored keeps the
            // earlier record.
            if (!_backupJobs.ContainsKey(backupJob.Key))
            {
                _backupJobs.Add(backupJob.Key, backupJob);
            }

            // The end of the restore is cluster creation plus the restore's elapsed seconds.
            DateTime jobCompletionDate = cluster.ClusterCreateTime.AddSeconds(cluster.RestoreStatus.ElapsedTimeInSeconds).ToUniversalTime();

            if (jobCompletionDate > _latestCompletionDate)
            {
                _latestCompletionDate = jobCompletionDate;
            }

            if (_clients.ContainsKey(backupJob.ClientName))
            {
                _clients[backupJob.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = backupJob.ClientName;
                client.ClientDescription = backupJob.Description;
                client.IsProtected = true;
                client.Contact = string.Format($"{AccountNumber}_{aregion.DisplayName}");
                client.CanonicalClientType = AwsConstants.cloudDataWarehouse;
                client.ProprietaryClientType = AwsConstants.awsRedshift;

                _clients.Add(client.ClientName, client);
            }
        }

        /// <summary>
        /// Records an FSx backup as an in-progress job and remembers its region by job key. Unlike
        /// the finished-job methods, it sets no events, no duration and no expiry, and it does not
        /// touch _latestCompletionDate.
        /// </summary>
        private void CollectInProgressJob(Backup backup, RegionEndpoint aregion)
        {
            InProgressBackupJob backupJob = new InProgressBackupJob
            {
                ProprietaryLevel = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType,
            };

            backupJob.Key = backup.BackupId;
            backupJob.Description = backup.BackupId;
            // A backup without a file system gets an empty client name, and that empty string
            // becomes a client key.
            backupJob.ClientName = backup.FileSystem?.FileSystemId ?? string.Empty;
            // When the file system has a non-empty name, the id moves into the description and the
            // name becomes the client, e.g. description "backup-01; fs-01" and client "finance".
            if (fsIdToName.ContainsKey(backupJob.ClientName) && !string.IsNullOrEmpty(fsIdToName[backupJob.ClientName]))
            {
                backupJob.Description = backupJob.Description + "; " + backupJob.ClientName;
                backupJob.ClientName = fsIdToName[backupJob.ClientName];
            }
            backupJob.TargetName = backupJob.ClientName;
            backupJob.LevelCode = BackupLevelNameMap[backupJob.ProprietaryLevel].LevelCode;
            backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.ProprietaryLevel].CanonicalName;
            backupJob.StartDateTime = backup.CreationTime.ToUniversalTime().ToSelrifenDate();
            // In-progress jobs carry no expiration at all, unlike the max-date default used for
            // finished jobs.
            backupJob.ExpirationDate = default(long?);
            backupJob.QueuedDateTime = backupJob.StartDateTime;
            backupJob.ByteCount = AwsConstants.UnknownBytesCount;


            // Progress is checked first, so a backup at 100 percent reports SuccessIP even if
            // failure details are present; without full progress, failure details mean FailedIP,
            // and anything else is Running.
            if (backup.ProgressPercent == 100)
            {
                backupJob.Status = "SuccessIP";
            }
            else if(backup.FailureDetails != null)
            {
                backupJob.Status = "FailedIP";
            }
            else
            {
                backupJob.Status = "Running";
            }

            backupJob.GroupDateTime = backupJob.StartDateTime;

            if (!_inProgressBackupJobs.ContainsKey(backupJob.Key))
            {
                _inProgressBackupJobs.Add(backupJob.Key, backupJob);
            }

            // The region is saved under the same key, first value kept, so the job's region can be
            // found again later.
            if (!_jobKeyByRegion.ContainsKey(backupJob.Key))
            {
                _jobKeyByRegion.Add(backupJob.Key, aregion);
            }

            if (_clients.ContainsKey(backupJob.ClientName))
            {
                _clients[backupJob.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = backupJob.ClientName;
                client.ClientDescription = backupJob.Description;
                client.IsProtected = true;
                client.Contact = string.Format($"{AccountNumber}_{aregion.DisplayName}");
                client.CanonicalClientType = AwsConstants.cloudFileSystem;
                client.ProprietaryClientType = AwsConstants.awsFSx;

                _clients.Add(client.ClientName, client);
            }
        }

        /// <summary>
        /// Records an FSx data repository task as an in-progress job, following the same naming,
        /// storage and client rules as the in-progress backup method, with a status taken from the
        /// task lifecycle.
        /// </summary>
        private void CollectInProgressJob(DataRepositoryTask drt, RegionEndpoint aregion)
        {
            InProgressBackupJob backupJob = new InProgressBackupJob
            {
                ProprietaryLevel = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType,
            };

            backupJob.Key = drt.TaskId;
            backupJob.ClientName = drt.FileSystemId ?? string.Empty;
            backupJob.Description = drt.TaskId;
            if (fsIdToName.ContainsKey(backupJob.ClientName) && !string.IsNullOrEmpty(fsIdToName[backupJob.ClientName]))
            {
                backupJob.Description = backupJob.Description + "; " + backupJob.ClientName;
                backupJob.ClientName = fsIdToName[backupJob.ClientName];
            }
            backupJob.TargetName = backupJob.ClientName;
            backupJob.LevelCode = BackupLevelNameMap[backupJob.ProprietaryLevel].LevelCode;
            backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.ProprietaryLevel].CanonicalName;
            backupJob.StartDateTime = drt.StartTime.ToUniversalTime().ToSelrifenDate();
            backupJob.ExpirationDate = default(long?);
            backupJob.QueuedDateTime = backupJob.StartDateTime;
            backupJob.ByteCount = AwsConstants.UnknownBytesCount;


            // SUCCEEDED maps to SuccessIP, FAILED and CANCELED to FailedIP, and PENDING to
            // Pending; any other lifecycle, such as EXECUTING, is reported as Running.
            if (drt.Lifecycle == DataRepositoryTaskLifecycle.SUCCEEDED)
            {
                backupJob.Status = "SuccessIP";
            }
            else if (drt.Lifecycle == DataRepositoryTaskLifecycle.FAILED
                || drt.Lifecycle == DataRepositoryTaskLifecycle.CANCELED)
            {
                backupJob.Status = "FailedIP";
            }
            else if (drt.Lifecycle == DataRepositoryTaskLifecycle.PENDING)
            {
                backupJob.Status = "Pending";
            }
            else
            {
                backupJob.Status = "Running";
            }

            backupJob.GroupDateTime = backupJob.StartDateTime;

            if (!_inProgressBackupJobs.ContainsKey(backupJob.Key))
            {
                _inProgressBackupJobs.Add(backupJob.Key, backupJob);
            }

            if (!_jobKeyByRegion.ContainsKey(backupJob.Key))
            {
                _jobKeyByRegion.Add(backupJob.Key, aregion);
            }

            if (_clients.ContainsKey(backupJob.ClientName))
            {
                _clients[backupJob.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = backupJob.ClientName;
                client.ClientDescription = backupJob.Description;
                client.IsProtected = true;
                client.Contact = string.Format($"{AccountNumber}_{aregion.DisplayName}");
                client.CanonicalClientType = AwsConstants.cloudFileSystem;
                client.ProprietaryClientType = AwsConstants.awsFSx;

                _clients.Add(client.ClientName, client);
            }
        }

        /// <summary>
        /// Builds a finished full-level job from an FSx backup. Bytes protected come from the file
        /// system's storage capacity, the actual byte count is marked unknown, and only automatic
        /// backups can get a computed expiry.
        /// </summary>
        private void CollectFSxBackupJob(Backup backup, RegionEndpoint aregion)
        {
            BackupJob backupJob = new BackupJob
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType,
            };

            backupJob.Key = backup.BackupId;
            backupJob.RemediationUrl = _linkFactory.Factory(backup, aregion);
            backupJob.Description = backup.BackupId;
            // The null-conditional only guards the client name; FileSystem is dereferenced
            // directly further down, for capacity and for the retention lookup.
            backupJob.ClientName = backup.FileSystem?.FileSystemId ?? string.Empty;
            if(fsIdToName.ContainsKey(backupJob.ClientName) && !string.IsNullOrEmpty(fsIdToName[backupJob.ClientName]))
            {
                backupJob.Description = backupJob.Description + "; " + backupJob.ClientName;
                backupJob.ClientName = fsIdToName[backupJob.ClientName];
            }
            backupJob.TargetName = backupJob.ClientName;
            backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
            backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;
            backupJob.StartDate = backup.CreationTime.ToUniversalTime().ToSelrifenDate();
            backupJob.ByteCount = AwsConstants.UnknownBytesCount;
            // Storage capacity in gibibytes is scaled to bytes in long arithmetic, started by
            // 1024L, e.g. 32 becomes 34,359,738,368.
            backupJob.BytesProtected = backup.FileSystem.StorageCapacity * 1024L * 1024 * 1024;
            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupSession = backup.BackupId;
            backupJob.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();

            // The type is compared ignoring case, so "AUTOMATIC" and "automatic" both count as
            // automated; every other type stays Manual with the max expiry.
            if (string.Compare(backup.Type, "automatic", true)==0)
            {
                backupJob.PolicyName = "Automated";
                backupJob.ScheduleName = "Automated";
                // Retention days are only available when the file system is in idToFs and has a
                // Windows configuration; otherwise the max date stays. The count starts at
                // midnight of the creation day.
                if (idToFs.ContainsKey(backup.FileSystem.FileSystemId))
                {
                    if(idToFs[backup.FileSystem.FileSystemId].WindowsConfiguration != null)
                    {
                        backupJob.ExpirationDate = backup.CreationTime.Date.AddDays(
                            idToFs[backup.FileSystem.FileSystemId].WindowsConfiguration.AutomaticBackupRetentionDays
                        ).ToUniversalTime().ToSelrifenDate();
                    }
                }
            }

            backupJob.GroupName = backupJob.PolicyName;

            // Only exactly 100 percent counts as success; any lower progress gives an error event
            // whose text is the failure details message. Both events are dated at the start, not
            // the end.
            if (backup.ProgressPercent == 100)
            {
                BackupEvent backupEvent = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
                backupEvent.EventDate = backupJob.StartDate;
                backupEvent.MessageText = "Request completed successfully.";
                backupJob.BackupEvent.Add(backupEvent);
            }
            else
            {
                BackupEvent backupEvent = new BackupEvent { ErrorCount = 1, ErrorSet = (int)ErrorSet.BACKUP_SOFTWARE_ERROR };
                backupEvent.EventDate = backupJob.StartDate;
                backupEvent.MessageText = backup.FailureDetails.Message;
                backupJob.BackupEvent.Add(backupEvent);
            }

            AddEncryptedAndImmutableValues(backupJob, backup);

            if (!_backupJobs.ContainsKey(backupJob.Key))
            {
                _backupJobs.Add(backupJob.Key, backupJob);
            }

            // No duration is known for a backup, so its creation time is used as the completion
            // time.
            DateTime jobCompletionDate = backup.CreationTime.ToUniversalTime();

            if (jobCompletionDate > _latestCompletionDate)
            {
                _latestCompletionDate = jobCompletionDate;
            }

            if (_clients.ContainsKey(backupJob.ClientName))
            {
                _clients[backupJob.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = backupJob.ClientName;
                client.ClientDescription = backupJob.Description;
                client.IsProtected = true;
                client.Contact = string.Format($"{AccountNumber}_{aregion.DisplayName}");
                client.CanonicalClientType = AwsConstants.cloudFileSystem;
                client.ProprietaryClientType = AwsConstants.awsFSx;

                _clients.Add(client.ClientName, client);
            }
        }

        /// <summary>
        /// Builds a finished full-level job from an FSx data repository task, with one event per
        /// task path, a closing success or error event, and the task's end time as its completion.
        /// </summary>
        private void CollectFSxBackupJob(DataRepositoryTask drt, RegionEndpoint aregion)
        {
            BackupJob backupJob = new BackupJob
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType,
            };

            backupJob.Key = drt.TaskId;
            backupJob.Description = drt.TaskId;
            backupJob.ClientName = drt.FileSystemId ?? string.Empty;
            if (fsIdToName.ContainsKey(backupJob.ClientName) && !string.IsNullOrEmpty(fsIdToName[backupJob.ClientName]))
            {
                backupJob.Description = backupJob.Description + "; " + backupJob.ClientName;
                backupJob.ClientName = fsIdToName[backupJob.ClientName];
            }
            backupJob.TargetName = backupJob.ClientName;
            backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
            backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;
            backupJob.StartDate = drt.StartTime.ToUniversalTime().ToSelrifenDate();
            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupSession = drt.TaskId;
            // The succeeded count is kept only when positive, so a zero or negative count becomes
            // 0.
            backupJob.FileCount = drt.Status.SucceededCount > 0 ? drt.Status.SucceededCount : 0;
            backupJob.RemediationUrl = _linkFactory.Factory(drt, aregion);

            backupJob.GroupName = backupJob.PolicyName;

            backupJob.ByteCount = AwsConstants.UnknownBytesCount;

            // Tasks without paths get no path events; otherwise each path adds its own
            // informational event, in order.
            if (drt.Paths != null)
            {
                foreach(string path in drt.Paths)
                {
                    BackupEvent backupEvent = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
                    backupEvent.EventDate = backupJob.StartDate;
                    backupEvent.MessageText = "Path: " + path;
                    backupJob.BackupEvent.Add(backupEvent);
                }
            }

            // Any lifecycle other than SUCCEEDED, including still-running ones, yields an error
            // event; "Request failed." is used when the task has no failure details.
            if (drt.Lifecycle == DataRepositoryTaskLifecycle.SUCCEEDED)
            {
                BackupEvent backupEvent = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };
                backupEvent.EventDate = backupJob.StartDate;
                backupEvent.MessageText = "Request completed successfully.";
                backupJob.BackupEvent.Add(backupEvent);
            }
            else
            {
                BackupEvent backupEvent = new BackupEvent { ErrorCount = 1, ErrorSet = (int)ErrorSet.BACKUP_SOFTWARE_ERROR };
                backupEvent.EventDate = backupJob.StartDate;
                backupEvent.MessageText = drt.FailureDetails != null ? drt.FailureDetails.Message : "Request failed.";
                backupJob.BackupEvent.Add(backupEvent);
            }

            AddEncryptedAndImmutableValues(backupJob, drt);

            if (!_backupJobs.ContainsKey(backupJob.Key))
            {
                _backupJobs.Add(backupJob.Key, backupJob);
            }

            // The task's end time, not its start, feeds _latestCompletionDate.
            DateTime jobCompletionDate = drt.EndTime.ToUniversalTime();

            if (jobCompletionDate > _latestCompletionDate)
            {
                _latestCompletionDate = jobCompletionDate;
            }

            if (_clients.ContainsKey(backupJob.ClientName))
            {
                _clients[backupJob.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = backupJob.ClientName;
                client.ClientDescription = backupJob.Description;
                client.IsProtected = true;
                client.Contact = string.Format($"{AccountNumber}_{aregion.DisplayName}");
                client.CanonicalClientType = AwsConstants.cloudFileSystem;
                client.ProprietaryClientType = AwsConstants.awsFSx;

                _clients.Add(client.ClientName, client);
            }
        }
    }
}
