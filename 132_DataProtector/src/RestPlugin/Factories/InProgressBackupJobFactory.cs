/*
 * Builds InProgressBackupJob records from either a live SessionItem or one interval of a schedule.
 * The session overload takes the level, byte count, client, group name, status and times from the
 * session. It converts timestamps with SelrifenUtils.ToSelrifenDate and parses textual durations
 * with TimeSpan.Parse. The schedule overload produces a "Future" job with the "other" level, zero
 * durations and a key built from specification, interval start and position. Both overloads leave
 * the type as "Unknown" and the expiration as 0.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using DataProtector.Api.ResponseModels;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Utils;

namespace DataProtector.RestPlugin.Factories
{
    class InProgressBackupJobFactory
    {
        /// <summary>
        /// SessionType() must be non-null, because it is lowercased for the level lookup.
        /// Duration() and QueueingTime(), when non-null, must be in a format TimeSpan.Parse
        /// accepts, or a FormatException is thrown.
        /// </summary>
        public InProgressBackupJob Factory(SessionItem sessionItem)
        {
            
            var ipbackupjob = new InProgressBackupJob();
            var sessionId = sessionItem.SessionId();
            var isRestore = sessionItem.IsRestore();
            // The task part is fixed, so every key from this overload has the form
            // "<sessionId>_0".
            var task = "0";
            var targetName = BackupJobHelper.GetGroupName( sessionItem.SessionType(), sessionItem.SpecificationName() );

            // A session without a start time gets 0 here. That same value is used for
            // StartDateTime, QueuedDateTime and GroupDateTime.
            long sessionStartedSelrifen = sessionItem.SessionStarted().HasValue ? SelrifenUtils.ToSelrifenDate(sessionItem.SessionStarted().GetValueOrDefault()) : 0;

            #region InProgressBackupJob Properties

            // unique but un-parseable id for job
            ipbackupjob.Key = sessionId + "_" + task;

            // Session types are matched lowercased. Any type missing from LevelDict falls back to
            // the "other" entry, which therefore has to exist in the dictionary.
            if (!BackupJobHelper.LevelDict.ContainsKey(sessionItem.SessionType().ToLower()))
            {
                ipbackupjob.LevelCode = BackupJobHelper.LevelDict["other"].LevelCode;
                ipbackupjob.ProprietaryLevel = BackupJobHelper.LevelDict["other"].LevelName;
                ipbackupjob.CanonicalLevel = BackupJobHelper.LevelDict["other"].CanonicalName;
            }
            else
            {
                ipbackupjob.LevelCode = BackupJobHelper.LevelDict[sessionItem.SessionType().ToLower()].LevelCode;
                ipbackupjob.ProprietaryLevel = BackupJobHelper.LevelDict[sessionItem.SessionType().ToLower()].LevelName;
                ipbackupjob.CanonicalLevel = BackupJobHelper.LevelDict[sessionItem.SessionType().ToLower()].CanonicalName;
            }

            ipbackupjob.ByteCount = sessionItem.DataWritten();
            ipbackupjob.ClientName = sessionItem.ClientName();
            ipbackupjob.TargetName = targetName;
            ipbackupjob.Description = sessionItem.SessionId();

            ipbackupjob.StartDateTime = sessionStartedSelrifen;

            ipbackupjob.BackupDurationSeconds = 0;
            if( sessionItem.Duration() != null)	
            {
                // For example "01:30:00" gives 5400 seconds. The cast to long drops any fractional
                // seconds.
                var duration = TimeSpan.Parse(sessionItem.Duration());
                ipbackupjob.BackupDurationSeconds = (long)duration.TotalSeconds;
            }


            ipbackupjob.QueuedDateTime = sessionStartedSelrifen;
            ipbackupjob.QueuedDurationSeconds = 0;
            if ( sessionItem.QueueingTime() != null)
            {
                // This is parsed the same way as Duration(), so "00:02:15" yields 135 queued
                // seconds.
                var queueingTimeDuration = TimeSpan.Parse(sessionItem.QueueingTime());
                ipbackupjob.QueuedDurationSeconds = (long)queueingTimeDuration.TotalSeconds;
            }

            ipbackupjob.ExpirationDate = 0;
            ipbackupjob.Status = BackupJobHelper.GetInProgressJobStatus(sessionItem.Status());
           
            var endtime = sessionItem.EndTime();
            var sessionEndSelrifen  = endtime.HasValue
                        ? SelrifenUtils.ToSelrifenDate(endtime.GetValueOrDefault())
                        : 0;

            ipbackupjob.GroupDateTime = sessionStartedSelrifen;
            ipbackupjob.GroupDuration = 0;

            // GroupDuration is the difference of the two converted values, in ToSelrifenDate's
            // units. When there is no start time, the start counts as 0 and the duration equals
            // the converted end value.
            if (endtime.HasValue)
            {
                var duration = sessionEndSelrifen - sessionStartedSelrifen;
                ipbackupjob.GroupDuration = duration;
            }

            ipbackupjob.ProprietaryType = "Unknown";
            ipbackupjob.CanonicalType = "Unknown";

            #endregion // InProgressBackupJob Properties

            return ipbackupjob;
        }

        /// <summary>
        /// Creates a job for a future scheduled run. idx tells apart several runs generated for the
        /// same specification and interval start.
        /// </summary>
        public InProgressBackupJob Factory(ScheduleItem scheduleItem, Schedule schedule, ScheduleInterval scheduleInterval, int idx) {
            TimeIntervalSchedule ti = scheduleItem.TimeIntervalSchedule;

            var ipbackupjob = new InProgressBackupJob();

            // When StartDate is missing the date part is empty, so specification "Nightly" with
            // idx 3 gives the key "Nightly__#3".
            var intervalStartDate = scheduleInterval.StartDate.HasValue
                ? scheduleInterval.StartDate.Value.ToString("yyyyMMdd_HH_mm")
                : "";

            var key = ti.SpecificationName + "_" + intervalStartDate+"_#" + idx;
            ipbackupjob.Key = key;

            ipbackupjob.LevelCode = BackupJobHelper.LevelDict["other"].LevelCode;
            ipbackupjob.ProprietaryLevel = BackupJobHelper.LevelDict["other"].LevelName;
            ipbackupjob.CanonicalLevel = BackupJobHelper.LevelDict["other"].CanonicalName;

            // The client is "Unknown" when the specification is missing or its ClientName is null
            // or empty.
            ipbackupjob.ClientName = scheduleItem.Specification != null && scheduleItem.Specification.ClientName?.Length > 0 ? scheduleItem.Specification.ClientName : "Unknown";
            ipbackupjob.TargetName = ti.SpecificationName;
            ipbackupjob.Description = schedule.ScheduleDescription;

            // the job start date
            long? jobStartDate = scheduleInterval.StartDate.HasValue
                ? (long?)SelrifenUtils.ToSelrifenDate(scheduleInterval.StartDate.GetValueOrDefault())
                : null;

            ipbackupjob.StartDateTime = jobStartDate;

            ipbackupjob.BackupDurationSeconds = 0;


            ipbackupjob.QueuedDateTime = jobStartDate;
            ipbackupjob.QueuedDurationSeconds = 0;

            ipbackupjob.ExpirationDate = 0;
            // The status is a fixed literal rather than being mapped through
            // GetInProgressJobStatus, since no session exists yet.
            ipbackupjob.Status = "Future";
            
            ipbackupjob.GroupDateTime = jobStartDate;
            ipbackupjob.GroupDuration = 0;

            ipbackupjob.ProprietaryType = "Unknown";
            ipbackupjob.CanonicalType = "Unknown";
            return ipbackupjob;
        }
    }
}
