/*
 * Gathers backup, restore and copy job records from a REST service over HTTPS and turns them into
 * BackupJob objects keyed by job uuid. CollectBackupData drives the run: it loads policies, then
 * lists VMs, applications and shares, and for each newly seen client fetches that entity's backups
 * and the jobs they reference. Optionally it then walks the jobs endpoint for any job not already
 * gathered. The collected jobs, the client table and the latest completion date are kept in fields
 * shared by every collect method, so the caller reads them after the run. Every remote fetch goes
 * through ExecuteCapturedMethod, which can replay recorded responses instead of calling the
 * server; otherwise InitHttpClient must be called first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using AppEntity = BRIMEVIK.Applications.Entity;
using VmEntity = BRIMEVIK.VMs.Entity;
using ShareEntity = BRIMEVIK.Shares.Entity;
using BackupEntity = BRIMEVIK.VMsBackups.Entity;
using ShareBackupEntity = BRIMEVIK.SharesBackup.Entity;
using ApplicationBackupEntity = BRIMEVIK.ApplicationsBackup.Entity;

namespace BRIMEVIK
{
    /// <summary>
    /// Holds the state of one collection run. Instances are not reset, so repeated calls to
    /// CollectBackupData add to the same job, client and policy tables.
    /// </summary>
    class BackupDataCollector
    {
        /// <summary>
        /// Stays null until InitHttpClient runs; ExecuteCapturedMethod throws if a live request is
        /// needed while it is null.
        /// </summary>
        private HttpClient _client = null;
        private string _serverName = null;
        /// <summary>
        /// Output table keyed by the job uuid. The first BackupJob stored for a uuid is kept and
        /// later ones with the same key are ignored, so a job reached from several backups appears
        /// once.
        /// </summary>
        private Dictionary<string, BackupJob> _backupJobs = new Dictionary<string, BackupJob>();
        /// <summary>
        /// Running maximum of completion times seen so far. It only ever moves forward, and it
        /// starts at the smallest DateTime so the first real date always replaces it.
        /// </summary>
        private DateTime _latestCompletionDate = DateTime.MinValue.ToUniversalTime();
        /// <summary>
        /// Client table keyed by client name. It is filled while listing VMs, applications and
        /// shares, and also by CollectClient for names found only in job details; the first entry
        /// for a name wins.
        /// </summary>
        private Dictionary<string, Client> _clients = new Dictionary<string, Client>();
        /// <summary>
        /// Policy table keyed by policy name, filled from the policies endpoint and read by
        /// CollectPolicy to map a protection group name to its policy.
        /// </summary>
        private Dictionary<string, PolicyInfo> _policies = new Dictionary<string, PolicyInfo>();
        private MINOVORestBackupUpdateType _backupUpdateType;
        /// <summary>
        /// Cached query filter, built lazily by the Filter property on first use.
        /// </summary>
        private List<KeyValuePair<string, string>> _filter;
        /// <summary>
        /// Level descriptors indexed by casting a BackupLevel value to int, so the order of this
        /// list must match the order of the BackupLevel enum; inserting or moving an entry shifts
        /// every lookup. Every entry carries LevelCode -1.
        /// </summary>
        private static readonly List<Level> BackupLevels = new List<Level> {
            new Level { LevelCode = -1, LevelName = "full", CanonicalName = "Full" },
            new Level { LevelCode = -1, LevelName = "copy", CanonicalName = "Copy" },
            new Level { LevelCode = -1, LevelName = "incremental", CanonicalName = "Incremental" },
            new Level { LevelCode = -1, LevelName = "archive", CanonicalName = "Archival" },
            new Level { LevelCode = -1, LevelName = "replication", CanonicalName = "Replication Write" },
            new Level { LevelCode = -1, LevelName = "differential", CanonicalName = "Differential" },
             new Level { LevelCode = -1, LevelName = "Unknown", CanonicalName = "Unknown" },
             new Level() { LevelCode = -1, LevelName = "restore", CanonicalName = "Restore" }
        };
        /// <summary>
        /// Maps the service's lower-cased backup type strings to level descriptors. Two restore
        /// spellings share the Restore entry. The collect methods lower-case the incoming type
        /// before lookup and fall back to Constants.UnknownLevel when the key is missing, so
        /// "FULL_BACKUP" resolves through "full_backup" to the Full level.
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap
            = new Dictionary<string, Level>
            {
                {"Unknown", BackupLevels[(int)BackupLevel.LevelUnknown]},
                {"full_backup", BackupLevels[(int)BackupLevel.LevelFull]},
                {"backup_copy", BackupLevels[(int)BackupLevel.LevelCopy]},
                {"differential", BackupLevels[(int)BackupLevel.LevelDifferential]},
                {"incremental_backup", BackupLevels[(int)BackupLevel.LevelIncremental]},
                {"archive_backup", BackupLevels[(int)BackupLevel.LevelArchival]},
                {"replication", BackupLevels[(int)BackupLevel.LevelReplication]},
                {"restore", BackupLevels[(int)BackupLevel.LevelRestore]},
                {"restore_items", BackupLevels[(int)BackupLevel.LevelRestore]}
            };

        /// <summary>
        /// Each member's numeric value is its position in BackupLevels, for example
        /// LevelDifferential is 5 and selects the "differential" entry.
        /// </summary>
        public enum BackupLevel
        {
            LevelFull,
            LevelCopy,
            LevelIncremental,
            LevelArchival,
            LevelReplication,
            LevelDifferential,
            LevelUnknown,
            LevelRestore
        }

        /// <summary>
        /// Name handed to CaptureUtil.Get in ExecuteCapturedMethod to pick the capture store.
        /// </summary>
        private string CaptureName { get; set; }
        /// <summary>
        /// Built once on first read and then reused, so StartTime and EndTime must be set before
        /// the first request; changing them afterwards has no effect on later queries. Callers copy
        /// it with ToList before adding page parameters, which keeps the cached list unchanged.
        /// </summary>
        private List<KeyValuePair<string,string>> Filter
        {
            get { 
                if(_filter == null)
                {
                    _filter = GetRestFilter();
                }
                return _filter;
            }
        }
        /// <summary>
        /// Lower bound written into the finishTime filter; EndTime below is the other value used by
        /// the same filter.
        /// </summary>
        public long StartTime { get; set; }
        public long EndTime { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// When true, CollectBackupData also walks the jobs endpoint after the entity listings. It
        /// defaults to false and can only be set from inside the assembly.
        /// </summary>
        public bool CollectJobsEndpoint { get; internal set; } = false;

        /// <summary>
        /// Relative paths joined to the client's base address. Per-entity paths are built by string
        /// concatenation, for example vmsUri + id + backupsUri gives
        /// "/rest/v1.0/vms/&lt;id&gt;/backups/".
        /// </summary>
        public static string policiesUri = "/rest/v1.0/policies/";
        public static string applicationsUri = "/rest/v1.0/applications/";
        public static string vmsUri = "/rest/v1.0/vms/";
        public static string sharesUri = "/rest/v1.0/shares/";
        public static string jobsUri = "/rest/v1.0/jobs/";
        /// <summary>
        /// Shared by the VM and share backup paths; the application backup path builds its own
        /// "/backup/" segment instead.
        /// </summary>
        public static string backupsUri = "/backups/";
        public static string reportUri = "/report/";

        /// <summary>
        /// Holds the capture name the constructor assigns for the BackupLog update type.
        /// </summary>
        private static class CaptureData
        {
            public const string CompletedJobsCapture = "CompletedJobsCapture";
        }

        /// <summary>
        /// Kind of job as derived by GetJobType from the job detail flags and type string. It
        /// decides the media operation written for copy jobs and whether restore handling applies.
        /// </summary>
        private enum JobType
        {
            Backup,
            Restore,
            Copy,
            Archive
        }

        /// <summary>
        /// Only the BackupLog update type gives this instance a capture name; every other type
        /// leaves CaptureName null.
        /// </summary>
        public BackupDataCollector(string serverName, MINOVORestBackupUpdateType backupUpdateType)
        {
            _serverName = serverName;
            _backupUpdateType = backupUpdateType;
            if(backupUpdateType == MINOVORestBackupUpdateType.BackupLog)
            {
                CaptureName = CaptureData.CompletedJobsCapture;
            }
        }

        /// <summary>
        /// Sets up the shared HttpClient and proves the credentials work before any collection
        /// runs. The TLS 1.2 setting is process-wide through ServicePointManager, so it affects
        /// every other connection in the process. Throws ApplicationException with the response
        /// text when the test request is not successful, leaving _client set but unchecked.
        /// </summary>
        public void InitHttpClient(string userName, string password, string port)
        {
            //need to change security policy to TLS 1.2
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            _client = new HttpClient();

            _client.BaseAddress = new Uri(string.Format("https://{0}:{1}", _serverName, port));

            //READ THIS IF YOU RE-ENCOUNTER THE UNAUTHORIZED ERROR: This addition is necessary for the Authorization header to be correctly sent when checking a data endpoint via the sample app. If it is not added, a 401 Unauthorized error results when checking the data request, but checking the auth URL works fine.
            // from https://launchpad.net/ubuntu/+source/mono/3.0.6+dfsg2-4ubuntu2.1
            var byteArray = Encoding.ASCII.GetBytes(string.Format("{0}:{1}", userName, password));
            // Basic authentication sends the ASCII bytes of "user:password" in Base64 on every
            // request made by this client.
            _client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
            // Asks for JSON because every response is parsed with Utility.ParseJson.
            _client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

            // test to make sure we can connect here
            var authCheckMethodAddress = "/rest/v1.0/vms";
            // A blocking call to the VM listing path is used as the connectivity and
            // authentication test; its body is not read.
            var request = _client.GetAsync(authCheckMethodAddress);
            request.Wait();
            using (var res = request)
                if (!request.Result.IsSuccessStatusCode)
                    throw new ApplicationException(request.Result.ToString());
        }

        /// <summary>
        /// Follows every job uuid an application backup references: the backup task, the restore
        /// task and each copy task. Each fetch has its own try block, so a failure on one uuid is
        /// logged and the others are still attempted.
        /// </summary>
        private void CollectJob(ApplicationBackupEntity backup, AppEntity app)
        {

            // Missing or empty uuids are skipped because there is no job to fetch for them.
            if (!string.IsNullOrEmpty(backup.backupManagedTaskUuid))
            {
                try
                {
                    Logger.LogDebug($"Collecting VMsBackups job {backup.backupManagedTaskUuid}.");
                    var job = ExecuteCapturedMethod(() => GetJobById(backup.backupManagedTaskUuid), nameof(GetJobById));
                    if (job != null)
                    {
                        CollectJob(backup, app, job);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn($"Collect VMsBackups job {backup.backupManagedTaskUuid} errors.");
                    Logger.LogDomWarn(ex.Message);
                }
            }
            // A restore task id is collected as its own job under the same backup and application,
            // so its sizes come from the backup record.
            if (!string.IsNullOrEmpty(backup.restoreManagedTaskUuid))
            {
                try
                {
                    Logger.LogDebug($"Collecting VMsBackups job {backup.restoreManagedTaskUuid}.");
                    var job = ExecuteCapturedMethod(() => GetJobById(backup.restoreManagedTaskUuid), nameof(GetJobById));
                    if (job != null)
                    {
                        CollectJob(backup, app, job);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn($"Collect VMsBackups job {backup.restoreManagedTaskUuid} errors.");
                    Logger.LogDomWarn(ex.Message);
                }
            }
            // Every copy task in the array is fetched in turn; an empty array adds nothing.
            if (backup.copyManagedTaskUuid.Length > 0)
            {
                foreach (var copyManagedTaskUuid in backup.copyManagedTaskUuid)
                {
                    try
                    {
                        Logger.LogDebug($"Collecting VMsBackups job {copyManagedTaskUuid}.");
                        var job = ExecuteCapturedMethod(() => GetJobById(copyManagedTaskUuid), nameof(GetJobById));
                        if (job != null)
                        {
                            CollectJob(backup, app, job);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomWarn($"Collect VMsBackups job {copyManagedTaskUuid} errors.");
                        Logger.LogDomWarn(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one BackupJob from a job detail plus the application backup that references it.
        /// Sizes come from the backup record, policy from the application's protection group, and
        /// dates and events from the job detail. Any exception is logged and the job is dropped
        /// without reaching the caller.
        /// </summary>
        private void CollectJob(ApplicationBackupEntity backup, AppEntity app, BRIMEVIK.JobsDetail.Entity job)
        {
            try
            {

                // The derived kind is needed by CollectMediaDestination to pick the media
                // operation for copy jobs.
                var jobType = GetJobType(job);

                var backupJob = new BackupJob();
                // The job uuid serves as both the table key and the group session, which is what
                // lets later passes recognise a job already collected.
                backupJob.Key = job.uuid;
                backupJob.GroupSession = job.uuid;
                backupJob.Description = job.taskName;                
                backupJob.BytesBackedUp = backup.backupSizeInBytes;
                backupJob.ByteCount = backup.backupSizeInBytes;
                backupJob.BytesProtected = backup.backupSizeInBytes;
                // The backup record carries no post-dedup size, so the constant marker for
                // unavailable bytes is stored.
                backupJob.BytesPostDedup = Constants.UnavailableBytes;
                backupJob.BytesCompressed = backup.backupCompressedSizeInBytes;

                // The backup type is lowered before lookup; a type such as "INCREMENTAL_BACKUP"
                // resolves to Incremental, while any type not in the map falls back to the unknown
                // level.
                var jobTypeName = backup.type.ToLower();
                if (!BackupLevelNameMap.ContainsKey(jobTypeName))
                {
                    jobTypeName = Constants.UnknownLevel;
                }
                // The three level fields are copied from the same descriptor, so they always agree
                // with each other.
                backupJob.LevelName = BackupLevelNameMap[jobTypeName].LevelName;
                backupJob.LevelCode = BackupLevelNameMap[jobTypeName].LevelCode;
                backupJob.CanonicalLevel = BackupLevelNameMap[jobTypeName].CanonicalName;

                // Records the application's display type as a job extension named "Backup Type".
                Utility.AddJobExtension(ref backupJob, "Backup Type", app.typeDisplayName);
                if (!string.IsNullOrWhiteSpace(app.vmName))
                {
                    backupJob.ClientName = app.vmName;
                }
                else
                {
                    backupJob.ClientName = Constants.Unknown;
                }

                backupJob.ExpirationDate = backup.backup_expiration;
                backupJob.FileCount = 1;
                backupJob.CanonicalType = Constants.CanonicalTypeApplication;
                backupJob.ProprietaryType = Constants.ProprietaryTypeApplication;

                // Needs the policy table loaded first; CollectBackupData runs the policy pass
                // before any entity pass for this reason.
                CollectPolicy(backupJob, app.protectionGroupName, app.protectionGroupType);

                // Adds a media operation only when the job detail names a device; see
                // CollectMediaDestination.
                CollectMediaDestination(backupJob, job, jobType);

                CollectTarget(backupJob, job);

                // Sets StartDate and JobDuration, so the group fields below must be assigned after
                // this call.
                CollectBackupEvents(backupJob, job);

                // Group date and duration mirror the job's own start and duration, so each job
                // forms its own group.
                backupJob.GroupDate = backupJob.StartDate;
                backupJob.GroupDuration = backupJob.JobDuration;

                // A uuid already stored keeps its first BackupJob; this one is discarded.
                if (!_backupJobs.ContainsKey(backupJob.Key))
                {
                    _backupJobs[backupJob.Key] = backupJob;
                }

                // The backup's modified time, when present, advances the latest completion date;
                // backups without it leave the date unchanged.
                DateTime? modified = null;
                if (backup.common.modified.HasValue)
                {
                    modified = backup.common.modified.Value.FromSelrifenDate();
                }

                if (modified.HasValue && modified > _latestCompletionDate)
                    _latestCompletionDate = modified.Value;
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Collect ApplicationsBackup: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
        }

        /// <summary>
        /// VM counterpart of the application variant. The backup task is collected only when
        /// Utility.IsJobStatusCompleted accepts the job detail, while restore and copy tasks are
        /// collected whatever their status.
        /// </summary>
        private void CollectJob(BackupEntity backup, VmEntity vm)
        {
            
            if (!string.IsNullOrEmpty(backup.backupManagedTaskUuid))
            {
                try
                {
                    Logger.LogDebug($"Collecting VMsBackups job {backup.backupManagedTaskUuid}.");
                    var job = ExecuteCapturedMethod(() => GetJobById(backup.backupManagedTaskUuid), nameof(GetJobById));
                    // A job detail that is null, or a backup task that is not completed, is
                    // skipped without logging.
                    if (job != null && Utility.IsJobStatusCompleted(job))
                    {
                        CollectJob(backup, vm, job);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn($"Collect VMsBackups job {backup.backupManagedTaskUuid} errors.");
                    Logger.LogDomWarn(ex.Message);
                }
            }
            if (!string.IsNullOrEmpty(backup.restoreManagedTaskUuid))
            {
                try
                {
                    Logger.LogDebug($"Collecting VMsBackups job {backup.restoreManagedTaskUuid}.");
                    var job = ExecuteCapturedMethod(() => GetJobById(backup.restoreManagedTaskUuid), nameof(GetJobById));
                    if (job != null)
                    {
                        CollectJob(backup, vm, job);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn($"Collect VMsBackups job {backup.restoreManagedTaskUuid} errors.");
                    Logger.LogDomWarn(ex.Message);
                }
            }
            if (backup.copyManagedTaskUuid.Length > 0)
            {
                foreach (var copyManagedTaskUuid in backup.copyManagedTaskUuid)
                {
                    try
                    {
                        Logger.LogDebug($"Collecting VMsBackups job {copyManagedTaskUuid}.");
                        var job = ExecuteCapturedMethod(() => GetJobById(copyManagedTaskUuid), nameof(GetJobById));
                        if (job != null)
                        {
                            CollectJob(backup, vm, job);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomWarn($"Collect VMsBackups job {copyManagedTaskUuid} errors.");
                        Logger.LogDomWarn(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same mapping as the application variant, with the backup type fixed to the VM constant
        /// and the client taken from the VM name.
        /// </summary>
        private void CollectJob(BackupEntity backup, VmEntity vm, BRIMEVIK.JobsDetail.Entity job)
        {
            try
            {

                var jobType = GetJobType(job);

                var backupJob = new BackupJob();
                backupJob.Key = job.uuid;
                backupJob.GroupSession = job.uuid;
                backupJob.Description = job.taskName;
                backupJob.BytesBackedUp = backup.backupSizeInBytes;
                backupJob.ByteCount = backup.backupSizeInBytes;
                backupJob.BytesProtected = backup.backupSizeInBytes;
                backupJob.BytesPostDedup = Constants.UnavailableBytes;
                backupJob.BytesCompressed = backup.backupCompressedSizeInBytes;

                var jobTypeName = backup.type.ToLower();
                if (!BackupLevelNameMap.ContainsKey(jobTypeName))
                {
                    jobTypeName = Constants.UnknownLevel;
                }
                backupJob.LevelName = BackupLevelNameMap[jobTypeName].LevelName;
                backupJob.LevelCode = BackupLevelNameMap[jobTypeName].LevelCode;
                backupJob.CanonicalLevel = BackupLevelNameMap[jobTypeName].CanonicalName;

                Utility.AddJobExtension(ref backupJob, "Backup Type", Constants.BackupTypeVM);
                if (!string.IsNullOrWhiteSpace(vm.vmName))
                {
                    backupJob.ClientName = vm.vmName;
                }
                else
                {
                    backupJob.ClientName = Constants.Unknown;
                }

                backupJob.ExpirationDate = backup.backup_expiration;
                backupJob.FileCount = 1;
                backupJob.CanonicalType = Constants.CanonicalTypeVm;
                backupJob.ProprietaryType = Constants.ProprietaryTypeVm;

                CollectPolicy(backupJob, vm.protectionGroupName, vm.protectionGroupType);

                CollectMediaDestination(backupJob, job, jobType);

                CollectTarget(backupJob, job);

                CollectBackupEvents(backupJob, job);

                backupJob.GroupDate = backupJob.StartDate;
                backupJob.GroupDuration = backupJob.JobDuration;

                if (!_backupJobs.ContainsKey(backupJob.Key))
                {
                    _backupJobs[backupJob.Key] = backupJob;
                }

                DateTime? modified = null;
                if (backup.common.modified.HasValue)
                {
                    modified = backup.common.modified.Value.FromSelrifenDate();
                }

                if (modified.HasValue && modified > _latestCompletionDate)
                    _latestCompletionDate = modified.Value;

            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Collect VMsBackups: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
                // Unlike the application and share variants this one rethrows, so the error is
                // also caught and logged by the calling try block in the VM overload above, and
                // the job is not stored.
                throw;
            }
        }

        /// <summary>
        /// Share counterpart of the application variant, following the backup, restore and copy
        /// task uuids of one share backup.
        /// </summary>
        private void CollectJob(ShareBackupEntity backup, ShareEntity share)
        {

            if (!string.IsNullOrEmpty(backup.backupManagedTaskUuid))
            {
                try
                {
                    Logger.LogDebug($"Collecting SharesBackups job {backup.backupManagedTaskUuid}.");
                    var job = ExecuteCapturedMethod(() => GetJobById(backup.backupManagedTaskUuid), nameof(GetJobById));
                    if (job != null)
                    {
                        CollectJob(backup, share, job);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn($"Collect SharesBackups job {backup.backupManagedTaskUuid} errors.");
                    Logger.LogDomWarn(ex.Message);
                }
            }
            if (!string.IsNullOrEmpty(backup.restoreManagedTaskUuid))
            {
                try
                {
                    Logger.LogDebug($"Collecting SharesBackups job {backup.restoreManagedTaskUuid}.");
                    var job = ExecuteCapturedMethod(() => GetJobById(backup.restoreManagedTaskUuid), nameof(GetJobById));
                    if (job != null)
                    {
                        CollectJob(backup, share, job);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDomWarn($"Collect SharesBackups job {backup.restoreManagedTaskUuid} errors.");
                    Logger.LogDomWarn(ex.Message);
                }
            }
            if (backup.copyManagedTaskUuid.Length > 0)
            {
                foreach (var copyManagedTaskUuid in backup.copyManagedTaskUuid)
                {
                    try
                    {
                        Logger.LogDebug($"Collecting SharesBackups job {copyManagedTaskUuid}.");
                        var job = ExecuteCapturedMethod(() => GetJobById(copyManagedTaskUuid), nameof(GetJobById));
                        if (job != null)
                        {
                            CollectJob(backup, share, job);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomWarn($"Collect SharesBackups job {copyManagedTaskUuid} errors.");
                        Logger.LogDomWarn(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same mapping as the other backup variants, with the client name taken from the backup
        /// record's share name instead of the share entity.
        /// </summary>
        private void CollectJob(ShareBackupEntity backup, ShareEntity share, BRIMEVIK.JobsDetail.Entity job)
        {
            try
            {

                var jobType = GetJobType(job);

                var backupJob = new BackupJob();
                backupJob.Key = job.uuid;
                backupJob.GroupSession = job.uuid;
                backupJob.Description = job.taskName;
                backupJob.BytesBackedUp = backup.backupSizeInBytes;
                backupJob.ByteCount = backup.backupSizeInBytes;
                backupJob.BytesProtected = backup.backupSizeInBytes;
                backupJob.BytesPostDedup = Constants.UnavailableBytes;
                backupJob.BytesCompressed = backup.backupCompressedSizeInBytes;

                var jobTypeName = backup.type.ToLower();
                if (!BackupLevelNameMap.ContainsKey(jobTypeName))
                {
                    jobTypeName = Constants.UnknownLevel;
                }
                backupJob.LevelName = BackupLevelNameMap[jobTypeName].LevelName;
                backupJob.LevelCode = BackupLevelNameMap[jobTypeName].LevelCode;
                backupJob.CanonicalLevel = BackupLevelNameMap[jobTypeName].CanonicalName;

                Utility.AddJobExtension(ref backupJob, "Backup Type", Constants.BackupTypeShare);
                // A blank share name becomes Constants.Unknown so ClientName is never left empty
                // for share jobs.
                if (!string.IsNullOrWhiteSpace(backup.shareName))
                {
                    backupJob.ClientName = backup.shareName;
                }
                else
                {
                    backupJob.ClientName = Constants.Unknown;
                }

                backupJob.ExpirationDate = backup.backup_expiration;
                backupJob.FileCount = 1;
                backupJob.CanonicalType = Constants.CanonicalTypeShare;
                backupJob.ProprietaryType = Constants.ProprietaryTypeShare;

                CollectPolicy(backupJob, share.protectionGroupName, share.protectionGroupType);

                CollectMediaDestination(backupJob, job, jobType);

                CollectTarget(backupJob, job);

                CollectBackupEvents(backupJob, job);

                backupJob.GroupDate = backupJob.StartDate;
                backupJob.GroupDuration = backupJob.JobDuration;

                if (!_backupJobs.ContainsKey(backupJob.Key))
                {
                    _backupJobs[backupJob.Key] = backupJob;
                }

                DateTime? modified = null;
                if (backup.common.modified.HasValue)
                {
                    modified = backup.common.modified.Value.FromSelrifenDate();
                }

                if (modified.HasValue && modified > _latestCompletionDate)
                    _latestCompletionDate = modified.Value;

            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Collect SharesBackup: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
        }
        /// <summary>
        /// Returns null when neither task flag is true, which tells CollectJob(job) to skip media,
        /// target and client collection.
        /// </summary>
        private JobType? GetJobType(BRIMEVIK.JobsDetail.Entity job)
        {
            JobType? jobType = null;
            // A backup-managed task is split by its type string, compared without case: the copy
            // type gives Copy, the archive type gives Archive and any other type gives Backup.
            if (job.backupManagedTask == true)
            {
                if (job.type.Equals(Constants.JobTypeBackupCopy, StringComparison.OrdinalIgnoreCase))
                {
                    jobType = JobType.Copy;
                }
                else if (job.type.Equals(Constants.JobTypeArchiveBackup, StringComparison.OrdinalIgnoreCase))
                {
                    jobType = JobType.Archive;
                }
                else
                {
                    jobType = JobType.Backup;
                }
            }
            else if (job.restoreManagedTask == true)
            {
                jobType = JobType.Restore;
            }

            // Backup flags win over restore flags: a job with both set is classified from its type
            // string and never as Restore.
            return jobType;
        }
        /// <summary>
        /// Builds a BackupJob from a job found only through the jobs endpoint, with no backup
        /// record behind it. Sizes, policy and schedule start out as unavailable. A restore job's
        /// byte count is read from its report instead. Jobs whose client cannot be resolved are
        /// dropped before they reach the table.
        /// </summary>
        private void CollectJob(BRIMEVIK.JobsDetail.Entity job)
        {
            try
            {
                var jobType = GetJobType(job);
                // False when the kind is null as well as for every non-restore kind.
                var isRestore = jobType == JobType.Restore;

                var backupJob = new BackupJob();
                backupJob.Key = job.uuid;                
                backupJob.GroupSession = job.uuid;
                backupJob.Description = job.taskName;                
                backupJob.BytesBackedUp = Constants.UnavailableBytes;
                // Only restores get a real byte count, which costs one extra report request per
                // restore job.
                backupJob.ByteCount = isRestore ? CollectRestoredDataSize(job) : Constants.UnavailableBytes;
                backupJob.BytesProtected = Constants.UnavailableBytes;
                backupJob.BytesPostDedup = Constants.UnavailableBytes;
                backupJob.BytesCompressed = Constants.UnavailableBytes;

                // The level comes from the job's own type here, since there is no backup record to
                // read it from.
                var jobTypeName = job.type.ToLower();
                if (!BackupLevelNameMap.ContainsKey(jobTypeName))
                {
                    jobTypeName = Constants.UnknownLevel;
                }
                backupJob.LevelName = BackupLevelNameMap[jobTypeName].LevelName;
                backupJob.LevelCode = BackupLevelNameMap[jobTypeName].LevelCode;
                backupJob.CanonicalLevel = BackupLevelNameMap[jobTypeName].CanonicalName;

                Utility.AddJobExtension(ref backupJob, "Backup Type", Constants.BackupTypeUnavailable);
                backupJob.GroupName = Constants.Unavailable;
                backupJob.PolicyName = Constants.Unavailable;
                backupJob.PolicyType = Constants.Unavailable;
                backupJob.ScheduleName = Constants.Unavailable;
                backupJob.ExpirationDate = null;
                backupJob.FileCount = Constants.UnavailableFileCount;

                // Restores keep the raw job type as their proprietary type; other jobs use the
                // generic constants.
                backupJob.CanonicalType = isRestore ? Constants.CanonicalTypeRestore : Constants.CanonicalType;
                backupJob.ProprietaryType = isRestore ? job.type : Constants.ProprietaryType;

                // Without a known kind no client is resolved, so such a job always ends at the
                // empty-client check below.
                if (jobType.HasValue)
                {
                    CollectMediaDestination(backupJob, job, jobType);

                    CollectTarget(backupJob, job);

                    CollectClient(backupJob, job);
                }

                // unknown client error, see the golden file for a sample
                if (string.IsNullOrEmpty(backupJob.ClientName))
                {
                    Logger.LogDebug($"Unknown client for job {job.uuid}");
                    // Leaving here means the job is neither stored nor counted towards the latest
                    // completion date.
                    return;
                }

                // Events are added only after the client check, so dropped jobs make no event
                // records.
                CollectBackupEvents(backupJob, job);

                // The client's description holds a protection group name for clients made from VM,
                // application or share listings, and the unavailable marker for clients added by
                // CollectClient. It is passed as both group name and group type.
                if (!string.IsNullOrWhiteSpace(backupJob.ClientName) && _clients.ContainsKey(backupJob.ClientName))
                {
                    var title = _clients[backupJob.ClientName].ClientDescription;
                    CollectPolicy(backupJob, title, title);
                }

                backupJob.GroupDate = backupJob.StartDate;
                backupJob.GroupDuration = backupJob.JobDuration;

                if (!_backupJobs.ContainsKey(backupJob.Key))
                {
                    _backupJobs[backupJob.Key] = backupJob;
                }

                // Completion is start plus duration; a job missing either value does not move the
                // latest completion date.
                if (backupJob.StartDate != null && backupJob.JobDuration != null)
                {
                    var completionDate = (backupJob.StartDate.Value + backupJob.JobDuration.Value).FromSelrifenDate();
                    if (completionDate > _latestCompletionDate)
                        _latestCompletionDate = completionDate;
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Collect SharesBackup: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
        }
        /// <summary>
        /// Reads the job report and pulls the restored size out of its text entries with the
        /// Constants.restoreDataSize pattern. The first match whose first group parses as a long
        /// wins and later entries cannot overwrite it. Returns the unavailable marker when nothing
        /// parses, when the report cannot be fetched, or when parsing throws.
        /// </summary>
        public long CollectRestoredDataSize(BRIMEVIK.JobsDetail.Entity job)
        {
            var restoreDataSize = Constants.UnavailableBytes;
            try
            {
                // A failed request gives a null report; the loop below then throws and the catch
                // returns the unavailable marker.
                var report = ExecuteCapturedMethod(() => GetJobReportById(job.uuid), nameof(GetJobReportById));
                var found = false;
                foreach(var entity in  report.Entities) {
                    // Each report entry is scanned separately; entries with no match are passed
                    // over.
                    var restoreDataSizes = Constants.restoreDataSize.Matches(entity);
                    if (restoreDataSizes.Count > 0)
                    {
                        // The found flag keeps the first parsed size; a match whose group does not
                        // parse as a long leaves the search open for later entries.
                        if(found == false && long.TryParse(restoreDataSizes[0].Groups[1].Value, out var size)) { 
                            restoreDataSize = size;
                            found = true;
                        }
                        // An entry with two or more matches ends the scan after its first match
                        // has been tried, even if that match did not parse.
                        if (restoreDataSizes.Count > 1)
                        {
                            Logger.LogDomInfo($"Found more than one restored data size, taking the first one");             
                            break;
                        }
                    }                    
                }
                // Reached both when no entry matched and when every match failed to parse.
                if (!found)
                {
                    Logger.LogDomWarn($"Unable to find restored data size");
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Collect restored data size: Parsing errors.");
                Logger.LogError(ex.Message);
            }

            return restoreDataSize;
        }
        /// <summary>
        /// Fills group, policy, policy type and schedule from a protection group name. It looks the
        /// name up in the policy table, falls back to using the raw name for all four fields when
        /// there is no match, and marks all four unavailable when the name is empty.
        /// </summary>
        private void CollectPolicy(BackupJob backupJob, string protectionGroupName, string protectionGroupType)
        {
            // Null or empty names skip the lookup and mark every policy field unavailable.
            if (String.IsNullOrEmpty(protectionGroupName))
            {
                backupJob.GroupName = Constants.Unavailable;
                backupJob.PolicyName = Constants.Unavailable;
                backupJob.PolicyType = Constants.Unavailable;
                backupJob.ScheduleName = Constants.Unavailable;
                return;
            }
            // A matching policy supplies both group and policy name; the schedule uses the policy
            // description, or the name when the description is empty. The type always comes from
            // the argument.
            if (_policies.TryGetValue(protectionGroupName, out var policies))
            {
                backupJob.GroupName = policies.PolicyName;
                backupJob.PolicyName = policies.PolicyName;
                backupJob.PolicyType = protectionGroupType;
                backupJob.ScheduleName = !string.IsNullOrEmpty(policies.PolicyDescription) ? policies.PolicyDescription : policies.PolicyName;
            }
            else
            {
                // An unknown group name is still reported, copied into all three name fields.
                backupJob.GroupName = protectionGroupName;
                backupJob.PolicyName = protectionGroupName;
                backupJob.PolicyType = protectionGroupType;
                backupJob.ScheduleName = protectionGroupName;
            }
        }

        /// <summary>
        /// Adds one media operation record to the job, keyed by the backup uuid from the job detail
        /// or by the job uuid when that is missing. No record is added when no device name can be
        /// found.
        /// </summary>
        private void CollectMediaDestination(BackupJob backupJob, BRIMEVIK.JobsDetail.Entity job, JobType? jobType)
        {
            // BRIMEVIK does not return the device name field, using the target name field to avoid unknown name see issue CAPTURE-4999
            var deviceName = job.entityMap?.Target?.FirstOrDefault() ?? job.entityMap?.Originalvirtualmachine?.FirstOrDefault();
            // The key fallback means a job without a backup uuid still gets one record, keyed by
            // its own uuid; a later call with the same key replaces the earlier record.
            var backupUUuid = job.entityMap?.BackupUUID?.FirstOrDefault() ?? job.uuid;
                        
            // Target is tried before the original VM entry; if both are missing the job gets no
            // media operation at all.
            if (!string.IsNullOrEmpty(deviceName))
            {
                string copyType = null;
                // Only copy jobs read the copy type; every other kind, and a copy job without one,
                // gets the "WRITE" operation.
                if (jobType == JobType.Copy)
                {
                    copyType = job.entityMap?.Copytype?.FirstOrDefault();
                }
                if (string.IsNullOrEmpty(copyType))
                {
                    //Normal Fallback, anything works for BRIMEVIK
                    copyType = "WRITE";
                }

                // Start date, duration and byte count are copied from the BackupJob as they stand
                // at the moment of this call.
                backupJob.MediaOps[backupUUuid] = new MediaOperation
                {
                    JobKey = backupJob.Key,
                    StartDate = backupJob.StartDate,
                    Duration = backupJob.JobDuration,
                    ByteCount = backupJob.ByteCount,
                    VolumeName = Constants.Unavailable,
                    DeviceName = deviceName,
                    LibraryName = Constants.Unavailable,
                    MediaServerName = Constants.Unavailable,
                    Operation = copyType,
                };
            }
        }

        /// <summary>
        /// Chooses the target name from the job detail, then from the task name text, then from the
        /// client name, stopping at the first non-empty value.
        /// </summary>
        private void CollectTarget(BackupJob backupJob, BRIMEVIK.JobsDetail.Entity job)
        {
            // The original VM entry is preferred over the original source entry.
            var target = job.entityMap?.Originalvirtualmachine?.FirstOrDefault() ?? job.entityMap?.Originalsource?.FirstOrDefault();
            if (string.IsNullOrEmpty(target))
            {
                // Try to get it from the task name
                var words = job.taskName.Replace(" VM ", " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                // The target is taken as the word after the first "of". For the task name "Backup
                // of VM web01" the " VM " removal gives words [Backup, of, web01] and index 2
                // picks "web01". With no "of", IndexOf gives -1, the index becomes 0 and the first
                // word is taken.
                var index = words.IndexOf("of") + 1;
                target = words.ElementAtOrDefault(index);
            }
            // The last fallback is whatever ClientName the caller has set so far, which may itself
            // be empty.
            if (string.IsNullOrEmpty(target))
            {
                target = backupJob.ClientName;
            }
            backupJob.TargetName = target;
        }

        /// <summary>
        /// Resolves the client for a jobs-endpoint job and makes sure it exists in the client
        /// table. Sources are tried in order: the exit message's source parameter, the original VM
        /// entry, the original source entry, and finally the word after "to" in the task name.
        /// </summary>
        private void CollectClient(BackupJob backupJob, BRIMEVIK.JobsDetail.Entity job){
            Client client = null;
            //taskExitMessage seems to include a blank details field, do not check that
            var clientName = job.taskExitMessage?.detailsParams?.source ?? job.entityMap?.Originalvirtualmachine?.FirstOrDefault() ?? job.entityMap?.Originalsource?.FirstOrDefault() ?? null;

            if (string.IsNullOrEmpty(clientName))
            {
                //Try to get it from the task name                
                var words = job.taskName.Replace(" VM ", " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                // For the task name "Restore VM db01 to host02" the words are [Restore, db01, to,
                // host02], so "to" is at 2 and "host02" is taken; with no "to" the name is left as
                // it was.
                var index = words.IndexOf("to");
                if (index >= 0)
                {
                    clientName = words.ElementAtOrDefault(index + 1);
                }
            }

            // Only a null name is logged here; an empty name is not, and it flows on to the checks
            // below.
            if (clientName == null)
            {
                Logger.LogWarn($"It was not possible to determine the client for the job {job.uuid}");
            }

            // A name seen only in job details gets a placeholder client whose description, OS and
            // VM uuid are unavailable; a name already in the table keeps its existing entry.
            if (clientName != null && !_clients.ContainsKey(clientName))
            {                
                var newClient = new Client();

                newClient.ClientName = clientName;
                newClient.ClientDescription = Constants.Unavailable;
                newClient.ClientOs = Constants.Unavailable;
                newClient.Vm_Uuid = Constants.Unavailable;

                _clients.Add(clientName, newClient);
            }

            // ClientName is set from the table entry, so it stays unset whenever no name was
            // resolved.
            if (clientName != null && _clients.TryGetValue(clientName, out client))
            {
                backupJob.ClientName = client.ClientName;
            }
        }

        /// <summary>
        /// Turns the job detail into timing fields and an event list: one summary event, one event
        /// per sub-job, and a final error event when the job failed but no sub-job reported ERROR.
        /// Job and sub-job fields are read directly, so the sub-job list must be present.
        /// </summary>
        private void CollectBackupEvents(BackupJob backupJob, BRIMEVIK.JobsDetail.Entity job)
        {
            backupJob.QueuedDate = job.createdTime;
            backupJob.StartDate = job.startTime;
            // The duration is null whenever either time is missing, since the subtraction is
            // lifted over nullable values.
            backupJob.JobDuration = job.finishTime - job.startTime;

            var backupEvent = new BackupEvent();
            // The event date falls back from start time to finish time and then to the current
            // Unix time in milliseconds.
            backupEvent.EventDate = job.startTime ?? job.finishTime ?? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            backupEvent.MessageText = job.taskName;
            backupEvent.ErrorCount = 0;
            backupEvent.ErrorSet = 0;
            backupJob.BackupEvent.Add(backupEvent);

            // errorSet stays true until any sub-job reports ERROR; it then blocks the final
            // job-level error event so one failure is not counted twice.
            var errorSet = true;
            foreach (var subJob in job.subJobs) {
                backupEvent = new BackupEvent();
                // Dates fall back from the sub-job finish time through the job finish time and
                // both created times to the current time.
                backupEvent.EventDate = subJob.finishTime ?? job.finishTime ?? subJob.createdTime ?? job.createdTime ?? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                backupEvent.MessageText = subJob.status + ": " + subJob.name;
                // The status comparison ignores case, so "error" and "Error" both count.
                if (String.Compare(subJob.status, "ERROR", true) == 0){
                    errorSet = false;
                    backupEvent.ErrorCount = 1;
                    backupEvent.ErrorSet = (long) Selrifen.ManagedAPI.ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode();
                    if (!string.IsNullOrEmpty(job.type))
                    {
                        // The proprietary code is looked up by job type, falling back to the
                        // not-mapped entry. The message gains both exit descriptions and the job
                        // type.
                        backupEvent.ProprietaryErrorCode = Utility.customErrors.ContainsKey(job.type) ? Utility.customErrors[job.type] : Utility.customErrors[Constants.NotMappedCustomError];
                        backupEvent.MessageText += " - " + subJob?.taskExitMessage?.detailsDescriptionEn + " - " + subJob?.taskExitMessage?.titleDescriptionEn + ". error type: " + job.type;
                    }
                    else
                    {
                        backupEvent.ProprietaryErrorCode = Utility.customErrors[Constants.NotMappedCustomError];
                        if (subJob?.taskExitMessage != null)
                        {
                            backupEvent.MessageText += " - " + subJob?.taskExitMessage?.detailsDescriptionEn + " - " + subJob?.taskExitMessage?.titleDescriptionEn;
                        }
                    }
                }              
                else{
                    backupEvent.ErrorCount = 0;
                    backupEvent.ErrorSet = 0;
                }
                backupJob.BackupEvent.Add(backupEvent);
            }
            //job.backupManagedTask is false for restore jobs, messages look the same, so no need to collect also job.taskExitMessage
            if (String.Compare(job.status, "OK", true) != 0 && errorSet)
            {
                // Added only when the job status is not "OK" (ignoring case) and no sub-job
                // already reported ERROR.
                backupEvent = new BackupEvent();
                backupEvent.EventDate = job.finishTime ?? job.startTime ?? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                if (job.taskExitMessage != null && !string.IsNullOrEmpty(job.taskExitMessage.detailsDescriptionEn)){
                    // The title and details are joined without a separator; without details a
                    // default error text is used after the status.
                    backupEvent.MessageText = job.taskExitMessage.titleDescriptionEn + job.taskExitMessage.detailsDescriptionEn;
                }
                else{
                    backupEvent.MessageText = job.status + ": " + Constants.DefaultError;
                }
                backupEvent.ErrorCount = 1;
                backupEvent.ErrorSet = (long) Selrifen.ManagedAPI.ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode();
                backupJob.BackupEvent.Add(backupEvent);
            }
        }

        /// <summary>
        /// Performs a blocking GET and returns whether the status code was successful. The body is
        /// returned in either case, and an exception is turned into false with its message as the
        /// text. Values are URL-encoded but keys are not.
        /// </summary>
        private bool GetResponse(string methodUrl, out string resultText, List<KeyValuePair<string, string>> requestParams = null)
        {
            try
            {
                string urlParameters;
                // A null or empty parameter list sends the bare path with no query string.
                if (requestParams != null && requestParams.Any())
                {
                    // Each pair adds "&key=value", so repeated keys such as the two "filter"
                    // entries are both sent.
                    urlParameters = requestParams.Aggregate(new StringBuilder(""), (sb, prop) => sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
                    // Drops the leading "&" left by the first pair, for example "&a=1&b=2" becomes
                    // "a=1&b=2" before "?" is added.
                    urlParameters = urlParameters.Substring(1, urlParameters.Length - 1);
                    urlParameters = methodUrl + "?" + urlParameters;
                }
                else
                {
                    urlParameters = methodUrl;
                }

                //GET Method
                var response = _client.GetAsync(urlParameters);
                // Blocks the calling thread until the response arrives; every request in this
                // class runs one after another.
                response.Wait();

                // Reads the body even for failed statuses, so callers can log the server's error
                // text.
                using (var content = response.Result.Content.ReadAsStringAsync())
                {
                    content.Wait();
                    resultText = content.Result;
                    // Network failures surface as exceptions from Wait and land in the catch
                    // below.
                    return response.Result.IsSuccessStatusCode;
                }
            }
            catch (Exception ex)
            {
                // The error is logged at info level and its message is handed back as the response
                // text.
                Logger.LogInfo(ex.Message);
                resultText = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs the collection passes in a fixed order and returns the shared job table. Policies
        /// come first so CollectPolicy can resolve names; VMs, applications and shares follow; the
        /// jobs endpoint runs last so ProcessJobsRootObject can skip every job already found
        /// through a backup.
        /// </summary>
        public Dictionary<string, BackupJob> CollectBackupData(TimeZoneInfo timeZone)
        {            
            // Each pass catches its own errors, so a failing endpoint only loses that pass's data.
            CapturePoliciesPaginated();

            CaptureVmsPaginated();

            CaptureApplicationsPaginated();

            CaptureSharesPaginated();

            // The jobs pass is optional because it adds one detail request for every job not
            // already collected.
            if (CollectJobsEndpoint)
            {
                CaptureJobsPaginated();
            }

            return _backupJobs;
        }

        /// <summary>
        /// Reads every page of policies into the policy table. The first page also supplies Version
        /// and the page count used for the rest.
        /// </summary>
        private void CapturePoliciesPaginated()
        {
            try
            {
                var pageNumber = 1;
                var totalPages = 0;
                var rootObj = ExecuteCapturedMethod(() => GetPolicies(), nameof(GetPolicies));
                if (rootObj != null)
                {
                    // Version is taken from the first page only.
                    Version = rootObj.version;
                    ProcessPoliciesRootObject(rootObj);

                    // If the first page is null the count stays 0 and no further pages are
                    // requested.
                    totalPages = GetTotalPages(rootObj.metadata?.totalEntityCount, rootObj.metadata?.entityCount);
                }

                // The pre-increment starts the loop at page 2, since page 1 was already read; with
                // 3 total pages it fetches pages 2 and 3.
                while (++pageNumber <= totalPages)
                {
                    rootObj = ExecuteCapturedMethod(() => GetPolicies(pageNumber), nameof(GetPolicies));
                    if (rootObj != null)
                    {
                        ProcessPoliciesRootObject(rootObj);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on CapturePoliciesPaginated method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        private void CaptureVmsPaginated()
        {
            try
            {
                var pageNumber = 1;
                var totalPages = 0;
                var rootObj = ExecuteCapturedMethod(() => GetVMs(), nameof(GetVMs));
                if (rootObj != null)
                {
                    ProcessVMsRootObject(rootObj);

                    totalPages = GetTotalPages(rootObj.metadata?.totalEntityCount, rootObj.metadata?.entityCount);
                }

                while (++pageNumber <= totalPages)
                {
                    rootObj = ExecuteCapturedMethod(() => GetVMs(pageNumber), nameof(GetVMs));
                    if (rootObj != null)
                    {
                        ProcessVMsRootObject(rootObj);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on CaptureVmsPaginated method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        private void CaptureApplicationsPaginated()
        {
            try
            {
                var pageNumber = 1;
                var totalPages = 0;
                var rootObj = ExecuteCapturedMethod(() => GetApplications(), nameof(GetApplications));
                if (rootObj != null)
                {
                    ProcessApplicationsRootObject(rootObj);

                    totalPages = GetTotalPages(rootObj.metadata?.totalEntityCount, rootObj.metadata?.entityCount);
                }

                while (++pageNumber <= totalPages)
                {
                    rootObj = ExecuteCapturedMethod(() => GetApplications(pageNumber), nameof(GetApplications));
                    if (rootObj != null)
                    {
                        ProcessApplicationsRootObject(rootObj);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on CaptureApplicationsPaginated method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        private void CaptureSharesPaginated()
        {
            try
            {
                var pageNumber = 1;
                var totalPages = 0;
                var rootObj = ExecuteCapturedMethod(() => GetShares(), nameof(GetShares));
                if (rootObj != null)
                {
                    ProcessSharesRootObject(rootObj);

                    totalPages = GetTotalPages(rootObj.metadata?.totalEntityCount, rootObj.metadata?.entityCount);
                }

                while (++pageNumber <= totalPages)
                {
                    rootObj = ExecuteCapturedMethod(() => GetShares(pageNumber), nameof(GetShares));
                    if (rootObj != null)
                    {
                        ProcessSharesRootObject(rootObj);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on CaptureSharesPaginated method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        private void CaptureJobsPaginated(){
            try
            {
                var pageNumber = 1;
                var totalPages = 0;
                var rootObj = ExecuteCapturedMethod(() => GetJobs(), nameof(GetJobs));
                if (rootObj != null)
                {
                    ProcessJobsRootObject(rootObj);

                    totalPages = GetTotalPages(rootObj.metadata?.totalEntityCount, rootObj.metadata?.entityCount);
                }

                while (++pageNumber <= totalPages)
                {
                    rootObj = ExecuteCapturedMethod(() => GetJobs(pageNumber), nameof(GetJobs));
                    if (rootObj != null)
                    {
                        ProcessJobsRootObject(rootObj);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on CaptureJobsPaginated method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        /// <summary>
        /// Derives the page count from the total and per-page entity counts, treating a missing
        /// value as 0. For 45 entities at 20 per page it returns ceil(2.25) = 3; a page size of 0
        /// or missing returns 0, which stops paging after the first page.
        /// </summary>
        private static int GetTotalPages(int? totalEntityCount, int? entityCount)
        {
            totalEntityCount = totalEntityCount ?? 0;
            entityCount = entityCount ?? 0;

            // The decimal cast keeps the fraction so Ceiling can round up; integer division would
            // give 2 for 45 / 20.
            return entityCount == 0 ? 0 : (int)Math.Ceiling((decimal)totalEntityCount.Value / entityCount.Value);
        }

        /// <summary>
        /// Adds each policy on the page to the policy table, keyed by name; empty names become
        /// Constants.Unknown, and only the first policy with a given name is kept.
        /// </summary>
        private void ProcessPoliciesRootObject(BRIMEVIK.Policies.Rootobject policiesRootObj)
        {
            try
            {
                if (policiesRootObj != null && policiesRootObj.entities != null)
                {
                    foreach (var entity in policiesRootObj.entities)
                    {
                        var policyName = entity.name;
                        if (String.IsNullOrEmpty(policyName))
                        {
                            policyName = Constants.Unknown;
                        }

                        if (!_policies.ContainsKey(policyName))
                        {
                            var policy = new PolicyInfo();
                            policy.PolicyID = entity.uuid;
                            policy.PolicyName = policyName;
                            policy.PolicyDescription = entity.description;

                            _policies.Add(policyName, policy);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on ProcessPoliciesRootObject method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        private void ProcessVMsRootObject(BRIMEVIK.VMs.Rootobject vmsRootObj)
        {
            try
            {
                if (vmsRootObj != null && vmsRootObj.entities != null)
                {
                    foreach (var entity in vmsRootObj.entities)
                    {
                        // VMs with status exactly "PROTECTED_DELETED" are skipped, so neither a
                        // client nor backups are gathered for them.
                        if (entity.status != "PROTECTED_DELETED")
                        {
                            var clientName = entity.vmName;
                            if (String.IsNullOrEmpty(clientName))
                            {
                                clientName = Constants.Unknown;
                            }

                            // Backups are fetched only when the client name is new, so a second VM
                            // with the same name, or with an empty name mapped to Unknown, has its
                            // backups ignored.
                            if (!_clients.ContainsKey(clientName))
                            {
                                var client = new Client();

                                client.ClientName = clientName;
                                client.ClientDescription = entity.protectionGroupName;
                                if (!string.IsNullOrEmpty(entity.operatingSystem))
                                {
                                    client.ClientOs = entity.operatingSystem;
                                }
                                else
                                {
                                    client.ClientOs = Constants.Unknown;
                                }
                                client.ClientVersion = Constants.Unknown;
                                client.ProprietaryClientType = entity.virtualMachineType;
                                client.CanonicalClientType = Constants.CanonicalTypeVm;
                                client.Vm_Uuid = entity.uuid;

                                _clients.Add(clientName, client);

                                // Fetching the backups here nests a full backup pagination, and
                                // one job request per referenced task, inside the VM page loop.
                                CaptureVmsBackupsPaginated(entity);
                            }
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on ProcessVMsRootObject method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        /// <summary>
        /// Reads every page of one VM's backups and collects the jobs each backup references, using
        /// the same page-2-onward loop as the listing passes.
        /// </summary>
        private void CaptureVmsBackupsPaginated(VmEntity entity)
        {
            try
            {

                var totalPages = 0;
                var pageNumber = 1;
                var rootObj = ExecuteCapturedMethod(() => GetVMBackups(entity.uuid), nameof(GetVMBackups));
                if (rootObj != null && rootObj.entities != null)
                {
                    foreach (BackupEntity backup in rootObj.entities)
                    {
                        CollectJob(backup, entity);
                    }
                    totalPages = GetTotalPages(rootObj.metadata?.totalEntityCount, rootObj.metadata?.entityCount);
                }

                // A null first page or a missing page size leaves totalPages at 0, so only the
                // first page is read.
                while (++pageNumber <= totalPages)
                {
                    rootObj = ExecuteCapturedMethod(() => GetVMBackups(entity.uuid, pageNumber), nameof(GetVMBackups));
                    if (rootObj != null && rootObj.entities != null)
                    {
                        foreach (BackupEntity backup in rootObj.entities){
                            CollectJob(backup, entity);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on CaptureVmsBackupsPaginated method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        /// <summary>
        /// Adds application clients keyed by their VM name; as the VM pass runs first, an
        /// application whose VM name is already in the table gets neither a new client nor its
        /// backups fetched.
        /// </summary>
        private void ProcessApplicationsRootObject(BRIMEVIK.Applications.Rootobject appsRootObj)
        {
            try
            {
                if (appsRootObj != null && appsRootObj.entities != null)
                {
                    foreach (var entity in appsRootObj.entities)
                    {
                        var clientName = entity.vmName;
                        if (String.IsNullOrEmpty(clientName))
                        {
                            clientName = Constants.Unknown;
                        }

                        if (!_clients.ContainsKey(clientName))
                        {
                            var client = new Client();

                            client.ClientName = clientName;
                            client.ClientDescription = entity.protectionGroupName;
                            client.ClientOs = Constants.Unknown;
                            client.ClientVersion = entity.applicationVersion;
                            client.ProprietaryClientType = entity.applicationType;
                            client.CanonicalClientType = Constants.CanonicalTypeVm;
                            client.Vm_Uuid = entity.uuid;

                            _clients.Add(clientName, client);

                            // Backups are gathered only for the application that first introduced
                            // this client name.
                            CaptureApplicationsBackupsPaginated(entity);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on ProcessApplicationsRootObject method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        private void CaptureApplicationsBackupsPaginated(AppEntity entity)
        {
            try
            {

                var totalPages = 0;
                var pageNumber = 1;
                var rootObj = ExecuteCapturedMethod(() => GetApplicationBackups(entity.uuid), nameof(GetApplicationBackups));
                if (rootObj != null && rootObj.entities != null)
                {
                    foreach (ApplicationBackupEntity backup in rootObj.entities)
                    {
                        CollectJob(backup, entity);
                    }
                    totalPages = GetTotalPages(rootObj.metadata?.totalEntityCount, rootObj.metadata?.entityCount);
                }

                while (++pageNumber <= totalPages)
                {
                    rootObj = ExecuteCapturedMethod(() => GetApplicationBackups(entity.uuid, pageNumber), nameof(GetApplicationBackups));
                    if (rootObj != null && rootObj.entities != null)
                    {
                        foreach (ApplicationBackupEntity backup in rootObj.entities)
                        {
                            CollectJob(backup, entity);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on CaptureApplicationsBackupsPaginated method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        /// <summary>
        /// Adds share clients keyed by share name, with empty names mapped to Constants.Unknown,
        /// and fetches backups only for newly added names.
        /// </summary>
        private void ProcessSharesRootObject(BRIMEVIK.Shares.Rootobject sharesRootObj)
        {
            try
            {
                if (sharesRootObj != null && sharesRootObj.entities != null)
                {
                    foreach (var entity in sharesRootObj.entities)
                    {
                        var clientName = entity.shareName;
                        if (String.IsNullOrEmpty(clientName))
                        {
                            clientName = Constants.Unknown;
                        }

                        // A share name already present from the VM or application passes blocks
                        // this share's backup collection.
                        if (!_clients.ContainsKey(clientName))
                        {
                            var client = new Client();

                            client.ClientName = clientName;
                            client.ClientDescription = entity.protectionGroupName;
                            client.ClientOs = Constants.Unknown;
                            client.ProprietaryClientType = entity.shareType;
                            client.CanonicalClientType = Constants.CanonicalTypeShare;
                            client.Vm_Uuid = entity.uuid;

                            _clients.Add(clientName, client);

                            CaptureSharesBackupsPaginated(entity);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on ProcessSharesRootObject method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        private void CaptureSharesBackupsPaginated(ShareEntity entity)
        {
            try
            {

                var totalPages = 0;
                var pageNumber = 1;
                var rootObj = ExecuteCapturedMethod(() => GetShareBackups(entity.uuid), nameof(GetShareBackups));
                if (rootObj != null && rootObj.entities != null)
                {
                    foreach (ShareBackupEntity backup in rootObj.entities)
                    {
                        CollectJob(backup, entity);
                    }
                    totalPages = GetTotalPages(rootObj.metadata?.totalEntityCount, rootObj.metadata?.entityCount);
                }

                while (++pageNumber <= totalPages)
                {
                    rootObj = ExecuteCapturedMethod(() => GetShareBackups(entity.uuid, pageNumber), nameof(GetShareBackups));
                    if (rootObj != null && rootObj.entities != null)
                    {
                        foreach (ShareBackupEntity backup in rootObj.entities)
                        {
                            CollectJob(backup, entity);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on CaptureSharesBackupsPaginated method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        /// <summary>
        /// Fetches the detail of each listed job not already in the job table and hands it to
        /// CollectJob(job); jobs already gathered through backups are skipped without a request.
        /// </summary>
        private void ProcessJobsRootObject(BRIMEVIK.Jobs.Rootobject jobsRootObj)
        {
            try
            {

                if (jobsRootObj != null && jobsRootObj.entities != null)
                {
                    foreach (var entity in jobsRootObj.entities)
                    {
                        // The job table is keyed by job uuid, which is why this lookup can use the
                        // listing entity's uuid.
                        if (!_backupJobs.ContainsKey(entity.uuid))
                        {
                            var job = ExecuteCapturedMethod(() => GetJobById(entity.uuid), nameof(GetJobById));
                            if (job != null)
                            {
                                CollectJob(job);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"Error on ProcessJobsRootObject method");
                Logger.LogDomWarn(ex.Message);
            }
        }

        /// <summary>
        /// Returns the largest completion or modified time recorded during collection, or
        /// DateTime.MinValue if none was seen.
        /// </summary>
        public DateTime GetLatestCompletionDate()
        {
            return _latestCompletionDate;
        }

        /// <summary>
        /// Returns a new list, but the Client objects in it are the same ones held in the table.
        /// </summary>
        public List<Client> GetClients()
        {
            return _clients.Values.ToList();
        }

        /// <summary>
        /// Builds the two "filter" pairs from StartTime and EndTime, both on finishTime; the Filter
        /// property caches the result.
        /// </summary>
        private List<KeyValuePair<string, string>> GetRestFilter()
        {
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("filter",$"finishTime#AFR#{StartTime}"),
                new KeyValuePair<string, string>("filter",$"finishTime#BFR#{EndTime}")
            };
        }

        /// <summary>
        /// Fetches one job detail and returns its first entity, or null when the request fails, the
        /// body does not parse or the entity list is empty.
        /// </summary>
        private BRIMEVIK.JobsDetail.Entity GetJobById(string id)
        {
            BRIMEVIK.JobsDetail.Entity jobDetail = null;

            try
            {
                var url = jobsUri + id;

                var isSuccess = GetResponse(url, out var text, null);
                if (isSuccess)
                {
                    // Only the first entity is kept if the response carries several.
                    jobDetail = Utility.ParseJson<BRIMEVIK.JobsDetail.Rootobject>(text).entities.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetJobById {id}: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }

            return jobDetail;
        }

        /// <summary>
        /// Fetches the report for one job, or null on a failed request or a parse error; the path
        /// is the jobs path, the id and the report segment.
        /// </summary>
        private BRIMEVIK.JobsDetail.JobReportResponse GetJobReportById(string id)
        {
            BRIMEVIK.JobsDetail.JobReportResponse jobDetailReport = null;
            try
            {
                var url = jobsUri + id + reportUri;
  
                var isSuccess = GetResponse(url, out var text, null);
                if (isSuccess)
                {
                    jobDetailReport = Utility.ParseJson<BRIMEVIK.JobsDetail.JobReportResponse>(text);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetJobReportById {id}: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
            return jobDetailReport;
        }

        /// <summary>
        /// Fetches one page of policies with the shared filter, returning null on any failure.
        /// </summary>
        private BRIMEVIK.Policies.Rootobject GetPolicies(int pageNumber = 1)
        {
            BRIMEVIK.Policies.Rootobject policies = null;
            try
            {
                var url = policiesUri;
                // Copying the cached filter keeps the page parameter out of it, so later requests
                // do not pick up old page numbers.
                var urlParameters = Filter.ToList();
                urlParameters.Add(new KeyValuePair<string, string>("pageNumber", pageNumber.ToString()));

                var isSuccess = GetResponse(url, out var text, urlParameters);
                if (isSuccess)
                {
                    policies = Utility.ParseJson<BRIMEVIK.Policies.Rootobject>(text);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetJobs: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
            return policies;
        }

        private BRIMEVIK.Applications.Rootobject GetApplications(int pageNumber = 1)
        {
            BRIMEVIK.Applications.Rootobject apps = null;
            try
            {
                var url = applicationsUri;
                var urlParameters = Filter.ToList();
                urlParameters.Add(new KeyValuePair<string, string>("pageNumber", pageNumber.ToString()));

                var isSuccess = GetResponse(url, out var text, urlParameters);
                if (isSuccess)
                {
                    apps = Utility.ParseJson<BRIMEVIK.Applications.Rootobject>(text);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetApplications: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
            return apps;
        }

        private BRIMEVIK.ApplicationsBackup.Rootobject GetApplicationBackups(string id, int pageNumber = 1)
        {
            BRIMEVIK.ApplicationsBackup.Rootobject apps = null;
            try
            {
                // Application backups use the "/backup/" segment rather than backupsUri.
                var url = applicationsUri + id + "/backup/";

                var urlParameters = Filter.ToList();
                urlParameters.Add(new KeyValuePair<string, string>("pageNumber", pageNumber.ToString()));
                // The backup listings also add the completed-jobs status pair from
                // Utility.BuildCompletedJobsStatusFilter to the time filter.
                urlParameters.Add(Utility.BuildCompletedJobsStatusFilter());

                var isSuccess = GetResponse(url, out var text, urlParameters);
                if (isSuccess)
                {
                    apps = Utility.ParseJson<BRIMEVIK.ApplicationsBackup.Rootobject>(text);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetApplicationBackups {id} : Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
            return apps;
        }

        private BRIMEVIK.VMs.Rootobject GetVMs(int pageNumber = 1)
        {
            BRIMEVIK.VMs.Rootobject vms = null;
            try
            {
                var url = vmsUri;
                var urlParameters = Filter.ToList(); ;
                urlParameters.Add(new KeyValuePair<string, string>("pageNumber", pageNumber.ToString()));

                var isSuccess = GetResponse(url, out var text, urlParameters);
                if (isSuccess)
                {
                    vms = Utility.ParseJson<BRIMEVIK.VMs.Rootobject>(text);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetVMs: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
            return vms;
        }

        private BRIMEVIK.VMsBackups.Rootobject GetVMBackups(string id, int pageNumber = 1)
        {
            BRIMEVIK.VMsBackups.Rootobject vms = null;
            try
            {
                // Gives "/rest/v1.0/vms/<id>/backups/" for the VM with that uuid.
                var url = vmsUri + id + backupsUri;

                var urlParameters = Filter.ToList();
                urlParameters.Add(new KeyValuePair<string, string>("pageNumber", pageNumber.ToString()));
                urlParameters.Add(Utility.BuildCompletedJobsStatusFilter());

                var isSuccess = GetResponse(url, out var text, urlParameters);
                if (isSuccess)
                {
                    vms = Utility.ParseJson<BRIMEVIK.VMsBackups.Rootobject>(text);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetVMBackups {id}: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
            return vms;
        }

        private BRIMEVIK.Shares.Rootobject GetShares(int pageNumber = 1)
        {
            BRIMEVIK.Shares.Rootobject shares = null;
            try
            {
                var url = sharesUri;
                var urlParameters = Filter.ToList();
                urlParameters.Add(new KeyValuePair<string, string>("pageNumber", pageNumber.ToString()));

                var isSuccess = GetResponse(url, out var text, urlParameters);
                if (isSuccess)
                {
                    shares = Utility.ParseJson<BRIMEVIK.Shares.Rootobject>(text);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetShares: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
            return shares;
        }

        private BRIMEVIK.SharesBackup.Rootobject GetShareBackups(string id, int pageNumber = 1)
        {
            BRIMEVIK.SharesBackup.Rootobject shares = null;
            try
            {
                var url = sharesUri + id + backupsUri;

                var urlParameters = Filter.ToList();
                urlParameters.Add(new KeyValuePair<string, string>("pageNumber", pageNumber.ToString()));
                urlParameters.Add(Utility.BuildCompletedJobsStatusFilter());

                var isSuccess = GetResponse(url, out var text, urlParameters);
                if (isSuccess)
                {
                    shares = Utility.ParseJson<BRIMEVIK.SharesBackup.Rootobject>(text);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetShareBackups {id}: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
            return shares;
        }

        /// <summary>
        /// Fetches one page of the job listing with the shared time filter; each listed job still
        /// needs its own detail request.
        /// </summary>
        private BRIMEVIK.Jobs.Rootobject GetJobs(int pageNumber = 1)
        {
            BRIMEVIK.Jobs.Rootobject jobs = null;
            try
            {
                var url = jobsUri;
                var urlParameters = Filter.ToList();
                urlParameters.Add(new KeyValuePair<string, string>("pageNumber", pageNumber.ToString()));

                var isSuccess = GetResponse(url, out var text, urlParameters);
                if (isSuccess)
                {
                    jobs = Utility.ParseJson<BRIMEVIK.Jobs.Rootobject>(text);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn($"GetJobs: Parsing errors.");
                Logger.LogDomWarn(ex.Message);
            }
            return jobs;
        }

        /// <summary>
        /// Wraps every remote fetch so results can be recorded or replayed under a tag, usually the
        /// fetch method's name. Replay returns the stored data without touching the network;
        /// otherwise the live result is returned and, when recording is on for the tag, serialized
        /// into the capture. Because all calls to one method share one tag, the order of calls
        /// decides which stored result each call receives.
        /// </summary>
        private T ExecuteCapturedMethod<T>(Func<T> mapperFunc, string tag)
        {
            // The capture is looked up by CaptureName, which the constructor sets only for the
            // BackupLog update type. For other types the name stays null.
            var capture = CaptureUtil.Get(CaptureName);
            // Replay is checked before the client check, so replay runs work without
            // InitHttpClient.
            if (capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }

            // A live call without an initialised client fails here with CollectBackupException
            // instead of a null reference later.
            if (_client == null)
            {
                throw new CollectBackupException(@"Http client was not provided for getting data");
            }

            // The fetch methods catch their own errors and return null, so a null result is also
            // what gets recorded.
            var ret = mapperFunc();
            if (capture.Capturing(tag))
                capture.WriteCapture(tag, capture.DataContractSerializeObject(ret));

            return ret;
        }
    }
}
