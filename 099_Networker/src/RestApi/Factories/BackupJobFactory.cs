using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
{
    internal class BackupJobFactory
    {
        private const int MilliSecsInSec = 1000;
        private ICacheService _jobCacheService;

        public BackupJobFactory(ICacheService jobCacheService)
        {
            _jobCacheService = jobCacheService;
        }

        /// <summary>
        /// Committed items are skipped; each built job is also attached to its item so later steps
        /// can use it.
        /// </summary>
        public List<BackupJob> FactoryAll(List<JobItem> jobItems, TimeZoneInfo timeZoneInfo)
        {
            var backupJobs = new List<BackupJob>();

            foreach (var item in jobItems)
            {
                if (_jobCacheService.IsCommitted(item))
                    continue;

                var backupJob = Factory(item, timeZoneInfo);

                if (backupJob != null)
                {
                    backupJobs.Add(backupJob);

                    item.BackupJob = backupJob;
                }
            }

            return backupJobs;
        }
        public BackupJob Factory(JobItem jobItem, TimeZoneInfo timeZoneInfo)
        {
            try
            {
                // Only items whose description contains "save" (any case) become backup jobs;
                // others return null.
                if (jobItem.Description() == null || jobItem.Description().ToLower()?.Contains("save") == false)
                {
                    return null;
                }

                BackupJob bj = new BackupJob();

                bj.ByteCount = jobItem.ByteCount();
                var level = jobItem.GetCanonicalLevel();
                bj.Comment = jobItem.Comment();
                bj.CanonicalLevel = level?.CanonicalName ?? "Unknown";
                bj.CanonicalType = jobItem.GetCanonicalTypeName();
                bj.ProprietaryType = jobItem.ProprietaryType();
                bj.ClientName = jobItem.ClientName();
                bj.Description = jobItem.Description();
                bj.ErrorCount = 0;
                bj.ExpirationDate = jobItem.ExpirationDate();
                bj.FileCount = jobItem.FileCount();

                // since we do not have queue time
                // we use start/end
                DateTime? itemStartTime = jobItem.StartTime();
                long startDate = itemStartTime.HasValue ? itemStartTime.Value.ToSelrifenDate() : 0;
                DateTime? itemEndTime = jobItem.EndTime();
                long endDate = itemEndTime.HasValue ? itemEndTime.Value.ToSelrifenDate() : 0;
                // An end earlier than the start moves the start back to the end, so the duration
                // is zero rather than negative; an end of 0 means no end time and is left alone.
                if (endDate < startDate && endDate != 0)
                    startDate = endDate;
                bj.GroupDate = startDate;

                // Durations are set only when an end time exists; open jobs keep them unset.
                if (jobItem.EndTime() != null)
                {
                    long dur = endDate - startDate;
                    bj.GroupDuration = dur;
                    bj.JobDuration = dur;
                }

                bj.GroupName = jobItem.GroupName();
                bj.GroupSession = jobItem.GroupSession();
                bj.Key = jobItem.Key();
                // This line uses level without a null check, so a null level throws here even
                // though the canonical name above falls back to "Unknown".
                bj.LevelCode = level.LevelCode;
                bj.LevelName = level.LevelName;
                bj.PolicyName = jobItem.PolicyName();
                bj.QueuedDate = 0;
                bj.ScheduleName = jobItem.ScheduleName();
                bj.StartDate = startDate;
                bj.TargetName = jobItem.TargetName();
                bj.VMInstanceUuid = "";

                return bj;
            }
            catch (Exception ex)
            {
                // Logs the job id for context, then rethrows so the whole batch fails.
                Logger.LogDomError($"Factory Job: {jobItem.Job.Id} - " + ex.ToString());
                throw;
            }
        }
    }
}
