using Selrifen.ManagedAPI;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Factories;
using DataProtector.RestPlugin.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector.RestPlugin.Services
{
    /// <summary>
    /// 
    /// As there are two process which are executed separately, one is Backup (Session) and
    /// another one is Backup Verification (SessionVerification), in order to map back both concepts into Selrifen,
    /// we have to take into consideration the notion of verification states.
    /// 
    /// The mapping works as state machine, where the first gathering data process (Backup) is always executed prior to
    /// the second one (Backup verification).
    /// 
    /// The main problem for dealing with campsites and segments is that Selrifen does not treat that concept and we need to find the
    /// right place to do it.
    /// 
    /// We start by altering the plugin in a way that we take care about those concepts by joining them.
    /// 
    /// NumberSegments
    /// 
    /// As we cannot collect Segment size for a Backup (the DP entry is corrupt/missing), we have to accumulate the
    /// NumberSegments attribute for a campsite into a Backup and join the Segment size for those segments into a campsite.
    /// 
    /// Then into a backup, at the end of the session, we set the number of segments as NumberSegments/NumberCampsites.
    /// 
    /// Continues in ~/BackupJobsFactory.cs
    /// 
    /// </summary>
    internal class BackupJobsService
    {
        private readonly Repository _repository;
        private readonly BackupJobFactory _backupJobFactory = new BackupJobFactory();
        private readonly BackupEventFactory _backupEventFactory = new BackupEventFactory();

        public BackupJobsService(Repository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Adds backupjobs and backupevents from items to the repository.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="dateRange"></param>
        public int Persist(
            List<TargetItem> targetItems,
            Tuple<DateTime, DateTime> dateRange,
            TimeZoneInfo timeZoneInfo)
        {
            // The date range is only used after submission, to set the computed latest completion
            // date.
            var s0 = dateRange.Item1;
            var s1 = dateRange.Item2;

            var backupJobList = new List<BackupJob>();

            // First throws if no message with this code exists, so the helper's list must contain
            // it.
            var eventMessage = EventMessageHelper.SelrifenEventMessages.First(em => em.ErrorCode == "[BR:256]");

            for (var targetItemIndex = 0; targetItemIndex < targetItems.Count; targetItemIndex++)
            {
                var targetItem = targetItems[targetItemIndex];

                // Verification items are skipped here and produce no job of their own.
                if (targetItem.IsVerification()) continue; // We have already mapped verifications into sessions

                var backupJob = _backupJobFactory.Factory(targetItem, timeZoneInfo);

                // A successful item gets its normal event; a failed or error item gets the generic
                // message event only when it has no error resolutions.
                if (!targetItem.HasFailed() && !targetItem.IsFromError())
                {
                    backupJob.BackupEvent.Add(_backupEventFactory.Factory(targetItem, timeZoneInfo));
                }
                else if (targetItem.HasFailed() || targetItem.IsFromError())
                {
                    if (targetItem.ErrorsResolution == null || targetItem.ErrorsResolution?.Count == 0)
                    {
                        backupJob.BackupEvent.Add(
                            EventMessageHelper.CreateBackupEventFromEventMessage(eventMessage, backupJob.StartDate));
                    }
                }

                // Every error resolution adds its own event, whatever the item's status.
                if (targetItem.ErrorsResolution?.Count > 0)
                {
                    foreach (var errorResolution in targetItem.ErrorsResolution)
                    {
                        backupJob.BackupEvent.Add(
                            _backupEventFactory.Factory(targetItem, errorResolution, timeZoneInfo));
                    }
                }

                backupJobList.Add(backupJob);
            }

            //Submit the newly created backup events to the repository.
            _repository.SubmitBackupJobs(backupJobList);
            // Runs after submission, so the completion date is set only once the jobs have been
            // handed to the repository.
            _repository.SetComputedLatestCompletionDate(s0, s1);
            // Returns the number of jobs built, with verification items not counted.
            return backupJobList.Count;
        }
    }
}
