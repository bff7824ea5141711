/*
 * Fills a backup-data record by reflection from the text columns of one input line. ProcessField
 * handles each column. Columns named in the mapper's log message headers go to the current
 * MessageLogs object, which is pushed onto the job's message list and replaced once a column
 * repeats. Every other column goes to the record's public property of the same name, ignoring
 * case. Values are first trimmed to SQL Server column lengths, and where a property rejects a
 * string, the text is parsed as an integer, date or boolean using the server properties' culture,
 * date order and time zone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Selrifen.ManagedAPI;
using GAP;
using Gap.Mappers;


namespace Gap.Dto
{
    public abstract class BackupDataDtoUtils
    {
        /// <summary>
        /// The input line being processed. It appears in trimming and incomplete-time warnings and
        /// is copied into each new MessageLogs that ProcessField starts.
        /// </summary>
        public int LineNumber { get; set; }
        
        /// <summary>
        /// Static, so every record shares it and it lasts between calls; a column is logged as
        /// unrecognized only the first time any record meets it.
        /// </summary>
        public static List<string> columnsNotRecognized = new List<string>();

        //Microsoft Sqlserver fields length
        private static readonly Dictionary<string, int> maxSizeFields = new Dictionary<string, int>
        {
            {"description", 64},
            {"targetname", 750},
            {"policyname", 255},
            {"scheduleName", 255},
            {"groupsession", 255},
            {"vminstanceuuid", 50},
            {"logmessage", 1024},
            {"logerrorcode", 12},
            {"clientos", 100},
            {"clientversion", 100},
            {"contact", 255},
            {"proprietaryclienttype", 255},
            {"clienttag",255 },
            {"vmname",255 }
            
        };

        /// <summary>
        /// Date-only patterns for the first exact parse. Day and month may have one or two digits,
        /// the year must have four, and the separator is '/', which is why AssignValue turns '-'
        /// into '/' beforehand.
        /// </summary>
        private static readonly Dictionary<GapDateFormat, string> DateLegacy = new Dictionary<GapDateFormat, string>()
        {
            {GapDateFormat.D_M_Y, "d/M/yyyy"},
            {GapDateFormat.M_D_Y, "M/d/yyyy"},
            {GapDateFormat.Y_M_D, "yyyy/M/d"}
        };
        /// <summary>
        /// Fallback for a date in the configured order, optionally followed by a partial time. It
        /// tries the date-only pattern first, and if that fails it normalizes the time part and
        /// parses again with DateTimeParser. Both paths end in conversion from the given zone to
        /// UTC. A value with no space, or whose date part misses the pattern, throws, and
        /// AssignValue joins that error with the first parser's.
        /// </summary>
        private DateTime LegacyDateWithouTime(string value, GapDateFormat dateFormat, TimeZoneInfo ConvertFromTimeZone, int line, string columnName)
         {
            DateTime resDate;
            try
            {
                resDate = DateTime.ParseExact(value, DateLegacy[dateFormat], CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                //Try to find date with time incomplete.
                var dateTime = value.Split(' ');
                resDate = DateTime.ParseExact(dateTime[0], DateLegacy[dateFormat], CultureInfo.InvariantCulture);

                //Validate time
                var time = dateTime[1].Split(':');

                //Pad left with day over and hour over ex. "2 3:45" --> padding day over: 02 3:45, pad hour over --> 03:45:00
                var newTime = "";
                // Having fewer than three parts, such as hours and minutes only, only raises a
                // warning; the missing parts are filled with zeros below.
                var lenTime = time.Length;

                if (lenTime < 3)
                    Logger.LogDomWarn(
                        $"Warning: Line {line}. Field {columnName} does not have the time complete.");

                // Each of hour, minute and second is padded to two digits, and absent parts become
                // "00"; for example "5/3/2020 3:4" becomes "5/3/2020 03:04:00".
                for (var i = 0; i < 3; i++)
                {
                    var t = i < lenTime ? time[i] : "";
                    newTime += $"{t.PadLeft(2, '0')}{(i == 2 ? "" : ":")}";

                }
                value = $"{dateTime[0]} {newTime}";
                // The time zone is passed as null because the conversion to UTC is done once,
                // below, for both branches.
                resDate = new DateTimeParser(GetDateFormat(dateFormat), null).Parse(value);
            }

            // Converted to UTC, then rebuilt from its ticks with Unspecified kind, so the stored
            // value carries no zone marker.
            resDate = new DateTime(TimeZoneInfo.ConvertTimeToUtc(resDate, ConvertFromTimeZone).Ticks, DateTimeKind.Unspecified);
            return resDate;
        }

        /// <summary>
        /// Entry point for one column of one line. The message is passed by ref because a repeated
        /// log column replaces it with a new instance, which the caller must keep for later
        /// columns.
        /// </summary>
        public void ProcessField(BackupDataGapDto backupJob, ref MessageLogs logMessage, string value, string column, GapServerProperties properties)
        {
            // Only null or empty values are skipped; a whitespace-only value still goes on to be
            // assigned.
            if (string.IsNullOrEmpty(value) && string.IsNullOrWhiteSpace(value)) return;

            if (JobMessageAttribute(column))
            {
                //Add to Backup job collection all the logmessages attribute of a job.
                var logData = logMessage.GetType().GetProperty(column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(logMessage);
                // A value that is non-empty, not DateTime.MinValue as text and not -1 counts as
                // already set, so the finished message is stored and another one begins on the
                // same line.
                if (!string.IsNullOrEmpty(logData?.ToString()) && logData?.ToString() != DateTime.MinValue.ToString() && logData?.ToString() != "-1")
                {
                    backupJob.JobMessages.Add(logMessage);
                    // IsError starts at -1, one of the values the check above treats as unset.
                    logMessage = new MessageLogs() { LineNumber = LineNumber ,IsError = -1};
                }

                logMessage.AssignValue(value, column, properties);
            }
            else
                AssignValue(value, column, properties);
        }



        /// <summary>
        /// Sets the property named by the column on this record. A plain set is tried after
        /// trimming; when the property does not accept a string, the ArgumentException path parses
        /// the text by target type. Any failure is logged and rethrown with the column name as
        /// prefix.
        /// </summary>
        private void AssignValue(string value, string columnName, GapServerProperties properties)
        {
            try
            {
                // The lookup ignores case and searches the concrete record type, so "LogMessage"
                // and "logmessage" reach the same property.
                var prop = GetType().GetProperty(columnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (prop == null)
                {
                    if (!columnsNotRecognized.Contains(columnName))
                    {
                        Logger.LogDomWarn($"Unrecognized column {columnName} will be ignored.");
                        columnsNotRecognized.Add(columnName);
                    }
                    
                    // Unknown columns are skipped without error, so input with extra columns still
                    // loads.
                    return;
                }
                
                //Set values to data property class.
                try
                {
                    var val = ValidateMaxLen(value, columnName, LineNumber);
                    // Properties that do not accept a string make SetValue throw
                    // ArgumentException, which sends the value into the typed parsing below.
                    prop.SetValue(this, val, BindingFlags.Instance | BindingFlags.Public, null, null, properties.CultureProvider);
                }
                catch(Exception ex)
                {
                    if (ex is ArgumentException)
                    {
                        var propertyType = prop.PropertyType;
                        // Nullable properties are unwrapped, so for example int? is parsed as an
                        // int.
                        if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(Nullable<>)){
                            Type[] nullableTypes = propertyType.GenericTypeArguments;
                            propertyType = nullableTypes[0];
                        }

                        var valType = value.GetType();
                        if (valType.IsGenericType && valType.GetGenericTypeDefinition() == typeof(Nullable<>)){
                            Type[] nullableTypes2 = valType.GenericTypeArguments;
                            valType = nullableTypes2[0];
                        }
                        var valCorrect = string.IsNullOrEmpty(value) ? "0" : value;
                        // Allows surrounding spaces, a sign and the culture's group separator but
                        // no decimal separator. With a comma group separator "-1,234" gives -1234,
                        // while "12.50" in the invariant culture is rejected.
                        var numberStyles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands;

                        switch(Type.GetTypeCode(propertyType))
                        {
                            case TypeCode.Int16:
                                prop.SetValue(this, short.Parse(valCorrect,numberStyles ,properties.CultureProvider));
                                break;
                            case TypeCode.Int32:
                                prop.SetValue(this, int.Parse(valCorrect, numberStyles, properties.CultureProvider));
                                break;
                            case TypeCode.Int64:
                                prop.SetValue(this, long.Parse(valCorrect, numberStyles, properties.CultureProvider));
                                break;
                            case TypeCode.DateTime:
                                var date = new DateTimeParser(GetDateFormat(properties.DateFormat), properties.TimeZone);
                                // Dashes become slashes, so "2020-03-05" is read like "2020/03/05"
                                // by both parsers.
                                var dateCorrect = value.Replace('-', '/');

                                try
                                {
                                    // The configured parser with the server time zone goes first;
                                    // the legacy parser runs only when it throws.
                                    prop.SetValue(this, date.Parse(dateCorrect));
                                }
                                catch (Exception ex1)
                                {
                                    try
                                    {
                                        prop.SetValue(this,
                                            LegacyDateWithouTime(dateCorrect, properties.DateFormat, properties.TimeZone, LineNumber, columnName));

                                    }catch(Exception ex2)
                                    {
                                        // Both messages are kept so the log shows why each attempt
                                        // failed.
                                        throw new Exception($"{ex1.Message}: {ex2.Message}");
                                    }
                                    
                                }
                                break;
                            case TypeCode.Boolean:
                                // Any integer text counts: 0 is false and any other number, such
                                // as 2 or -1, is true.
                                if (long.TryParse(valCorrect, numberStyles, properties.CultureProvider, out var boolNumber))
                                {
                                    prop.SetValue(this, boolNumber != 0);
                                    break;
                                }
                                switch (Type.GetTypeCode(valType))
                                {
                                    case TypeCode.Int16:
                                    case TypeCode.Int32:
                                    case TypeCode.Int64:
                                        prop.SetValue(this, Convert.ToInt64(value, properties.CultureProvider) != 0);
                                        break;

                                    default:
                                        // Non-numeric text ends here, with reworded text and the
                                        // original exception kept as inner exception.
                                        throw new Exception(ex.Message.Replace("cannot be converted to type", "is not convertable to type"), ex);
                                }

                                break;
                            default:
                                // Types other than integers, dates and booleans, such as decimal
                                // or double, are not parsed from a string and fail here.
                                throw new Exception(ex.Message.Replace("cannot be converted to type", "is not convertable to type"), ex);
                        }
                    }
                    else
                    {
                        // Failures other than argument errors, such as an exception from a
                        // property setter, are wrapped together with the offending value.
                        throw new Exception($"Error converting value {value}. {ex.Message}");
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch also receives the exceptions thrown above, so every message ends up
                // prefixed with the column name and logged once here.
                var msg = $"Column {columnName}: {ex.Message}";
                Logger.LogError(msg);
                throw new Exception(msg);
            }
        }

        /// <summary>
        /// Trims to one less than the configured limit, so a 70-character description becomes 63
        /// characters. The dictionary's default comparison is case-sensitive, so the column name
        /// must match the key's case exactly, as in "scheduleName".
        /// </summary>
        private string ValidateMaxLen(string value, string columnName, int line)
        {
            var val = value;
            if (maxSizeFields.ContainsKey(columnName))
            {
                if (value.Length > maxSizeFields[columnName])
                {
                    val = val.Substring(0, maxSizeFields[columnName] - 1);
                    Logger.LogDomWarn(
                        $"Warning: Line {line}. Field {columnName} has been trimmed because has more than {maxSizeFields[columnName]} characters.");


                }
            }

            return val;
        }

        /// <summary>
        /// True only for exact, case-sensitive matches in the mapper's header list; those columns
        /// belong to MessageLogs rather than to this record.
        /// </summary>
        private bool JobMessageAttribute(string field)
            => BackupJobMapper.LogMessageHeaders.Exists(x => x.Equals(field));

        

        /// <summary>
        /// Translates the configured order into the parser's enum; an unrecognized value falls back
        /// to that enum's default member.
        /// </summary>
        private DateTimeParser.DateFormats GetDateFormat(GapDateFormat gapDateFormat)
        {
            switch (gapDateFormat)
            {
                case GapDateFormat.D_M_Y:
                    return DateTimeParser.DateFormats.D_M_Y;
                case GapDateFormat.M_D_Y:
                    return DateTimeParser.DateFormats.M_D_Y;
                case GapDateFormat.Y_M_D:
                    return DateTimeParser.DateFormats.Y_M_D;
                default:
                    return default(DateTimeParser.DateFormats);
            }
        }
    }
}
