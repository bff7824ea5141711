using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using PelveVelMetallic.Dto;
using PelveVelMetallic.IoC.Repositories;
using PelveVelMetallic.IoC.Services;

namespace PelveVelMetallic.Bll
{
    /// <summary>
    /// Turns the jobs the API repository reads into backup jobs and in-progress jobs, and keeps the clients they
    /// name. The job rules are those of the report files (BackupJobHelper): levels, failed and pending statuses and
    /// the status events.
    /// </summary>
    public class BackupJobService : IBackupJobService
    {
        private readonly IApiRepository _apiRepository;
        /// <summary>
        /// Stored as PolicyService does; the API gives times in UTC epoch seconds.
        /// </summary>
        private readonly TimeZoneInfo _serverTimeZone;
        private readonly Dictionary<string, Client> _clients = new Dictionary<string, Client>(StringComparer.OrdinalIgnoreCase);

        public BackupJobService(IApiRepository repository, TimeZoneInfo serverTimeZone)
        {
            this._apiRepository = repository;
            this._serverTimeZone = serverTimeZone;
        }

        /// <summary>
        /// The finished jobs ending in the window (the repository asks for those). The capture argument is not used:
        /// the repository records and plays back.
        /// </summary>
        public async Task<List<BackupJob>> CollectBackupJobs(Capture capture, DateTime startDate, DateTime endDate, bool collectEndpointData = false)
        {
            var backupJobs = new List<BackupJob>();
            foreach (var job in await _apiRepository.GetJobs(startDate, endDate, collectEndpointData))
            {
                if (job?.JobSummary == null)
                    continue;

                var backupJob = CreateBackupJob(job);
                backupJobs.Add(backupJob);
                AddClient(job, backupJob.ClientName);
            }
            Logger.LogDomInfo("{0} backup jobs found", backupJobs.Count);
            return backupJobs;
        }

        /// <summary>
        /// Jobs running, queued or waiting now: a queued or waiting job is "Pending", a running job with an error
        /// "FailedIP", any other "Running"; the duration so far runs to now.
        /// </summary>
        public async Task<List<InProgressBackupJob>> CollectInProgressBackupJobs(Capture capture, bool collectEndpointData = false)
        {
            var inProgressJobs = new List<InProgressBackupJob>();
            foreach (var job in await _apiRepository.GetInProgressJobs(collectEndpointData))
            {
                if (job?.JobSummary == null)
                    continue;

                var backupJob = CreateBackupJob(job);
                string status = BackupJobHelper.IsPendingJob(job.JobSummary.Status) ? "Pending"
                    : BackupJobHelper.IsFailedJob(job.JobSummary.Status, job.JobSummary.PendingReason) ? "FailedIP" : "Running";
                long? duration = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow) - backupJob.StartDate;
                inProgressJobs.Add(new InProgressBackupJob
                {
                    Key = backupJob.Key,
                    Status = status,
                    ClientName = backupJob.ClientName,
                    TargetName = backupJob.TargetName,
                    Description = backupJob.Description,
                    Comment = backupJob.Comment,
                    ErrorSet = status == "Pending" ? 0 : backupJob.ErrorSet,
                    ErrorCount = status == "Pending" ? 0 : backupJob.ErrorCount,
                    CanonicalType = backupJob.CanonicalType,
                    ProprietaryType = backupJob.ProprietaryType,
                    ScheduleName = backupJob.ScheduleName,
                    PolicyName = backupJob.PolicyName,
                    GroupName = backupJob.GroupName,
                    GroupDateTime = backupJob.GroupDate,
                    LevelCode = backupJob.LevelCode,
                    ProprietaryLevel = backupJob.LevelName,
                    CanonicalLevel = backupJob.CanonicalLevel,
                    StartDateTime = backupJob.StartDate,
                    QueuedDateTime = backupJob.QueuedDate,
                    BackupDurationSeconds = duration / 1000,
                    ByteCount = backupJob.ByteCount,
                    FileCount = backupJob.FileCount,
                    ExpirationDate = backupJob.ExpirationDate,
                });
                AddClient(job, backupJob.ClientName);
            }
            Logger.LogDomInfo("{0} in progress jobs found", inProgressJobs.Count);
            return inProgressJobs;
        }

        public List<Client> GetClients()
        {
            return _clients.Values.ToList();
        }

        /// <summary>
        /// One job of the API as the report files give it: keyed by its job id (and the entity, for the jobs of one
        /// Office 365 entity each), client and subclient as client and target, sizes, level, policy and schedule,
        /// expiration, and its status as events.
        /// </summary>
        private BackupJob CreateBackupJob(Job job)
        {
            var summary = job.JobSummary;
            var bj = new BackupJob();
            string clientName = job.GetClientName();
            bj.Key = job.GetCanonicalClientType() == "Endpoint" ? summary.JobId + "_" + clientName : summary.JobId.ToString();
            bj.Description = bj.Key;
            bj.Comment = string.Format("Internal Backup Id is: {0}", summary.JobId);
            bj.StartDate = SelrifenUtils.ToSelrifenDate(SelrifenUtils.EpochTimeSecondsToUniversalDateTime(summary.JobStartTime));
            bj.QueuedDate = bj.StartDate;
            // A job not ended yet (end time 0) has no duration.
            bj.JobDuration = summary.JobEndTime > summary.JobStartTime ? (summary.JobEndTime - summary.JobStartTime) * 1000 : 0;
            bj.ClientName = clientName;
            bj.TargetName = summary.SubClientName;
            BackupJobHelper.PopulateLevelInfo(bj, BackupJobHelper.GetBackupLevel(summary.GetLevelName() ?? string.Empty));

            //"n/a" parameters, as for the report files
            bj.CanonicalType = "n/a";
            bj.ProprietaryType = "n/a";
            bj.PolicyType = "n/a";
            bj.PolicyName = job.GetPolicyName();
            bj.ScheduleName = job.GetScheduleName();
            bj.GroupName = bj.PolicyName;
            bj.GroupSession = bj.PolicyName;
            bj.GroupDate = bj.StartDate;
            bj.GroupDuration = bj.JobDuration;
            bj.ByteCount = summary.SizeOfApplication;
            bj.FileCount = summary.TotalNumOfFiles;
            bj.ExpirationDate = job.GetExpirationDate();

            // As for the report files: a failed job with a reason gets the reason as an error event and a status
            // event without error; with no reason the status event carries the error.
            if (BackupJobHelper.IsFailedJob(summary.Status, summary.PendingReason))
            {
                if (!string.IsNullOrEmpty(summary.PendingReason))
                {
                    bj.BackupEvent.Add(new BackupEvent
                    {
                        EventDate = bj.StartDate,
                        MessageText = summary.PendingReason,
                        ErrorCount = 1,
                        ErrorSet = 16384L
                    });
                }
                BackupJobHelper.AddJobStatusMessage(bj, summary.Status, string.IsNullOrEmpty(summary.PendingReason) ? 16384L : 0);
            }
            else
            {
                BackupJobHelper.AddJobStatusMessage(bj, summary.Status, 0);
            }
            return bj;
        }

        private void AddClient(Job job, string clientName)
        {
            if (string.IsNullOrEmpty(clientName) || _clients.ContainsKey(clientName))
                return;
            _clients[clientName] = new Client
            {
                ClientName = clientName,
                Contact = job.JobSummary.Company?.CompanyName,
                CanonicalClientType = job.GetCanonicalClientType(),
                ProprietaryClientType = job.GetProprietaryClientType()
            };
        }
    }
}
