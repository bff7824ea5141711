/*
 * Stateless helpers that BackupJobService uses to turn Cohesity activity data into job fields:
 * time conversion, durations, activity type and level lookup, error classification, expiry from
 * policy retention, schedule text and display names. Level lookups go through
 * DataConstants.BackupLevelNameMap. Policy-based helpers tolerate a null policy, returning Unknown
 * or null.
 */
using Selrifen.ManagedAPI;
using static CohesityHelios.Common.Constants;
using CohesityHelios.Common.Enums;
using CohesityHelios.Dto;
using System;
using System.Linq;

namespace CohesityHelios.Common
{
    public static class BackupJobServiceHelper
    {
        public const int UsecsInMsec = 1000;

        /// <summary>
        /// Cohesity timestamps are in microseconds and the Selrifen side uses milliseconds, so
        /// dividing by 1000 converts them: 1,700,000,000,000,000 becomes 1,700,000,000,000. A null
        /// input stays null.
        /// </summary>
        public static long? ConvertCohesityDateToSelrifenDate(long? cohesityDate)
        {
            return cohesityDate / UsecsInMsec;
        }

        /// <summary>
        /// Maps Cohesity run types to canonical names; any other value, including null, gives
        /// Other.
        /// </summary>
        public static string GetCanonicalLevel(string runType)
        {
            return runType switch
            {
                "kFull" => "Full",
                "kRegular" => "Incremental",
                "kLog" => "Log",
                _ => "Other"
            };
        }

        /// <summary>
        /// Both times are epoch milliseconds. Start 1,000 and end 4,000 give 3,000, while an end
        /// earlier than the start, such as an end of 0 after a real start, gives 0.
        /// </summary>
        public static long CalculateJobDuration(ParamsDto paramsDto)
        {
            long res = paramsDto.startTime;
            long getDate = paramsDto.endTime;

            if (getDate < res)
                return 0;

            return getDate - res;
        }

        public static bool IsNotRunning(Activity activity)
        {
            // True unless any of the three parameter blocks reports status Running; a missing
            // block counts as not running.
            return !(activity.recoveryParams?.status == "Running" || activity.archivalRunParams?.status == "Running" || activity.backupRunParams?.status == "Running");
        }

        /// <summary>
        /// EventDate is the activity timestamp in milliseconds, or null. When the error set casts
        /// to zero, the message is replaced with a success text and ErrorCount is left untouched;
        /// any other set gives ErrorCount 1.
        /// </summary>
        public static BackupEvent GetBackupEvent(Activity activity, ParamsDto dto)
        {
            BackupEvent res = new();

            string proprietaryErrorCode = dto.messageCode;
            string proprietaryMessage = dto.errorMessage;
            res.MessageText = proprietaryMessage;
            res.EventDate = ConvertCohesityDateToSelrifenDate(activity?.timestampUsecs);
            res.ProprietaryErrorCode = proprietaryErrorCode;
            res.ErrorSet = (long)GetErrorSetCode(proprietaryErrorCode, proprietaryMessage);

            if (res.ErrorSet == 0)
            {
                res.MessageText = "Backup task finished successfully";
            }
            else
            {
                res.ErrorCount = 1;
            }

            return res;
        }

        /// <summary>
        /// Archival runs are split by run type. An archival run with any other run type, or an
        /// unrecognised activity type, gives Unknown.
        /// </summary>
        public static EnumActivityType GetActivityType(Activity activity)
        {
            if (activity.type == "ArchivalRun")
            {
                if (activity.archivalRunParams?.runType == "kLog")
                {
                    return EnumActivityType.ArchivalRunLog;
                }
                else if (activity.archivalRunParams?.runType == "kRegular")
                {
                    return EnumActivityType.ArchivalRunRegular;
                }
                else if (activity.archivalRunParams?.runType == "kFull")
                {
                    return EnumActivityType.ArchivalRunFull;
                }
            }
            else if (activity.type == "BackupRun")
            {
                return EnumActivityType.BackupRun;
            }
            else if (activity.type == "Restore")
            {
                return EnumActivityType.Restore;
            }

            return EnumActivityType.Unknown;
        }

        /// <summary>
        /// Falls back to the Unknown entry, so the map must contain EnumActivityType.Unknown or the
        /// indexer throws.
        /// </summary>
        public static Level GetLevel(EnumActivityType backupType)
        {
            if (DataConstants.BackupLevelNameMap.ContainsKey(backupType))
            {
                return DataConstants.BackupLevelNameMap[backupType];
            }

            return DataConstants.BackupLevelNameMap[EnumActivityType.Unknown];
        }

