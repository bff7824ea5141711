/*
 * Collects data retention settings. Most data kinds pair an enabled flag with a retention length,
 * alongside report and request retention, a maintenance window, a row limit per purge and a
 * ScheduleGroup for pruning. Lengths are plain ints, in the unit each name states, with no range
 * checks here.
 */
using Common;

namespace Entities
{
    public class PruneSettings
    {
        public int BackupDataPurgeDays { get; set; }
        public bool BackupDataPurgeEnabled { get; set; }
        public int OccupancyDataPurgeDays { get; set; }
        public bool OccupancyDataPurgeEnabled { get; set; }
        public int MediaDataPurgeDays { get; set; }
        public bool MediaDataPurgeEnabled { get; set; }
        public int PolicyDataPurgeDays { get; set; }
        public bool PolicyDataPurgeEnabled { get; set; }
        public int SystemEventsDataPurgeDays { get; set; }
        public bool SystemEventsDataPurgeEnabled { get; set; }
        /// <summary>
        /// Weekly and monthly summaries count in weeks and months, not days.
        /// </summary>
        public int WeeklySummariesPurgeWeeks { get; set; }
        public bool WeeklySummariesPurgeEnabled { get; set; }
        public int MonthlySummariesPurgeMonths { get; set; }
        public bool MonthlySummariesPurgeEnabled { get; set; }
        public int ServerMessagesPurgeDays { get; set; }
        public bool ServerMessagesPurgeEnabled { get; set; }
        public bool JobLogMessagePurgeEnabled { get; set; }
        public int JobLogMessagePurgeDays { get; set; }
        /// <summary>
        /// ActivityLogPurgeDays and SnapshotRetention have no matching enabled flag.
        /// </summary>
        public int ActivityLogPurgeDays { get; set; }
        public int SnapshotRetention { get; set; }
        public bool OutdatedClientsPurgeEnabled { get; set; }
        public int OutdatedClientsPurgeDays { get; set; }
        public bool OrphanAssetPurgeEnabled { get; set; }
        public int OrphanAssetPurgeDays { get; set; }
        public bool SelrifenUserAuditPurgeEnabled { get; set; }
        public int SelrifenUserAuditPurgeDays { get; set; }
        public bool ReportsPruningEnabled { get; set; }
        public int RetentionDays { get; set; }
        public int AutoSavedReportsRetentionHours { get; set; }
        public bool RequestsPruningEnabled { get; set; }
        public int RequestsRetentionDays { get; set; }
        public int MaintenaceWindowHours { get; set; }
        public int MaxRowsToPurge { get; set; }
        /// <summary>
        /// PruningSchedule has no initializer, so it is null until assigned.
        /// </summary>
        public ScheduleGroup PruningSchedule { get; set; }
    }
}
