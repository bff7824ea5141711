/*
 * Holds one session object row with its start and finish times as raw strings. The two methods
 * convert these on each call through DateTimeWithZone.StrToUtc, using the time zone the caller
 * supplies.
 */
namespace DataProtector.RestPlugin.Models
{
    using Utils;
    public class SessionOmnidb
    {
        public string Message { get; set; }
        public string ClientName { get; set; }
        public string ObjectName { get; set; }
        public string StartedAt { get; set; }
        public string Finished { get; set; }
        public long? ObjectSizeBytes { get; set; }

        public System.DateTime? StartedAtDateTime(System.TimeZoneInfo timeZoneInfo)
        {
            return DateTimeWithZone.StrToUtc(StartedAt, timeZoneInfo);
        }

        public System.DateTime? FinishedDateTime(System.TimeZoneInfo timeZoneInfo)
        {
            return DateTimeWithZone.StrToUtc(Finished, timeZoneInfo);
        }
    }
}
