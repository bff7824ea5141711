/*
 * Wraps one time-zone row, copying its columns in the constructor and resolving a TimeZoneInfo
 * lazily on first access. The resolved zone drives equality, hashing, ToString and both UTC
 * conversions. Two rows are therefore equal when they resolve to the same TimeZoneInfo object.
 * TBcTimeZones skips rows whose name equals _UnsupportedDotNetTimezone.
 */
using System;
using System.Globalization;
using AlvaNix.BrDbo;

namespace AlvaNix.Common
{
    public class TBcTimeZone : IBcTimeZone
    {
        public static string _UnsupportedDotNetTimezone = "TimeZoneNotSupported";

        public TBcTimeZone(IBrRecord record)
        {
            // The three integer columns are read through .Value, so a null in timezone_id,
            // standardbias or daylightbias throws here.
            TimeZoneId = record.FieldByName("timezone_id").AsNullableInteger().Value;
            TimeZoneName = record.FieldByName("timezonename").AsString();
            TimeZoneInfoName = record.FieldByName("zoneinfoname").AsString();
            TimeZoneDotNetName = record.FieldByName("timezonedotnetname").AsString();
            StandardBias = record.FieldByName("standardbias").AsNullableInteger().Value;
            DaylightBias = record.FieldByName("daylightbias").AsNullableInteger().Value;

            try
            {
            }
            catch (TimeZoneNotFoundException ex)
            {
                Console.WriteLine("Timezone not found exception: " + ex.Message);
                TimeZoneName = _UnsupportedDotNetTimezone;
            }
        }

        public int TimeZoneId { get; private set; }
        public string TimeZoneName { get; private set; }
        public string TimeZoneInfoName { get; private set; }
        public string TimeZoneDotNetName { get; private set; }
        public int StandardBias { get; private set; }
        public int DaylightBias { get; private set; }
        public TimeZoneInfo _timeZoneInfo;

        public TimeZoneInfo TimeZoneInfo
        {
            get
            {
                if (_timeZoneInfo == null)
                {
                    // Ids 0 and 200 both map to the machine's local zone without looking at the
                    // stored .NET name, and 200 is the id TBcTimeZones treats as the backup server
                    // zone.
                    if (TimeZoneId == 0 || TimeZoneId == 200)
                    {
                        _timeZoneInfo = TimeZoneInfo.Local;
                    }
                    else if (String.Compare(TimeZoneDotNetName, "custom", true, CultureInfo.InvariantCulture) == 0)
                    {
                        // The name match ignores case. The custom zone's offset is the negated
                        // standard bias in minutes and has no daylight rules, so a StandardBias of
                        // 300 gives UTC-05:00 and -60 gives UTC+01:00.
                        _timeZoneInfo = TimeZoneInfo.CreateCustomTimeZone("custom", new TimeSpan(0, -this.StandardBias, 0), "custom", "custom");
                    }
                    else
                    {
                        // Throws TimeZoneNotFoundException for a name unknown on this machine, and
                        // since the field stays null, every later access tries again.
                        _timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneDotNetName);
                    }
                }
                return _timeZoneInfo;
            }
        }

        public override bool Equals(object other)
        {
            bool bEquals = false;
            if (other != null && typeof(TBcTimeZone).IsAssignableFrom(other.GetType()))
            {
                // TimeZoneInfo does not overload ==, so this compares object references, not ids.
                bEquals = this.TimeZoneInfo == ((TBcTimeZone)other).TimeZoneInfo;
            }
            return bEquals;
        }

        public bool Equals(IBcTimeZone other)
        {
            // A null argument throws here, while the object overload returns false.
            return this.TimeZoneInfo == other.TimeZoneInfo;
        }

        /// <summary>
        /// The hash uses the resolved zone, as equality does, so two equal rows with
        /// different ids hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return TimeZoneInfo.GetHashCode();
        }

        public override string ToString()
        {
            return TimeZoneInfo.ToString();
        }

        public DateTime ConvertTimeFromUtc(DateTime valueIn)
        {
            // The clock reading is taken as UTC, so 12:00 converted into a custom zone with
            // StandardBias 300 gives 07:00.
            DateTime converted = TimeZoneInfo.ConvertTimeFromUtc(valueIn.ToKind(DateTimeKind.Unspecified), this.TimeZoneInfo);
            return converted;
        }

        public DateTime ConvertTimeToUtc(DateTime valueIn)
        {
            // The value is read as wall time in this zone, and ConvertTimeToUtc throws
            // ArgumentException for a time skipped by a daylight change.
            DateTime converted = TimeZoneInfo.ConvertTimeToUtc(valueIn.ToKind(DateTimeKind.Unspecified), this.TimeZoneInfo);
            return converted;
        }
    }
}
