/*
 * Turns AWS database backup records into the collector's job and client entries. RDS instance and
 * cluster snapshots, DynamoDB backup summaries, and Redshift snapshots and restoring clusters each
 * become either an InProgressBackupJob or a completed BackupJob. Each method starts from manual
 * defaults, looks up level codes in BackupLevelNameMap, and converts times to UTC. It then writes
 * into shared dictionaries keyed by snapshot identifier, ARN or cluster identifier, and marks or
 * creates a matching entry in _clients. Completed-job methods also attach a success event, call
 * AddEncryptedAndImmutableValues and move _latestCompletionDate forward. Policy, target and
 * expiration depend on entries already present in idToInstance, idToRdsCluster and userNames; when
 * a lookup misses, the job keeps its fallback values.
 */
using AwsNative.Factories;
using Amazon;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using Amazon.Runtime;
using Selrifen.ManagedAPI;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AwsNative
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Records an in-progress RDS instance snapshot.
        /// </summary>
        void CollectRdsInProgressJob(DBSnapshot snapshot, RegionEndpoint aregion)
        {
            InProgressBackupJob job = new InProgressBackupJob() { ProprietaryLevel = fullLevelName, PolicyName = "Manual", ScheduleName = "Manual", ProprietaryType = "Amazon S3", CanonicalType = AwsConstants.canonicalType };

            job.Key = snapshot.DBSnapshotIdentifier;
            // A null instance identifier becomes an empty string so it can still key _clients. All
            // such snapshots then share one client entry.
            job.ClientName = (snapshot.DBInstanceIdentifier ?? string.Empty);
            // For example, Engine "mysql" with EngineVersion "8.0.35" gives the target "mysql
            // 8.0.35".
            job.TargetName = (snapshot.Engine + " " + snapshot.EngineVersion);
            job.LevelCode = BackupLevelNameMap[job.ProprietaryLevel].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.ProprietaryLevel].CanonicalName;
            job.Description = snapshot.DBSnapshotIdentifier;
            job.StartDateTime = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();
            job.ExpirationDate = null;
            job.QueuedDateTime = job.StartDateTime;
            // The comparison is exact and case-sensitive. Only "available" yields SuccessIP; any
            // other status, including a null one, yields Running.
            job.Status = (string.Compare(snapshot.Status, "available") == 0 ? "SuccessIP" : "Running");
            job.GroupDateTime = job.StartDateTime;
            job.ByteCount = AwsConstants.UnknownBytesCount;

            // The first job seen for an identifier is kept; a later call with the same snapshot
            // identifier does not replace it.
            if (!_inProgressBackupJobs.ContainsKey(job.Key))
            {
                _inProgressBackupJobs.Add(job.Key, job);

            }

            // The region is recorded alongside the job under the same key, again first one wins.
            if (!_jobKeyByRegion.ContainsKey(job.Key))
            {
                _jobKeyByRegion.Add(job.Key, aregion);

            }

            // An existing client is only flagged as protected; its description, contact and types
            // stay as they were first set.
            if (_clients.ContainsKey(job.ClientName))
            {

                _clients[job.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = job.ClientName;
                client.ClientDescription = job.Description;
                client.IsProtected = true;
                // The contact is the account number, an underscore and the region display name,
                // joined by concatenation before being passed to string.Format.
                client.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                client.CanonicalClientType = AwsConstants.cloudDatabase;
                // The engine name picks a proprietary client type from ResorceTypeMapProprietary;
                // engines not in the map fall back to the generic RDS type.
                client.ProprietaryClientType = ResorceTypeMapProprietary.ContainsKey(snapshot.Engine) ? ResorceTypeMapProprietary[snapshot.Engine] : AwsConstants.awsRDS;
                _clients.Add(client.ClientName, client);
            }
        }
        /// <summary>
        /// Cluster-snapshot counterpart of the method above. It follows the same steps, but keys
        /// the job by the cluster snapshot identifier and the client by the cluster identifier.
        /// </summary>
        void CollectRdsInProgressJob(DBClusterSnapshot snapshot, RegionEndpoint aregion)
        {
            InProgressBackupJob job = new InProgressBackupJob() { ProprietaryLevel = fullLevelName, PolicyName = "Manual", ScheduleName = "Manual", ProprietaryType = "Amazon S3", CanonicalType = AwsConstants.canonicalType };

            job.Key = snapshot.DBClusterSnapshotIdentifier;
            job.ClientName = (snapshot.DBClusterIdentifier ?? string.Empty);
            job.TargetName = (snapshot.Engine + " " + snapshot.EngineVersion);
            job.LevelCode = BackupLevelNameMap[job.ProprietaryLevel].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.ProprietaryLevel].CanonicalName;
            job.Description = snapshot.DBClusterSnapshotIdentifier;
            job.StartDateTime = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();
            job.ExpirationDate = null;
            job.QueuedDateTime = job.StartDateTime;
            job.Status = (string.Compare(snapshot.Status, "available") == 0 ? "SuccessIP" : "Running");
            job.GroupDateTime = job.StartDateTime;
            job.ByteCount = AwsConstants.UnknownBytesCount;

            if (!_inProgressBackupJobs.ContainsKey(job.Key))
            {
                _inProgressBackupJobs.Add(job.Key, job);

            }

            if (!_jobKeyByRegion.ContainsKey(job.Key))
            {
                _jobKeyByRegion.Add(job.Key, aregion);

            }

            if (_clients.ContainsKey(job.ClientName))
            {
                _clients[job.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = job.ClientName;
                client.ClientDescription = job.Description;
                client.IsProtected = true;
                client.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                client.CanonicalClientType = AwsConstants.cloudDatabase;
                client.ProprietaryClientType = ResorceTypeMapProprietary.ContainsKey(snapshot.Engine) ? ResorceTypeMapProprietary[snapshot.Engine] : AwsConstants.awsRDS;
                _clients.Add(client.ClientName, client);
            }
        }

        /// <summary>
        /// Builds a completed job from an RDS instance snapshot, deriving policy and expiration
        /// from whether the snapshot is automated.
        /// </summary>
        void CollectRdsBackupJob(DBSnapshot snapshot, RegionEndpoint aregion)
        {
            BackupJob job = new BackupJob()
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType
            };

            // _linkFactory builds the remediation link from this snapshot and its region.
            job.RemediationUrl = _linkFactory.Factory(snapshot, aregion);
            // The availability zone of the known instance is preferred over the snapshot's own
            // zone.
            if (idToInstance.ContainsKey(snapshot.DBInstanceIdentifier))
            {
                job.GroupName = idToInstance[snapshot.DBInstanceIdentifier].AvailabilityZone;
            }
            else
            {
                job.GroupName = snapshot.AvailabilityZone;
            }
            job.Key = snapshot.DBSnapshotIdentifier;
            job.ClientName = (snapshot.DBInstanceIdentifier ?? string.Empty);
            job.TargetName = (snapshot.Engine + " " + snapshot.EngineVersion);
            // A snapshot with a source identifier is treated as a copy. The level must switch
            // here, before the lookups on the next two lines read it.
            if (snapshot.SourceDBSnapshotIdentifier != null)
            {
                job.LevelName = copyLevelName;
            }
            job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
            job.Description = snapshot.DBSnapshotIdentifier;
            job.StartDate = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();
            job.ExpirationDate = null;
            job.JobDuration = 0;
            job.ByteCount = AwsConstants.UnknownBytesCount;
            // AllocatedStorage is in GiB. The cast to long comes first, so all of the
            // multiplication is done in 64-bit arithmetic. For example, 20 gives 21,474,836,480
            // bytes.
            job.BytesProtected = (long)snapshot.AllocatedStorage * 1024 * 1024 * 1024;
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;
            // Each snapshot forms its own group session, named by its identifier.
            job.GroupSession = snapshot.DBSnapshotIdentifier;

            // This is a case-insensitive substring test, so a SnapshotType of "automated" matches.
            // An automated snapshot whose instance is unknown, or has retention 0, keeps a null
            // expiration.
            if (snapshot.SnapshotType.IndexOf("Automated", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                job.PolicyName = "Automated";
                job.ScheduleName = "Automated";
                if (idToInstance.ContainsKey(snapshot.DBInstanceIdentifier))
                {
                    job.TargetName = (idToInstance[snapshot.DBInstanceIdentifier].Engine + " " + idToInstance[snapshot.DBInstanceIdentifier].EngineVersion);
                    if (idToInstance[snapshot.DBInstanceIdentifier].BackupRetentionPeriod > 0)
                    {
                        // The expiration is the creation time plus the instance's retention days,
                        // converted to UTC after the days are added. For example, retention 7 puts
                        // the expiration seven days after the snapshot was created.
                        job.ExpirationDate = snapshot.SnapshotCreateTime.AddDays(idToInstance[snapshot.DBInstanceIdentifier].BackupRetentionPeriod).ToUniversalTime().ToSelrifenDate();
                    }
                }
            }
            else
            {
                // Every snapshot type that is not automated gets DateTime.MaxValue as its
                // expiration, so it is reported with no expiry.
                job.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();
            }

            // normalized names
            job.GroupName = job.PolicyName;
            // Each completed job carries a single success event with zero errors, dated at the job
            // start.
            BackupEvent backupEvent = new BackupEvent()
            {
                ErrorCount = 0,
                ErrorSet = 0
            };

            backupEvent.EventDate = job.StartDate;
            backupEvent.MessageText = "Request completed successfully.";
            job.BackupEvent.Add(backupEvent);

            // This is called once the job's fields are set and before the job is stored, so it
            // sees the final values.
            AddEncryptedAndImmutableValues(job, snapshot);

            // As with in-progress jobs, the first job stored for a key is kept.
            if (!_backupJobs.ContainsKey(job.Key))
            {
                _backupJobs.Add(job.Key, job);
            }

            // _latestCompletionDate is shared by all the completed-job methods in this class and
            // holds the newest creation time seen, in UTC.
            if (snapshot.SnapshotCreateTime.ToUniversalTime() > _latestCompletionDate)
            {
                _latestCompletionDate = snapshot.SnapshotCreateTime.ToUniversalTime();
            }

            if (_clients.ContainsKey(job.ClientName))
            {

                _clients[job.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = job.ClientName;
                client.ClientDescription = job.Description;
                client.IsProtected = true;
                client.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                client.CanonicalClientType = AwsConstants.cloudDatabase;
                client.ProprietaryClientType = ResorceTypeMapProprietary.ContainsKey(snapshot.Engine) ? ResorceTypeMapProprietary[snapshot.Engine] : AwsConstants.awsRDS;
                _clients.Add(client.ClientName, client);
            }
        }
        /// <summary>
        /// Builds a completed job from an RDS cluster snapshot. It uses idToRdsCluster instead of
        /// idToInstance and can add a member-list event.
        /// </summary>
        void CollectRDSBackupJob(DBClusterSnapshot snapshot, RegionEndpoint aregion)
        {
            BackupJob job = new BackupJob()
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                GroupName = snapshot.AvailabilityZones.FirstOrDefault(),
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType
            };

            job.Key = snapshot.DBClusterSnapshotIdentifier;
            job.ClientName = (snapshot.DBClusterIdentifier ?? string.Empty);
            job.TargetName = (snapshot.Engine + " " + snapshot.EngineVersion);
            // Cluster snapshot copies are detected by a source ARN rather than a source
            // identifier.
            if (snapshot.SourceDBClusterSnapshotArn != null)
            {
                job.LevelName = copyLevelName;
            }
            job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
            job.Description = snapshot.DBClusterSnapshotIdentifier;
            job.StartDate = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();
            job.ExpirationDate = null;
            job.JobDuration = 0;
            job.ByteCount = AwsConstants.UnknownBytesCount;
            // Same GiB-to-bytes conversion as for instance snapshots, with the long cast
            // preventing int overflow.
            job.BytesProtected = (long)snapshot.AllocatedStorage * 1024 * 1024 * 1024;
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;
            job.GroupSession = snapshot.DBClusterSnapshotIdentifier;

            job.RemediationUrl = _linkFactory.Factory(snapshot, aregion);

            if (snapshot.SnapshotType.IndexOf("Automated", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                job.PolicyName = "Automated";
                job.ScheduleName = "Automated";
                // Automated cluster snapshots take their target and retention from the cluster
                // record, when that cluster is known.
                if (idToRdsCluster.ContainsKey(snapshot.DBClusterIdentifier))
                {
                    job.TargetName = (idToRdsCluster[snapshot.DBClusterIdentifier].Engine + " " + idToRdsCluster[snapshot.DBClusterIdentifier].EngineVersion);
                    if (idToRdsCluster[snapshot.DBClusterIdentifier].BackupRetentionPeriod > 0)
                    {
                        job.ExpirationDate = snapshot.SnapshotCreateTime.AddDays(idToRdsCluster[snapshot.DBClusterIdentifier].BackupRetentionPeriod).ToUniversalTime().ToSelrifenDate();
                    }
                }
            }
            else
            {
                job.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();
            }

            // normalized names
            job.GroupName = job.PolicyName;
            BackupEvent backupEvent = new BackupEvent()
            {
                ErrorCount = 0,
                ErrorSet = 0
            };
            // For a known cluster, an extra event listing the member instance identifiers comes
            // before the success event. For example, members db-a and db-b give "DBClusterMembers:
            // db-a, db-b".
            if (idToRdsCluster.ContainsKey(snapshot.DBClusterIdentifier))
            {
                backupEvent.EventDate = job.StartDate;
                StringBuilder MessageText = new StringBuilder();
                MessageText.Append("DBClusterMembers: ");
                // The first flag keeps the list from starting with a separator.
                bool first = true;
                foreach (DBClusterMember dbc in idToRdsCluster[snapshot.DBClusterIdentifier].DBClusterMembers)
                {
                    if (first)
                    {
                        MessageText.Append(dbc.DBInstanceIdentifier);
                        first = false;
                    }
                    else
                    {
                        MessageText.Append(", " + dbc.DBInstanceIdentifier);
                    }
                }
                backupEvent.MessageText = MessageText.ToString();
                job.BackupEvent.Add(backupEvent);
                // A fresh event object is needed because the previous one is already in the job's
                // list. Reusing it would overwrite the member-list text.
                backupEvent = new BackupEvent()
                {
                    ErrorCount = 0,
                    ErrorSet = 0
                };
            }


            // The success event is always appended, so jobs for known clusters carry two events
            // and others carry one.
            backupEvent.EventDate = job.StartDate;
            backupEvent.MessageText = "Request completed successfully.";
            job.BackupEvent.Add(backupEvent);


            {
                AddEncryptedAndImmutableValues(job, snapshot);

                if (!_backupJobs.ContainsKey(job.Key))
                {
                    _backupJobs.Add(job.Key, job);
                }
            }

            if (snapshot.SnapshotCreateTime.ToUniversalTime() > _latestCompletionDate)
            {
                _latestCompletionDate = snapshot.SnapshotCreateTime.ToUniversalTime();
            }


            if (_clients.ContainsKey(job.ClientName))
            {

                _clients[job.ClientName].IsProtected = true;
                // Unlike the other methods, an existing client's contact is refreshed here, so the
                // last region processed for that cluster wins.
                _clients[job.ClientName].Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = job.ClientName;
                client.ClientDescription = job.Description;
                client.IsProtected = true;
                client.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                client.CanonicalClientType = AwsConstants.cloudDatabase;
                client.ProprietaryClientType = ResorceTypeMapProprietary.ContainsKey(snapshot.Engine) ? ResorceTypeMapProprietary[snapshot.Engine] : AwsConstants.awsRDS;
                _clients.Add(client.ClientName, client);
            }

        }

        /// <summary>
        /// Records an in-progress DynamoDB backup.
        /// </summary>
        void CollectDynamoDBInProgressJob(BackupSummary backup, RegionEndpoint aregion)
        {
            // Records a DynamoDB backup that is in progress or newly visible. The job is keyed by
            // backup ARN and the client by table name.
            InProgressBackupJob job = new InProgressBackupJob() { ProprietaryLevel = fullLevelName, PolicyName = "Manual", ScheduleName = "Manual", ProprietaryType = "Amazon S3", CanonicalType = AwsConstants.canonicalType };

            job.Key = backup.BackupArn;
            job.LevelCode = BackupLevelNameMap[job.ProprietaryLevel].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.ProprietaryLevel].CanonicalName;
            job.Description = (backup.BackupArn);
            job.ClientName = (backup.TableName ?? string.Empty);

            // TargetName takes the raw table name, which may be null, while ClientName substitutes
            // an empty string.
            job.TargetName = backup.TableName;
            job.ByteCount = AwsConstants.UnknownBytesCount;
            job.StartDateTime = backup.BackupCreationDateTime.ToUniversalTime().ToSelrifenDate();
            job.ExpirationDate = null;
            job.QueuedDateTime = job.StartDateTime;
            job.GroupDateTime = job.StartDateTime;

            // The lookup key joins the UTC creation day (as culture-formatted long date text with
            // no time), the backup name and the table name, with no separators. It must match the
            // keys held in userNames for a backup to count as automated.
            string user = backup.BackupCreationDateTime.ToUniversalTime().ToLongDateString() + backup.BackupName + backup.TableName;
            // On a match, the policy shows the value from userNames and the expiration stays null.
            // Otherwise the job is manual with no expiry, and the schedule becomes "Manual (backup
            // name)".
            if (userNames.ContainsKey(user))
            {
                job.PolicyName = "Automated (" + userNames[user] + ")";
                job.ScheduleName = "Automated (" + backup.BackupName + ")";
            }
            else
            {
                job.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();
                job.ScheduleName = job.ScheduleName + " (" + backup.BackupName + ")";
            }
            // Both sides are cast to ConstantClass so that type's equality operator is used. Only
            // CREATING maps to Running; every other status becomes SuccessIP.
            if ((ConstantClass)backup.BackupStatus == (ConstantClass)BackupStatus.CREATING)
            {
                job.Status = "Running";
            }
            else
            {
                job.Status = "SuccessIP";
            }
            // Unlike the RDS and Redshift methods, indexer assignment is used here, so a later
            // call for the same ARN replaces both the job and its region.
            _inProgressBackupJobs[job.Key] = job;
            _jobKeyByRegion[job.Key] = aregion;


            if (_clients.ContainsKey(job.ClientName))
            {
                _clients[job.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = job.ClientName;
                client.ClientDescription = job.Description;
                client.IsProtected = true;
                client.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                // DynamoDB tables are classed as NoSQL database clients with a fixed proprietary
                // type.
                client.CanonicalClientType = AwsConstants.cloudNoSQLDatabase;
                client.ProprietaryClientType = AwsConstants.awsDynamoDB;
                _clients.Add(client.ClientName, client);
            }
        }


        /// <summary>
        /// Builds a completed job from a DynamoDB backup summary. The service client is only passed
        /// on to AddEncryptedAndImmutableValues.
        /// </summary>
        void CollectDynamoDBBackupJob(BackupSummary backup, RegionEndpoint aregion, AmazonDynamoDBClient client)
        {
            // Backups that are not AVAILABLE return before any shared state is touched, so they
            // never become completed jobs.
            if ((ConstantClass)backup.BackupStatus != (ConstantClass)BackupStatus.AVAILABLE)
            {
                return;
            }
            BackupJob job = new BackupJob()
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType
            };

            job.RemediationUrl = _linkFactory.Factory(backup, aregion);

            job.Key = backup.BackupArn;
            job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
            job.Description = (backup.BackupArn ?? string.Empty);
            job.ClientName = (backup.TableName ?? string.Empty);
            job.TargetName = backup.TableName;
            job.GroupSession = backup.BackupArn;
            // GroupSession defaults to the full ARN. When the AwsConstants.backupId pattern
            // matches the description, its trimmed "backupID" group replaces it.
            var m = AwsConstants.backupId.Match(job.Description ?? string.Empty);
            if (m != null)
            {
                if (m.Success)
                {
                    job.GroupSession = m.Groups["backupID"].Value.Trim();
                }
            }

            job.StartDate = backup.BackupCreationDateTime.ToUniversalTime().ToSelrifenDate();
            job.ExpirationDate = null;
            job.JobDuration = 0;
            job.ByteCount = AwsConstants.UnknownBytesCount;
            // The backup reports its size in bytes, so no conversion is needed, unlike the RDS
            // storage figure.
            job.BytesProtected = backup.BackupSizeBytes;
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;
            // This is the same key construction as in the in-progress method, so both classify a
            // given backup the same way.
            string user = backup.BackupCreationDateTime.ToUniversalTime().ToLongDateString() + backup.BackupName + backup.TableName;
            if (userNames.ContainsKey(user))
            {
                job.PolicyName = "Automated (" + userNames[user] + ")";
                job.ScheduleName = "Automated (" + backup.BackupName + ")";
            }
            else
            {
                job.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();
                job.ScheduleName = job.ScheduleName + " (" + backup.BackupName + ")";
            }
            // normalized names
            job.GroupName = job.PolicyName;
            BackupEvent backupEvent = new BackupEvent()
            {
                ErrorCount = 0,
                ErrorSet = 0
            };

            backupEvent.EventDate = job.StartDate;
            backupEvent.MessageText = "Request completed successfully.";
            job.BackupEvent.Add(backupEvent);

            // The DynamoDB overload also receives the service client.
            AddEncryptedAndImmutableValues(job, backup, client);

            if (!_backupJobs.ContainsKey(job.Key))
            {
                _backupJobs.Add(job.Key, job);
            }

            if (backup.BackupCreationDateTime.ToUniversalTime() > _latestCompletionDate)
            {
                _latestCompletionDate = backup.BackupCreationDateTime.ToUniversalTime();
            }


            if (_clients.ContainsKey(job.ClientName))
            {
                _clients[job.ClientName].IsProtected = true;
            }
            else
            {
                // The name cli avoids clashing with the client parameter.
                ClientData cli = new ClientData();
                cli.ClientName = job.ClientName;
                cli.ClientDescription = job.Description;
                cli.IsProtected = true;
                cli.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                cli.CanonicalClientType = AwsConstants.cloudNoSQLDatabase;
                cli.ProprietaryClientType = AwsConstants.awsDynamoDB;
                _clients.Add(cli.ClientName, cli);
            }

        }


        /// <summary>
        /// Records an in-progress Redshift snapshot.
        /// </summary>
        void CollectRedshiftInProgressJob(Snapshot snapshot, RegionEndpoint aregion)
        {
            // Records a Redshift snapshot as an in-progress job. It is keyed by snapshot
            // identifier, with the cluster as the client and the database name as the target.
            InProgressBackupJob job = new InProgressBackupJob() { ProprietaryLevel = fullLevelName, PolicyName = "Manual", ScheduleName = "Manual", ProprietaryType = "Amazon S3", CanonicalType = AwsConstants.canonicalType };

            job.Key = snapshot.SnapshotIdentifier;
            job.ClientName = (snapshot.ClusterIdentifier ?? string.Empty);
            job.TargetName = snapshot.DBName;
            job.LevelCode = BackupLevelNameMap[job.ProprietaryLevel].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.ProprietaryLevel].CanonicalName;
            job.Description = snapshot.SnapshotIdentifier;

            job.StartDateTime = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();
            // Unlike the RDS methods, the duration comes from the snapshot's elapsed seconds.
            job.BackupDurationSeconds = snapshot.ElapsedTimeInSeconds;
            job.ExpirationDate = null;
            job.QueuedDateTime = job.StartDateTime;
            // The progress in megabytes is cast to long and then multiplied, for example 512 MB
            // gives 536,870,912 bytes.
            job.ByteCount = (long)snapshot?.BackupProgressInMegaBytes * 1024 * 1024;
            // These comparisons are exact and case-sensitive. "available" or "final snapshot" give
            // SuccessIP, "failed" gives FailedIP, and anything else gives Running.
            if (string.Compare(snapshot.Status, "available") == 0 || string.Compare(snapshot.Status, "final snapshot") == 0)
            {
                job.Status = "SuccessIP";
            }
            else if (string.Compare(snapshot.Status, "failed") == 0)
            {
                job.Status = "FailedIP";
            }
            else
            {
                job.Status = "Running";
            }
            job.GroupDateTime = job.StartDateTime;

            if (!_inProgressBackupJobs.ContainsKey(job.Key))
            {
                _inProgressBackupJobs.Add(job.Key, job);

            }

            if (!_jobKeyByRegion.ContainsKey(job.Key))
            {
                _jobKeyByRegion.Add(job.Key, aregion);

            }

            if (_clients.ContainsKey(job.ClientName))
            {

                _clients[job.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = job.ClientName;
                client.ClientDescription = job.Description;
                client.IsProtected = true;
                client.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                client.CanonicalClientType = AwsConstants.cloudDataWarehouse;
                client.ProprietaryClientType = AwsConstants.awsRedshift;
                _clients.Add(client.ClientName, client);
            }

        }

        /// <summary>
        /// Records a cluster being restored as an in-progress job at the restore level. It is keyed
        /// by cluster identifier, in the same dictionary that holds snapshot identifiers.
        /// </summary>
        void CollectRedshiftInProgressJob(Cluster cluster, RegionEndpoint aregion)
        {
            InProgressBackupJob job = new InProgressBackupJob() { ProprietaryLevel = restoreLevelName, PolicyName = "Manual", ScheduleName = "Manual", ProprietaryType = "Amazon S3", CanonicalType = AwsConstants.canonicalType };

            job.Key = cluster.ClusterIdentifier;
            job.ClientName = (cluster.ClusterIdentifier ?? string.Empty);
            job.TargetName = cluster.DBName;
            job.LevelCode = BackupLevelNameMap[job.ProprietaryLevel].LevelCode;
            job.CanonicalLevel = BackupLevelNameMap[job.ProprietaryLevel].CanonicalName;
            // The description holds the cluster's node type, not a snapshot name.
            job.Description = cluster.NodeType;

            // The cluster creation time stands in as the job start and as the queue and group
            // times.
            job.StartDateTime = cluster.ClusterCreateTime.ToUniversalTime().ToSelrifenDate();
            // RestoreStatus is dereferenced directly here and on the status checks, so the cluster
            // passed in must carry restore information.
            job.BackupDurationSeconds = cluster.RestoreStatus.ElapsedTimeInSeconds;
            job.ExpirationDate = null;
            job.QueuedDateTime = job.StartDateTime;
            // The snapshot size of the restore is converted from megabytes to bytes in the same
            // way as snapshot progress.
            job.ByteCount = (long)(cluster?.RestoreStatus?.SnapshotSizeInMegaBytes) * 1024 * 1024;
            // A restore status of "completed" gives SuccessIP, "failed" gives FailedIP, and any
            // other value gives Running.
            if (string.Compare(cluster.RestoreStatus.Status, "completed") == 0)
            {
                job.Status = "SuccessIP";
            }
            else if (string.Compare(cluster.RestoreStatus.Status, "failed") == 0)
            {
                job.Status = "FailedIP";
            }
            else
            {
                job.Status = "Running";
            }
            job.GroupDateTime = job.StartDateTime;

            // The first entry for a cluster identifier is kept. A later restore of the same
            // cluster does not replace it.
            if (!_inProgressBackupJobs.ContainsKey(job.Key))
            {
                _inProgressBackupJobs.Add(job.Key, job);

            }

            if (!_jobKeyByRegion.ContainsKey(job.Key))
            {
                _jobKeyByRegion.Add(job.Key, aregion);

            }

            if (_clients.ContainsKey(job.ClientName))
            {

                _clients[job.ClientName].IsProtected = true;
            }
            else
            {
                ClientData client = new ClientData();
                client.ClientName = job.ClientName;
                client.ClientDescription = job.Description;
                client.IsProtected = true;
                client.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                client.CanonicalClientType = AwsConstants.cloudDataWarehouse;
                client.ProprietaryClientType = AwsConstants.awsRedshift;
                _clients.Add(client.ClientName, client);
            }
        }
    }
}
