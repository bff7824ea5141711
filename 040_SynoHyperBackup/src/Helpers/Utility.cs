/*
 * Stateless static helpers that turn raw task data into the job model. They cover date parsing,
 * request field lists, job extension columns and readable schedule text. They also split a source
 * path into client and target and make a shallow property copy. Backup-type and level lookups read
 * the static maps in Constants.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text.RegularExpressions;
using static SynoHyperBackup.Helpers.Constants;

namespace SynoHyperBackup.Helpers
{
    public class Utility
    {

        //Parse datetime from Synology
        public static DateTime? StringToDateTime(string dataString)
        {
            DateTime? result = null;
            if (!string.IsNullOrEmpty(dataString))
            {
                // Null, empty or unparsable text gives null. TryParse uses the current culture, so
                // which formats are accepted depends on the machine's settings.
                if (DateTime.TryParse(dataString, out DateTime validDate))
                {
                    result = validDate;
                }
            }
            return result;
        }

        //Retrieve job details from an API
        public static string GetAdditionalFields(int type)
        {
            // The result is a JSON array literal of quoted names. Type 1 and any unlisted type
            // keep all seven fields, while type 2 gives ["last_bkp_time"].
            string[] apiData = new string[] { "last_bkp_time", "next_bkp_time", "last_bkp_result", "is_modified", "last_bkp_progress", "check_backup_data_type", "last_bkp_started_time" };
            switch (type)
            {
                case 1:
                    //Target Info
                    break;
                case 2:
                    //Restore Info
                    apiData = new string[] { "last_bkp_time" };
                    break;
                default:
                    break;
            }
            var fields = apiData.Select(p => "\"" + p + "\"");
            return "[" + string.Join(",", fields) + "]";
        }

        //Add custom job extensions
        public static void AddJobExtension(BackupJob job, string columnName, string columnValue)
        {
            // Null or empty values add no extension, and since duplicates are not checked, a
            // repeated column name is added again.
            if (!string.IsNullOrEmpty(columnValue))
            {
                var jobExtension = new BackupJobExtension
                {
                    JobKey = job.Key,
                    ColumnName = columnName,
                    ColumnValue = (columnValue ?? string.Empty)
                };
                job.BackupJobExtension.Add(jobExtension);
            }

        }

        //Retrieve backup type using Syno Data Type
        public static SynoBackupType GetBackupType(string data_type)
        {
            // A data type missing from the map gives SynoBackupType.Unknown instead of throwing.
            if (BackupTypeMap.ContainsKey(data_type))
            {
                return BackupTypeMap[data_type];
            }
            return SynoBackupType.Unknown;
        }

        //Generate Clear Schedule
        public static string FormatSchedule(Dto.Schedule schedule)
        {
            if (schedule == null || schedule?.Schedule_ == null || !schedule.ScheduleEnable)
            {
                return string.Empty;
            }
            // Tracing an example: Hour 3, Min 5, RepeatHour 2, Repeat 0 and WeekName "1,2,3,4,5"
            // give "Time 03:05 every 2 hour(s)  Interval: Weekdays", with two spaces before
            // Interval.
            string formattedString = $"Time {schedule.Schedule_.Hour.ToString("D2")}:{schedule.Schedule_.Min.ToString("D2")}";
            if (schedule.Schedule_.RepeatHour != 0)
            {
                formattedString += $" every {schedule.Schedule_.RepeatHour} hour(s) ";
            }
            if (schedule.Schedule_.Repeat == 0)
            {
                formattedString += $" Interval: ";
                // Only these exact strings get short names; any other order, such as "6,0", falls
                // through to full day names.
                switch (schedule.Schedule_.WeekName)
                {
                    case "0,1,2,3,4,5,6":
                        formattedString += "Daily";
                        break;
                    case "1,2,3,4,5":
                        formattedString += "Weekdays";
                        break;
                    case "0,6":
                        formattedString += "Weekend";
                        break;
                    default:
                        formattedString += GenerateWeekString(schedule.Schedule_.WeekName);
                        break;
                }
            }
            else
            {
                // A non-zero Repeat ignores WeekName; for example, Repeat 1 gives "Time 03:05
                // Monthly".
                formattedString += $" {GetRepeatString(schedule.Schedule_.Repeat)}";
            }
            return formattedString;
        }

        //Map backup types to Level
        public static Level GetLevel(SynoBackupType backupType)
        {
            // Unmapped types fall back to the Unknown entry, so this relies on BackupLevelNameMap
            // having one.
            if (BackupLevelNameMap.ContainsKey(backupType))
            {
                return BackupLevelNameMap[backupType];
            }
            return BackupLevelNameMap[SynoBackupType.Unknown];
        }

        //Get client name from source path
        public static string GetClientName(string fullPath, out string target)
        {
            string clientName;
            if (!string.IsNullOrEmpty(fullPath))
            {
                // For example, "/Host1/share/dir" gives client "host1" and target "/share/dir",
                // and only the client is lowercased. A path without a second segment, such as
                // "/Host1", does not match, so the whole path is lowercased and used for both.
                var regEx = Regex.Match(fullPath, "^/([^/]+)(/.+)$");
                if (regEx.Success)
                {
                    clientName = regEx.Groups[1].Value?.ToLower(); 
                    target = regEx.Groups[2].Value;
                }
                else
                {
                    clientName = fullPath.ToLower();
                    target = clientName;
                }
            }
            else
            {
                target = string.Empty;
                clientName = string.Empty;
            }
            return clientName;
        }

        //Clone Object helper
        public static T CloneObject<T>(T original)
        {
            // Makes a shallow copy through the runtime type's parameterless constructor. Only
            // writable public properties whose type namespace starts with "System" are copied, so
            // other types stay at their defaults and reference values are shared. A null original
            // throws at GetType, while a failure on any single property is logged and that
            // property is skipped.
            Type type = original.GetType();
            T clone = (T)Activator.CreateInstance(type);

            foreach (PropertyInfo prop in type.GetProperties())
            {
                if (prop.CanWrite)
                {
                    try
                    {
                        if (prop.PropertyType.Namespace.StartsWith("System"))
                        {
                            prop.SetValue(clone, prop.GetValue(original));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogInfo($"{DateTime.UtcNow:o}:Error copying property {prop.Name}: {ex.Message}{Environment.NewLine}");
                    }
                }
            }

            return clone;
        }

        /// <summary>
        /// Returns the fixed text
        /// "SYNO.API.Auth,SYNO.Core.System.SystemHealth,SYNO.DSM.Info,SYNO.Backup.", which ends
        /// with a period.
        /// </summary>
        public static string GetMethodQueryInfoAPI()
        {
            return $"{"SYNO.API.Auth"},{"SYNO.Core.System.SystemHealth"},{"SYNO.DSM.Info"},{"SYNO.Backup"}.";
        }

        /*** PRIVATE METHODS ***/

        private static string GenerateWeekString(string weekName)
        {
            // Each entry must parse as an integer from 0 to 6, with 0 as Sunday. An empty or
            // non-numeric entry makes int.Parse throw, and a value outside that range throws
            // IndexOutOfRangeException. For example, "2,4" gives "Tuesday, Thursday".
            string[] days = weekName.Split(',');
            string[] dayNames = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
            string[] result = new string[days.Length];

            for (int i = 0; i < days.Length; i++)
            {
                int dayIndex = int.Parse(days[i]);
                result[i] = dayNames[dayIndex];
            }
            return string.Join(", ", result);
        }
        private static string GetRepeatString(int repeat)
        {
            // Repeat 4 and any other unlisted value give "No Repeat".
            switch (repeat)
            {
                case 1:
                    return "Monthly";
                case 2:
                    return "Yearly";
                case 3:
                    return "Half Year";
                case 5:
                    return "Tri-Monthly";
                default:
                    return "No Repeat";
            }
        }



    }
}
