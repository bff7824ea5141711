/*
 * Converts DateTimeOffset values, nullable or not, to the long returned by
 * SelrifenUtils.ToSelrifenDate, and parses date strings, falling back to a caller-supplied
 * default.
 */
using System;
using System.Globalization;

using Selrifen.ManagedAPI;

namespace Selrifen.Rubrik
{
    public static class DateHelper
    {
        /// <summary>
        /// A missing value stays null instead of being converted.
        /// </summary>
        public static long? ToSelrifenDate(this DateTimeOffset? date)
        {
            if (!date.HasValue)
            {
                return null;
            }

            // Converting through UtcDateTime first means equal instants with different offsets
            // give the same result, as in the non-nullable overload.
            return SelrifenUtils.ToSelrifenDate(date.Value.UtcDateTime);
        }

        public static long ToSelrifenDate(this DateTimeOffset date)
        {
            return SelrifenUtils.ToSelrifenDate(date.UtcDateTime);
        }

        /// <summary>
        /// Tries general culture-aware parsing first, then two fixed UTC layouts in order; a string
        /// matching none of them, including null, yields def.
        /// </summary>
        public static DateTimeOffset ToDateTimeOffset(this string date, DateTimeOffset def)
        {
            DateTimeOffset datetime;

            if (DateTimeOffset.TryParse(date, out datetime))
            {
                return datetime;
            }

            // Uses the invariant culture, so day and month names are read in English.
            if (DateTimeOffset.TryParseExact(date, "ddd MMM dd HH:mm:ss UTC yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out datetime))
            {
                return datetime;
            }

            if (DateTimeOffset.TryParseExact(date, "MMM dd, yyyy HH:mm:ss UTC", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out datetime))
            {
                return datetime;
            }

            return def;
        }
    }
}