        /// <summary>
        /// Incremental is checked last, so a policy defining both incremental and full schedules
        /// yields Incremental.
        /// </summary>
        public static string EvaluateCanonicalLevelInThePolicy(Policy policy)
        {
            string res = "Unknown";

            if (policy?.backupPolicy?.regular?.full != null || policy?.backupPolicy?.regular?.fullBackups?.Length > default(int))
            {
                res = "Full";
            }

            if (policy?.backupPolicy?.regular?.incremental != null)
            {
                res = "Incremental";
            }

            return res;
        }

        /// <summary>
        /// An empty or null message means no error, whatever the code. With a message, three known
        /// codes map to specific sets, and every other code, null included, gives
        /// BACKUP_UNKNOWN_ERROR.
        /// </summary>
        private static ErrorSet GetErrorSetCode(string proprietaryCode, string errorMessage)
        {
            if (string.IsNullOrEmpty(errorMessage))
                return ErrorSet.BACKUP_NOT_AN_ERROR;

            ErrorSet errorCode = ErrorSet.BACKUP_UNKNOWN_ERROR;
            switch (proprietaryCode)
            {
                case "NoSuccessfulTask":
                    errorCode = ErrorSet.BACKUP_NETWORK_ERROR;
                    break;
                case "GetPnPSiteFailed":
                    errorCode = ErrorSet.BACKUP_MEDIA_IO_ERROR;
                    break;
                case "NoValidBrokerTenant":
                    errorCode = ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR;
                    break;
            }

            return errorCode;
        }

        public static long? GetExpirationDate(DateTime jobDateTime, string policyName, PoliciesResponse policies)
        {
            // The first policy whose name matches exactly is used; no match, or no policy list,
            // gives null.
            Policy thePolicy = policies?.policies?.Where(x => x.name == policyName)?.FirstOrDefault();
            if (thePolicy == null)
            {
                return null;
            }

            Retention retention = thePolicy?.backupPolicy?.regular?.retention;
            return CalculateExpireDate(jobDateTime, retention?.unit, retention?.duration);
        }

        /// <summary>
        /// Years, Months or Weeks shift by that period, and any other unit, including null, counts
        /// as days; Weeks with 2 adds 14 days. A null duration adds nothing, so the expiry equals
        /// the job time.
        /// </summary>
        public static long CalculateExpireDate(DateTime jobDateTime, string unit, int? parameterDuration)
        {
            DateTime expirationDate = unit switch
            {
                "Years" => jobDateTime.AddYears(parameterDuration ?? default),
                "Months" => jobDateTime.AddMonths(parameterDuration ?? default),
                "Weeks" => jobDateTime.AddDays((parameterDuration ?? default) * 7),
                _ => jobDateTime.AddDays(parameterDuration ?? default),
            };

            return SelrifenUtils.ToSelrifenDate(expirationDate);
        }

        /// <summary>
        /// Null or empty gives Unknown; otherwise one leading k is removed and O365 becomes M365,
        /// so kO365 turns into M365.
        /// </summary>
        public static string FixName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "Unknown";
            }

            if (name.StartsWith("k"))
            {
                name = name.Substring(1);
            }

            if (name.IndexOf("O365") != -1)
            {
                name = name.Replace("O365", "M365");
            }

            return name;
        }

        /// <summary>
        /// Incremental levels describe the incremental day schedule, so frequency 3 gives Every 3
        /// days. Every other level lists the full schedule's weekdays joined by commas, giving for
        /// example Every Monday,Thursday. Other schedule units leave Unknown.
        /// </summary>
        public static string GetScheduleName(string canonicalLevel, Policy policy)
        {
            string res = "Unknown";

            if (canonicalLevel == "Incremental")
            {
                if (policy?.backupPolicy?.regular?.incremental?.schedule?.unit == "Days" &&
                    policy.backupPolicy.regular.incremental.schedule.daySchedule != null)
                {
                    res = string.Format("Every {0} days", policy.backupPolicy.regular.incremental.schedule.daySchedule?.frequency);
                }
            }
            else
            {
                if (policy?.backupPolicy?.regular?.full?.schedule?.unit == "Weeks")
                {
                    var incrementalScheduleDays = policy?.backupPolicy?.regular?.full?.schedule?.weekSchedule?.dayOfWeek;
                    if (incrementalScheduleDays != null)
                    {
                        var frequencyValue = string.Join(",", incrementalScheduleDays.ToArray());
                        res = "Every " + frequencyValue;
                    }
                }
            }

            return res;
        }
    }
}
