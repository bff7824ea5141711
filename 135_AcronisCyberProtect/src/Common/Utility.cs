/*
 * Offers forgiving conversions from strings to nullable dates and longs, and turns a LevelCode
 * into its level names through Constants.LevelLookup.
 */
using System;
using System.Dynamic;

namespace AcronisCyberProtect.Common
{
    public class Utility
    {
        /// <summary>
        /// Returns null for null, empty or unparseable text. DateTime.TryParse reads the text using
        /// the current culture.
        /// </summary>
        public static DateTime? StringToDateTime(string dataString)
        {
            DateTime? result = null;
            DateTime datetime;

            if (!string.IsNullOrEmpty(dataString) && DateTime.TryParse(dataString, out datetime))
            {
                result = datetime;
            }

            return result;
        }

        /// <summary>
        /// On null, empty, non-numeric or out-of-range text it returns defaultValue, for example
        /// "12a" gives 0 and "42" gives 42. A caller can pass null as the default to tell failure
        /// apart from zero.
        /// </summary>
        public static long? StringToLong(string dataString, long? defaultValue = 0)
        {
            long? result = defaultValue;
            long longValue;

            if (!string.IsNullOrEmpty(dataString) && Int64.TryParse(dataString, out longValue))
            {
                result = longValue;
            }

            return result;
        }

        /// <summary>
        /// A code with no table entry resolves to the Unknown entry, so both name lookups below
        /// return "Unknown" instead of throwing.
        /// </summary>
        public static AcronisLevel GetLevel(LevelCode code)
        {
            if (Constants.LevelLookup.ContainsKey(code))
            {
                return Constants.LevelLookup[code];
            }
            else
            {
                return Constants.LevelLookup[LevelCode.Unknown];
            }
        }

        public static string ProprietaryLevel(LevelCode levelCode)
        {
            return GetLevel(levelCode).ProprietaryName;
        }

        public static string CanonicalLevel(LevelCode levelCode)
        {
            return GetLevel(levelCode).CanonicalName;
        }
    }
}
