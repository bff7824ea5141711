/*
 * Converts Google Cloud API records (Spanner backup and restore operations, Cloud SQL backup runs,
 * Dataflow Spanner export jobs and GKE backups) into BackupJob objects, and Spanner databases,
 * Cloud SQL instances and GKE clusters into Client objects. Each job mapper fills identity and
 * date fields, derives JobDuration as an end time minus StartDate, sets byte counts, picks a Level
 * from the static BackupLevelNameMap for SelrifenUtils.PopulateLevelInfo, and then adds job
 * messages. The message helpers read StartDate and JobDuration, so they must run last. Cloud SQL
 * and GKE job and client mappers share the same client-name builders, so both produce the same
 * name for the same instance or cluster.
 */
using Selrifen.ManagedAPI;
using Google.Apis.BackupforGKE.v1.Data;
using Google.Apis.Container.v1.Data;
using Google.Apis.Dataflow.v1b3.Data;
using Google.Apis.Spanner.v1.Data;
using Google.Apis.SQLAdmin.v1.Data;
using System;
using System.Collections.Generic;
using System.Linq;


namespace GoogleCloud
{

    /// <summary>
    /// Holds no instance state; the only shared data is the static BackupLevelNameMap, which every
    /// job mapper reads.
    /// </summary>
    internal class GoogleToSelrifenMapper
    {
        /// <summary>
        /// Keys must match the Const key names, because the mappers look levels up with the
        /// indexer, which throws KeyNotFoundException for an absent key. Backups and exports get
        /// LevelCode 0 with canonical name Full, while the restore and Other entries get -1.
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>()
        {
            {
                "SpannerBackup", new Level() { LevelCode = 0, LevelName = "Spanner Backup", CanonicalName = "Full" }
            },
            { 
                "SpannerRestore" , new Level() { LevelCode = -1, LevelName = "Spanner Restore", CanonicalName = "Restore" }
            },
            { 
                "CloudSqlBackup", new Level() { LevelCode = 0, LevelName = "Cloud Sql Backup", CanonicalName = "Full" }
            },
            { 
                "SpannerExport", new Level() { LevelCode = 0, LevelName = "Spanner Export", CanonicalName = "Full" }
            },
            {
                "KubernetesManualBackup", new Level() { LevelCode = 0, LevelName = "GKE Manual", CanonicalName = "Full" }
            },
            {
                "KubernetesScheduledBackup", new Level() { LevelCode = 0, LevelName = "GKE Scheduled", CanonicalName = "Full" }
            },
            {
                "Other", new Level() { LevelCode = -1, LevelName = "Other", CanonicalName = "Other" }
            },
        };

