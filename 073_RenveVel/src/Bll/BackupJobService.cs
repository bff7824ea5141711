/*
 * Gathers completed backup jobs for a time range from the repository, fetches each job's event
 * logs and turns each job and its logs into a BackupJob record, then derives the client list from
 * what was collected. CollectBackupJobs must run before GetClients, since it sets the job list,
 * server name and results that GetClients reads. Jobs run in parallel when the capture is None and
 * one after another otherwise, with all results going into one locked list.
 */
using RenveVel.Common;
using RenveVel.Dto;
using RenveVel.IoC.Repositories;
using RenveVel.IoC.Services;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenveVel.Bll
{
    public class BackupJobService: IBackupJobService
    {
        /// <summary>
        /// Passed as the capture name to every repository call here.
        /// </summary>
        private const string CaptureName = "CompletedJobsCapture";

        private readonly IRepository _repository;
        /// <summary>
        /// Set by CollectBackupJobs and read by GetClients to look up client types; null until the
        /// first collection.
        /// </summary>
        private List<CompletedJob> Jobs;
        /// <summary>
        /// Fallback client name for GetClients when no collected job has a client name.
        /// </summary>
        private string ServerName;

        /// <summary>
        /// Shared by parallel job processing in a full capture; each add takes its lock.
        /// </summary>
        private readonly List<BackupJob> _backupJobs = new List<BackupJob>();
        
        public BackupJobService(IRepository repository)
        {
            this._repository = repository;
        }

        public async Task<List<ServerVersion>> GetServerVersions()
        {
            return await _repository.GetServerVersions(CaptureName);
        }

        /// <summary>
        /// Returns the service's own accumulated list rather than a new one, and nothing here
        /// clears it, so a second call adds to the first call's results.
        /// </summary>
        public async Task<List<BackupJob>> CollectBackupJobs(Capture capture, string serverName, DateTime startDate, DateTime endDate)
        {
            this.ServerName = serverName;

            this.Jobs = await _repository.GetCompletedJobs(CaptureName, startDate, endDate);

            // A null or empty job list skips all processing and returns the list as it stands.
            if (Jobs?.Count > 0)
            {
                Utils.Log(Utils.LogType.DomInfo, "Getting Job Event Logs...");

                //process in parallel, limited by the shared semaphore
                if (capture == Capture.None)
                    await Jobs.ForEachAsyncWithSemaphore(async job => await ProcessJobAsync(job),
                         _repository.SharedSemaphore);
                else//process in sequence
                {
                    foreach (var job in Jobs)
                        await ProcessJobAsync(job);
                }
            }
            return this._backupJobs;
        }

        /// <summary>
        /// Catches and logs every failure, so a job whose logs cannot be fetched or parsed is left
        /// out while the remaining jobs still run.
        /// </summary>
        private async Task ProcessJobAsync(CompletedJob job)
        {
            try
            {
                var eventLogs = await _repository.GetJobEventLogs(CaptureName, job);
                ParseJob(job, eventLogs);
            }
            catch (Exception ex)
            {
                Utils.Log(Utils.LogType.DomError, "Error while trying to process completed jobs and its logs (ProcessJobAsync). Please review log for more details.{0}Error: {1}", Environment.NewLine, ex);
            }
        }

        /// <summary>
        /// Builds one Client per distinct non-blank client name from collected jobs, or from the
        /// server name if there are none; with nothing collected and no server name the list is
        /// empty.
        /// </summary>
        public List<Client> GetClients()
        {
            var uniqueNames = _backupJobs?.Select(job => job.ClientName).Where(clientName => !string.IsNullOrWhiteSpace(clientName))
                                  ?? Enumerable.Empty<string>();

            // The default comparer is case-sensitive, so names differing only in case stay
            // separate clients.
            var allNames = new HashSet<string>(uniqueNames);
            if (!allNames.Any() && !string.IsNullOrWhiteSpace(this.ServerName))
                allNames.Add(ServerName);

            return allNames.Select(name =>
            {
                // Types come from the first completed job on that host; when none matches, as can
                // happen for the server-name fallback, both types are Unknown.
                var lastJob = Jobs?.FirstOrDefault(j => j.NodeHostName == name);

                return new Client
                {
                    ClientName = name,
                    CanonicalClientType = lastJob?.GetCaninicalClientType() ?? "Unknown",
                    ProprietaryClientType = lastJob?.GetProprietaryClientType() ?? "Unknown"
                };
            }).ToList();
        }

        /// <summary>
        /// Converts one completed job and its event logs into a BackupJob and adds it to the shared
        /// list; runs concurrently in the parallel path.
        /// </summary>
        private void ParseJob(CompletedJob job, List<JobEventLog> eventLogs)
        {
            long utcStartDate;
            long utcEndDate;
            long jobDuration;
            long? dedupBytes;
            long? compressionBytes;

            utcStartDate = job.JobUTCStartTime.ToSelrifenDate();
            utcEndDate = job.JobUTCEndTime.ToSelrifenDate();
            jobDuration = utcEndDate - utcStartDate;

            (compressionBytes, dedupBytes) = BackupJobServiceHelper.GetCompressionAndDeduplicationBytes(eventLogs);

            // JobId 42 with JobHistoryId 7 gives "JOBID=42, HISTID=7", used as both key and
            // description.
            var key = string.Format("JOBID={0}, HISTID={1}", job.JobId, job.JobHistoryId);

            var resultado = BackupJobServiceHelper.CollectPolicyInfo(job, eventLogs);

            // Target and schedule names from the logs win, otherwise job fields are tried in turn;
            // GroupSession uses MasterJobId unless it is null or 0, so MasterJobId 0 with JobId 15
            // gives "15" and MasterJobId 12 gives "12". Missing compression or dedup counts become
            // -1.
            var backupJob = new BackupJob
            {
                Key = key,
                Description = key,
                ClientName = job.NodeHostName,
                TargetName = resultado.TargetName ?? job.BackupDestination.NullOrEmpty(job.JobHostName.NullOrEmpty("?")),
                PolicyName = job.PolicyName,
                ScheduleName = resultado.ScheduleName ?? job.GroupName.NullOrEmpty(job.NodeDescription.NullOrEmpty(job.PolicyName)),
                StartDate = utcStartDate,
                JobDuration = jobDuration,
                ExpirationDate = resultado.ExpirationDate,
                QueuedDate = 0,
                GroupID = 0,
                GroupSession = job.MasterJobId == null || job.MasterJobId == 0 ? job.JobId.ToString() : job.MasterJobId.ToString(),
                GroupName = job.GroupName.NullOrEmpty(job.PolicyName),
                JobSession = "",
                GroupDate = job.JobUTCStartTime.ToUniversalTime().ToSelrifenDate(),  // UTC required
                GroupDuration = jobDuration,
                ByteCount = job.BackupedDataSize,
                BytesBackedUp = job.RawDataSize,
                BytesProtected = job.ProtectedDataSize,
                BytesCompressed = compressionBytes ?? -1,
                BytesPostDedup = dedupBytes ?? -1,
                LevelCode = job.GetJobLevelCode(),
                CanonicalLevel = job.GetCanonicalJobTypeName(),
                LevelName = job.GetJobTypeName(),
                CanonicalType = job.DeviceTypeDescription,
                ProprietaryType = resultado.ProprietaryType,
                FileCount = -1,
                Comment = job.Comment,
                ErrorCount = 0,
                ErrorSet = 0,
                VMInstanceUuid = BackupJobServiceHelper.GetVMName(job)
            };

            // add extensions
            backupJob.BackupJobExtension.AddRange(resultado.BackupExtensions);

            // add backup type extension
            string jobTypeName = job.GetJobTypeName();
            if (!string.IsNullOrEmpty(jobTypeName))
            {
                backupJob.BackupJobExtension.Add(
                    new BackupJobExtension()
                    {
                        ColumnName = "Backup Type",
                        ColumnValue = jobTypeName
                    });
            }

            // add messages
            BackupJobServiceHelper.AddJobMessages(backupJob, job, eventLogs);

            // The lock is needed because parallel ProcessJobAsync calls add to this
            // non-thread-safe list at the same time.
            lock (_backupJobs)
                _backupJobs.Add(backupJob);
        }
    }
}
