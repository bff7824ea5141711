/*
 * Describes a policy record as read with Newtonsoft.Json. PoliciesResponse carries identity
 * fields, DR account ids, per-provider remote region lists and up to four schedule blocks. The
 * three top-level schedules and CopySchedules are read through EmptyToNullConverter. The schedules
 * nested inside CopySchedules use default handling, so the same JSON fragment can come out
 * differently on the two paths. Schedule fills both the daily and weekly slots, while
 * MonthlySchedule names its day through a WeekDay object.
 */
namespace PowerProtectCSM.Dto
{
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using PowerProtectCSM.Common;

    public class PoliciesResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("dr_accounts")]
        public List<string> DrAccounts { get; set; }

        [JsonProperty("remote_regions")]
        public RemoteRegions RemoteRegions { get; set; }

        /// <summary>
        /// The converter's generic argument must match the property type, so a new schedule
        /// property needs its own matching argument.
        /// </summary>
        [JsonProperty("daily_schedule")]
        [JsonConverter(typeof(EmptyToNullConverter<Schedule>))]
        public Schedule DailySchedule { get; set; }

        [JsonProperty("weekly_schedule")]
        [JsonConverter(typeof(EmptyToNullConverter<Schedule>))]
        public Schedule WeeklySchedule { get; set; }

        [JsonProperty("monthly_schedule")]
        [JsonConverter(typeof(EmptyToNullConverter<MonthlySchedule>))]
        public MonthlySchedule MonthlySchedule { get; set; }

        [JsonProperty("copy_schedules")]
        [JsonConverter(typeof(EmptyToNullConverter<CopySchedules>))]
        public CopySchedules CopySchedules { get; set; }
    }

    /// <summary>
    /// Each list is null, not empty, when its provider key is missing.
    /// </summary>
    public class RemoteRegions
    {
        [JsonProperty("aws")]
        public List<string> Aws { get; set; }

        [JsonProperty("azure")]
        public List<string> Azure { get; set; }
    }

    /// <summary>
    /// Retention is 0 when absent and has meaning only together with RetentionUnit.
    /// </summary>
    public class Schedule
    {
        [JsonProperty("frequency")]
        public string Frequency { get; set; }

        [JsonProperty("retention")]
        public int Retention { get; set; }

        [JsonProperty("retention_unit")]
        public string RetentionUnit { get; set; }

        [JsonProperty("only_work_days")]
        public bool OnlyWorkDays { get; set; }

        [JsonProperty("day_of_week")]
        public string DayOfWeek { get; set; }
    }

    public class MonthlySchedule
    {
        [JsonProperty("week_day")]
        public WeekDay WeekDay { get; set; }

        [JsonProperty("retention")]
        public int Retention { get; set; }

        [JsonProperty("retention_unit")]
        public string RetentionUnit { get; set; }
    }

    public class WeekDay
    {
        [JsonProperty("day_of_week")]
        public string DayOfWeek { get; set; }

        [JsonProperty("week_of_month")]
        public string WeekOfMonth { get; set; }
    }

    /// <summary>
    /// Reuses the top-level JSON keys and types, but without the converter attributes.
    /// </summary>
    public class CopySchedules
    {
        [JsonProperty("daily_schedule")]
        public Schedule DailyCopySchedule { get; set; }

        [JsonProperty("weekly_schedule")]
        public Schedule WeeklyCopySchedule { get; set; }

        [JsonProperty("monthly_schedule")]
        public MonthlySchedule MonthlyCopySchedule { get; set; }
    }
}
