/*
 * Turns job items into backup events. For each job that has a BackupJob, it adds an error event
 * from the injected ErrorBackupEventFactory when the job failed with a nonzero exit code. A
 * succeeded job with no message gets a default event named after its object, and every line of the
 * job's message text becomes an event. Each job's list is reversed, then appended both to that
 * job's BackupJob.BackupEvent list and to the combined list returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
{
    internal class BackupEventFactory
    {
        ErrorBackupEventFactory ErrorBackupEventFactory { get; set; }
        private const String JOBINDICATIONS = "Job Indications";
        public BackupEventFactory(ErrorBackupEventFactory errorBackupEventFactory)
        {
            ErrorBackupEventFactory = errorBackupEventFactory;
        }
        public List<BackupEvent> FactoryAll(List<JobItem> backupJobs, TimeZoneInfo timeZoneInfo)
        {
            var backupEvents = new List<BackupEvent>();
            foreach (var jobItem in backupJobs)
            {
                // Jobs without a BackupJob are skipped, because their events would have nowhere to
                // be attached.
                if (jobItem.BackupJob == null) continue;
                var list = GetAllBackupEvents(jobItem);
                if (list != null && list.Count > 0)
                {
                    jobItem.BackupJob.BackupEvent.AddRange(list);
                    backupEvents.AddRange(list);
                }
            }

            return backupEvents;
        }

        private List<BackupEvent> GetAllBackupEvents(JobItem jobItem)
        {
            List<BackupEvent> list = new List<BackupEvent>();

            // If job has failed with a non-zero exit code, then we generate an error one.
            if (jobItem.HasFailed() && jobItem.Job.ExitCode != 0)
            {
                list.Add(ErrorBackupEventFactory.Factory(jobItem));
            }

            // If job succeeded and there is no message, we add the default one
            if (jobItem.HasSucceeded())
            {
                if (String.IsNullOrEmpty(jobItem.Job?.Message))
                {
                    list.Add(AddBackupEvent(jobItem, jobItem.ObjectName()));
                }
            }

            // Then for all the curated messages returned by the API
            if (!String.IsNullOrEmpty(jobItem.Message()))
            {
                // Splitting is on '\n' only, so a trailing '\r' stays on each line, and text
                // ending in a newline yields an empty last line that becomes its own event.
                var messages = jobItem.Message().Split('\n').ToList();

                bool jobIndications = false;
                foreach (var message in messages)
                {
                    // A header line is never emitted. It only flags that the next line of a failed
                    // job gets the prefix, so lines 'x', 'Job Indications', 'disk full' give 'x'
                    // and 'Job Indications: disk full'.
                    if (message.Contains(JOBINDICATIONS))
                    {
                        jobIndications = true;
                        continue;
                    }

                    // When job has succeeded, we add the message as it is
                    if (jobItem.HasSucceeded())
                    {
                        list.Add(AddBackupEvent(jobItem, message));
                    }

                    // When job has failed, we prefix the message following the job indications header
                    if (jobItem.HasFailed())
                    {
                        string messageToDisplay = message;

                        if (jobIndications)
                        {
                            // The flag is cleared so that only the first line after the header is
                            // prefixed.
                            jobIndications = false;
                            messageToDisplay = "Job Indications: " + messageToDisplay;
                        }

                        list.Add(AddBackupEvent(jobItem, messageToDisplay));
                    }
                }
            }

            // After reversing, the last message line comes first and the error or default event
            // comes last.
            list.Reverse();
            return list;
        }

        /// <summary>
        /// Every event built here carries the job's start time converted by
        /// SelrifenUtils.ToSelrifenDate, or a null date when the job has no start time, and zero
        /// error counts.
        /// </summary>
        private BackupEvent AddBackupEvent(JobItem jobItem, String message, String propietaryErrorCode = "")
        {
            var startTime = jobItem.StartTime();
            var backupEvent = new BackupEvent()
            {
                MessageText = message,
                EventDate = startTime.HasValue ? SelrifenUtils.ToSelrifenDate(startTime.Value) : (long?)null,
                ErrorCount = 0,
                ProprietaryErrorCode = propietaryErrorCode,
                ErrorSet = 0,
            };
            return backupEvent;
        }
    }
}