        /// <summary>
        /// Returns null when the operation metadata has no progress entry, so callers must skip
        /// null results.
        /// </summary>
        public BackupJob MapSpannerOperationToBackupJob(Google.Apis.Spanner.v1.Data.Operation backupOp, Google.Apis.Spanner.v1.Data.Instance backupInstance)
        {
            // Read as dynamic so that startTime and endTime can be looked up by member name at run
            // time on whatever object the metadata holds.
            dynamic progress = backupOp.Metadata?["progress"];
            if (progress == null)
                return null;
        
            string startTime = progress?.startTime;
            string endTime = progress?.endTime;

            // Worked example: metadata database "projects/p/instances/i/databases/d" gives
            // ClientName "p/i/d" and TargetName "d". A null startTime leaves Key starting with "_"
            // and leaves both dates null. Without databaseDialect in the response, the Spanner
            // backup type name is used instead.
            var bj = new BackupJob()
            {
                Key = startTime + "_" + backupOp.Name,
                Description = backupOp.Name,
                Comment = backupOp.Metadata?["name"]?.ToString(),
                ClientName = ClearResourceName(backupOp.Metadata?["database"]?.ToString()),
                TargetName = GetLastResourceName(ClearResourceName(backupOp.Metadata?["database"]?.ToString())),
                ProprietaryType = backupOp.Response?["databaseDialect"]?.ToString() ?? Constants.SpannerBackupTypeName,
                CanonicalType = Constants.SpannerBackupTypeName,
                ScheduleName = "n/a",
                PolicyName = "n/a",
                StartDate = (startTime != null) ? SelrifenUtils.ToSelrifenDate(startTime) : null,
                QueuedDate = (startTime != null) ? SelrifenUtils.ToSelrifenDate(startTime) : null,
                ExpirationDate = (backupOp.Response?["expireTime"]?.ToString() != null) ? SelrifenUtils.ToSelrifenDate(backupOp.Response["expireTime"].ToString()) : null,
            };

            // check if the backup job has an endTime
            DateTime? jobJobFinishTime = (endTime != null) ? SelrifenUtils.ToDotNetDate(endTime) : null;

            // JobDuration stays unset while the operation has no endTime, so GroupDuration and the
            // message end time are built from an unset duration in that case.
            if (jobJobFinishTime != null)
                bj.JobDuration = SelrifenUtils.ToSelrifenDate(jobJobFinishTime) - bj.StartDate;

            // get the byte count
            long byteCount = 0;
            // TryParse sets byteCount to 0 when sizeBytes is missing or not an integer, so a
            // backup without a reported size counts as zero bytes rather than -1.
            long.TryParse(backupOp.Response?["sizeBytes"]?.ToString(),out byteCount);

            // A Spanner backup reports one size, which serves as the total, protected and
            // backed-up byte counts; FileCount is -1 because the API gives no file count.
            bj.ByteCount = byteCount;
            bj.BytesProtected = bj.ByteCount;
            bj.BytesBackedUp = bj.ByteCount;
            bj.FileCount = (long)-1;
            // Example: instance name "projects/p/instances/i" becomes "p/i". A null instance
            // yields an empty string.
            bj.GroupName = ClearResourceName(backupInstance?.Name);
            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            bj.GroupSession = "n/a";
            // The Level from the map is handed to PopulateLevelInfo so the job carries the Spanner
            // backup level data.
            var level = BackupLevelNameMap[Const.SpannerBackup];
            SelrifenUtils.PopulateLevelInfo(bj, level);

            // Success is decided only by the absence of an error message. The numeric error code
            // is passed on as a string, where "1" selects a different error set in
            // GetCanonicalErrorSet.
            if (string.IsNullOrEmpty(backupOp.Error?.Message))
            {
                AddJobMessages(bj, Const.SuccessfulJobStatus);
            }
            else
            {
                AddJobMessages(bj, Const.FailedJobStatus, backupOp.Error.Message, backupOp.Error.Code.HasValue ? backupOp.Error.Code.Value.ToString() : null);
            }

            return bj;
        }

