using System;
using System.Globalization;

namespace DataProtector.RestPlugin.Utils
{
    /// <summary>
    /// A wall-clock time of a given zone (the cell manager's or the user's), and the same moment in UTC.
    /// </summary>
    internal class DateTimeWithZone
    {
        public DateTime LocalTime { get; }
        public TimeZoneInfo TimeZone { get; }

        public DateTimeWithZone(DateTime dateTime, TimeZoneInfo timeZone)
        {
            LocalTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified);
            TimeZone = timeZone;
        }

        public DateTime UniversalTime => TimeZoneInfo.ConvertTimeToUtc(LocalTime, TimeZone);

        /// <summary>The time the text gives (as the server writes it, e.g. "2024/03/01 01:00:05"), read in the zone; null when it can't be read.</summary>
        public static DateTime? StrToZone(string text, TimeZoneInfo timeZone)
        {
            if (string.IsNullOrWhiteSpace(text) || !DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                return null;
            return new DateTimeWithZone(date, timeZone).LocalTime;
        }

        /// <summary>The time the text gives, read in the zone, in UTC; null when it can't be read.</summary>
        public static DateTime? StrToUtc(string text, TimeZoneInfo timeZone)
        {
            var local = StrToZone(text, timeZone);
            return local.HasValue ? new DateTimeWithZone(local.Value, timeZone).UniversalTime : (DateTime?)null;
        }
    }
}
