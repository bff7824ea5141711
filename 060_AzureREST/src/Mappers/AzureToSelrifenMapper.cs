/*
 * Converts Azure backup data (Recovery Services jobs from the REST API and from Log Analytics, SQL
 * database, managed instance, PostgreSQL and MySQL backup records, protected items, resources and
 * disks) into Selrifen backup jobs, in-progress jobs, clients and media inventory records. Most
 * list mappers return an empty list for a null input, loop over the DTOs, and drop any item that
 * its private per-item mapper rejects by returning null. Job mappers resolve a level through
 * BackupLevelNameMap with "Other" as the fallback, add events whose error codes are classed
 * through BackupErrorCodesMap, and attach extensions through CommonPluginHelper. The backup server
 * and vault names given to the constructor are shared state, read by the inventory mappers and by
 * group naming. SQL client renames are reported back to the caller through a shared ConcurrentBag.
 */
using AzureREST.Api.Dto;
using AzureREST.Api.ResponseModels;
using AzureREST.Helper;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace AzureREST.Mappers
{
    internal partial class AzureToSelrifenMapper
    {
        //Mapping that is used when fetching a list of backup jobs
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>
        {
            {"Backup_AzureIaaSVMJob", new Level() { LevelCode = 0, LevelName = "Azure virtual machine Backup", CanonicalName = "Full"}  },
            {"Backup (Full)_AzureIaaSVMJob", new Level() { LevelCode = 0, LevelName = "Azure Full virtual machine Backup", CanonicalName = "Full"}  },
            {"Restore_AzureIaaSVMJob", new Level() { LevelCode = -1, LevelName = "Azure virtual machine Restore", CanonicalName = "Restore"} },
            {"Backup_AzureStorageJob", new Level() { LevelCode = 0, LevelName = "Azure Storage Backup", CanonicalName = "Incremental"} },
            {"Restore_AzureStorageJob", new Level() { LevelCode = -1, LevelName = "Azure Storage Restore", CanonicalName = "Restore"} },
            {"Backup_AzureWorkloadJob", new Level() { LevelCode = 0, LevelName = "Azure workload Backup", CanonicalName = "Full"}  },
            {"Backup (Full)_AzureWorkloadJob", new Level() { LevelCode = 0, LevelName = "Azure Full workload Backup", CanonicalName = "Full"}  },
            {"Restore_AzureWorkloadJob", new Level() { LevelCode = -1, LevelName = "Azure workload Restore", CanonicalName = "Restore"} },
            {"Backup (Full)_AzureWorkloadJob_SQLDataBase", new Level() { LevelCode = 0, LevelName = "SQL in Azure VM (Full)", CanonicalName = "Full"}  },
            {"Backup (Differential)_AzureWorkloadJob_SQLDataBase", new Level() { LevelCode = 0, LevelName = "SQL in Azure VM (Differential)", CanonicalName = "Differential"}  },
            {"Backup_DpmJob", new Level() { LevelCode = 0, LevelName = "Dpm Backup", CanonicalName = "Full"}  },
            {"Restore_DpmJob", new Level() { LevelCode = -1, LevelName = "Dpm Restore", CanonicalName = "Restore"} },
            {"Backup_MabJob", new Level() { LevelCode = 0, LevelName = "Files and folders Backup", CanonicalName = "Full"}  },
            {"Backup (Full)_MabJob", new Level() { LevelCode = 0, LevelName = "Files and folders Full Backup", CanonicalName = "Full"}  },
            {"Restore_MabJob", new Level() { LevelCode = -1, LevelName = "Files and folders Restore", CanonicalName = "Restore" } },
            {"LTR", new Level() { LevelCode = 0, LevelName = "LTR", CanonicalName = "Full"}  },
            {"CONTINUOUS", new Level() { LevelCode = -1, LevelName = "CONTINUOUS", CanonicalName = "Incremental"}  },
            {"DISCRETE", new Level() { LevelCode = -1, LevelName = "DISCRETE", CanonicalName = "Full"}  },
            {"Backup (Log)", new Level() { LevelCode = -1, LevelName = "Backup (Log)", CanonicalName = "Transaction Log"} },
            // In Azure Monitor Log Alerts backup job can have this operation type
            {"Backup (Differential)", new Level() { LevelCode = -1, LevelName = "Backup (Differential)", CanonicalName = "Differential" } },
            {"Microsoft.Web/sites/backups", new Level() { LevelCode = 0, LevelName = "Custom", CanonicalName = "Full"}  },
            {"Microsoft.Web/sites/snapshots", new Level() { LevelCode = 0, LevelName = "Automatic", CanonicalName = "Snapshot"}  },

            //Fallback level
            {"Other", new Level() { LevelCode = -1, LevelName = "Other", CanonicalName = "Other"} },

            //Levels used for other than backup jobs
            {"Backup_Full", new Level() { LevelCode = 0, LevelName = "Full", CanonicalName = "Full"}  },
            {"Backup_Differential", new Level() { LevelCode = 0, LevelName = "Differential", CanonicalName = "Differential"}  },
            {"Backup_Log", new Level() { LevelCode = -1, LevelName = "Backup (Log) Scheduled", CanonicalName = "Transaction Log"} },
            {"Restore", new Level() { LevelCode = 0, LevelName = "Full", CanonicalName = "Restore"}  },
        };

        //https://docs.microsoft.com/en-us/azure/backup/backup-azure-error-troubleshoot
        //This is not canonical at all. It is custom map just so we can see some "canonical" breakdown of the error,
        //in reporting.
        public static readonly Dictionary<string, ErrorSet> BackupErrorCodesMap = new Dictionary<string, ErrorSet>
        {
            //IaaSVMBackup and IaaSVMRestore Plugins:

            {"AZR_400143", ErrorSet.BACKUP_CONFIGURATION_ERROR },
            {"AZR_134607792", ErrorSet.BACKUP_FILE_PERMISSION_ERROR },
            /*The VM Agent isn't installed and the operation can't continue, or the VM agent is not responding due to
            which Azure Backup can't communicate with the agent and perform the operation.*/
            {"AZR_530212", ErrorSet.BACKUP_SOFTWARE_ERROR },
            {"AZR_530213", ErrorSet.BACKUP_SOFTWARE_ERROR },
            /*Azure backup service encountered an unknown user error. To resolve this problem, contact Microsoft support*/
            {"AZR_520087", ErrorSet.BACKUP_SOFTWARE_ERROR },
            {"AZR_400446", ErrorSet.BACKUP_CONFIGURATION_ERROR },

            //SQLBackup and SQLRestore Plugins: 
            //https://docs.microsoft.com/en-us/sql/relational-databases/backup-restore/msdb-database?view=sql-server-ver15

            {"SQL_3013", ErrorSet.BACKUP_SOFTWARE_ERROR },
            {"SQL_3023", ErrorSet.BACKUP_SOFTWARE_ERROR },

            {"SQL_3043", ErrorSet.BACKUP_SOFTWARE_ERROR },
            {"SQL_3056", ErrorSet.BACKUP_SOFTWARE_ERROR },

            {"SQL_3153", ErrorSet.BACKUP_FILE_IO_ERROR },
            {"SQL_3156", ErrorSet.BACKUP_FILE_IO_ERROR },
            
            {"SQL_3159", ErrorSet.BACKUP_CONFIGURATION_ERROR },
            {"SQL_3168", ErrorSet.BACKUP_CONFIGURATION_ERROR },
            {"SQL_3169", ErrorSet.BACKUP_CONFIGURATION_ERROR },

            {"SQL_3176", ErrorSet.BACKUP_FILE_IO_ERROR },

            {"SQL_3181", ErrorSet.BACKUP_FILE_CORRUPT_ERROR },

            {"SQL_3183", ErrorSet.BACKUP_SOFTWARE_ERROR },
            {"SQL_3201", ErrorSet.BACKUP_SOFTWARE_ERROR },

            {"SQL_3260", ErrorSet.BACKUP_SOFTWARE_ERROR },
            {"SQL_3271", ErrorSet.BACKUP_SOFTWARE_ERROR },

            {"SQL_3313", ErrorSet.BACKUP_FILE_IO_ERROR },

            {"SQL_3988", ErrorSet.BACKUP_SOFTWARE_ERROR },
            {"SQL_3989", ErrorSet.BACKUP_SOFTWARE_ERROR },

            {"Other", ErrorSet.BACKUP_UNKNOWN_ERROR }
        };

        /// <summary>
        /// The vault name defaults to empty. While it stays empty, jobs from
        /// MapAzureJobsToSelrifenJobs take their group name from the container name or job type
        /// rather than an "RSV: " label. Inventory pool names then begin with a bare "_" separator.
        /// </summary>
        public AzureToSelrifenMapper(string backupServerName, string recoveryServicesVaultName = "")
        {
            // Used as ServerName in the inventory headers and as MediaServerName in the volume and
            // image records.
            BackupServerName = backupServerName;
            // Used both as the pool name prefix for every inventory record and, through
            // GetRsvJobGroupName, as the group of REST-API jobs.
            RecoveryServicesVaultName = recoveryServicesVaultName;
        }

        private string BackupServerName { get; set; }
        private string RecoveryServicesVaultName { get; set; }

        /// <summary>
        /// For each job, the method parses the friendly name and finds the protected item. Only
        /// when a VM list is given and the item carries a virtualMachineId does it then look up the
        /// VM. It then finds the item's policy and security info and passes everything to
        /// MapAzureJobToSelrifenJob. The optional lists may be null: without clientsDtos no
        /// protected item is found, the policy is null as well, and names and schedules fall back
        /// to fields of the job itself. sqlClientsChanged receives an entry whenever a SQL job's
        /// client name is rewritten.
        /// </summary>
        public IList<BackupJob> MapAzureJobsToSelrifenJobs(IList<AzureBackupJobDto> inputCollection, 
            IList<AzureBackupProtectedItemDto> clientsDtos,
            ConcurrentBag<SqlClientChanged> sqlClientsChanged,
            IList<GraphVirtualMachineDataDto> virtualMachinesDtos = null, 
            IList<RsvBackupPolicyDto> rsvBackupPolicies = null,
            Dictionary<string, BackupSecurityInfo> securityCache = null, 
            string vaultName = "")
        {
            IList<BackupJob> backupJobs = new List<BackupJob>();
            // A null input yields an empty list rather than null, so callers can iterate the
            // result without checking.
            if (inputCollection == null)
            {
                return backupJobs;
            }

            foreach (AzureBackupJobDto azureJob in inputCollection)
            {
                // This must run before the client lookup below. The SQL branch of
                // GetBackupJobClientDto and the name fallbacks in MapAzureJobToSelrifenJob read the
                // EmbeddedClient and EmbeddedTarget values it writes.
                ParseClientAndTarget(azureJob);

                // Both start as null, so a missing list or a failed lookup simply leaves the later
                // name fallbacks in MapAzureJobToSelrifenJob to decide.
                AzureBackupProtectedItemDto clientDto = null;
                GraphVirtualMachineDataDto virtualMachineDto = null;

                if (clientsDtos != null)
                {
                    clientDto = GetBackupJobClientDto(azureJob, clientsDtos);

                    if (virtualMachinesDtos != null && clientDto != null)
                    {
                        //Try to get and add virtualMachines InstanseView ComputerName
                        if (clientDto.properties?.virtualMachineId != null)
                           virtualMachineDto = GetBackupJobVirtualMachineDto(clientDto, virtualMachinesDtos);
                    }
                }

                // Tolerates a null clientDto and a null policy list and returns null in either
                // case, so jobs without a matched protected item map with the "n/a" defaults.
                RsvBackupPolicyDto policyDto = GetPolicyForProtectedItem(clientDto, rsvBackupPolicies);

                // The security info is only consumed at the very end of MapAzureJobToSelrifenJob,
                // where it becomes "Encrypted" and "Immutable" job extensions when its values are
                // set.
                BackupSecurityInfo backupSecurityInfo = Helper.BackupSecurityHelper.FindSecurityInfo(azureJob, securityCache, vaultName);

                BackupJob backupJob = MapAzureJobToSelrifenJob(azureJob, clientDto, virtualMachineDto, policyDto, sqlClientsChanged, backupSecurityInfo);
                // MapAzureJobToSelrifenJob returns null for a job whose properties are missing;
                // such jobs are left out of the result.
                if (backupJob != null)
                {
                    backupJobs.Add(backupJob);
                }
            }

            return backupJobs;
        }

        /// <summary>
        /// Converts each finished-format job into an in-progress record while keeping its key,
        /// names, level and sizes. Jobs without a queued date are left out and logged.
        /// </summary>
        public IList<InProgressBackupJob> MapBackupJobsToInProgressJobs(IList<BackupJob> backupJobs)
        {
            var result = new List<InProgressBackupJob>();

            if (backupJobs == null)
            {
                return result;
            }

            foreach (BackupJob backupJob in backupJobs)
            {
                var inProgressJob = MapBackupJobToInProgressBackupJob(backupJob);

                // In every job mapper of this class, QueuedDate is set from the same value as
                // StartDate. A job is therefore dropped here when its start time did not convert
                // to a date.
                if (inProgressJob.QueuedDateTime.HasValue)
                {
                    result.Add(inProgressJob);
                }
                else
                {
                    Logger.LogInfo($"InProgress Job with Key: {inProgressJob.Key}, Description: {inProgressJob.Description} skipped because QueuedDateTime is NULL.");
                }
            }

            return result;
        }
        /// <summary>
        /// Items that are null or have no id are skipped. All others become clients through
        /// MapAzureBackupProtectedItemToClient.
        /// </summary>
        public IList<Client> MapBackupProtectedItemToSelrifenBackupClients(IList<AzureBackupProtectedItemDto> inputCollection, string subscriptionName)
        {
            IList<Client> backupClients = new List<Client>();
            if (inputCollection == null)
            {
                return backupClients;
            }

            foreach (AzureBackupProtectedItemDto item in inputCollection)
            {
                if (item?.id != null)
                {
                    backupClients.Add(MapAzureBackupProtectedItemToClient(item, subscriptionName));
                }
            }

            return backupClients;
        }

        /// <summary>
        /// Unlike the protected-item mapper, this one does not filter. Every resource becomes a
        /// VM-type client named after the resource.
        /// </summary>
        public IList<Client> MapResourceToSelrifenBackupClients(IList<AzureResourceDto> inputCollection, string subscriptionName)
        {
            IList<Client> backupClients = new List<Client>();
            if (inputCollection == null)
            {
                return backupClients;
            }

            foreach (AzureResourceDto item in inputCollection)
            {
                backupClients.Add(MapAzureVmResourceToClient(item, subscriptionName));
            }

            return backupClients;
        }

        /// <summary>
        /// Only the first retention policy is used for every restore point. If the policy list is
        /// empty, FirstOrDefault gives null and MapAzureRestorePointSQLToSelrifenJob rejects every
        /// point, so the result is empty.
        /// </summary>
        public IList<BackupJob> MapRestorePointsSQLToSelrifenJobs(IList<RestorePointDto> restorePoints, 
            IList<RetentionPolicyDto> retentionPolicies, string sqlServer, string sqlDb)
        {
            IList<BackupJob> backupJobs = new List<BackupJob>();
            if (restorePoints == null)
            {
                return backupJobs;
            }
            foreach (RestorePointDto restorePoint in restorePoints)
            {
                BackupJob backupJob = MapAzureRestorePointSQLToSelrifenJob(restorePoint, 
                    retentionPolicies.FirstOrDefault(), sqlServer, sqlDb);
                if (backupJob != null)
                {
                    backupJobs.Add(backupJob);
                }
            }
            return backupJobs;
        }
        /// <summary>
        /// Only the first retention policy is used. A missing policy keeps the "LTR" policy and
        /// "Weekly" schedule defaults instead of dropping the backup.
        /// </summary>
        public IList<BackupJob> MapAzureLTRSqlBackupsToSelrifenJobs(IList<SqlBackupDto> backups, 
            IList<RetentionPolicyDto> retentionPolicies, string sqlServer, string sqlDb)
        {
            IList<BackupJob> backupJobs = new List<BackupJob>();
            if (backups == null )
            {
                return backupJobs;
            }
            foreach (SqlBackupDto ab in backups)
            {
                BackupJob backupJob = MapAzureLTRSqlBackupToSelrifenJob(ab, retentionPolicies.FirstOrDefault(), sqlServer, sqlDb);
                if (backupJob != null)
                {
                    backupJobs.Add(backupJob);
                }
            }
            return backupJobs;
        }
        /// <summary>
        /// The server DTO supplies the client name, the target name and the retention days, so
        /// without it no job can be built and an empty list is returned.
        /// </summary>
        public IList<BackupJob> MapAzurePostgresStrBackupsToSelrifenJobs(IList<PostgresStrBackupDto> backups,
            PostgresServerDto postgresServerDto)
        {
            IList<BackupJob> backupJobs = new List<BackupJob>();
            if (backups == null || postgresServerDto == null)
            {
                return backupJobs;
            }
            foreach (PostgresStrBackupDto ab in backups)
            {
                BackupJob backupJob = MapAzurePostgresStrBackupToSelrifenJob(ab, postgresServerDto);
                if (backupJob != null)
                {
                    backupJobs.Add(backupJob);
                }
            }
            return backupJobs;
        }

        /// <summary>
        /// Requires the server DTO for the same reason as the short-term PostgreSQL mapper. Backups
        /// still "Running" are rejected inside the per-item mapper.
        /// </summary>
        public IList<BackupJob> MapAzurePostgresLtrBackupsToSelrifenJobs(IList<PostgresLtrBackupDto> backups,
            PostgresServerDto postgresServerDto)
        {
            IList<BackupJob> backupJobs = new List<BackupJob>();
            if (backups == null || postgresServerDto == null)
            {
                return backupJobs;
            }
            foreach (PostgresLtrBackupDto ab in backups)
            {
                BackupJob backupJob = MapAzurePostgresLtrBackupToSelrifenJob(ab, postgresServerDto);
                if (backupJob != null)
                {
                    backupJobs.Add(backupJob);
                }
            }
            return backupJobs;
        }


        /// <summary>
        /// Mirrors the PostgreSQL short-term mapper. Client and target both come from the server
        /// name, and retention comes from the server's backup settings.
        /// </summary>
        public IList<BackupJob> MapAzureMySqlBackupsToSelrifenJobs(IList<MySqlBackupDto> backups,
            MySqlServerDto mySqlServer)
        {
            IList<BackupJob> backupJobs = new List<BackupJob>();
            if (backups == null || mySqlServer == null)
            {
                return backupJobs;
            }
            foreach (MySqlBackupDto ab in backups)
            {
                BackupJob backupJob = MapAzureMySqlBackupToSelrifenJob(ab, mySqlServer);
                if (backupJob != null)
                {
                    backupJobs.Add(backupJob);
                }
            }
            return backupJobs;
        }

        /// <summary>
        /// Builds one job for a long-term backup of a managed instance database. It returns null
        /// when the backup has no backup time or no database name. The first retention policy, when
        /// present, replaces the "LTR" and "Weekly" defaults with values derived from the backup
        /// and expiration times.
        /// </summary>
        public BackupJob MapAzureLTRManagedBackupToSelrifenJob(string instanceName, SqlBackupDto sqlDb, 
            IList<RetentionPolicyDto> retentionPolicies)
        {
            if (sqlDb == null || sqlDb.properties?.backupTime == null || string.IsNullOrEmpty(sqlDb?.properties?.databaseName))
            {
                return null;
            }

            var backupTime = sqlDb?.properties?.backupTime;

            var bj = new BackupJob
            {
                Key = $"LTR-{backupTime}-{sqlDb.id}",
                ClientName = instanceName,
                Description = $"LTR-{backupTime}",
                Comment = $"LTR-{backupTime}",
                TargetName = sqlDb.properties.databaseName,
                CanonicalType = "Azure Cloud",
                ProprietaryType = "SQL Managed Instances",
                ScheduleName = "Weekly",
                PolicyName = "LTR",
                PolicyType = "LTR"
            };

            // The list is not checked for null here; only the first policy is consulted.
            RetentionPolicyDto retPolicy = retentionPolicies.Any() ? retentionPolicies.FirstOrDefault() : null;
            if (retPolicy != null)
            {
                bj.PolicyName = retPolicy.GetLTRPolicy(sqlDb.properties.backupExpirationTime, backupTime);
                bj.ScheduleName = retPolicy.GetLTRSchedule(sqlDb.properties.backupExpirationTime, backupTime);
            }

            // Start and expiration come directly from the backup record. Duration is 0 and every
            // size is -1, because the record carries neither a duration nor any sizes.
            bj.StartDate = SelrifenUtils.ToSelrifenDate(backupTime);
            bj.ExpirationDate = SelrifenUtils.ToSelrifenDate(sqlDb.properties.backupExpirationTime);

            bj.QueuedDate = bj.StartDate;
            bj.JobDuration = 0;
            bj.ByteCount = -1;
            bj.BytesBackedUp = bj.ByteCount;
            bj.BytesProtected = bj.ByteCount;
            bj.BytesCompressed = -1;
            bj.BytesPostDedup = -1;
            bj.FileCount = -1;

            // "LTR" exists in BackupLevelNameMap, so with the table as defined the job gets level
            // code 0 and canonical level "Full". The "Other" branch is not reached.
            if (!BackupLevelNameMap.TryGetValue("LTR", out Level lvl))
            {
                lvl = BackupLevelNameMap["Other"];
                lvl.LevelName = "Other";
            }
            PopulateLevelInfo(bj, lvl);

            // All long-term copies of one database share the group name "LTR - <database>". The
            // group session reuses that same name.
            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            bj.GroupName = $"LTR - {bj.TargetName}";
            bj.GroupSession = bj.GroupName;

            CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "MSSQL Backup");
            AddJobMessage(bj, $"backupTime: {bj.Description}", bj.StartDate);

            return bj;
        }
        /// <summary>
        /// Produces one job per database per run, describing the point-in-time restore window. It
        /// returns null when the database or its earliest restore point is missing, or when the
        /// policy list is null.
        /// </summary>
        public BackupJob MapAzureRestorePointSqlManagedToSelrifenJob(DatabaseDto sqlDb,
            IList<RetentionPolicyDto> retentionPolicies, string sqlServer)
        {
            if (sqlDb == null || sqlDb.properties?.earliestRestorePoint == null || retentionPolicies == null)
            {
                return null;
            }

            // The key uses the earliest restore point and the database id rather than the
            // collection time. It therefore stays the same between runs for as long as that
            // restore point does not move.
            var bj = new BackupJob
            {
                Key = $"PITR-{sqlDb?.properties?.earliestRestorePoint}-{sqlDb.id}"
            };

            bj.ClientName = sqlServer;
            bj.Description = $"PITR - {sqlDb.properties.earliestRestorePoint}";
            bj.Comment = $"PITR - {sqlDb.properties.earliestRestorePoint}";
            bj.TargetName = sqlDb.name;
            bj.CanonicalType = "Azure Cloud";
            bj.ProprietaryType = "Azure Cloud";

            // The start is the collection time, and expiration defaults to that same instant. With
            // a policy present, expiration becomes now plus retentionDays, so 7 retention days
            // give an expiration 7 days after collection.
            bj.StartDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow);
            bj.ExpirationDate = bj.StartDate;

            bj.ScheduleName = "CONTINUOUS";
            bj.PolicyName = "PITR";
            bj.PolicyType = "PITR";

            if (retentionPolicies != null && retentionPolicies.Any())
            {
                var retPolicy = retentionPolicies.FirstOrDefault(); //always one policy, if config is present at all, but may not exist
                bj.PolicyName = retPolicy.GetPITRPolicy();
                if (retPolicy?.properties != null)
                {
                    bj.ExpirationDate = (long?)(SelrifenUtils.ToSelrifenDate(DateTime.UtcNow.AddDays(retPolicy.properties.retentionDays)));
                }
            }
            bj.QueuedDate = bj.StartDate;
            bj.JobDuration = 0;
            bj.ByteCount = -1;
            bj.BytesBackedUp = bj.ByteCount;
            bj.BytesProtected = bj.ByteCount;
            bj.BytesCompressed = -1;
            bj.BytesPostDedup = -1;
            bj.FileCount = -1;

            // "CONTINUOUS" maps to level code -1 with canonical level "Incremental".
            if (!BackupLevelNameMap.TryGetValue("CONTINUOUS", out Level lvl))
            {
                lvl = BackupLevelNameMap["Other"];
                lvl.LevelName = "Other";
            }
            PopulateLevelInfo(bj, lvl);

            // No GroupDuration is set here, unlike in the long-term mapper.
            bj.GroupDate = bj.StartDate;
            bj.GroupName = $"PITR - {bj.TargetName}";
            bj.GroupSession = $"PITR - {bj.TargetName}";

            // The earliest restore point is recorded as a single event at the start date, and the
            // job is tagged as an MSSQL backup.
            CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "MSSQL Backup");
            AddJobMessage(bj, $"earliestRestorePoint: {bj.Description}", bj.StartDate);

            return bj;
        }
        /// <summary>
        /// Turns a Log Analytics query result into objects, reading only the first table. For each
        /// row a new T is created, and each cell is assigned to the public property whose name
        /// equals the column name at the same index. Columns without a matching property are
        /// ignored. Values are set as strings, so matching properties must accept a string or
        /// SetValue throws. For example, columns [JobUniqueId, JobStatus] and row ["j1",
        /// "Completed"] give an item with those two properties set.
        /// </summary>
        public IList<T> ConvertLogAnalyticsRspToDtoList<T>(GetLogAnalyticsDataByQueryRsp logRsp) where T : class, new()
        {
            IList<T> retVal = new List<T>();

            if (!logRsp.Tables.Any())
            {
                return retVal;
            }

            IList<LogAnalyticsDataColumn> columns = logRsp.Tables?[0]?.columns;
            List<List<string>> rows = logRsp.Tables?[0]?.rows;

            if (columns == null || !columns.Any() || rows == null || !rows.Any())
            {
                return retVal;
            }

            foreach (List<string> row in rows)
            {
                T item = new T();
                for (int i = 0; i < row.Count; i++)
                {
                    // GetProperty with only a name matches case-sensitively, so column names must
                    // match property names exactly.
                    PropertyInfo prop = item.GetType().GetProperty(columns[i].name);
                    if (prop != null)
                    {
                        prop.SetValue(item, row[i]);
                    }
                }
                retVal.Add(item);
            }

            return retVal;
        }
        /// <summary>
        /// Applies the log-backup policy to a job built from Log Analytics. It returns the same job
        /// instance, or null when given null.
        /// </summary>
        private BackupJob GetLogBackupSchedulePolicy(BackupJob backupJob, string jobDateTime, RsvBackupPolicyDto policyData)
        {
            if (backupJob == null)
            {
                return backupJob;
            }
            // If Rsv Policy does not have subprotectionpolicy for logs - we assume default log policy
            if (policyData == null || (policyData?.properties?.subProtectionPolicy == null ||
                !policyData.properties.subProtectionPolicy.Exists(x => x.policyType.Equals("Log"))))
            {
                // When the vault policy exists but has no "Log" sub-policy, its name is still
                // kept; only the type and schedule fall back to "LogSchedulePolicy".
                backupJob.PolicyName = policyData?.name ?? "LogSchedulePolicy";
                backupJob.PolicyType = "LogSchedulePolicy";
                backupJob.ScheduleName = "LogSchedulePolicy";
            }
            else
            {
                // The first sub-policy of type "Log" supplies the schedule text and the policy
                // type. Expiration is derived from its retention relative to the job start, but
                // only when a start time string is present.
                Subprotectionpolicy subProtectionPolicy = policyData.properties.subProtectionPolicy
                        .Where(x => x.policyType.Equals("Log")).FirstOrDefault();

                backupJob.PolicyName = policyData?.name ?? "LogSchedulePolicy";
                backupJob.PolicyType = subProtectionPolicy?.policyType ?? "LogSchedulePolicy";
                backupJob.ScheduleName = subProtectionPolicy.schedulePolicy.GetSchedule();

                if (!string.IsNullOrEmpty(jobDateTime))
                {
                    backupJob.ExpirationDate = subProtectionPolicy.retentionPolicy.GetExpirationTime(jobDateTime);
                }
            }

            return backupJob;
        }
        /// <summary>
        /// Maps Log Analytics job rows. Rows with JobOperationSubType "Log" go through the
        /// transaction-log mapper, which may rename SQL clients. All other rows go through the
        /// general mapper. Both mappers look up the protected item and policy for the job.
        /// </summary>
        public IList<BackupJob> MapAzureLogJobsToSelrifenJobs(IList<LogAnalyticsAzureBackupJobsDto> inputCollection,
            IList<AzureBackupProtectedItemDto> allProtectedItems, List<RsvBackupPolicyDto> policies,
            ConcurrentBag<SqlClientChanged> sqlClientsChanged, Dictionary<string, BackupSecurityInfo> vaultSecurityCache)
        {
            IList<BackupJob> backupJobs = new List<BackupJob>();
            if (inputCollection == null)
            {
                return backupJobs;
            }
            foreach (LogAnalyticsAzureBackupJobsDto azureJob in inputCollection)
            {
                BackupJob backupJob = null;
                if (azureJob.JobOperationSubType == "Log")
                {
                    backupJob = MapAzureRsvFromLaTransactionLogJobToSelrifenJob(azureJob, sqlClientsChanged, policies, allProtectedItems);
                }
                else
                {
                    backupJob = MapAzureRsvFromLaJobToSelrifenJob(azureJob, policies, allProtectedItems);
                }

                if (backupJob != null)
                {
                    BackupSecurityInfo backupSecurityInfo = null;

                    // The vault name is trimmed before the cache lookup. Only Encrypted is copied
                    // from the cached entry and Immutable is forced to null, so these jobs can get
                    // an "Encrypted" extension but never an "Immutable" one.
                    if (!string.IsNullOrWhiteSpace(azureJob.VaultName)
                        && vaultSecurityCache != null
                        && vaultSecurityCache.TryGetValue(azureJob.VaultName.Trim(), out BackupSecurityInfo cachedSecurityInfo))
                    {
                        backupSecurityInfo = new BackupSecurityInfo
                        {
                            Encrypted = cachedSecurityInfo.Encrypted,
                            Immutable = null
                        };
                    }

                    AddEncryptedAndImmutableValues(backupJob, backupSecurityInfo);

                    backupJobs.Add(backupJob);
                }
            }

            // Keys here are JobUniqueId values. Several rows with the same id collapse to the
            // first job seen in input order.
            return backupJobs.DistinctBy(x => x.Key).ToList();
        }

        /// <summary>
        /// Every file share becomes a client of the fixed AzureFileShare type. The contact is the
        /// subscription name, or "n/a" when that is empty.
        /// </summary>
        public IList<Client> MapFileSharesDtosToClients(IList<FileShareDto> FileShareDtos, string subscriptionName)
        {
            IList<Client> clients = new List<Client>();

            if (FileShareDtos == null)
            {
                return clients;
            }

            foreach (var fileShareDto in FileShareDtos)
            {
                // The canonical type is read with the ClientTypeMap indexer, which throws if the
                // map lacks the key. The protected-item mapper uses TryGetValue with an "Other"
                // fallback instead.
                Const.PropClientType bClientType = Const.PropClientType.AzureFileShare;

                clients.Add(new Client
                {
                    ClientName = fileShareDto.name,
                    Contact = string.IsNullOrEmpty(subscriptionName) ? "n/a" : subscriptionName,
                    ProprietaryClientType = bClientType.GetDescription(),
                    CanonicalClientType = Const.ClientTypeMap[bClientType].GetDescription()
                });
            }
            return clients;
        }
        /// <summary>
        /// The server's type and kind fields are stored as the client's OS and version.
        /// </summary>
        public IList<Client> MapMySqlServerDtosToClients(IList<MySqlServerDto> mySqlServerDtos, string subscriptionName)
        {
            IList<Client> clients = new List<Client>();

            if (mySqlServerDtos == null)
            {
                return clients;
            }

            foreach (MySqlServerDto dto in mySqlServerDtos)
            {
                clients.Add(new Client
                {
                    ClientName = dto.name,
                    ClientOs = dto.type,
                    ClientVersion = dto.kind,
                    Contact = string.IsNullOrEmpty(subscriptionName) ? "n/a" : subscriptionName,
                    ProprietaryClientType = Const.PropClientType.MySql.GetDescription(),
                    CanonicalClientType = Const.ClientTypeMap[Const.PropClientType.MySql].GetDescription()
                });
            }
            return clients;
        }
        /// <summary>
        /// Same shape as the MySQL mapper, but with the PostgreSQL client type.
        /// </summary>
        public IList<Client> MapPostgreSqlDtosToClients(IList<PostgresServerDto> postgresServerDtos, string subscriptionName)
        {
            IList<Client> clients = new List<Client>();

            if (postgresServerDtos == null)
            {
                return clients;
            }

            foreach (PostgresServerDto dto in postgresServerDtos)
            {
                clients.Add(new Client
                {
                    ClientName = dto.name,
                    ClientOs = dto.type,
                    ClientVersion = dto.kind,
                    Contact = string.IsNullOrEmpty(subscriptionName) ? "n/a" : subscriptionName,
                    ProprietaryClientType = Const.PropClientType.PostgreSQL.GetDescription(),
                    CanonicalClientType = Const.ClientTypeMap[Const.PropClientType.PostgreSQL].GetDescription()
                });
            }
            return clients;
        }

        /// <summary>
        /// The flag switches both the proprietary type and the canonical type between SQL managed
        /// instance and SQL Server for the whole list.
        /// </summary>
        public IList<Client> MapSqlServerDtosToClients(IList<ServerDto> SqlServerDtos, string subscriptionName, bool isManagedInstance = false)
        {
            IList<Client> clients = new List<Client>();

            if (SqlServerDtos == null)
            {
                return clients;
            }

            foreach (ServerDto dto in SqlServerDtos)
            {
                var bClientType = isManagedInstance ? Const.PropClientType.SQLManagedInstance : Const.PropClientType.SQLServer;

                clients.Add(new Client
                {
                    ClientName = dto.name,
                    ClientOs = dto.type,
                    ClientVersion = dto.kind,
                    Contact = string.IsNullOrEmpty(subscriptionName) ? "n/a" : subscriptionName,
                    ProprietaryClientType = bClientType.GetDescription(),
                    CanonicalClientType = Const.ClientTypeMap[bClientType].GetDescription()
                });
            }
            return clients;
        }

        /// <summary>
        /// Maps every web app to a CloudAppServices client. Null entries are not filtered.
        /// </summary>
        public IList<Client> MapWebAppsToClients(IList<AzureWebAppsDto> webAppsDtos, string subscriptionName)
        {
            if (webAppsDtos == null)
            {
                return new List<Client>();
            }

            return webAppsDtos.Select(azureWebAppsDto =>
                                  new Client
                                  {
                                      ClientName = azureWebAppsDto.name,
                                      ClientOs = azureWebAppsDto.type,
                                      ClientVersion = azureWebAppsDto.kind,
                                      Contact = string.IsNullOrEmpty(subscriptionName) ? "n/a" : subscriptionName,
                                      ProprietaryClientType = Const.PropClientType.CloudAppServices.GetDescription(),
                                      CanonicalClientType = Const.ClientTypeMap[Const.PropClientType.CloudAppServices].GetDescription()
                                  }).ToList();
        }

        /// <summary>
        /// Each inventory header has InventoryID 1 and the current UTC time. The pool, volume and
        /// image records built below also carry InventoryID 1, which matches them to these single
        /// headers.
        /// </summary>
        public IList<MediaPoolInventory> GetMediaPoolInventory()
        {
            return new List<MediaPoolInventory>
            {
                new MediaPoolInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow),
                    ServerName = BackupServerName,
                },
            };
        }

        public IList<MediaVolumeInventory> GetMediaVolumeInventory()
        {
            return new List<MediaVolumeInventory>
            {
                new MediaVolumeInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow),
                    ServerName = BackupServerName,
                },
            };
        }

        public IList<MediaImageInventory> GetMediaImageInventory()
        {
            return new List<MediaImageInventory>
            {
                new MediaImageInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow),
                    ServerName = BackupServerName,
                },
            };
        }

        /// <summary>
        /// Emits one pool record per vault pool that has protected data. An item qualifies when its
        /// used or total storage is positive, or when any disk's managedBy ends with the item's
        /// client name.
        /// </summary>
        public IList<MediaPoolInventoryRecord> MapMediaPoolInventoryRecords(IList<AzureBackupProtectedItemDto> azureProtectedItems, IList<AzureDiskDto> azureDisks)
        {
            var mediaPoolInventory = new List<MediaPoolInventoryRecord>();

            foreach (var backupProtectedItem in azureProtectedItems)
            {
                if (backupProtectedItem?.id == null)
                {
                    continue;
                }

                // On a null or non-numeric string, TryParse sets the out value to 0, so missing
                // sizes count as zero rather than failing.
                long.TryParse(backupProtectedItem.properties?.extendedInfo?.diskStorageUsedInBytes, out long diskStorageUsedInBytes);
                long.TryParse(backupProtectedItem.properties?.extendedInfo?.totalDiskStorageSizeInBytes, out long totalDiskStorageSizeInBytes);

                if (diskStorageUsedInBytes > 0 || totalDiskStorageSizeInBytes > 0 || azureDisks.Any(x => x.managedBy?.EndsWith(backupProtectedItem.BackupClientName) ?? false))
                {
                    mediaPoolInventory.Add(new MediaPoolInventoryRecord
                    {
                        InventoryID = 1,
                        PoolName = RecoveryServicesVaultName + "_" + backupProtectedItem.MediaPoolName,
                        TypeName = backupProtectedItem.type,
                        ProprietaryType = backupProtectedItem.properties?.backupManagementType ?? "Cloud collection",
                        CanonicalType = "Data Domain"
                    });
                }
            }

            // Many protected items share a pool, so records are reduced to the first one for each
            // PoolName.
            mediaPoolInventory = mediaPoolInventory.DistinctBy(x => x.PoolName).ToList();
            return mediaPoolInventory;
        }

        /// <summary>
        /// An item with a known storage size yields one volume named "&lt;pool&gt;_&lt;volume&gt;".
        /// Otherwise, each managed disk whose managedBy ends with the item's client name and whose
        /// size is positive yields its own volume named "&lt;pool&gt;_&lt;disk name&gt;", sized by
        /// the disk.
        /// </summary>
        public IList<MediaVolumeInventoryRecord> MapMediaVolumeInventoryRecords(IList<AzureBackupProtectedItemDto> azureProtectedItems, IList<AzureDiskDto> azureDisks)
        {
            var mediaVolumeInventory = new List<MediaVolumeInventoryRecord>();

            foreach (var backupProtectedItem in azureProtectedItems)
            {
                if (backupProtectedItem?.id == null)
                {
                    continue;
                }

                long.TryParse(backupProtectedItem.properties?.extendedInfo?.diskStorageUsedInBytes, out long diskStorageUsedInBytes);
                long.TryParse(backupProtectedItem.properties?.extendedInfo?.totalDiskStorageSizeInBytes, out long totalDiskStorageSizeInBytes);

                if (diskStorageUsedInBytes > 0 || totalDiskStorageSizeInBytes > 0)
                {
                    // The oldest recovery point serves as both allocation and creation date, and
                    // both stay null when it is absent.
                    var oldestRecoveryPoint = backupProtectedItem.properties?.extendedInfo?.oldestRecoveryPoint;
                    mediaVolumeInventory.Add(new MediaVolumeInventoryRecord
                    {
                        InventoryID = 1,
                        ByteCount = diskStorageUsedInBytes,
                        ByteCountPrecompression = diskStorageUsedInBytes,
                        Capacity = totalDiskStorageSizeInBytes,
                        AllocationDate = oldestRecoveryPoint != null ? SelrifenUtils.ToSelrifenDate(oldestRecoveryPoint) : null,
                        CreationDate = oldestRecoveryPoint != null ? SelrifenUtils.ToSelrifenDate(oldestRecoveryPoint) : null,
                        MediaServerName = BackupServerName,
                        PoolName = RecoveryServicesVaultName + "_" + backupProtectedItem.MediaPoolName,
                        Status = 4,
                        VolumeName = backupProtectedItem.MediaPoolName + "_" + backupProtectedItem.MediaVolumeName,
                        TypeName = backupProtectedItem.type
                    });
                }
                else
                {
                    // Matching is by suffix. A client name "vm1" therefore also matches a
                    // managedBy ending in "testvm1".
                    var matchingDisks =
                        azureDisks.Where(
                            x => x.managedBy?.EndsWith(backupProtectedItem.BackupClientName) ?? false)
                            .ToList();
                    if (matchingDisks != null && matchingDisks.Any())
                    {
                        foreach (var disk in matchingDisks)
                        {
                            long.TryParse(disk.properties?.diskSizeBytes, out long diskSizeBytes);
                            if (diskSizeBytes > 0)
                            {
                                var timeCreated = disk.properties?.timeCreated;
                                mediaVolumeInventory.Add(new MediaVolumeInventoryRecord
                                {
                                    InventoryID = 1,
                                    ByteCount = diskSizeBytes,
                                    ByteCountPrecompression = diskSizeBytes,
                                    Capacity = diskSizeBytes,
                                    AllocationDate = timeCreated != null ? SelrifenUtils.ToSelrifenDate(timeCreated) : null,
                                    CreationDate = timeCreated != null ? SelrifenUtils.ToSelrifenDate(timeCreated) : null,
                                    MediaServerName = BackupServerName,
                                    PoolName = RecoveryServicesVaultName + "_" + backupProtectedItem.MediaPoolName,
                                    Status = 4,
                                    VolumeName = backupProtectedItem.MediaPoolName + "_" + disk.name,
                                    TypeName = disk.type
                                });
                            }
                        }
                    }
                }
            }

            // Duplicate volume names, for example one disk matched by two items in the same pool,
            // keep only the first record.
            mediaVolumeInventory = mediaVolumeInventory.DistinctBy(x => x.VolumeName).ToList();
            return mediaVolumeInventory;
        }

        /// <summary>
        /// Produces one image record per client. The size is the item's used storage when positive;
        /// otherwise it is the sum of the sizes of the client's matching managed disks. The
        /// resource group is recorded as the media group.
        /// </summary>
        public IList<MediaImageInventoryRecord> MapMediaImageInventoryRecords(IList<AzureBackupProtectedItemDto> azureProtectedItems, IList<AzureDiskDto> azureDisks, string resourceGroupName)
        {
            var mediaImageInventory = new List<MediaImageInventoryRecord>();

            foreach (var backupProtectedItem in azureProtectedItems)
            {
                if (backupProtectedItem?.id == null)
                {
                    continue;
                }

                long.TryParse(backupProtectedItem.properties?.extendedInfo?.diskStorageUsedInBytes, out long diskStorageUsedInBytes);

                if (diskStorageUsedInBytes > 0)
                {
                    mediaImageInventory.Add(new MediaImageInventoryRecord
                    {
                        ClientName = backupProtectedItem.BackupClientName,
                        ByteCount = diskStorageUsedInBytes,
                        ByteCountDedup = diskStorageUsedInBytes,
                        ByteCountPrecompression = diskStorageUsedInBytes,
                        InventoryID = 1,
                        MediaServerName = BackupServerName,
                        PoolName = RecoveryServicesVaultName + "_" + backupProtectedItem.MediaPoolName,
                        MediaGroupName = resourceGroupName
                    });
                }
                else
                {
                    var matchingDisks =
                        azureDisks.Where(
                            x => x.managedBy?.EndsWith(backupProtectedItem.BackupClientName) ?? false)
                            .ToList();
                    if (matchingDisks != null && matchingDisks.Any())
                    {
                        // For example, matching disks of 137438953472 and 34359738368 bytes give
                        // 171798691840. Disks whose size does not parse add 0.
                        long diskSizeBytes = 0;
                        foreach(AzureDiskDto disk in matchingDisks)
                        {
                            long.TryParse(disk.properties?.diskSizeBytes, out long singleDiskSizeBytes);
                            diskSizeBytes += singleDiskSizeBytes;
                        }
                        if (diskSizeBytes > 0)
                        {
                            mediaImageInventory.Add(new MediaImageInventoryRecord
                            {
                                ClientName = backupProtectedItem.BackupClientName,
                                ByteCount = diskSizeBytes,
                                ByteCountDedup = diskSizeBytes,
                                ByteCountPrecompression = diskSizeBytes,
                                InventoryID = 1,
                                MediaServerName = BackupServerName,
                                PoolName = RecoveryServicesVaultName + "_" + backupProtectedItem.MediaPoolName,
                                MediaGroupName = resourceGroupName
                            });
                        }
                    }
                }
            }

            // Only the first record for each client name is kept.
            mediaImageInventory = mediaImageInventory.DistinctBy(x => x.ClientName).ToList();
            return mediaImageInventory;
        }
        #region Private methods

        /// <summary>
        /// Splits a friendly name of the form "target [client]" into EmbeddedTarget and
        /// EmbeddedClient. It creates the extended info and the property bag when they are missing.
        /// For example, "db1 [vm01]" gives target "db1" and client "vm01". It returns whether the
        /// name matched, and leaves the job untouched when it does not.
        /// </summary>
        private bool ParseClientAndTarget(AzureBackupJobDto jobDto)
        {
            if (!string.IsNullOrWhiteSpace(jobDto.properties?.entityFriendlyName))
            {
                // The pattern is greedy. In "a [b] [c]" the target becomes "a [b]" and the client
                // becomes "c".
                Match matchResult = entityFriendlyNameRegex.Match(jobDto.properties?.entityFriendlyName);

                if (matchResult != null && matchResult.Success)
                {
                    if (jobDto.properties.extendedInfo == null)
                    {
                        jobDto.properties.extendedInfo = new JobDetailsExtendedinfo { internalPropertyBag = new Internalpropertybag() };
                    }
                    else if (jobDto.properties.extendedInfo.internalPropertyBag == null)
                    {
                        jobDto.properties.extendedInfo.internalPropertyBag = new Internalpropertybag();
                    }

                    jobDto.properties.extendedInfo.internalPropertyBag.EmbeddedClient = matchResult.Groups["client"].Value.Trim();
                    jobDto.properties.extendedInfo.internalPropertyBag.EmbeddedTarget = matchResult.Groups["target"].Value.Trim();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches the protected item's policyId against the policy ids after trimming both and
        /// lowercasing both. It returns null when there are no policies or no policyId.
        /// </summary>
        private RsvBackupPolicyDto GetPolicyForProtectedItem(AzureBackupProtectedItemDto protItem, IList<RsvBackupPolicyDto> rsvBackupPolicies)
        {
            if ((rsvBackupPolicies?.Any() ?? false) && protItem?.properties?.policyId != null)
            {
                return rsvBackupPolicies.FirstOrDefault(x => x.id.Trim().ToLower() == protItem.properties.policyId.Trim().ToLower());
            }
            return null;
        }

        /// <summary>
        /// Finds the first SQL database protected item that has a server name and whose
        /// BackupClientName contains the given name, ignoring case. The warning is written only
        /// when the name is empty; a search that finds nothing returns null without logging.
        /// </summary>
        private AzureBackupProtectedItemDto GetProtectedItemByClientName(string jobClientName, IList<AzureBackupProtectedItemDto> protectedItemDtos)
        {
            if (!string.IsNullOrEmpty(jobClientName))
            {
                return protectedItemDtos.FirstOrDefault(x => x.properties?.workloadType == "SQLDataBase" &&
                                                            !string.IsNullOrEmpty(x.properties.serverName) &&
                                                            x.BackupClientName.Contains(jobClientName, StringComparison.OrdinalIgnoreCase));

            }
            Logger.LogWarn("GetProtectedItemByClientName: Can't find protected item for Log Job: with ClientName: "+ jobClientName);
            return null;
        }

        /// <summary>
        /// For SQL database jobs, the method first tries a protected item whose client name
        /// contains the parsed EmbeddedClient. It then tries one whose friendlyName begins the
        /// job's entityFriendlyName. For other workloads it accepts the first item matching by
        /// container name or by friendly name. Because FirstOrDefault is used throughout, the order
        /// of clientsDtos decides which item wins when several match.
        /// </summary>
        private AzureBackupProtectedItemDto GetBackupJobClientDto(AzureBackupJobDto jobDto, IList<AzureBackupProtectedItemDto> clientsDtos)
        {
            AzureBackupProtectedItemDto clientDto = null;

            if (jobDto.properties?.workloadType == "SQLDataBase")
            {
                //Try to find clientsDto by embeded clientName
                if (!string.IsNullOrEmpty(jobDto.properties?.extendedInfo?.internalPropertyBag?.EmbeddedClient))
                {
                    clientDto = clientsDtos.FirstOrDefault(x => x.properties?.workloadType == "SQLDataBase" &&
                                                            !string.IsNullOrEmpty(x.properties.serverName) &&
                                                            x.BackupClientName.Contains(jobDto.properties?.extendedInfo?.internalPropertyBag?.EmbeddedClient, StringComparison.OrdinalIgnoreCase));
                }
                //Try to find clientsDto by startsWith
                if (clientDto == null)
                {
                    // This fallback serves jobs whose friendly name did not parse. For example, an
                    // item named "db1" matches a job named "db1 on vm01".
                    clientDto = clientsDtos.FirstOrDefault(x => x.properties?.workloadType == "SQLDataBase" &&
                                                            !string.IsNullOrEmpty(x.properties.serverName) &&

                                                            jobDto.properties.entityFriendlyName.StartsWith(x.properties.friendlyName));
                }
            }
            else
            {
                //Here we have job from AzureBlob, AzureFile shares, AzureIaasVm.
                clientDto = clientsDtos.FirstOrDefault(x => (x.properties?.containerName != null &&
                                                               (x.properties.containerName == (jobDto.properties?.extendedInfo?.propertyBag?.ProtectedServerName ?? jobDto.properties?.entityFriendlyName) ||
                                                                x.properties.containerName.Equals(jobDto.properties?.containerName, StringComparison.OrdinalIgnoreCase))) ||

                                                            (x.properties?.friendlyName != null &&
                                                               x.properties.friendlyName.Equals(jobDto.properties?.entityFriendlyName, StringComparison.OrdinalIgnoreCase)) ||
                                                            (x.properties?.friendlyName != null &&
                                                               x.properties.friendlyName.Equals(jobDto.properties?.extendedInfo?.internalPropertyBag?.EmbeddedClient, StringComparison.OrdinalIgnoreCase)));
            }

            if (clientDto == null)
            { 
                Logger.LogWarn("Can't find clientDto for Job: " + jobDto.id + " with entityFriendlyName: " + jobDto.properties?.entityFriendlyName);
            }

            return clientDto;
        }

        /// <summary>
        /// Compares the VM id with the protected item's virtualMachineId by lowercasing both. The
        /// caller checks that the protected item's id is not null.
        /// </summary>
        private GraphVirtualMachineDataDto GetBackupJobVirtualMachineDto(AzureBackupProtectedItemDto protectedVmDto, IList<GraphVirtualMachineDataDto> virtualMachinesDtos)
        {
            return virtualMachinesDtos.FirstOrDefault(x => x.id.ToLower() == protectedVmDto.properties.virtualMachineId.ToLower());
        }

        /// <summary>
        /// Starts from the protected item's friendly name. When the job lists tasks whose ids begin
        /// with "Backup of ", it instead joins their names. For example, tasks "Backup of share1"
        /// and "Backup of share2" give "share1, share2".
        /// </summary>
        private string GetTargetName(AzureBackupJobDto azureJob, AzureBackupProtectedItemDto clientDto)
        {
            var result = clientDto?.properties?.friendlyName;

            List<Taskslist> backupJobsTaskList = azureJob?.properties?.extendedInfo?.tasksList?.Where(x => x.taskId.StartsWith("Backup of "))?.ToList();
            if(backupJobsTaskList == null)
                backupJobsTaskList = new List<Taskslist>();

            if (backupJobsTaskList != null && backupJobsTaskList.Any())
            {
                result = String.Join(", ", backupJobsTaskList.Select(x => x.taskId.Replace("Backup of ", "")));
            }

            return result;
        }
        /// <summary>
        /// The workload type string is parsed into the client type enum; when parsing fails, wType
        /// keeps the enum's default value. A parent type naming a SQL availability group overrides
        /// the parsed type. A type missing from ClientTypeMap gets the canonical type Other.
        /// </summary>
        private Client MapAzureBackupProtectedItemToClient(AzureBackupProtectedItemDto item, string subscriptionName)
        {
            Enum.TryParse(item.properties.workloadType, out Const.PropClientType wType);
            if (item.properties.parentType?.ToLower()?.Contains("AzureVmWorkloadSQLAvailabilityGroup", StringComparison.InvariantCultureIgnoreCase) == true)
            {
                wType = Const.PropClientType.SqlAgInAzureVM;
            }

            var client = new Client
            {
                ClientName = item.BackupClientName,
                Contact = string.IsNullOrEmpty(subscriptionName) ? "n/a" : subscriptionName,
                ProprietaryClientType = wType.GetDescription()
            };
            if (!Const.ClientTypeMap.TryGetValue(wType, out Const.CanClientType canonicalClientType))
            {
                canonicalClientType = Const.CanClientType.Other;
            }
            client.CanonicalClientType = canonicalClientType.GetDescription();

            return client;
        }

        /// <summary>
        /// Every resource is treated as a VM client.
        /// </summary>
        private Client MapAzureVmResourceToClient(AzureResourceDto item, string subscriptionName)
        {
            return new Client
            {
                ClientName = item.name,
                Contact = string.IsNullOrEmpty(subscriptionName) ? "n/a" : subscriptionName,
                ProprietaryClientType = Const.PropClientType.VM.GetDescription(),
                CanonicalClientType = Const.ClientTypeMap[Const.PropClientType.VM].GetDescription()
            };
        }

        private InProgressBackupJob MapBackupJobToInProgressBackupJob(BackupJob bj)
        {
            // Copies the job's identity, level and sizes. BackupDurationSeconds is the elapsed
            // time from the job start to now: the difference of the two Selrifen dates divided by
            // 1000.
            var inProgressJob = new InProgressBackupJob()
            {
                Key = bj.Key,
                ClientName = bj.ClientName,
                Description = bj.Description,
                PolicyName = bj.PolicyName,
                ExpirationDate = bj.ExpirationDate,
                TargetName = bj.TargetName,
                ScheduleName = bj.ScheduleName,
                CanonicalType = bj.CanonicalType,
                ProprietaryType = bj.ProprietaryType,
                ByteCount = bj.ByteCount,
                FileCount = bj.FileCount,
                StartDateTime = bj.StartDate,
                QueuedDateTime = bj.QueuedDate,
                BackupDurationSeconds = (SelrifenUtils.ToSelrifenDate(DateTime.Now) - bj.StartDate) / 1000,
                LevelCode = bj.LevelCode,
                CanonicalLevel = bj.CanonicalLevel,
                ProprietaryLevel = bj.LevelName
            };
            return inProgressJob;
        }

        /// <summary>
        /// Builds a job from a REST-API job in fixed steps. Identity and names come first, then the
        /// policy, schedule and expiration, then on-demand and web-app overrides. After that come
        /// sizes, level and groups, then SQL, VM and storage adjustments, and finally events and
        /// security extensions. Later steps overwrite earlier ones, so the order decides which name
        /// or policy ends up in the result. It returns null only when the job has no properties.
        /// </summary>
        private BackupJob MapAzureJobToSelrifenJob(AzureBackupJobDto azureJob, 
            AzureBackupProtectedItemDto clientDto, 
            GraphVirtualMachineDataDto virtualMachineDto, 
            RsvBackupPolicyDto policyData, 
            ConcurrentBag<SqlClientChanged> sqlClientsChanged,
            BackupSecurityInfo backupSecurityInfo)
        {
            if (azureJob?.properties == null)
            {
                return null;
            }
            // The key is a new Guid on every call, so the same Azure job gets a different key on
            // each run. The client is the protected item's name, then the parsed client, then the
            // friendly name, then the container name. The target is tried in this order: VM
            // computer name, parsed target, task list or item friendly name, and finally the job's
            // friendly name.
            var bj = new BackupJob()
            {
                Key = Guid.NewGuid().ToString(),
                ClientName = clientDto?.BackupClientName ?? azureJob.properties?.extendedInfo?.internalPropertyBag?.EmbeddedClient ?? azureJob.properties.entityFriendlyName ?? azureJob.properties.containerName,
                Description = azureJob.name,
                TargetName = virtualMachineDto?.properties?.extended?.instanceView?.computerName ?? //Check virtual machine has OSProfile.ComputerName
                             virtualMachineDto?.properties?.osProfile?.computerName ??
                             azureJob.properties?.extendedInfo?.internalPropertyBag?.EmbeddedTarget ??
                             GetTargetName(azureJob, clientDto) ?? // In case of Azure Storage (File share), this is used
                             azureJob.properties.entityFriendlyName,
                StartDate = SelrifenUtils.ToSelrifenDate(azureJob.properties.startTime),
                QueuedDate = SelrifenUtils.ToSelrifenDate(azureJob.properties.startTime),
                CanonicalType = "Azure Cloud",
                ProprietaryType = "Azure Cloud",
                PolicyName = "n/a",
                ScheduleName = "n/a"
            };

            // Without a policy, the "n/a" policy and schedule defaults stay in place and no
            // expiration is set, except for the later web-app and on-demand overrides.
            if (policyData != null)
            {
                bj.PolicyType = policyData.properties?.schedulePolicy?.schedulePolicyType ?? string.Empty;
                bj.PolicyName = policyData?.name ?? string.Empty;

                if (policyData.properties?.schedulePolicy != null)
                {
                    bj.ScheduleName = policyData.properties.schedulePolicy.GetSchedule();
                }

                if (policyData.properties?.retentionPolicy != null)
                {
                    bj.ExpirationDate = policyData.properties.retentionPolicy.GetExpirationTime(azureJob.properties.startTime);
                }

                //if we can not found schedule name, but have policy (for example availabilty group), lets search this policy one more time
                if (string.IsNullOrEmpty(bj.ScheduleName) || bj.ScheduleName.Contains("n/a") && policyData != null && policyData.properties?.subProtectionPolicy?.Any() == true && policyData.properties.subProtectionPolicy.Exists(x => azureJob.properties.operation.Contains(x.policyType, StringComparison.OrdinalIgnoreCase)))
                {
                    // This picks the first sub-policy whose type appears in the operation text;
                    // for example, type "Full" matches operation "Backup (Full)". Its expiration
                    // is used only if the main retention policy gave none.
                    var subProtectionPolicy = policyData.properties.subProtectionPolicy
                        .Where(x => azureJob.properties.operation.Contains(x.policyType, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                    bj.PolicyType = subProtectionPolicy?.policyType ?? string.Empty;
                    bj.ScheduleName = subProtectionPolicy?.schedulePolicy?.GetSchedule() ?? "n/a";

                    if (subProtectionPolicy?.retentionPolicy != null)
                    {
                        if (!bj.ExpirationDate.HasValue)
                            bj.ExpirationDate = subProtectionPolicy.retentionPolicy.GetExpirationTime(azureJob.properties.startTime);
                    }
                }

                // For Azure Storage jobs whose policy carries vault retention, expiration is
                // computed from the vault retention, the job start and the schedule's run
                // frequency. This is a last resort after both retention sources above.
                if (!bj.ExpirationDate.HasValue)
                {
                    if (azureJob.IsAzureStorage() && policyData.HasVaultPolicy())
                    {
                        bj.ExpirationDate = policyData.properties.vaultRetentionPolicy.vaultRetention
                            .GetVaultExpirationTime(azureJob.properties.startTime, policyData.properties?.schedulePolicy?.scheduleRunFrequency);
                    }
                }
            }

            //There is backupjob without policy - on demand - weekly in last week of year, last naked or efs storage backup...
            if (azureJob.properties?.isUserTriggered == true)
            {
                // Checked after the policy handling, so a user-triggered job is labelled "On
                // Demand" even when it has a policy.
                bj.PolicyName = "On Demand";
                bj.ScheduleName = "On Demand";
            }

            // Duration is set only when the end time converts. A running job therefore keeps its
            // duration unset.
            var selrifenEndDate = SelrifenUtils.ToDotNetDate(azureJob.properties.endTime);
            if (selrifenEndDate != null)
            {
                bj.JobDuration = SelrifenUtils.ToSelrifenDate(selrifenEndDate) - bj.StartDate;
            }

            // Only jobs with no matched protected item can be web-app jobs. For these, client and
            // target become the app name and blob name, while schedule, policy and expiration come
            // from the web-app helpers on the job.
            if (clientDto == null)
            {
                var webAppName = string.Empty;
                var blobName = string.Empty;

                if (!string.IsNullOrEmpty(azureJob?.properties?.webAppsName))
                {
                    webAppName = azureJob.properties.webAppsName;
                }
                if (!string.IsNullOrEmpty(azureJob?.properties?.blobName))
                {
                    blobName = azureJob.properties.blobName;
                }

                if (azureJob.IsWebAppJob())
                {
                    bj.ClientName = webAppName;
                    bj.TargetName = blobName;
                    bj.ScheduleName = azureJob.GetWebAppBackupSchedule() ?? "n/a";
                    bj.PolicyName = azureJob.IsWebAppBackupJob() ? "Custom" : (azureJob.IsWebAppSnapshotJob() ? "Automatic" : "n/a");
                    bj.PolicyType = string.IsNullOrEmpty(bj.PolicyType) ? "Azure WebApp" : bj.PolicyType;
                    bj.ExpirationDate = azureJob.GetWebAppExpirationDate();
                    CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "Application Backup");
                }
            }

            // An empty target falls back to the client name. This covers a web-app job without a
            // blob name.
            if (string.IsNullOrEmpty(bj.TargetName))
            {
                bj.TargetName = bj.ClientName;
            }

            // A target ending in ".zip" is an archive name rather than a protected object, so the
            // client name replaces it.
            if (bj.TargetName?.Trim().EndsWith(".zip") ?? false)
            {
                bj.TargetName = bj.ClientName;
            }

            // When the size is 0, the reported BackupSize text is used. For example, "500 MB"
            // gives 524288000 bytes.
            if (azureJob.properties?.sizeInBytes != 0)
            {
                bj.ByteCount = azureJob.properties.sizeInBytes;
            }
            else
            {
                bj.ByteCount = GetBytesCountFromBackupSizeString(azureJob.properties.extendedInfo?.propertyBag?.BackupSize);
            }

            bj.BytesProtected = bj.ByteCount;
            bj.BytesBackedUp = bj.ByteCount;
            bj.FileCount = -1;

            // The level is looked up from the most specific key to the least. For example, "Backup
            // (Full)", "AzureWorkloadJob" and "SQLDataBase" hit "Backup
            // (Full)_AzureWorkloadJob_SQLDataBase" (Full, code 0). "Backup (Log)" with the same
            // types misses both compound keys and falls to "Backup (Log)" (Transaction Log, code
            // -1). An operation found nowhere gets the "Other" entry with the operation as its
            // level name.
            if (!BackupLevelNameMap.TryGetValue((azureJob.properties.operation + "_" + azureJob.properties.jobType + "_" + azureJob.properties.workloadType), out Level lvl) &&
                !BackupLevelNameMap.TryGetValue((azureJob.properties.operation + "_" + azureJob.properties.jobType), out lvl))
            {
                if (!BackupLevelNameMap.TryGetValue(azureJob.properties.operation ?? "", out lvl))
                {
                    lvl = BackupLevelNameMap["Other"];
                    lvl.LevelName = azureJob.properties.operation;
                }
            }
            PopulateLevelInfo(bj, lvl);

            // The group session is "RG: " plus the resource group parsed from the job id. The
            // group name takes the resource group only for web-app jobs, and may be replaced just
            // below.
            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            if (!string.IsNullOrEmpty(GetResourceGroupFromResourceId(azureJob.id)))
            {
                bj.GroupSession = "RG: " + GetResourceGroupFromResourceId(azureJob.id);
                bj.GroupName = azureJob.IsWebAppJob() ? GetResourceGroupFromResourceId(azureJob.id) : string.Empty;
            }
            else
            {
                bj.GroupSession = "n/a";
            }
            bj.RemediationUrl = azureJob.RemediateUrl;
            //set group name from rsv2.0 api vaultName
            if (!string.IsNullOrEmpty(RecoveryServicesVaultName))
            {
                // With a vault name set, every job's group becomes "RSV: " plus the lowercased
                // vault name, overriding the web-app resource group.
                var rsvName = RecoveryServicesVaultName.ToLower();
                bj.GroupName = GetRsvJobGroupName(rsvName);
            }
            else
            {
                // Without a vault name, an existing group name is kept. Otherwise the container
                // name is used, or the job type when there is no container.
                bj.GroupName = string.IsNullOrEmpty(bj.GroupName) ? azureJob.properties.containerName ?? azureJob.properties.jobType : bj.GroupName;
            }


            //Additional workarounds
            if (azureJob.properties.workloadType == "SQLDataBase")
            {
                // SQL database jobs are renamed only when the protected item has a server name, a
                // parent name and a friendly name. Every SQL job, renamed or not, gets a "SQL
                // Backup" default policy type and the MSSQL backup type.
                if (clientDto != null)
                {
                    if (!string.IsNullOrEmpty(clientDto?.properties?.serverName) && !string.IsNullOrEmpty(clientDto.properties.parentName) && !string.IsNullOrEmpty(clientDto.properties.friendlyName))
                    {
                        var targetFriendlyName = bj.TargetName;
                        // For an availability group, the client becomes the lowercased group
                        // (parent) name and the target is left as it was.
                        if (clientDto?.properties?.parentType?.ToLower()?.Contains("AzureVmWorkloadSQLAvailabilityGroup", StringComparison.InvariantCultureIgnoreCase) == true)
                        {
                            bj.ClientName = clientDto.properties.parentName.ToLower();
                        }
                        else
                        {
                            var oldClientName = bj.ClientName;

                            // For a standalone instance, the client becomes the lowercased parsed
                            // client or server name.
                            bj.ClientName = (azureJob.properties.extendedInfo?.internalPropertyBag?.EmbeddedClient ?? clientDto.properties.serverName ?? "").ToLower();

                            if (!string.IsNullOrEmpty(clientDto?.properties?.parentName))
                            {
                                // The target becomes the instance (parent) name, and the database
                                // name is appended when it is not already part of it. For example,
                                // parent "MSSQLSERVER" and target "db1" give "MSSQLSERVER\db1".
                                bj.TargetName = clientDto.properties.parentName;
                            }
    
                            if (!bj.TargetName.Contains(targetFriendlyName, StringComparison.OrdinalIgnoreCase))
                            {
                                bj.TargetName += @"\" + targetFriendlyName;
                            }

                            // Each old client name is recorded once. A caller can then move data
                            // from the old name to the new one; for example, "db1 [vm01]" style
                            // names end up under "vm01".
                            if (oldClientName != bj.ClientName && sqlClientsChanged != null)
                            {
                                if (sqlClientsChanged.Count(x => x.OldClientName.Equals(oldClientName)) == 0)
                                {
                                    sqlClientsChanged.Add(new SqlClientChanged
                                    {
                                        OldClientName = oldClientName,
                                        NewClientName = bj.ClientName
                                    });
                                }
                            }
                        }
                    }
                }
                bj.PolicyType = string.IsNullOrEmpty(bj.PolicyType) ? "SQL Backup" : bj.PolicyType;
                CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "MSSQL Backup");
            }

            // VM jobs get the "VM Backup" policy type only when none is set, and always get the
            // "VM Image" backup type.
            if (azureJob.properties.backupManagementType?.Contains("IaaSVM", StringComparison.InvariantCultureIgnoreCase) == true)
            {
                bj.PolicyType = string.IsNullOrEmpty(bj.PolicyType) ? "VM Backup" : bj.PolicyType;
                CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "VM Image");
            }

            // Storage jobs also replace the "RG: " group session with the storage account, so they
            // are grouped by account.
            if (azureJob.properties.backupManagementType?.Contains("AzureStorage", StringComparison.InvariantCultureIgnoreCase) == true)
            {
                bj.PolicyType = string.IsNullOrEmpty(bj.PolicyType) ? "File Backup" : bj.PolicyType;
                CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "File Backup");
                bj.GroupSession = "SA: " + azureJob.properties.storageAccountName;
            }

            // Events come last so that they see the final duration and start date. Security
            // extensions are added only when info was found.
            AddJobMessages(bj, azureJob);
            AddEncryptedAndImmutableValues(bj, backupSecurityInfo);

            return bj;
        }

        /// <summary>
        /// Builds a job from a Log Analytics row. The key is the JobUniqueId, and client and target
        /// are taken from the ';'-separated container and item ids. It returns null only for a null
        /// row.
        /// </summary>
        private BackupJob MapAzureRsvFromLaJobToSelrifenJob(LogAnalyticsAzureBackupJobsDto azureJob, List<RsvBackupPolicyDto> policies,
            IList<AzureBackupProtectedItemDto> allProtectedItems)
        {
            if (azureJob == null)
            {
                return null;
            }
            var bj = new BackupJob()
            {
                Key = azureJob.JobUniqueId
            };

            // For example, ProtectedContainerUniqueId "a;b;vm01" gives "vm01", and
            // BackupItemUniqueId "x;vm01;inst;db1" gives target "db1".
            var clientUniqueId = GetLastContainerName(azureJob.ProtectedContainerUniqueId, ';');

            bj.ClientName = clientUniqueId;
            bj.TargetName = GetLastContainerName(azureJob.BackupItemUniqueId, ';');
            bj.Description = bj.Comment = azureJob.JobUniqueId;

            // When client and target differ, the segment before the target is joined in unless it
            // equals the client. In the example above the client becomes "vm01\inst"; with item
            // "x;vm01;db1" it stays "vm01".
            if (bj.ClientName.ToLower() != bj.TargetName.ToLower())
            {
                var preLastContainerName = GetPreLastContainerName(azureJob.BackupItemUniqueId);
                if (clientUniqueId.ToLower() != preLastContainerName.ToLower())
                {
                    bj.ClientName = clientUniqueId + @"\" + preLastContainerName;
                }
                else
                {
                    bj.ClientName = clientUniqueId;
                }
            }

            // A Guid-shaped container id carries no readable name, so the segment before the
            // target replaces the client name entirely.
            if (Guid.TryParse(clientUniqueId, out _))
            {
                bj.ClientName = GetPreLastContainerName(azureJob.BackupItemUniqueId);
            }

            bj.CanonicalType = "Azure Cloud";
            bj.ProprietaryType = "Azure Cloud";

            bj.StartDate = SelrifenUtils.ToSelrifenDate(azureJob.JobStartDateTime);
            bj.QueuedDate = SelrifenUtils.ToSelrifenDate(azureJob.JobStartDateTime);
            // The cast happens before the multiplication, so fractions are dropped. For example,
            // 12.7 seconds become 12000 milliseconds.
            if (double.TryParse(azureJob.JobDurationInSecs, out double jobDurationInSecs))
            {
                bj.JobDuration = (long)jobDurationInSecs * 1000;
            }

            if (bj.TargetName?.Trim().EndsWith(".zip") ?? false)
            {
                bj.TargetName = bj.ClientName;
            }

            //For job where DataTransferredInMB is not set - ByteCount should be -1 (not 0).
            if (double.TryParse(azureJob.DataTransferredInMB, out double dataTransferedInMB))
            {
                // The megabyte figure is converted to bytes. For example, 1.5 gives 1572864.
                bj.ByteCount = Convert.ToInt64(dataTransferedInMB * 1024d * 1024d);
            } else
            {
                bj.ByteCount = -1;
            }

            bj.BytesProtected = bj.ByteCount;
            bj.BytesBackedUp = bj.ByteCount;
            bj.FileCount = -1;

            // The key is operation and sub type joined by "_". For example, "Backup" and "Full"
            // give "Backup_Full" (Full, code 0). An unknown pair gets "Other" with a level name
            // such as "Full Backup".
            if (!BackupLevelNameMap.TryGetValue((azureJob.JobOperation + "_" + azureJob.JobOperationSubType), out Level lvl))
            {
                lvl = BackupLevelNameMap["Other"];
                lvl.LevelName = azureJob.JobOperationSubType + " " + azureJob.JobOperation;
            }
            PopulateLevelInfo(bj, lvl);

            bj.RemediationUrl = azureJob.RemediateUrl;

            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            // The log category is only a provisional group name. SetGroupNameToLogBackupJob
            // overwrites it whenever the resource id yields a vault name.
            bj.GroupName = azureJob.Category;
            var resourceGroupFromResourceId = GetResourceGroupFromResourceId(azureJob.ResourceId);
            if (!string.IsNullOrEmpty(resourceGroupFromResourceId))
            {
                bj.GroupSession = "RG: " + resourceGroupFromResourceId;
            }
            else
            {
                bj.GroupSession = "n/a";
            }

            //set group name from log analytics
            SetGroupNameToLogBackupJob(azureJob, bj);

            // The lookup uses the final client name computed above. A name that does not occur
            // inside any SQL database item's client name finds no item and therefore no policy.
            var protectedItem = GetProtectedItemByClientName(bj.ClientName, allProtectedItems);
            var policyData = GetPolicyForProtectedItem(protectedItem, policies);

            // Applies the log-style policy to every non-log job as well. Without a policy, these
            // jobs get "LogSchedulePolicy" names.
            bj = GetLogBackupSchedulePolicy(bj, azureJob.JobStartDateTime, policyData);

            // The VM case forces the "VM Backup" policy type. Every other management type is
            // tagged as an MSSQL backup.
            if (azureJob.BackupManagementType.Contains("IaaSVM", StringComparison.InvariantCultureIgnoreCase))
            {
                bj.PolicyType = "VM Backup";
                CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "VM Image");
            }
            else
            {
                CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "MSSQL Backup");
            }

            AddJobMessages(bj, azureJob);

            return bj;
        }

        /// <summary>
        /// Takes the text after the last '/'. For example, ".../vaults/vault1" gives "vault1", and
        /// an id without '/' is returned whole.
        /// </summary>
        private string GetServiceVaultName(string resourceId)
        {
            return GetLastContainerName(resourceId, '/');
        }

        /// <summary>
        /// An empty resource id gives an empty name, which leaves the existing group name in place.
        /// </summary>
        private void SetGroupNameToLogBackupJob(LogAnalyticsAzureBackupJobsDto azureJob, BackupJob selrifenJob)
        {
            //Resource ID = Subscription / ResourceGroupName / ResourceProviders / Microsoft.RecoveryServices / Vaults / ServiceVaultName 
            var rsvName = GetServiceVaultName(azureJob.ResourceId);
            if (!string.IsNullOrEmpty(rsvName))
            {
                selrifenJob.GroupName = GetRsvJobGroupName(rsvName.ToLower());
            }
        }

        /// <summary>
        /// Shared by both job sources, so REST and Log Analytics jobs of one vault land in the same
        /// group. Callers pass the name already lowercased.
        /// </summary>
        private string GetRsvJobGroupName(string rsvName)
        {
            return "RSV: " + rsvName;
        }

        /// <summary>
        /// Builds a transaction-log job from a Log Analytics row. SQL instance jobs are renamed so
        /// the client is the container and the target is "instance\database", with the rename
        /// recorded in sqlClientsChanged. Policy lookup and log-policy handling follow the general
        /// mapper.
        /// </summary>
        private BackupJob MapAzureRsvFromLaTransactionLogJobToSelrifenJob(LogAnalyticsAzureBackupJobsDto azureJob, ConcurrentBag<SqlClientChanged> sqlClientsChanged, List<RsvBackupPolicyDto> policies,
            IList<AzureBackupProtectedItemDto> allProtectedItems)
        {
            if (azureJob == null)
            {
                return null;
            }
            var bj = new BackupJob()
            {
                Key = azureJob.JobUniqueId
            };

            var protectedContainerUniqueId = GetLastContainerName(azureJob.ProtectedContainerUniqueId, ';');

            bj.Description = bj.Comment = azureJob.JobUniqueId;

            bj.TargetName = GetLastContainerName(azureJob.BackupItemUniqueId, ';');

            // A Guid-shaped container id means the item segment before the database names the
            // client directly.
            if (Guid.TryParse(protectedContainerUniqueId, out Guid u1))
            {
                bj.ClientName = GetPreLastContainerName(azureJob.BackupItemUniqueId); //VM Name
            }
            else
            {
                // The old name rebuilds the "container\instance" form the general mapper would
                // produce, so the caller can relate both. For example, container "vm01" and item
                // "x;vm01;inst;db1" give old "vm01\inst", client "vm01" and target "inst\db1".
                var oldClientName = protectedContainerUniqueId + @"\" + GetPreLastContainerName(azureJob.BackupItemUniqueId);

                bj.ClientName = protectedContainerUniqueId?.ToLower();
                bj.TargetName = GetPreLastContainerName(azureJob.BackupItemUniqueId) + @"\" + bj.TargetName;
                bj.TargetName = bj.TargetName.ToLower();

                if (oldClientName != bj.ClientName && sqlClientsChanged != null)
                {
                    if (sqlClientsChanged.Count(x => x.OldClientName.Equals(oldClientName)) == 0)
                    {
                        sqlClientsChanged.Add(new SqlClientChanged
                        {
                            OldClientName = oldClientName,
                            NewClientName = bj.ClientName
                        });
                    } 
                }
            }
            bj.CanonicalType = "Azure Cloud";
            bj.ProprietaryType = "Azure Cloud";

            bj.StartDate = SelrifenUtils.ToSelrifenDate(azureJob.JobStartDateTime);
            bj.QueuedDate = SelrifenUtils.ToSelrifenDate(azureJob.JobStartDateTime);
            // As in the general mapper, the fractional seconds are dropped before converting to
            // milliseconds.
            if (double.TryParse(azureJob.JobDurationInSecs, out double jobDurationInSecs))
            {
                bj.JobDuration = (long)jobDurationInSecs * 1000;
            }

            //For job where DataTransferredInMB is not set - ByteCount should be -1 (not 0).
            bj.ByteCount = -1;
            // ByteCount stays -1 unless a number parses; otherwise megabytes are converted to
            // bytes.
            if (double.TryParse(azureJob.DataTransferredInMB, out double dataTransferedInMB))
            {
                bj.ByteCount = Convert.ToInt64(dataTransferedInMB * 1024d * 1024d);
            }

            bj.BytesProtected = bj.ByteCount;
            bj.BytesBackedUp = bj.ByteCount;
            bj.FileCount = -1;

            // A "Backup" / "Log" row resolves to "Backup_Log": Transaction Log, code -1, level
            // name "Backup (Log) Scheduled".
            if (!BackupLevelNameMap.TryGetValue((azureJob.JobOperation + "_" + azureJob.JobOperationSubType), out Level lvl))
            {
                lvl = BackupLevelNameMap["Other"];
                lvl.LevelName = azureJob.JobOperationSubType + " " + azureJob.JobOperation;
            }
            PopulateLevelInfo(bj, lvl);

            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            var resourceGroupFromResourceId = GetResourceGroupFromResourceId(azureJob.ResourceId);

            if (!string.IsNullOrEmpty(resourceGroupFromResourceId))
            {
                bj.GroupSession = "RG: " + resourceGroupFromResourceId;
            }
            else
            {
                bj.GroupSession = "n/a";
            }

            bj.RemediationUrl = azureJob.RemediateUrl;

            // Log jobs are always tagged as MSSQL backups, with no VM branch.
            CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "MSSQL Backup");


            //set group name from log analytics azure response
            SetGroupNameToLogBackupJob(azureJob, bj);

            //find policy for job
            var protectedItem = GetProtectedItemByClientName(bj.ClientName, allProtectedItems);

            var policyData = GetPolicyForProtectedItem(protectedItem, policies);

            // The client name used for the policy lookup is the lowercased one set above.
            bj = GetLogBackupSchedulePolicy(bj, azureJob.JobStartDateTime, policyData);

            AddJobMessages(bj, azureJob);

            return bj;
        }

        /// <summary>
        /// Returns the text after the last splitter, or the whole string when there is none. For
        /// example, "a;b;c" gives "c". Null or empty input gives an empty string.
        /// </summary>
        private string GetLastContainerName(string container, char splitter = ';')
        {
            if (string.IsNullOrEmpty(container))
            {
                return string.Empty;
            }

            int index = container.LastIndexOf(splitter);

            return container.Substring(index + 1);
        }
        /// <summary>
        /// Returns the segment before the last ';'. For example, "a;b;c" gives "b", "a;b" gives
        /// "a", and "c" gives an empty string.
        /// </summary>
        private string GetPreLastContainerName(string container)
        {
            if (string.IsNullOrEmpty(container))
            {
                return string.Empty;
            }

            //get last directory
            int lastDirectoryIndex = container.LastIndexOf(';');
            if (lastDirectoryIndex < 0)
            {
                return string.Empty;
            }
            string lastDirectoryContainer = container.Substring(0, lastDirectoryIndex);

            return GetLastContainerName(lastDirectoryContainer, ';');
        }

        /// <summary>
        /// Finds "/resourcegroups/" ignoring case and returns the next path segment. For example,
        /// "/subscriptions/s/resourceGroups/rg1/providers/p" gives "rg1". Without a '/' after the
        /// group name, the result is empty.
        /// </summary>
        private static string GetResourceGroupFromResourceId(string resourceId)
        {
            var resourceGroupApiPosition = resourceId.IndexOf("/resourcegroups/", StringComparison.CurrentCultureIgnoreCase);

            if (resourceGroupApiPosition != -1)
            {
                resourceGroupApiPosition += "/resourcegroups/".Length;
                int endPosition = resourceId.IndexOf('/', resourceGroupApiPosition);
                if (endPosition != -1)
                {
                    return resourceId.Substring(resourceGroupApiPosition, endPosition - resourceGroupApiPosition);
                }

            }
            return string.Empty;
        }
        #region LTR & PITR


        /// <summary>
        /// Builds one job per restore point. It requires properties, a policy, and an earliest
        /// restore date or a creation date. The start is the creation date, or the current time
        /// when there is none. Expiration is the start plus the policy's retention days.
        /// </summary>
        private BackupJob MapAzureRestorePointSQLToSelrifenJob(RestorePointDto restorePoint, RetentionPolicyDto retentionPolicy, string sqlServer, string sqlDb)
        {
            if (restorePoint?.properties == null || retentionPolicy == null ||
                (restorePoint.properties.earliestRestoreDate == null && restorePoint.properties.restorePointCreationDate == null))
            {
                return null;
            }

            BackupJob bj = new BackupJob()
            {
                Key = restorePoint.id
            };

            // DateTime.Parse throws on a creation date it cannot read.
            DateTime restorePointStartDate = DateTime.UtcNow;
            if (restorePoint.properties.restorePointCreationDate != null)
                restorePointStartDate = DateTime.Parse(restorePoint.properties.restorePointCreationDate);

            bj.StartDate = SelrifenUtils.ToSelrifenDate(restorePointStartDate);
            bj.ClientName = sqlServer;
            // Description and comment prefer the earliest restore date and fall back to the
            // creation date.
            bj.Description = restorePoint.properties.earliestRestoreDate != null ? restorePoint.properties.earliestRestoreDate : restorePoint.properties.restorePointCreationDate;
            bj.Comment = restorePoint.properties.earliestRestoreDate != null ? restorePoint.properties.earliestRestoreDate : restorePoint.properties.restorePointCreationDate;
            bj.TargetName = sqlDb;
            bj.CanonicalType = "Azure Cloud";
            bj.ProprietaryType = "Azure Cloud";

            bj.ScheduleName = "CONTINUOUS";
            bj.PolicyName = "PITR";
            bj.PolicyType = "PITR";

            if (retentionPolicy != null)
            {
                bj.PolicyName = retentionPolicy.GetPITRPolicy();
                if (retentionPolicy?.properties != null)
                {
                    bj.ExpirationDate = (long?)(SelrifenUtils.ToSelrifenDate(restorePointStartDate.AddDays(retentionPolicy.properties.retentionDays)));
                }
            }

            bj.ByteCount = -1;
            bj.BytesBackedUp = bj.ByteCount;
            bj.BytesProtected = bj.ByteCount;

            bj.QueuedDate = bj.StartDate;
            bj.JobDuration = 0;

            // The restore point type picks the level. "CONTINUOUS" gives Incremental with code -1,
            // "DISCRETE" gives Full with code -1, and anything else gives "Other".
            if (!BackupLevelNameMap.TryGetValue((restorePoint.properties.restorePointType ?? ""), out Level lvl))
            {
                lvl = BackupLevelNameMap["Other"];
                lvl.LevelName = "Other";
            }
            PopulateLevelInfo(bj, lvl);

            bj.GroupDate = bj.StartDate;
            // Each restore point forms its own group, named after the point.
            bj.GroupName = restorePoint.name;
            bj.GroupSession = bj.GroupName; //Restore point name
			
            AddJobMessage(bj, $"earliestRestoreDate: {bj.Description}", bj.StartDate);

            CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "MSSQL Backup");

            return bj;
        }

        /// <summary>
        /// Builds one job per long-term backup of a SQL database. Client and target are the given
        /// server and database names. Start and expiration come from the backup, and the first
        /// retention policy can refine the policy and schedule names.
        /// </summary>
        private BackupJob MapAzureLTRSqlBackupToSelrifenJob(SqlBackupDto azureBackup, RetentionPolicyDto retentionPolicy, string sqlServer, string sqlDb)
        {
            if (azureBackup?.properties == null)
            {
                return null;
            }

            BackupJob bj = new BackupJob()
            {
                Key = azureBackup.id,
                ClientName = sqlServer,
                Description = azureBackup.properties.backupTime,
                Comment = azureBackup.properties.backupTime,
                TargetName = sqlDb,
                CanonicalType = "Azure Cloud",
                ProprietaryType = "Azure Cloud",

                ScheduleName = "Weekly",
                PolicyName = "LTR",
                PolicyType = "LTR"
            };

            if (retentionPolicy != null)
            {
                bj.PolicyName = retentionPolicy.GetLTRPolicy(azureBackup.properties.backupExpirationTime, azureBackup.properties.backupTime);
                bj.ScheduleName = retentionPolicy.GetLTRSchedule(azureBackup.properties.backupExpirationTime, azureBackup.properties.backupTime);
            }

            bj.ByteCount = -1;
            bj.BytesBackedUp = bj.ByteCount;
            bj.BytesProtected = bj.ByteCount;

            bj.StartDate = SelrifenUtils.ToSelrifenDate(azureBackup.properties.backupTime);
            bj.ExpirationDate = SelrifenUtils.ToSelrifenDate(azureBackup.properties.backupExpirationTime);

            bj.QueuedDate = bj.StartDate;
            bj.JobDuration = 0;

            // Long-term backups are always recorded as Full with code 0.
            PopulateLevelInfo(bj, BackupLevelNameMap["Backup_Full"]);

            bj.GroupDate = bj.StartDate;
            bj.GroupName = azureBackup.name;
            bj.GroupSession = bj.GroupName;

            AddJobMessage(bj, $"backupTime: {bj.Description}", bj.StartDate);
            // The backup-time event is added before this check, and a job rejected here is
            // discarded together with it.
            if (bj.StartDate == null)
                return null;

            CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "MSSQL Backup");

            return bj;
        }
        #endregion

        /// <summary>
        /// Adds the retention days to the parsed start. For example, a start plus 7 days gives the
        /// expiration one week later. DateTime.Parse throws on an unreadable start.
        /// </summary>
        private long GetBackupExpirationDate(string startDate, int retentionDays)
        {
            var startLocalTime = DateTime.Parse(startDate);
            startLocalTime = startLocalTime.AddDays(retentionDays);
            return SelrifenUtils.ToSelrifenDate(startLocalTime);
        }

        /// <summary>
        /// Maps a short-term PostgreSQL backup. The key and group use the backup name, and client
        /// and target are the server name. Start is the completion time, and expiration is that
        /// time plus the server's retention days. It returns null when properties are missing or
        /// the start does not convert.
        /// </summary>
        private BackupJob MapAzurePostgresStrBackupToSelrifenJob(PostgresStrBackupDto postgresBackup, PostgresServerDto postgresServerDto)
        {
            if (postgresBackup?.properties == null)
            {
                return null;
            }

            BackupJob bj = new BackupJob()
            {
                Key = postgresBackup.name,
                ClientName = postgresServerDto.name,
                Description = postgresBackup.name,
                Comment = postgresBackup.name,
                TargetName = postgresServerDto.name,
                CanonicalType = "Azure Cloud",
                ProprietaryType = "Azure Cloud",

                ScheduleName = "n/a",
                PolicyName = "STR",
                PolicyType = "STR"
            };

            bj.ByteCount = -1;
            bj.BytesBackedUp = bj.ByteCount;
            bj.BytesProtected = bj.ByteCount;

            bj.StartDate = SelrifenUtils.ToSelrifenDate(postgresBackup.properties.completedTime);

            bj.QueuedDate = bj.StartDate;
            bj.JobDuration = 0;
            // Expiration is computed only when the completion time converted, which keeps
            // DateTime.Parse away from unusable input.
            if (postgresServerDto.properties?.backup != null && bj.StartDate != null)
            {
                bj.ExpirationDate = GetBackupExpirationDate(postgresBackup.properties.completedTime, postgresServerDto.properties.backup.backupRetentionDays);
            }

            PopulateLevelInfo(bj, BackupLevelNameMap["Backup_Full"]);

            bj.GroupDate = bj.StartDate;
            bj.GroupName = postgresBackup.name;
            bj.GroupSession = bj.GroupName;

            AddJobMessage(bj, $"backupTime: {bj.StartDate}", bj.StartDate);
            if (bj.StartDate == null)
                return null;

            CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "PostgreSQL Backup");

            return bj;
        }

        /// <summary>
        /// Maps a long-term PostgreSQL backup, skipping one still "Running" because it has no end
        /// time yet. Unlike the short-term mapper, it records the data source size and a real
        /// duration.
        /// </summary>
        private BackupJob MapAzurePostgresLtrBackupToSelrifenJob(PostgresLtrBackupDto postgresBackup, PostgresServerDto postgresServerDto)
        {
            if (postgresBackup?.properties == null || postgresBackup?.properties.status == "Running")
            {
                return null;
            }

            BackupJob bj = new BackupJob()
            {
                Key = postgresBackup.id,
                ClientName = postgresServerDto.name,
                Description = postgresBackup.name,
                Comment = postgresBackup.name,
                TargetName = postgresServerDto.name,
                CanonicalType = "Azure Cloud",
                ProprietaryType = "Azure Cloud",

                ScheduleName = "n/a",
                PolicyName = "LTR",
                PolicyType = "LTR"
            };

            bj.ByteCount = postgresBackup.properties.datasourceSizeInBytes;
            bj.BytesBackedUp = bj.ByteCount;
            bj.BytesProtected = bj.ByteCount;

            bj.StartDate = SelrifenUtils.ToSelrifenDate(postgresBackup.properties.startTime);
            // The duration is end minus start in Selrifen date units.
            bj.JobDuration = SelrifenUtils.ToSelrifenDate(postgresBackup.properties.endTime) - bj.StartDate;
            bj.QueuedDate = bj.StartDate;
            if (postgresServerDto.properties?.backup != null)
            {
                // This is not guarded by a start date check, so an unreadable start time makes
                // DateTime.Parse throw here.
                bj.ExpirationDate = GetBackupExpirationDate(postgresBackup.properties.startTime, postgresServerDto.properties.backup.backupRetentionDays);
            }

            PopulateLevelInfo(bj, BackupLevelNameMap["Backup_Full"]);

            bj.GroupDate = bj.StartDate;
            bj.GroupName = postgresBackup.name;
            bj.GroupSession = bj.GroupName;

            AddJobMessage(bj, $"backupTime: {bj.StartDate}", bj.StartDate);
            if (bj.StartDate == null)
                return null;

            CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "PostgreSQL Backup");

            return bj;
        }

        /// <summary>
        /// Maps a MySQL backup exactly like the short-term PostgreSQL mapper, including the
        /// completion time as start, retention from the server, and the "STR" policy.
        /// </summary>
        private BackupJob MapAzureMySqlBackupToSelrifenJob(MySqlBackupDto mySqlBackup, MySqlServerDto mySqlServer)
        {
            if (mySqlBackup?.properties == null)
            {
                return null;
            }

            BackupJob bj = new BackupJob()
            {
                Key = mySqlBackup.name,
                ClientName = mySqlServer.name,
                Description = mySqlBackup.name,
                Comment = mySqlBackup.name,
                TargetName = mySqlServer.name,
                CanonicalType = "Azure Cloud",
                ProprietaryType = "Azure Cloud",

                ScheduleName = "n/a",
                PolicyName = "STR",
                PolicyType = "STR"
            };

            bj.ByteCount = -1;
            bj.BytesBackedUp = bj.ByteCount;
            bj.BytesProtected = bj.ByteCount;

            bj.StartDate = SelrifenUtils.ToSelrifenDate(mySqlBackup.properties.completedTime);

            bj.QueuedDate = bj.StartDate;
            bj.JobDuration = 0;
            if (mySqlServer.properties?.backup != null && bj.StartDate != null)
            {
                bj.ExpirationDate = GetBackupExpirationDate(mySqlBackup.properties.completedTime, mySqlServer.properties.backup.backupRetentionDays);
            }

            PopulateLevelInfo(bj, BackupLevelNameMap["Backup_Full"]);

            bj.GroupDate = bj.StartDate;
            bj.GroupName = mySqlBackup.name;
            bj.GroupSession = bj.GroupName;

            AddJobMessage(bj, $"backupTime: {bj.StartDate}", bj.StartDate);
            if (bj.StartDate == null)
                return null;

            CommonPluginHelper.AddJobExtension(ref bj, "Backup Type", "MySQL Backup");

            return bj;
        }


        /// <summary>
        /// Copies the three level fields into the job.
        /// </summary>
        private void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        /// <summary>
        /// Reads the leading number of a size string such as "500 MB" and treats it as megabytes:
        /// "500 " parses to 500, which gives 524288000 bytes. Empty input gives -1. Text without a
        /// space leaves an empty substring, so the parse fails and the result is 0.
        /// </summary>
        private long GetBytesCountFromBackupSizeString(string backupSize)
        {
            if (string.IsNullOrEmpty(backupSize))
            {
                return (long)-1;
            }

            long bytes = -1;
            int indexNonDigit = backupSize.IndexOf(" ");

            long.TryParse(backupSize.Substring(0, indexNonDigit + 1), out bytes);

            bytes = bytes * 1024 * 1024; // convert MB to bytes

            return bytes;
        }

        /// <summary>
        /// Writes the event log of a REST-API job. First comes a start event, then one event per
        /// task, then for failed or warning jobs an error event and an optional SQL error event,
        /// then the raw log, and finally a status event. Every event after the first is dated at
        /// start plus duration.
        /// </summary>
        private void AddJobMessages(BackupJob backupJob, AzureBackupJobDto azureJob)
        {
            var azureJobStatus = azureJob.properties?.status;
            // When StartDate is null, the sum is null and the events are dated 0 through
            // GetValueOrDefault.
            var lastEventDate = backupJob.StartDate + backupJob.JobDuration;

            AddJobMessage(backupJob, "Job " + backupJob.Key + " started.", backupJob.StartDate);

            List<Taskslist> taskList = azureJob.properties?.extendedInfo?.tasksList?.ToList();
            if(taskList == null)
                taskList = new List<Taskslist>();

            if (taskList != null && taskList.Any())
            {
                foreach (var task in taskList)
                {
                    var message = task.taskId + ": " + task.status;
                    // Failed or warning tasks get the code "Unknown". It is absent from
                    // BackupErrorCodesMap, so they are classed BACKUP_UNKNOWN_ERROR with an error
                    // count of 1.
                    if (task.status == "Failed" || task.status == "CompletedWithWarnings")
                    {
                        AddJobMessage(backupJob, message, lastEventDate, "Unknown");
                    }
                    else
                    {
                        AddJobMessage(backupJob, message, lastEventDate);
                    }
                }
            }

            // The error text joins the first error's string, its code, and its recommendations.
            if (azureJobStatus == "Failed" || azureJobStatus == "CompletedWithWarnings")
            {
                var sb = new StringBuilder(string.Empty);

                if (!string.IsNullOrEmpty(azureJob.properties?.errorDetails?.FirstOrDefault()?.errorString))
                {
                    sb.Append(azureJob.properties.errorDetails[0].errorString + " ");
                };

                if (!string.IsNullOrEmpty(azureJob.properties?.errorDetails?.FirstOrDefault()?.errorCode))
                {
                    sb.Append("ERROR CODE: " + azureJob.properties.errorDetails[0].errorCode + " ");
                };

                if (azureJob.properties?.errorDetails?.FirstOrDefault()?.recommendations?.Any() == true)
                {
                    sb.Append("\nRECOMMENDED ACTION: " + string.Join(", ", azureJob.properties.errorDetails?[0].recommendations));
                }

                /*if there are no errorString or errorCode, we need to see this! */
                if (sb.Length == 0)
                {
                    // Serializes the job properties without nulls as a last resort, so a failed
                    // job never carries an empty error message.
                    var azureJobJson = azureJob.properties != null ? Newtonsoft.Json.JsonConvert.
                        SerializeObject(azureJob.properties, new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }) : string.Empty;
                    sb.Append("ERROR CONTEXT: " + azureJobJson);
                }

                // The code gets the "AZR_" prefix to match BackupErrorCodesMap keys. For example,
                // code 400143 becomes "AZR_400143", classed BACKUP_CONFIGURATION_ERROR. With no
                // code, an empty string is passed, which maps to "Other".
                var code = azureJob.properties?.errorDetails?.FirstOrDefault()?.errorCode;
                code = !string.IsNullOrEmpty(code) ? "AZR_" + code : string.Empty;
                AddJobMessage(backupJob, sb.ToString(), lastEventDate, code);

                if (!string.IsNullOrEmpty(azureJob.properties?.extendedInfo?.dynamicErrorMessage))
                {
                    // A message containing "SQL ErrorNumber: 3013" gives "SQL_3013", classed
                    // BACKUP_SOFTWARE_ERROR.
                    code = GetSQLErrorCode(azureJob.properties.extendedInfo.dynamicErrorMessage);
                    AddJobMessage(backupJob, azureJob.properties.extendedInfo.dynamicErrorMessage, lastEventDate, code);
                }
            }

            // The raw job log is kept as a plain, non-error event.
            if (!string.IsNullOrEmpty(azureJob?.properties?.log))
            {
                AddJobMessage(backupJob, azureJob?.properties?.log, lastEventDate);
            }

            AddJobMessage(backupJob, "The job operation finished with status " + azureJobStatus + ".", lastEventDate);
        }

        /// <summary>
        /// Adds "Yes"/"No" extensions only for values that are set. Null info, or a null value,
        /// adds nothing.
        /// </summary>
        private void AddEncryptedAndImmutableValues(BackupJob backupJob, BackupSecurityInfo backupSecurityInfo)
        {
            if (backupSecurityInfo != null)
            {
                if (backupSecurityInfo.Encrypted != null)
                {
                    CommonPluginHelper.AddJobExtension(ref backupJob, "Encrypted", backupSecurityInfo.Encrypted.Value ? "Yes" : "No");
                }
                if (backupSecurityInfo.Immutable != null)
                {
                    CommonPluginHelper.AddJobExtension(ref backupJob, "Immutable", backupSecurityInfo.Immutable.Value ? "Yes" : "No");
                }
            }
        }

        /// <summary>
        /// Extracts the number after "SQL ErrorNumber:", allowing whitespace, and prefixes it with
        /// "SQL_". It returns "Unknown" when there is no match or the regex call throws, for
        /// example on a null message.
        /// </summary>
        private string GetSQLErrorCode(string errorMessage)
        {
            string proprietaryErrorCode = "Unknown";
            string pattern = @"SQL ErrorNumber:\s*(\d+)";

            try
            {
                Match match = Regex.Match(errorMessage, pattern);

                if (match.Success)
                {
                    proprietaryErrorCode = "SQL_" + match.Groups[1].Value;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error getting Regex for SQL", ex);
                proprietaryErrorCode = "Unknown";
            }

            return proprietaryErrorCode;
        }

        /// <summary>
        /// The Log Analytics version records a start event, one error event carrying the failure
        /// code for failed or warning jobs, and a final status event. The failure code is passed
        /// unprefixed, so it reaches BackupErrorCodesMap only if it equals a key as given.
        /// </summary>
        private void AddJobMessages(BackupJob backupJob, LogAnalyticsAzureBackupJobsDto azureJob)
        {
            var azureJobStatus = azureJob.JobStatus;
            var lastEventDate = backupJob.StartDate + backupJob.JobDuration;
           

            AddJobMessage(backupJob, "Job " + backupJob.Key + " started.", backupJob.StartDate);

            if (azureJobStatus == "Failed" || azureJobStatus == "CompletedWithWarnings")
            {
                var sb = new StringBuilder(string.Empty);

                if (!string.IsNullOrEmpty(azureJob.JobFailureCode))
                {
                    sb.Append("ERROR CODE: " + azureJob.JobFailureCode + " ");
                    AddJobMessage(backupJob, sb.ToString(), lastEventDate, azureJob.JobFailureCode);
                };

            }

            AddJobMessage(backupJob, "The job operation finished with status " + azureJobStatus + ".", lastEventDate);
        }

        /// <summary>
        /// Creates an informational event with an error count of 0, an empty code, and the
        /// BACKUP_UNKNOWN_ERROR class.
        /// </summary>
        private void AddJobMessage(BackupJob backupJob, string message, long? eventDate)
        {
            backupJob.BackupEvent.Add(
                CreateBackupEvent(message, eventDate.GetValueOrDefault(), 0, string.Empty, ErrorSet.BACKUP_UNKNOWN_ERROR));
        }

        /// <summary>
        /// Creates an error event with an error count of 1. A null code is stored as empty, and the
        /// class comes from BackupErrorCodesMap.
        /// </summary>
        private void AddJobMessage(BackupJob backupJob, string message, long? eventDate, string proprietaryErrorCode)
        {
            backupJob.BackupEvent.Add(
                CreateBackupEvent(message, eventDate.GetValueOrDefault(), 1, proprietaryErrorCode ?? string.Empty,
                    GetCanonicalErrorSet(proprietaryErrorCode)));
        }

        private BackupEvent CreateBackupEvent(string message, long eventDate, long? errorCount, string proprietaryErrorCode, ErrorSet errorSet)
        {
            return new BackupEvent
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (long)errorSet,
            };
        }

        /// <summary>
        /// Null and unknown codes both resolve to the "Other" entry, BACKUP_UNKNOWN_ERROR.
        /// </summary>
        private ErrorSet GetCanonicalErrorSet(string proprietaryErrorCode)
        {
            if (!BackupErrorCodesMap.TryGetValue(proprietaryErrorCode ?? string.Empty, out ErrorSet canonicalErrorSet))
            {
                canonicalErrorSet = BackupErrorCodesMap["Other"];
            }

            return canonicalErrorSet;
        }

        #endregion

        /// <summary>
        /// Compiled once and shared by all instances. It captures everything before the last " ["
        /// as target and the text between the brackets as client, ignoring case.
        /// </summary>
        private static Regex entityFriendlyNameRegex = new Regex(@"(?<target>.*) \[(?<client>.*)\]", RegexOptions.Compiled | RegexOptions.IgnoreCase);

    }
}