        /// <summary>
        /// Maps a Spanner restore: the restored database becomes ClientName and the source backup
        /// becomes TargetName. Returns null unless the metadata has both progress and backupInfo.
        /// </summary>
        public BackupJob MapSpannerRestoreOperationToBackupJob(Google.Apis.Spanner.v1.Data.Operation restoreOp, Google.Apis.Spanner.v1.Data.Instance backupInstance)
        {
            dynamic progress = restoreOp.Metadata?["progress"];
            if (progress == null)
                return null;

            dynamic backupInfo = restoreOp.Metadata?["backupInfo"];
            if (backupInfo == null)
                return null;

            string startTime = progress?.startTime;
            string endTime = progress?.endTime;
            // Example: backup "projects/p/instances/i/backups/b" gives TargetName "p/i/backups/b",
            // because ClearResourceName does not strip the "backups/" segment.
            string sourceDb = backupInfo?.backup;

            var bj = new BackupJob()
            {
                Key = startTime + "_" + restoreOp.Name,
                Description = restoreOp.Name,
                Comment = restoreOp.Name,
                ClientName = ClearResourceName(restoreOp.Metadata?["name"]?.ToString()),
                TargetName = ClearResourceName(sourceDb),
                ProprietaryType = restoreOp.Response?["databaseDialect"]?.ToString() ?? Constants.SpannerBackupTypeName,
                CanonicalType = Constants.SpannerBackupTypeName,
                ScheduleName = "n/a",
                PolicyName = "n/a",
                StartDate = (startTime != null) ? SelrifenUtils.ToSelrifenDate(startTime) : null,
                QueuedDate = (startTime != null) ? SelrifenUtils.ToSelrifenDate(startTime) : null,
            };

            // check if the backup job has an endTime
            DateTime? jobJobFinishTime = (endTime != null) ? SelrifenUtils.ToDotNetDate(endTime) : null;

            if (jobJobFinishTime != null)
                bj.JobDuration = SelrifenUtils.ToSelrifenDate(jobJobFinishTime) - bj.StartDate;

            // get the byte count
            bj.ByteCount = -1;
            // The restore operation supplies no size, so -1 is copied to every byte count.
            bj.BytesProtected = bj.ByteCount;
            bj.BytesBackedUp = bj.ByteCount;
            bj.FileCount = -1;
            bj.GroupName = ClearResourceName(backupInstance?.Name);
            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            bj.GroupSession = "n/a";
            // The restore level has LevelCode -1 and canonical name Restore, unlike the backup
            // levels.
            var level = BackupLevelNameMap[Const.SpannerRestore];
            SelrifenUtils.PopulateLevelInfo(bj, level);

            if (string.IsNullOrEmpty(restoreOp.Error?.Message))
            {
                AddJobMessages(bj, Const.SuccessfulJobStatus);
            }
            else
            {
                AddJobMessages(bj, Const.FailedJobStatus, restoreOp.Error.Message, restoreOp.Error.Code.HasValue ? restoreOp.Error.Code.Value.ToString() : null);
            }

            return bj;
        }

        /// <summary>
        /// Key combines the run id with the project/instance client name. For example, id "7",
        /// project "p" and instance "db1" give "7_p/db1". Description falls back to Kind when the
        /// run has none, and PolicyName carries the run's Type.
        /// </summary>
        public BackupJob MapCloudSqlBackupRunToBackupJob(BackupRun backupRun, string projectId)
        {
            DateTime? jobStartTime = (backupRun.StartTime != null) ? SelrifenUtils.ToDotNetDate(backupRun.StartTime) : null;
            DateTime? jobFinishTime = (backupRun.EndTime != null) ? SelrifenUtils.ToDotNetDate(backupRun.EndTime) : null;

            var bj = new BackupJob()
            {
                Key = backupRun.Id + "_" + GetCloudSqlClientName(backupRun.Instance, projectId),
                Description = backupRun.Description ?? backupRun.Kind,
                ClientName = GetCloudSqlClientName(backupRun.Instance, projectId),
                TargetName = backupRun.Instance,
                ProprietaryType = "Cloud SQL",
                CanonicalType = "Cloud SQL",
                ScheduleName = "n/a",
                PolicyName = backupRun.Type,
                StartDate = SelrifenUtils.ToSelrifenDate(jobStartTime),
                QueuedDate = SelrifenUtils.ToSelrifenDate(jobStartTime),
            };

            // check if the backup job has an endTime
            if (jobFinishTime != null)
                bj.JobDuration = SelrifenUtils.ToSelrifenDate(jobFinishTime) - bj.StartDate;

            // get the byte count
            long byteCount = -1;

            // No size is read from the backup run, so -1 is used for every byte count.
            bj.ByteCount = byteCount;
            bj.BytesProtected = bj.ByteCount;
            bj.BytesBackedUp = bj.ByteCount;
            bj.FileCount = (long)-1;
            // GroupName is the project id alone, so all runs in one project share a group.
            bj.GroupName = projectId;
            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            bj.GroupSession = "n/a";
            var level = BackupLevelNameMap[Const.CloudSqlBackup];
            SelrifenUtils.PopulateLevelInfo(bj, level);

            if (string.IsNullOrEmpty(backupRun.Error?.Message))
            {
                AddJobMessages(bj, Const.SuccessfulJobStatus);
            }
            else
            {
                // The Cloud SQL error code is already a string and is passed straight to the
                // error-set mapping.
                AddJobMessages(bj, Const.FailedJobStatus, backupRun.Error.Message, backupRun.Error.Code);
            }

            return bj;
        }

