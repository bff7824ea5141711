/*
 * Helpers for parsing strings into nullable numbers and dates, mapping backup types to level codes
 * and level names through LevelLookup, translating error codes through CustomErrors, and
 * formatting exceptions as log text. Every lookup falls back to an "unknown" entry instead of
 * failing on a missing key. The mapper classes use FormatExceptionWithStackTrace for their error
 * logs.
 */
using System;
using System.Text;
using AcronisCyberCloud.Api;
using AcronisCyberCloud.Api.Dto;
using static AcronisCyberCloud.Api.Const;

namespace AcronisCyberCloud.Helper
{
    public static class Utility
    {
        /// <summary>
        /// True only for the exact, case-sensitive keys "startedAt" and "completedAt"; a null,
        /// empty or whitespace key gives false.
        /// </summary>
        public static bool IsStartOrEndTime(this string key)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                if (string.Compare(key, "startedAt") == 0 || string.Compare(key, "completedAt") == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns defaultValue when the string is null, empty or not a valid long. For example,
        /// "42" gives 42 and "4x" gives 0 with the default. Passing null as defaultValue lets a
        /// caller tell a missing value apart from zero.
        /// </summary>
        public static long? StringToLong(string dataString, long? defaultValue = 0)
        {
            long? result = defaultValue;

            if (!string.IsNullOrEmpty(dataString))
            {
                if (long.TryParse(dataString, out long convertedResult))
                {
                    result = convertedResult;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for a null, empty or unparseable string. DateTime.TryParse reads the text
        /// using the current culture.
        /// </summary>
        public static DateTime? StringToDateTime(string dataString)
        {
            DateTime? result = default(DateTime?);

            if (!string.IsNullOrEmpty(dataString))
            {
                if (DateTime.TryParse(dataString, out DateTime convertedResult))
                {
                    result = convertedResult;
                }
            }

            return result;
        }

        public static LevelCode GetLevelCode(int? backupType)
        {
            // A null backupType matches no case, so it falls through to Unknown, as does any
            // unlisted number.
            switch (backupType)
            {
                case (int)TaskStatus.BackupType.Type.FULL:
                    return LevelCode.Full;
                case (int)TaskStatus.BackupType.Type.INCREMENTAL:
                    return LevelCode.Incremental;
                case (int)TaskStatus.BackupType.Type.DIFFERENTIAL:
                    return LevelCode.Differential;
                default:
                    return LevelCode.Unknown;
            }
        }

        public static AcronisLevel GetLevel(LevelCode code)
        {
            // LevelLookup must hold an entry for LevelCode.Unknown, or the fallback indexer below
            // throws.
            if (LevelLookup.ContainsKey(code))
                return LevelLookup[code];

            return LevelLookup[LevelCode.Unknown];
        }

        public static string ProprietaryLevel(LevelCode levelCode)
        {
            return GetLevel(levelCode).ProprietaryName;
        }

        public static string CanonicalLevel(LevelCode levelCode)
        {
            return GetLevel(levelCode).CanonicalName;
        }

        public static string GetErrorCode(string proprietaryErrorCode)
        {
            // CustomErrors is keyed by the error code's decimal text, so unmapped codes fall back
            // to the message stored under UnknownError's integer value.
            if (!CustomErrors.ContainsKey(proprietaryErrorCode))
                return CustomErrors[((int)AcronisErrorCode.UnknownError).ToString()];
            else
                return CustomErrors[proprietaryErrorCode];
        }

        /// <summary>
        /// Produces the outer type and message, then one level of inner exception with its stack
        /// trace, then the outer stack trace. Deeper inner exceptions are not included.
        /// </summary>
        public static string FormatExceptionWithStackTrace(Exception ex)
        {
            if (ex == null)
                return "Null exception";

            var sb = new StringBuilder();

            sb.Append("Exception: ");
            sb.Append(ex.GetType().FullName);
            sb.Append(" - ");
            sb.Append(ex.Message);
            sb.Append(Environment.NewLine);

            if (ex.InnerException != null)
            {
                sb.Append("Inner Exception: ");
                sb.Append((ex.InnerException.GetType().FullName));
                sb.Append(" - ");
                sb.Append((ex.InnerException.Message));
                sb.Append("Inner Stack Trace:");
                sb.Append(ex.InnerException.StackTrace);
                sb.Append(Environment.NewLine);
            }

            sb.Append("Stack Trace:");
            sb.Append(Environment.NewLine);
            sb.Append(ex.StackTrace);

            return sb.ToString();
        }

    }
}
