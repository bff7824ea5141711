using System;
using System.Globalization;

namespace Networker
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Reads a duration of the logs: "h:mm:ss" where the hours may go past 23 (e.g. "26:05:00"), else any form
        /// TimeSpan.TryParse reads.
        /// </summary>
        public static bool TryParse(string value, out TimeSpan result)
        {
            var parts = (value ?? "").Trim().Split(':');
            if (parts.Length == 3
                && int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out int hours)
                && int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out int minutes)
                && int.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out int seconds)
                && minutes < 60 && seconds < 60)
            {
                result = new TimeSpan(hours, minutes, seconds);
                return true;
            }
            return TimeSpan.TryParse(value, CultureInfo.InvariantCulture, out result);
        }
    }
}
