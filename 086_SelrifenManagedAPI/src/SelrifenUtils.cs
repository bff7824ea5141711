/*
 * Static helpers used across plugins. They cover conversions between DateTime, Unix epoch counts
 * and the Selrifen millisecond date, plus time zone lookup and UTC conversion. Also here: file
 * size parsing, reflection-based mapping of a reader row onto an object, date range chunking,
 * backup event helpers and a Basic authentication header.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Data.Common;
using System.Collections;
using System.Reflection;
using Microsoft.Win32;

namespace Selrifen.ManagedAPI
{
    public static class SelrifenUtils
    {
        /// <summary>
        /// Unix epoch in UTC. The conversions below call ToUniversalTime first, which treats an
        /// Unspecified DateTime as local time.
        /// </summary>
        private static readonly DateTime epoch = new(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Dates before this are stored as 0 by ToSelrifenDate.
        /// </summary>
        private static readonly DateTime MinSqlDate = DateTime.Parse("1753-01-01");

        /// <summary>
        /// The OLE Automation date of 1970-01-01, so subtracting it from ToOADate gives days since
        /// the Unix epoch.
        /// </summary>
        const int MICROSOFT_EPOCH_TIME = 25569;
        const int MILLISECONDS_PER_DAY = 86400000;

        /// <summary>
        /// A standard text representation of a Guid with dashes has a length of 36 so use that as the length of a standard Guid string.
        /// </summary>
        public const int GuidTextLength = 36;

        public static long DateTimeToEpochTimeSeconds(DateTime datetime)
        {
            // The cast truncates fractional seconds, so 1.9 s after the epoch gives 1.
            return (long)(datetime.ToUniversalTime() - epoch).TotalSeconds;
        }

        public static DateTime EpochTimeSecondsToUniversalDateTime(long epochTime)
        {
            return epoch.AddSeconds(epochTime);
        }

        public static long DateTimeToEpochTimeMilliSeconds(DateTime datetime)
        {
            return (long)(datetime.ToUniversalTime() - epoch).TotalMilliseconds;
        }

        public static DateTime EpochTimeMilliSecondsToUniversalDateTime(long epochTime)
        {
            return epoch.AddMilliseconds(epochTime);
        }

        public static long DateTimeToEpochTimeMicroSeconds(DateTime datetime)
        {
            // Derived from milliseconds, so the last three digits are always 0.
            return DateTimeToEpochTimeMilliSeconds(datetime) * 1000;
        }

        public static DateTime EpochTimeMicroSecondsToUniversalDateTime(long epoch)
        {

            // Integer division drops sub-millisecond precision. Example: 1234567 gives 1234 ms
            // after the epoch.
            return EpochTimeMilliSecondsToUniversalDateTime(epoch / 1000);
        }

        public static string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var sbExceptions = new StringBuilder();

            // Flatten merges nested AggregateExceptions. Each inner exception's chain is then
            // walked, so every nonempty message gets its own line, outermost first.
            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                Exception x = ex;
                do
                {
                    if (!string.IsNullOrEmpty(x.Message))
                        sbExceptions.AppendLine(x.Message);
                    x = x.InnerException;
                }
                while (x != null);
            }

            return sbExceptions.ToString();
        }

        public static long? ToSelrifenDate(this string dateStr)
        {
            // Null when the text does not parse.
            return ToDotNetDate(dateStr).ToSelrifenDate();
        }

        public static DateTime? ToDotNetDate(this object dateObj)
        {
            if (dateObj is null)
            {
                return null;
            }

            // Goes through ToString, so a boxed DateTime is turned into text and parsed again.
            return ToDotNetDate(dateObj.ToString());
        }

        public static DateTime? ToDotNetDate(this string dateStr)
        {
            if (DateTimeOffset.TryParse(dateStr, out var dt))
            {
                // DateTimeOffset.TryParse uses the current culture. DateTime keeps the written
                // clock time and drops the offset. Example: '2021-03-04T10:00:00+02:00' gives
                // 10:00 with Kind Unspecified.
                return dt.DateTime;
            }

            return null;
        }

        public static long ToSelrifenDateUtc(this DateTime date, TimeZoneInfo timeZone, DateTimeKind dateTimeKind = DateTimeKind.Unspecified)
        {
            // The default Unspecified kind makes the date a wall-clock time in timeZone. The
            // library accepts Local or Utc only when timeZone is the matching local or UTC zone.
            return ConvertTimeToUtc(DateTime.SpecifyKind(date, dateTimeKind), timeZone)
                // convert it to .net DATE structure(same as used by Selrifen)
                .ToSelrifenDate(); ;
        }

        /// <summary>
        /// Convert NET DateTime to Selrifen Date(same as DATE structure in SQLServer).
        /// </summary>
        /// <returns>Selrifen DATE value-same as used in SQL SERVER DATE strucutre.</returns>
        /// <param name="date">Date.</param>
        public static long? ToSelrifenDate(this DateTime? date)
        {
            if (date == null)
            {
                return null;
            }

            return date.Value.ToSelrifenDate();
        }

        public static long ToSelrifenDate(this DateTime date)
        {

            // Example: 1970-01-02 00:00 has OA date 25570, giving (25570 - 25569) * 86400000 +
            // 0.5, which truncates to 86400000. The result counts milliseconds since 1970 for the
            // clock value as given; the kind is not consulted.
            if (date < MinSqlDate)
            {
                return 0;
            }

            // For non-negative values, this rounds to the nearest millisecond and absorbs
            // floating-point error from the day fraction.
            return (long)(((date.ToOADate() - MICROSOFT_EPOCH_TIME) * MILLISECONDS_PER_DAY) + 0.5); //adding .5 for madatory rounding up
        }

        /// <summary>
        /// Inverse of ToSelrifenDate. The result is marked Utc, which holds only when the stored
        /// value was made from a UTC time.
        /// </summary>
        public static DateTime FromSelrifenDate(this long date)
        {
            // Reverses the arithmetic. Example: 86400000 gives OA date 25570, which is 1970-01-02
            // 00:00.
            double oaDate = (date / 86400000.0) + MICROSOFT_EPOCH_TIME;

            return DateTime.SpecifyKind(DateTime.FromOADate(oaDate), DateTimeKind.Utc);
        }

        public static DateTime ConvertTimeToUtc(this DateTime dateTime, TimeZoneInfo timeZone)
        {

            // Times skipped by a clock change (invalid) or repeated by one (ambiguous) are moved
            // one hour later, since an invalid time would make ConvertTimeToUtc throw. Example: in
            // a zone that jumps from 02:00 to 03:00, 02:30 becomes 03:30.
            if (timeZone.IsInvalidTime(dateTime) ||
                timeZone.IsAmbiguousTime(dateTime))
            {
                Logger.LogWarn($"Invalid or ambiguous time found: {dateTime}");
                dateTime = dateTime.AddHours(1);
            }
            return TimeZoneInfo.ConvertTimeToUtc(dateTime, timeZone);
        }

        private static string GetSelrifenKey()
        {
            return "SOFTWARE\\DalneNo\\DCS\\";
        }

        private static TimeZoneInfo CreateCustomTimeZone(string zoneName, int standardBias)
        {
            // The bias is in minutes with the sign reversed, so 300 gives an offset of UTC-05:00.
            // The zone has no daylight rules.
            return TimeZoneInfo.CreateCustomTimeZone(zoneName, new TimeSpan(0, -standardBias, 0), zoneName, zoneName);
        }

        public static TimeZoneInfo ConvertTimeZone(string timeZoneName, int standardbias)
        {
            return ConvertTimeZone(timeZoneName, "", standardbias);
        }

        public static TimeZoneInfo ConvertTimeZone(string timeZoneName, string timeZoneDotNetName, int standardbias)
        {
            // Empty names and 'local time', compared case-insensitively, keep the machine's local
            // zone. A 'custom' display name or .NET name builds a fixed-offset zone from the bias.
            // Otherwise the .NET name is looked up, with GMT mapped to UTC, and an unknown id
            // throws TimeZoneNotFoundException.
            TimeZoneInfo timeZone = TimeZoneInfo.Local;
            if (!string.IsNullOrEmpty(timeZoneName) &&
                string.Compare(timeZoneName, "local time", true, CultureInfo.InvariantCulture) != 0)
            {
                if (string.Compare(timeZoneName, "custom", true, CultureInfo.InvariantCulture) == 0)
                {
                    timeZone = CreateCustomTimeZone(timeZoneName, standardbias);
                }
                else if (string.Compare(timeZoneDotNetName, "custom", true, CultureInfo.InvariantCulture) == 0)
                {
                    timeZone = CreateCustomTimeZone(timeZoneDotNetName, standardbias);
                }
                else
                {
                    if (timeZoneDotNetName == "GMT")
                    {
                        timeZoneDotNetName = "UTC";
                    }
                    timeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneDotNetName);
                }
            }

            return timeZone;
        }

        public static bool TryParseFileSize(string sizeWithUnit, out long result)
        {
            result = 0;
            // Needs a number and a unit separated by spaces, such as '3.5 GB'. '3.5GB' or extra
            // words give false.
            string[] sizeParts = sizeWithUnit.Split(new Char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (sizeParts.Length != 2)
            {
                return false;
            }
            return TryParseFileSize(sizeParts[0], sizeParts[1], out result);
        }

        /// <summary>
        /// Decimal and binary unit names map to the same powers of 1024. Keys are lower case
        /// because lookups lower-case the unit.
        /// </summary>
        private static Dictionary<string, long> measures = new() {
            { "b", 1 },
            { "kb", 1024 },
            { "kib", 1024 },
            { "mb", 1024 * 1024 },
            { "mib", 1024 * 1024 },
            { "gb", 1024 * 1024 * 1024 },
            { "gib", 1024 * 1024 * 1024 },
            { "tb", 1024L * 1024L * 1024L * 1024L },
            { "tib", 1024L * 1024L * 1024L * 1024L },
            { "pb", 1024L * 1024L * 1024L * 1024L * 1024L },
            { "pib", 1024L * 1024L * 1024L * 1024L * 1024L },
            { "eb", 1024L * 1024L * 1024L * 1024L * 1024L * 1024L },
            { "eib", 1024L * 1024L * 1024L * 1024L * 1024L * 1024L }
        };

        /// <summary>
        /// tries to parse a filesize string into the actual bytes size 
        /// Eg. "3.5 GB"
        /// </summary>
        /// <param name="size"></param>
        /// <param name="unit"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool TryParseFileSize(string size, string unit, out long result)
        {
            result = 0;
            // decimal.TryParse uses the current culture, so the expected decimal separator depends
            // on it.
            if (!decimal.TryParse(size, out var sz))
            {
                return false;
            }
            var lowerUnit = unit.ToLowerInvariant();
            if (!measures.ContainsKey(lowerUnit))
            {
                return false;
            }
            // The cast truncates toward zero. Example: 3.5 GB gives 3.5 * 1073741824 = 3758096384,
            // and 1.0001 kb gives 1024.
            result = (long)(sz * measures[lowerUnit]);
            return true;
        }

        public static T PopulateFromReader<T>(DbDataReader r, T obj)
        {
            // Every public property of the object's runtime type needs a column of the same name,
            // since GetOrdinal throws otherwise.
            PropertyInfo[] properties = obj.GetType().GetProperties();

            foreach (PropertyInfo prop in properties)
            {
                Type propType = prop.PropertyType;

                object val = r.GetValue(r.GetOrdinal(prop.Name));
                if (val is DBNull || val == null)
                {
                    val = null;
                }
                else
                {
                    // Unwraps Nullable<T>, so a long? property gets the same Int64 conversion as
                    // long.
                    if (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        //set propType to actual generic type
                        propType = prop.PropertyType.GetGenericArguments()[0];
                    }

                    if (propType == typeof(Int64))
                    {
                        // Lets a column of another numeric type, such as a 32-bit integer, fill an
                        // Int64 property. Other types are assigned as read and must already match.
                        val = Convert.ChangeType(val, typeof(Int64));
                    }
                }

                // String properties receive the column's text form, whatever its type.
                if (prop.PropertyType == typeof(string))
                {
                    prop.SetValue(obj, val == null ? null : val.ToString(), null);
                }
                else
                {
                    prop.SetValue(obj, val, null);
                }
            }
            return obj;
        }
        
        /// <summary>
        /// Lazily yields consecutive start and end pairs of chunkSize, with the last pair ending at
        /// endDate. Example: 00:00 to 10:00 in 4-hour chunks gives 00-04, 04-08 and 08-10. A range
        /// that fits in one chunk yields one pair. Expects a positive chunkSize.
        /// </summary>
        public static IEnumerable<Tuple<DateTime, DateTime>> SplitDateRange(DateTime startDate, DateTime endDate, TimeSpan chunkSize)
        {
            while (true) {
                DateTime chunkEnd;
                chunkEnd = startDate.Add(chunkSize);
                if (chunkEnd >= endDate)
                {
                    break;
                }
                yield return Tuple.Create(startDate, chunkEnd);
                startDate = chunkEnd;
            }
            yield return Tuple.Create(startDate, endDate);
        }

        public static void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        public static void AddJobMessage(BackupJob backupJob, string message, long? eventDate)
        {
            // Informational event: error count 0, no code, and a missing date stored as 0.
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate ?? 0, 0, "", ErrorSet.BACKUP_NOT_AN_ERROR));
        }

        public static void AddJobMessage(BackupJob backupJob, string message, long? eventDate, ErrorSet errorSet, string proprietaryErrorCode = null)
        {
            // Error event: counts one error and stores a null code as empty text.
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate ?? 0, 1, proprietaryErrorCode ?? "", errorSet));
        }

        public static BackupEvent CreateBackupEvent(string message, long eventDate, long? errorCount, string proprietaryErrorCode, ErrorSet errorSet)
        {
            BackupEvent backupEvent = new BackupEvent
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (long)errorSet
            };

            return backupEvent;
        }

        public static string GetBasicAuthenticatinHeaderValue(string userName, string password)
        {
            // A null user name or password is treated as empty. The joined pair is UTF-8 encoded,
            // then Base64 encoded as Basic authentication expects.
            string credentials = (userName ?? string.Empty) + ":" + (password ?? string.Empty);
            string encodedCredentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials));
            return "Basic " + encodedCredentials;
        }
    }
}
