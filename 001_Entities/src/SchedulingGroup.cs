using Common;
using Common.Enums;
using System;

namespace Entities
{
    /// <summary>
    /// Base for schedule group rows. Properties marked with FieldForDisplayAttribute carry the
    /// caption used when the row is shown, while FieldNameAttribute binds the column.
    /// </summary>
    public class ScheduleGroupView
    {
        /// <summary>
        /// Corresponds to ScheduleGroup.ScheduleID
        /// </summary>
        [FieldNameAttribute("schedule_id")]
        public int? ScheduleGroupId { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.GroupName
        /// </summary>
        [FieldNameAttribute("groupname")]
        [FieldForDisplayAttribute("Name")]
        public string GroupName { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.Description
        /// </summary>
        [FieldNameAttribute("description")]
        [FieldForDisplayAttribute("Description")]
        public string Description { get; set; }
    }

    /// <summary>
    /// Full schedule definition. Which of the hourly, weekly and monthly fields apply is governed
    /// by Frequency; the others are still mapped and hold whatever the row carries.
    /// </summary>
    public class ScheduleGroup : ScheduleGroupView
    {
        /// <summary>
        /// Corresponds to ScheduleGroup.ScheduleType
        /// </summary>
        [FieldNameAttribute("scheduletype")]
        public EScheduleGroupType ScheduleType { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.IsEnabled
        /// </summary>
        [FieldNameAttribute("enabledyesno")]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.TimeZoneId
        /// </summary>
        [FieldNameAttribute("timezone_id")]
        public int? TimezoneId { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.Frequency
        /// </summary>
        [FieldNameAttribute("frequency")]
        public EScheduleFrequency Frequency { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.StartMinute
        /// </summary>
        [FieldNameAttribute("startminute")]
        public int StartMinute { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.Hourly
        /// </summary>
        [FieldNameAttribute("hourly")]
        public EScheduleGroupHours Hourly { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.Weekly
        /// </summary>
        [FieldNameAttribute("weekly")]
        public EScheduleGroupWeekDays Weekly { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.DayOfMonth
        /// </summary>
        [FieldNameAttribute("dayofmonth")]
        public byte DayOfMonth { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.WeekDayOfMonth
        /// </summary>
        [FieldNameAttribute("weekdayofmonth")]
        public EScheduleGroupWeekDays WeekDayOfMonth { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.WeekDayWeekOfMonth
        /// </summary>
        [FieldNameAttribute("weekdayweekofmonth")]
        public EScheduleGroupWeekDayWeekOfMonth WeekDayWeekOfMonth { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.StartDateTime
        /// </summary>
        [FieldNameAttribute("startdatetime")]
        public DateTime? StartDateTime { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.Interval
        /// </summary>
        [FieldNameAttribute("interval")]
        public int Interval { get; set; }
    }

    /// <summary>
    /// Display form of a schedule group: the time zone is given by name rather than id, and
    /// IsEnabled gets an "Enabled" caption.
    /// </summary>
    public class ScheduleGroupForDisplay : ScheduleGroupView
    {
        /// <summary>
        /// Corresponds to ScheduleGroup.TimeZoneName
        /// </summary>
        [FieldNameAttribute("timezonename")]
        [FieldForDisplayAttribute("Time Zone")]
        public string TimeZoneName { get; set; }

        /// <summary>
        /// Corresponds to ScheduleGroup.IsEnabled
        /// </summary>
        [FieldNameAttribute("enabledyesno")]
        [FieldForDisplayAttribute("Enabled")]
        public bool IsEnabled { get; set; }
    }
}
