using System;

namespace DataProtector.RestPlugin.Utils
{
    /// <summary>
    /// The cell manager's time zone, which the REST API names by its Olson (IANA) id, e.g. "Europe/Berlin".
    /// </summary>
    internal static class OlsoTimeZone
    {
        /// <summary>The zone of that id; an empty id is UTC. An unknown id throws TimeZoneNotFoundException.</summary>
        public static TimeZoneInfo FindById(string olsonId)
        {
            if (string.IsNullOrWhiteSpace(olsonId))
                return TimeZoneInfo.Utc;
            return TimeZoneInfo.FindSystemTimeZoneById(olsonId.Trim());
        }
    }
}