        /// <summary>
        /// Maps a Dataflow job that exports a Spanner database. Start comes from CreateTime and
        /// finish from CurrentStateTime, so for a job still running the duration ends at its last
        /// state change. Returns null when the display data names neither an instance nor a
        /// database.
        /// </summary>
        public BackupJob MapDataFlowJobToBackupJob(Google.Apis.Dataflow.v1b3.Data.Job jobDetails, JobMetrics jobMetrics)
        {
            DateTime? jobStartTime = SelrifenUtils.ToDotNetDate(jobDetails.CreateTime);
            DateTime? jobFinishTime = SelrifenUtils.ToDotNetDate(jobDetails.CurrentStateTime);

            // FirstOrDefault yields null for an absent key and the null-conditional chain turns
            // that into a null string, so missing display data never throws here.
            string instanceId = jobDetails.PipelineDescription?.DisplayData?.FirstOrDefault(x => x.Key == "instanceId")?.StrValue;
            string database = jobDetails.PipelineDescription?.DisplayData?.FirstOrDefault(x => x.Key == "databaseId")?.StrValue;
            string destination = jobDetails.PipelineDescription?.DisplayData?.FirstOrDefault(x => x.Key == "outputDir")?.StrValue;

            double currentPdUsage = 0;
            // Metrics arrive in gigabytes and are scaled by BytesInGb. For example, a
            // CurrentPdUsage of 2.5 becomes 2684354560 bytes. A missing or unparsable metric
            // leaves 0.
            double.TryParse(jobMetrics.Metrics?.FirstOrDefault(x => x.Name?.Name == "CurrentPdUsage")?.Scalar?.ToString(), out currentPdUsage);
            long currentPdInBytes = Convert.ToInt64(currentPdUsage * Const.BytesInGb);

            double currentSsdUsage = 0;
            double.TryParse(jobMetrics.Metrics?.FirstOrDefault(x => x.Name?.Name == "CurrentSsdUsage")?.Scalar?.ToString(), out currentSsdUsage);
            long currentSsdInBytes = Convert.ToInt64(currentSsdUsage * Const.BytesInGb);

            // Persistent disk plus SSD usage is used as the protected size and as the media
            // operation byte count.
            long backupSizeInBytes = currentPdInBytes + currentSsdInBytes;

            if (string.IsNullOrEmpty(instanceId) && string.IsNullOrEmpty(database))
                return null;

            // Example: job id "j" in project "p" gives Key "j_p". Instance "i" and database "d"
            // give ClientName "p/i/d", the same shape ClearResourceName makes for Spanner backup
            // jobs. An empty instance gives "p//d".
            var bj = new BackupJob()
            {
                Key = jobDetails.Id + "_" + jobDetails.ProjectId,
                Description = jobDetails.Name,
                ClientName = GetSpannerClientName(jobDetails.ProjectId, instanceId, database),
                TargetName = database,
                ProprietaryType = Const.SpannerExport,
                CanonicalType = Const.SpannerExport,
                ScheduleName = "n/a",
                PolicyName = "n/a",
                StartDate = SelrifenUtils.ToSelrifenDate(jobStartTime),
                QueuedDate = SelrifenUtils.ToSelrifenDate(jobStartTime),
            };

            // check if the backup job has an endTime
            if (jobFinishTime != null)
                bj.JobDuration = SelrifenUtils.ToSelrifenDate(jobFinishTime) - bj.StartDate;

            // get the byte count
            double totalShuffleData = 0;
            // Total shuffle data becomes ByteCount and billable shuffle data becomes
            // BytesBackedUp, both scaled from gigabytes like the disk metrics.
            double.TryParse(jobMetrics.Metrics?.FirstOrDefault(x => x.Name?.Name == "TotalShuffleDataProcessed")?.Scalar?.ToString(), out totalShuffleData);
            long totalShuffleDataInBytes = Convert.ToInt64(totalShuffleData * Const.BytesInGb);

            double billableShuffleData = 0;
            double.TryParse(jobMetrics.Metrics?.FirstOrDefault(x => x.Name?.Name == "BillableShuffleDataProcessed")?.Scalar?.ToString(), out billableShuffleData);
            long billableShuffleDataInBytes = Convert.ToInt64(billableShuffleData * Const.BytesInGb);

            bj.ByteCount = totalShuffleDataInBytes;
            bj.BytesProtected = backupSizeInBytes;
            bj.BytesBackedUp = billableShuffleDataInBytes;
            bj.FileCount = (long)-1;
            // Example: project "p" and instance "i" give GroupName "p/i".
            bj.GroupName = jobDetails.ProjectId + "/" + instanceId;
            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            bj.GroupSession = "n/a";
            // Exports use the SpannerExport level, which has LevelCode 0 and canonical name Full.
            var level = BackupLevelNameMap[Const.SpannerExport];
            SelrifenUtils.PopulateLevelInfo(bj, level);

            // Add media operation if device is provided
            if (!string.IsNullOrEmpty(destination))
            {
                // Each media operation is keyed by a fresh GUID, so repeated calls never collide
                // on a key. The job location fills the media server name, and the output directory
                // fills the device name.
                bj.MediaOps.Add(Guid.NewGuid().ToString(), new MediaOperation()
                {
                    ByteCount = backupSizeInBytes,
                    DeviceName = destination,
                    MediaServerName = jobDetails.Location,
                    LibraryName = "n/a",
                    VolumeName = "n/a",
                    Operation = "Write",
                    StartDate = bj.StartDate,
                    Duration = bj.JobDuration
                });
            }

            // Failure is any state whose lowercase text contains "failed"; every other state, and
            // a null state, is recorded as successful.
            if (jobDetails.CurrentState?.ToLower()?.Contains("failed") == true)
            {
                // Dataflow jobs expose no error message or code here, so the failure is recorded
                // with the unknown-error set.
                AddFailedJobMessagesWithUnknownError(bj, Const.FailedJobStatus);
            }
            else
            {
                AddJobMessages(bj, Const.SuccessfulJobStatus);
            }

            return bj;
        }
        /// <summary>
        /// Maps a Backup for GKE backup to a job, taking schedule, policy, group and location from
        /// the slash-separated backup name.
        /// </summary>
        public BackupJob MapKubernetesBackupToBackupJob(Google.Apis.BackupforGKE.v1.Data.Backup kubeBackup, string projectId)
        {
            // These values come from ToString on the API fields, so null handling depends on the
            // field types. A missing finish or expiry time yields null.
            string jobStartTime = kubeBackup.CreateTime.ToString();
            string jobFinishTime = kubeBackup.CompleteTime?.ToString();
            string expireTime = kubeBackup.RetainExpireTime?.ToString();
            // Example: cluster "projects/p/locations/l/clusters/c" gives "c"; missing cluster
            // metadata gives "n/a".
            string clusterName = GetLastResourceName(kubeBackup.ClusterMetadata?.Cluster);
            // Example: name "projects/p/locations/l/backupPlans/bp/backups/b" gives plan "bp",
            // location "l" and backup name "b".
            string backupPlanName = GetBackupPlanFromBackupName(kubeBackup.Name);
            string location = GetLocationFromBackupName(kubeBackup.Name);
            string backupName = GetLastResourceName(kubeBackup.Name);

            // Both ScheduleName and PolicyName are the backup plan name, and Key joins Uid with
            // the full resource name.
            var bj = new BackupJob()
            {
                Key = kubeBackup.Uid + "_" + kubeBackup.Name,
                Description = backupName,
                Comment = kubeBackup.Name,
                ClientName = GetKubernetesClientName(clusterName, projectId),
                TargetName = clusterName,
                ProprietaryType = Constants.KubernetesBackupTypeName,
                CanonicalType = Constants.KubernetesBackupTypeName,
                ScheduleName = backupPlanName,
                PolicyName = backupPlanName,
                StartDate = SelrifenUtils.ToSelrifenDate(jobStartTime),
                QueuedDate = SelrifenUtils.ToSelrifenDate(jobStartTime),
                ExpirationDate = (expireTime != null) ? SelrifenUtils.ToSelrifenDate(expireTime) : null
            };

            // check if the backup job has an endTime
            DateTime? jobFinish = (jobFinishTime != null) ? SelrifenUtils.ToDotNetDate(jobFinishTime) : null;
            // JobDuration stays unset until the backup has a completion time.
            if (jobFinish != null)
                bj.JobDuration = SelrifenUtils.ToSelrifenDate(jobFinish) - bj.StartDate;

            // get the byte count
            long byteCount = kubeBackup.SizeBytes ?? -1;
            // A null SizeBytes becomes -1, which is then copied to all three byte counts.
            bj.ByteCount = byteCount;
            bj.BytesProtected = bj.ByteCount;
            bj.BytesBackedUp = bj.ByteCount;
            // FileCount holds the Kubernetes resource count, or null rather than -1 when the count
            // is absent.
            bj.FileCount = (kubeBackup.ResourceCount != null) ? (long?)kubeBackup.ResourceCount : null;
            // Example: project "p", plan "bp" and location "l" give GroupName "p/bp/l".
            bj.GroupName = projectId + "/" + backupPlanName + "/" + location;
            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            bj.GroupSession = "n/a";

            // Only Manual equal to true selects the manual level; false or null selects the
            // scheduled level.
            var level = kubeBackup.Manual == true ? BackupLevelNameMap["KubernetesManualBackup"] : BackupLevelNameMap["KubernetesScheduledBackup"];
            SelrifenUtils.PopulateLevelInfo(bj, level);

            // The state is compared exactly against the success constant here. Any other state
            // gets a fixed error text with no code, which maps to the unknown-error set.
            if (kubeBackup.State == Constants.KubernetesSuccessfulStatus)
            {
                AddJobMessages(bj, kubeBackup.State);
            }
            else
            {
                AddJobMessages(bj, kubeBackup.State, "Internal error occurred.");
            }

            return bj;
        }
        /// <summary>
        /// Records a failure that has no message or code: a start message, then a status message
        /// carrying the unknown-error set. Must be called after StartDate and JobDuration are set,
        /// since the end time is their sum.
        /// </summary>
        private void AddFailedJobMessagesWithUnknownError(BackupJob backupJob, string jobStatus)
        {
            var jobEndTime = backupJob.StartDate + backupJob.JobDuration;

            // Add start time message
            SelrifenUtils.AddJobMessage(backupJob, "Job " + backupJob.Key + " started.", backupJob.StartDate);
                
            // A failed job reports zero bytes. BytesProtected and BytesBackedUp keep their earlier
            // values.
            backupJob.ByteCount = 0;
            SelrifenUtils.AddJobMessage(backupJob, "The job operation finished with status " + jobStatus + ".", jobEndTime, ErrorSet.BACKUP_UNKNOWN_ERROR, null);
        }
        /// <summary>
        /// Adds a start message, an error message only for a non-success status, and always a final
        /// status message, all timed from StartDate and StartDate plus JobDuration.
        /// </summary>
        private void AddJobMessages(BackupJob backupJob, string jobStatus, string errorMessage = "", string proprietaryErrorCode = null)
        {
            // A null message becomes empty so the error entry always gets a string.
            if (errorMessage == null)
                errorMessage = string.Empty;

            var jobEndTime = backupJob.StartDate + backupJob.JobDuration;

            // Add start time message
            SelrifenUtils.AddJobMessage(backupJob, "Job " + backupJob.Key + " started.", backupJob.StartDate);

            // Check if the backup was successfull
            if (jobStatus.ToLower() != Const.SuccessfulJobStatus.ToLower() &&
                jobStatus.ToLower() != Constants.KubernetesSuccessfulStatus.ToLower())
            {
                // The error set comes from the proprietary code, and ByteCount is zeroed so failed
                // jobs report no data.
                ErrorSet errorSet = GetCanonicalErrorSet(proprietaryErrorCode);
                backupJob.ByteCount = 0;
                SelrifenUtils.AddJobMessage(backupJob, errorMessage, jobEndTime, errorSet, proprietaryErrorCode);
            }

            // Added for success and failure alike, so every job ends with a status message.
            SelrifenUtils.AddJobMessage(backupJob, "The job operation finished with status " + jobStatus + ".", jobEndTime);
        }

