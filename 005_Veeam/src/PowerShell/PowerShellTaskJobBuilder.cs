/*
 * Builds a task-level BackupJob, placing a single task's timing inside the session that groups it.
 */
using Selrifen.ManagedAPI;
using System;
using Veeam.VeeamFetch;

namespace Veeam.PowerShell
{
    internal static class PowerShellTaskJobBuilder
    {
        /// <summary>
        /// Unlike the session builder's input, this type carries separate task timing and a
        /// PolicyName that is independent of GroupName.
        /// </summary>
        internal sealed class TaskJobBuildData
        {
            internal string ClientName { get; set; }
            internal string TargetName { get; set; }
            internal string GroupName { get; set; }
            internal string PolicyName { get; set; }
            internal string ScheduleName { get; set; }
            internal bool ScheduleEnabled { get; set; }
            internal DateTime TaskStart { get; set; }
            internal long TaskDuration { get; set; }
            internal DateTime SessionStart { get; set; }
            internal long GroupDuration { get; set; }
            internal string Key { get; set; }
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
        /// StartDate and JobDuration come from the task, while GroupDate and GroupDuration come
        /// from the enclosing session. For example, a task that starts ten minutes into a session
        /// gets a StartDate ten minutes after its GroupDate. PolicyType is fixed to "n/a".
        /// </summary>
        internal static BackupJob Build(TaskJobBuildData data)
        {
            var job = new BackupJob
            {
                ClientName = data.ClientName,
                TargetName = data.TargetName,
                GroupName = data.GroupName,
                PolicyName = data.PolicyName,
                ScheduleName = data.ScheduleName,
                PolicyType = "n/a",
                StartDate = SelrifenUtils.ToSelrifenDate(data.TaskStart),
                JobDuration = data.TaskDuration,
                GroupDate = SelrifenUtils.ToSelrifenDate(data.SessionStart),
                GroupDuration = data.GroupDuration,
                Key = data.Key,
                LevelName = data.LevelName
            };

            // An unmapped level name yields level code 0 while LevelName keeps the original text.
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
            // The schedule flag becomes a "Schedule Enabled" extension with the value "Yes" or
            // "No".
            PowerShellJobFieldMapper.AddJobExtension(job, "Schedule Enabled", data.ScheduleEnabled ? "Yes" : "No");
            return job;
        }
    }
}
