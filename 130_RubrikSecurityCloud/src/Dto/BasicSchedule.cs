using System;
using Newtonsoft.Json;

namespace RubrikSecurityCloud.Dto
{
    /// <summary>
    /// Basic schedule settings that might be returned by RSC.
    /// </summary>
    public sealed class BasicSchedule
    {
        /// <summary>
        /// Nullable so that a field RSC leaves out stays null instead of reading as zero.
        /// </summary>
        [JsonProperty("frequency")]
        public int? Frequency { get; set; }

        [JsonProperty("retention")]
        public int? Retention { get; set; }

        /// <summary>
        /// Kept as the raw string from RSC rather than an enum, so an unfamiliar unit value still
        /// deserializes.
        /// </summary>
        [JsonProperty("retentionUnit")]
        public string RetentionUnit { get; set; }
    }

    /// <summary>
    /// Quarterly schedule with quarter-specific attributes.
    /// </summary>
    public sealed class QuarterlyScheduleTier : ScheduleTier
    {
        /// <summary>
        /// Kept as a string exactly as returned by RSC; nothing here parses it.
        /// </summary>
        [JsonProperty("dayOfQuarter")]
        public string DayOfQuarter { get; set; }

        [JsonProperty("quarterStartMonth")]
        public string QuarterStartMonth { get; set; }
    }

    /// <summary>
    /// Yearly schedule with year-specific attributes.
    /// </summary>
    public sealed class YearlyScheduleTier : ScheduleTier
    {
        [JsonProperty("dayOfYear")]
        public string DayOfYear { get; set; }

        [JsonProperty("yearStartMonth")]
        public string YearStartMonth { get; set; }
    }

    /// <summary>
    /// Backup window for an SLA domain.
    /// </summary>
    public sealed class BackupWindow
    {
        [JsonProperty("durationInHours")]
        public int? DurationInHours { get; set; }

        /// <summary>
        /// Null when the response omits the start time; callers must check before reading Hour or
        /// Minute.
        /// </summary>
        [JsonProperty("startTimeAttributes")]
        public StartTimeAttributes StartTimeAttributes { get; set; }
    }

    /// <summary>
    /// First full backup window for an SLA domain.
    /// </summary>
    public sealed class FirstFullBackupWindow
    {
        [JsonProperty("durationInHours")]
        public int? DurationInHours { get; set; }

        /// <summary>
        /// Uses the derived attributes type so the day of week is read alongside hour and minute.
        /// </summary>
        [JsonProperty("startTimeAttributes")]
        public FirstFullStartTimeAttributes StartTimeAttributes { get; set; }
    }

    /// <summary>
    /// Attributes describing the daily start time.
    /// </summary>
    public class StartTimeAttributes
    {
        [JsonProperty("hour")]
        public int? Hour { get; set; }

        [JsonProperty("minute")]
        public int? Minute { get; set; }
    }

    /// <summary>
    /// Attributes describing the first full backup start time.
    /// </summary>
    public sealed class FirstFullStartTimeAttributes : StartTimeAttributes
    {
        /// <summary>
        /// RSC nests the day inside an object, so a wrapper is needed instead of a plain string or
        /// enum.
        /// </summary>
        [JsonProperty("dayOfWeek")]
        public DayOfWeekWrapper DayOfWeek { get; set; }
    }

    /// <summary>
    /// Wrapper for day-of-week fields returned by RSC.
    /// </summary>
    public sealed class DayOfWeekWrapper
    {
        [JsonProperty("day")]
        public string Day { get; set; }
    }
}
