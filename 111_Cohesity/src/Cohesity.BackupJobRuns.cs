/*
 * Data model for a job's runs, nested from BackupJobRunsData down to per-entity state items. A
 * BackupJobRuns holds a name and its protection runs. Each run's BackupRun2 splits entity state
 * into finished tasks and the tasks of one active attempt, and both paths end in lists of
 * AppEntityStateItem. None of the lists has an initializer, so each stays null until assigned and
 * readers must check before walking them.
 */
using System.Collections.Generic;

namespace Cohesity
{
    public class AppEntity
    {
        public string DisplayName { get; set; }
    }

    public class AppEntityStateItemError
    {
        public long Type { get; set; }
        public string ErrorMsg { get; set; }
    }

    public class AppEntityStateItem
    {
        /// <summary>
        /// Named in lower camel case, unlike every other property in this file.
        /// </summary>
        public AppEntity appEntity { get; set; }
        public string PublicStatus { get; set; }
        public long TotalLogicalBytes { get; set; }
        public long TotalBytesReadFromSource { get; set; }
        public long StartTimeUsecs { get; set; }
        public long EndTimeUsecs { get; set; }
        public List<AppEntityStateItemError> Warnings { get; set; }
        /// <summary>
        /// A single typed error sits beside a list of warnings of the same type.
        /// </summary>
        public AppEntityStateItemError Error { get; set; }
    }

    public class LatestFinishedTask
    {
        public List<AppEntityStateItem> AppEntityStateVec { get; set; }
    }

    public class ActiveTask
    {
        public List<AppEntityStateItem> AppEntityStateVec { get; set; }
    }

    public class ActiveAttempt
    {
        public List<ActiveTask> ActiveTasks { get; set; }
    }

    public class BackupRun2
    {
        public List<LatestFinishedTask> LatestFinishedTasks { get; set; }
        public ActiveAttempt ActiveAttempt { get; set; }
    }

    public class ProtectionRun2
    {
        public BackupRun2 BackupRun { get; set; }
    }

    public class BackupJobRuns
    {
        public string Name { get; set; }
        public List<ProtectionRun2> ProtectionRuns { get; set; }
    }

    public class BackupJobRunsData
    {
        public BackupJobRuns BackupJobRuns { get; set; }
    }
}
