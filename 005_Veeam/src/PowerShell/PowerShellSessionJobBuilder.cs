/*
 * Builds a session-level BackupJob from flat input values, mapping the level name to a level code
 * and adding a schedule-enabled extension.
 */
using Selrifen.ManagedAPI;
using System;
using Veeam.VeeamFetch;

namespace Veeam.PowerShell
{
    internal static class PowerShellSessionJobBuilder
    {
        /// <summary>
        /// Input bag for Build; its values are copied across without validation.
        /// </summary>
        internal sealed class SessionJobBuildData
        {
            internal string ClientName { get; set; }
            internal string TargetName { get; set; }
            internal DateTime SessionStart { get; set; }
            internal long GroupDuration { get; set; }
            internal string GroupName { get; set; }
            internal string Key { get; set; }
            internal string ScheduleName { get; set; }
            internal bool ScheduleEnabled { get; set; }
            internal string LevelName { get; set; }
            internal string CanonicalLevel { get; set; }
            internal string CanonicalType { get; set; }
            internal string ProprietaryType { get; set; }
            internal int FileCount { get; set; }
            internal long ByteCount { get; set; }
            internal long BytesBackedUp { get; set; }
            internal long BytesProtected { get; set; }
            internal int ErrorCount { get; set; }
            internal long ErrorSet { get; set; }
            internal string Description { get; set; }
        }

        /// <summary>
        /// A session row uses SessionStart for both StartDate and GroupDate, and GroupDuration for
        /// both JobDuration and GroupDuration, so the job and its group span the same time.
        /// PolicyName repeats GroupName, and PolicyType is fixed to "n/a".
        /// </summary>
        internal static BackupJob Build(SessionJobBuildData data)
        {
            var job = new BackupJob
            {
                ClientName = data.ClientName,
                TargetName = data.TargetName,
                StartDate = SelrifenUtils.ToSelrifenDate(data.SessionStart),
                JobDuration = data.GroupDuration,
                GroupDate = SelrifenUtils.ToSelrifenDate(data.SessionStart),
                GroupDuration = data.GroupDuration,
                GroupName = data.GroupName,
                Key = data.Key,
                PolicyName = data.GroupName,
                ScheduleName = data.ScheduleName,
                PolicyType = "n/a",
                LevelName = data.LevelName
            };

            // A level name missing from BackupDataCollector.BackupLevelNameMap gets level code 0,
            // while LevelName is still kept as given.
            job.LevelCode = Veeam.VeeamFetch.BackupDataCollector.BackupLevelNameMap.TryGetValue(data.LevelName, out Level level)
                ? level.LevelCode
                : 0L;
            job.CanonicalLevel = data.CanonicalLevel;
            job.CanonicalType = data.CanonicalType;
            job.ProprietaryType = data.ProprietaryType;
            job.FileCount = data.FileCount;
            job.ByteCount = data.ByteCount;
            job.BytesBackedUp = data.BytesBackedUp;
            job.BytesProtected = data.BytesProtected;
            job.ErrorCount = data.ErrorCount;
            job.ErrorSet = data.ErrorSet;
            job.Description = data.Description;
            // The schedule flag is stored as a "Schedule Enabled" extension with the value "Yes"
            // or "No".
            PowerShellJobFieldMapper.AddJobExtension(job, "Schedule Enabled", data.ScheduleEnabled ? "Yes" : "No");
            return job;
        }
    }
}
