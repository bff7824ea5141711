/*
 * Holds one row of the job event-log query, filled by Dapper through GetJobEventLogs; nullable
 * host and record IDs keep database NULLs separate from zero.
 */
using System;

namespace RenveVel.Dto
{
    public class JobEventLog
    {
        public long Id { get; set; }
        public DateTime LogUtcTime { get; set; }
        public int Severity { get; set; }
        public int JobType { get; set; }
        public int? ServerHostId { get; set; }
        public int? TargetHostId { get; set; }
        public int? SourceRpsHostId { get; set; }
        public int? TargetRpsHostId { get; set; }
        public string SourceDataStoreUUID { get; set; }
        public string TargetDataStoreUUID { get; set; }
        public string PlanUUID { get; set; }
        public string TargetPlanUUID { get; set; }
        public string MessageText { get; set; }
        public long? AgentRecordId { get; set; }
        public int MessageId { get; set; }
    }
}
