using System;
using System.Globalization;

namespace AlvaNix.Common
{
    /// <summary>
    /// Date and time helpers of the report writers and SQL generators.
    /// </summary>
    public static class BcDateExtensions
    {
        /// <summary>
        /// The same wall time with another kind.
        /// </summary>
        public static DateTime ToKind(this DateTime value, DateTimeKind kind)
        {
            return DateTime.SpecifyKind(value, kind);
        }

        public static DateTime? ToKind(this DateTime? value, DateTimeKind kind)
        {
            return value.HasValue ? DateTime.SpecifyKind(value.Value, kind) : (DateTime?)null;
        }

        /// <summary>
        /// A UTC time as a SQL literal body, e.g. "2024-01-31 13:05:00.000".
        /// </summary>
        public static string UTCDateTimeToSQLString(this DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A time as the reports show it, e.g. "01/31/2024 13:05:00".
        /// </summary>
        public static string ToSelrifenString(this DateTime value)
        {
            return value.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The report day a time belongs to when days start at nBoundaryHour: before that hour it
        /// is the day before.
        /// </summary>
        public static Date FindCustomDate(this DateTime value, int nBoundaryHour)
        {
            return (Date)value.AddHours(-nBoundaryHour);
        }

        /// <summary>
        /// The zone's daylight or standard name at the given time.
        /// </summary>
        public static string DisplayNameWhen(this TimeZoneInfo zone, DateTime when)
        {
            return zone.IsDaylightSavingTime(when) ? zone.DaylightName : zone.StandardName;
        }
    }
}
