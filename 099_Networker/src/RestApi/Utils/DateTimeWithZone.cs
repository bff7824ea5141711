using System;
using System.Globalization;

namespace Networker.RestApi.Utils
{
    /// <summary>
    /// Times of the NetWorker REST API: ISO 8601 text with the zone offset, e.g. "2024-03-01T10:00:00+01:00".
    /// </summary>
    public static class DateTimeWithZone
    {
        private const string Format = "yyyy-MM-dd'T'HH:mm:sszzz";

        /// <summary>The time as the API's queries take it; a UTC (or unspecified) time gives "+00:00".</summary>
        public static string ToStringWithZone(DateTime dateTime) =>
            new DateTimeOffset(dateTime.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(dateTime, DateTimeKind.Utc) : dateTime)
                .ToString(Format, CultureInfo.InvariantCulture);

        /// <summary>The UTC time of an API time text; null for none or one that does not parse.</summary>
        public static DateTime? StrWithZoneToUtc(string value) =>
            DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTimeOffset result)
                ? result.UtcDateTime
                : (DateTime?)null;

        /// <summary>
        /// The UTC time at which a date written in the current culture (a day key) starts in the zone; null when
        /// the text is not a date.
        /// </summary>
        public static DateTime? StrToZone(string value, TimeZoneInfo zone) =>
            DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date)
                ? TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(date, DateTimeKind.Unspecified), zone ?? TimeZoneInfo.Utc)
                : (DateTime?)null;
    }
}
