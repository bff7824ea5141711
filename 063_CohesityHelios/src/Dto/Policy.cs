/*
 * JSON shapes for protection policies. PoliciesResponse wraps a list of Policy; each Policy nests
 * BackupPolicy, then Regular, whose incremental, full and fullBackups entries each hold a
 * Schedule, with a Retention alongside. Schedule names its unit and carries optional day, hour and
 * week sub-schedules. Archival, replication, extended-retention, log and blackout-window shapes
 * reuse the same Schedule and Retention types.
 */
using System.Collections.Generic;

namespace CohesityHelios.Dto
{
    public class ArchivalTarget
    {
        public Schedule schedule { get; set; }
        public Retention retention { get; set; }
        public bool copyOnRunSuccess { get; set; }
        public string configId { get; set; }
        public int targetId { get; set; }
        public string targetName { get; set; }
        public string targetType { get; set; }
        /// <summary>
        /// Typed object, so any JSON value binds here as-is rather than as ExtendedRetention.
        /// </summary>
        public object extendedRetention { get; set; }
    }

    public class BackupPolicy
    {
        public Regular regular { get; set; }
    }

    public class BlackoutWindow
    {
        /// <summary>
        /// Day is kept as plain text; StartTime and EndTime give the window bounds as separate hour
        /// and minute integers.
        /// </summary>
        public string day { get; set; }
        public StartTime startTime { get; set; }
        public EndTime endTime { get; set; }
        public string configId { get; set; }
    }

    public class DaySchedule
    {
        public int frequency { get; set; }
    }

    public class EndTime
    {
        public int hour { get; set; }
        public int minute { get; set; }
    }

    public class ExtendedRetention
    {
        public Schedule schedule { get; set; }
        public Retention retention { get; set; }
        public string configId { get; set; }
        public string runType { get; set; }
    }

    public class Full
    {
        public Schedule schedule { get; set; }
    }

    public class HourSchedule
    {
        public int frequency { get; set; }
    }

    public class Incremental
    {
        public Schedule schedule { get; set; }
    }

    public class Log
    {
        public Schedule schedule { get; set; }
        public Retention retention { get; set; }
    }

    public class Policy
    {
        public string name { get; set; }
        public string type { get; set; }
        public BackupPolicy backupPolicy { get; set; }
        public string id { get; set; }
        public int numLinkedPolicies { get; set; }
        public int numObjectProtections { get; set; }
        public string clusterIdentifier { get; set; }
        public string description { get; set; }
    }

    public class Regular
    {
        public Incremental incremental { get; set; }
        public Full full { get; set; }
        /// <summary>
        /// A single full schedule and an array of them are both bound; either may be null when its
        /// key is absent.
        /// </summary>
        public Full[] fullBackups { get; set; }
        public Retention retention { get; set; }
    }

    public class RemoteTargetConfig
    {
        /// <summary>
        /// Typed object so a JSON number or string both bind without a conversion error.
        /// </summary>
        public object clusterId { get; set; }
        public string clusterName { get; set; }
    }

    public class ReplicationTarget
    {
        public Schedule schedule { get; set; }
        public Retention retention { get; set; }
        public bool copyOnRunSuccess { get; set; }
        public string configId { get; set; }
        public string targetType { get; set; }
        public RemoteTargetConfig remoteTargetConfig { get; set; }
    }

    public class Retention
    {
        public string unit { get; set; }
        public int duration { get; set; }
        /// <summary>
        /// Tiers are untyped objects; Newtonsoft stores each element as a JToken.
        /// </summary>
        public List<object> tiers { get; set; }
    }

    public class PoliciesResponse
    {
        public List<Policy> policies { get; set; }
    }

    /// <summary>
    /// Only the sub-schedule matching unit is expected to be filled; the others stay null when
    /// absent, and frequency defaults to 0.
    /// </summary>
    public class Schedule
    {
        public string unit { get; set; }
        public DaySchedule daySchedule { get; set; }
        public HourSchedule hourSchedule { get; set; }
        public WeekSchedule weekSchedule { get; set; }
        public int frequency { get; set; }
    }

    public class StartTime
    {
        public int hour { get; set; }
        public int minute { get; set; }
    }

    public class WeekSchedule
    {
        public List<string> dayOfWeek { get; set; }
    }
}