        /// <summary>
        /// Example: database "projects/p/instances/i/databases/d" gives client "p/i/d", matching
        /// the ClientName of that database's Spanner backup jobs.
        /// </summary>
        public Client MapSpannerInstanceToBackupClient(Google.Apis.Spanner.v1.Data.Database spannerDatabase)
        {
            return new Client()
            {
                ClientName = ClearResourceName(spannerDatabase.Name),
                ClientDescription = spannerDatabase.DatabaseDialect
            };
        }

        /// <summary>
        /// Uses the same name builder as MapCloudSqlBackupRunToBackupJob. Region, instance type and
        /// database version fill the description, OS and version fields.
        /// </summary>
        public Client MapCloudSqlInstanceToBackupClient(DatabaseInstance cloudSqlInstance, string projectId)
        {
            return new Client()
            {
                ClientName = GetCloudSqlClientName(cloudSqlInstance?.Name, projectId),
                ClientDescription = cloudSqlInstance.Region,
                ClientOs = cloudSqlInstance.InstanceType,
                ClientVersion = cloudSqlInstance.DatabaseVersion
            };
        }
        /// <summary>
        /// Uses GetKubernetesClientName, as MapKubernetesBackupToBackupJob does. The cluster's node
        /// version becomes the client version.
        /// </summary>
        public Client MapKubernetesClusterToBackupClient(Google.Apis.Container.v1.Data.Cluster kubeCluster, string projectId)
        {
            return new Client()
            {
                ClientName = GetKubernetesClientName(kubeCluster.Name, projectId),
                ClientVersion = kubeCluster.CurrentNodeVersion
            };
        }
        /// <summary>
        /// Example: cluster "c" in project "p" gives "p/c".
        /// </summary>
        public string GetKubernetesClientName(string clusterName, string projectId)
        {
            return projectId + "/" + clusterName;
        }
        public string GetCloudSqlClientName(string instanceName, string projectId)
        {
            return projectId + "/" + instanceName;
        }
        /// <summary>
        /// Takes the project first, unlike the other two builders, so the argument order must be
        /// kept when calling it.
        /// </summary>
        public string GetSpannerClientName(string projectId, string instanceName, string databaseId)
        {
            return projectId + "/" + instanceName + "/" + databaseId;
        }
        /// <summary>
        /// Code "1" maps to the software error set; null and every other code map to the unknown
        /// error set.
        /// </summary>
        private ErrorSet GetCanonicalErrorSet(string proprietaryErrorCode)
        {
            ErrorSet errorSet = ErrorSet.BACKUP_UNKNOWN_ERROR;
            if (proprietaryErrorCode == null)
                return errorSet;

            switch (proprietaryErrorCode)
            {
                case "1":
                    // Backup was cancelled
                    errorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                    break;
            }

            return errorSet;
        }
        /// <summary>
        /// Holds the map keys, the two job status strings and BytesInGb, which is 1024 cubed and is
        /// used to turn gigabyte metrics into bytes.
        /// </summary>
        public static class Const
        {
            public const string OtherLevelName = "Other";
            public const string SpannerBackup = "SpannerBackup";
            public const string KubernetesManualBackup = "KubernetesManualBackup";
            public const string KubernetesScheduledBackup = "KubernetesScheduledBackup";
            public const string SpannerExport = "SpannerExport";
            public const string CloudSqlBackup = "CloudSqlBackup";
            public const string SpannerRestore = "SpannerRestore";
            public const string FailedJobStatus = "Failed";
            public const string SuccessfulJobStatus = "Successful";
            public const string GoogleDateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ";
            public const string CloudSqlJobType = "Cloud SQL";
            public const int BytesInGb = 1073741824;
        }

