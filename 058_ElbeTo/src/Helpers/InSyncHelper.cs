/*
 * Converts raw API strings and codes into typed values for the backup data model. Numbers,
 * booleans and dates are parsed with fallbacks, status strings are mapped to BackupStatus, and
 * level codes are looked up in Const.LevelLookup. Every method is static and keeps no state. None
 * of the parsers throws on bad text: null, empty or unparsable input yields the given default, or
 * null for dates.
 */
using ElbeTo.Api;
using ElbeTo.Api.Dto;
using System;
using static ElbeTo.Api.Const;

namespace ElbeTo.Helpers
{
    public static class InSyncHelper
    {
        /// <summary>
        /// True only for a non-null event whose EventType equals "Backup" ignoring case, e.g.
        /// "backup".
        /// </summary>
        public static bool IsBackupType(EventDto eventDto)
        {
            bool isBackupType = false;

            if (eventDto != null)
            {
                if (String.Compare(eventDto.EventType, BackupType, ignoreCase:true) == 0)
                {
                    isBackupType = true;
                }
            }

            return isBackupType;
        }

        /// <summary>
        /// "42" gives 42, while null, "" or "4x" give defaultValue, which is 0 unless the caller
        /// passes another value or null.
        /// </summary>
        public static long? StringToLong(string dataString, long? defaultValue = 0)
        {
            long? data = defaultValue;
            if (!String.IsNullOrEmpty(dataString))
            {
                long value;
                bool success = long.TryParse(dataString, out value);
                if (success)
                {
                    data = value;
                }
                else
                {
                    data = defaultValue;
                }
            }
            return data;
        }


        /// <summary>
        /// Success only when the text equals "success" ignoring case; any other text, including
        /// null or empty, maps to Failed.
        /// </summary>
        public static BackupStatus EventBackupStatusToBackupStatus(string dataString)
        {
            BackupStatus backupStatus = BackupStatus.Failed;
            if (!String.IsNullOrEmpty(dataString))
            {
                if (String.Compare(EventBackupStatus.Success.ToString().ToLower(), dataString, true) == 0)
                {
                    backupStatus = BackupStatus.Success;
                }

            }

            return backupStatus;
        }

        /// <summary>
        /// Same rule as the event mapping, but the matching text is "completed".
        /// </summary>
        public static BackupStatus EndpointBackupStatusToBackupStatus(string dataString)
        {
            BackupStatus backupStatus = BackupStatus.Failed;
            if (!String.IsNullOrEmpty(dataString))
            {
                if (String.Compare(EndpointBackupStatus.Completed.ToString().ToLower(), dataString, true) == 0)
                {
                    backupStatus = BackupStatus.Success;
                }

            }

            return backupStatus;
        }

        public static DateTime? StringToDateTime(string dataString)
        {
            DateTime? data = null;
            if (!String.IsNullOrEmpty(dataString))
            {
                DateTime value;
                // Parsing follows the current culture's date rules; failed or empty input gives
                // null rather than a default.
                bool success = DateTime.TryParse(dataString, out value);
                if (success)
                {
                    data = value;
                }
                else
                {
                    data = null;
                }
            }
            return data;
        }

        /// <summary>
        /// "true" or "False" parse ignoring case; anything else falls back to defaultValue, which
        /// is false unless overridden.
        /// </summary>
        public static bool? StringToBool(string dataString, bool? defaultValue = false)
        {
            bool? data = defaultValue;
            if (!String.IsNullOrEmpty(dataString))
            {
                bool value;
                bool success = bool.TryParse(dataString, out value);
                if (success)
                {
                    data = value;
                }
                else
                {
                    data = defaultValue;
                }
            }
            return data;
        }

        /// <summary>
        /// Values outside the Int32 range fail to parse and fall back to defaultValue.
        /// </summary>
        public static int? StringToInt(string dataString, int? defaultValue = 0)
        {
            int? data = defaultValue;
            if (!String.IsNullOrEmpty(dataString))
            {
                int value;
                bool success = Int32.TryParse(dataString, out value);
                if (success)
                {
                    data = value;
                }
                else
                {
                    data = defaultValue;
                }
            }
            return data;
        }


        /// <summary>
        /// Codes missing from LevelLookup resolve to its Unknown entry, e.g. LevelCode.Job gives
        /// the "Full" names and an unlisted code gives "Unknown".
        /// </summary>
        public static Api.InSyncLevel GetLevel(LevelCode code)
        {
            return Api.Const.LevelLookup.ContainsKey(code) ? Api.Const.LevelLookup[code] : Api.Const.LevelLookup[Api.LevelCode.Unknown];
        }
        public static string ProprietaryLevel(LevelCode levelCode)
        {
            return GetLevel(levelCode).ProprietaryName;

        }
        public static string CanonicalLevel(LevelCode levelCode)
        {
            return GetLevel(levelCode).CanonicalName;
        }

        private static Selrifen.ManagedAPI.BackupEvent CreateBackupEvent(string message, long? eventDate, long? errorCount, string proprietaryErrorCode, Selrifen.ManagedAPI.ErrorSet errorSet)
        {
            return new Selrifen.ManagedAPI.BackupEvent()
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (long?)errorSet,
            };
        }

    }
}