        /// <summary>
        /// Removes the three segment markers wherever they occur, not only as prefixes. For
        /// example, "projects/p/instances/i/databases/d" becomes "p/i/d". Null or empty input gives
        /// an empty string.
        /// </summary>
        private string ClearResourceName(string fullName)
        {
            string name = string.Empty;
            if (string.IsNullOrEmpty(fullName))
                return name;

            name = fullName.Replace("projects/", "").Replace("instances/", "").Replace("databases/", "");
            return name;
        }
        /// <summary>
        /// Returns the text after the last slash. With no slash, LastIndexOf gives -1, so the start
        /// is 0 and the whole string is returned. A trailing slash gives an empty string, and null
        /// or empty input gives "n/a".
        /// </summary>
        private string GetLastResourceName(string fullDbName)
        {
            var name = "n/a";

            if (string.IsNullOrEmpty(fullDbName))
                return name;

            int i = fullDbName.LastIndexOf('/') + 1 ;
            name = fullDbName.Substring(i);

            return name;
        }

        /// <summary>
        /// 12 is the length of "backupPlans/". For "…/backupPlans/bp/backups/b", the substring
        /// starts right after that marker and ends at "/backups", giving "bp". Either marker
        /// missing gives "n/a".
        /// </summary>
        private string GetBackupPlanFromBackupName(string fullName)
        {
            var namePlaceholder = "n/a";

            if (string.IsNullOrEmpty(fullName))
                return namePlaceholder;

            int keywordPosition = fullName.LastIndexOf("backupPlans/");
            int suffixPosition = fullName.LastIndexOf("/backups");
            
            if (keywordPosition == -1 || suffixPosition == -1)
                return namePlaceholder;

            namePlaceholder = fullName.Substring(keywordPosition + 12, (suffixPosition - keywordPosition) - 12);

            return namePlaceholder;
        }

        private string GetLocationFromBackupName(string fullName)
        {
            var namePlaceholder = "n/a";

            if (string.IsNullOrEmpty(fullName))
                return namePlaceholder;

            int keywordPosition = fullName.LastIndexOf("locations/");
            int suffixPosition = fullName.LastIndexOf("/backupPlans");

            if (keywordPosition == -1 || suffixPosition == -1)
                return namePlaceholder;

            // 10 is the length of "locations/". The text between that marker and "/backupPlans" is
            // returned, for example "l" from "…/locations/l/backupPlans/…".
            namePlaceholder = fullName.Substring(keywordPosition + 10, (suffixPosition - keywordPosition) - 10);

            return namePlaceholder;
        }

    }
}
