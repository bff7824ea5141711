/*
 * Provides the level record type stored in Constants.LevelLookup, plus static helpers that parse
 * strings into nullable dates and longs and resolve a LevelCode to its proprietary or canonical
 * name through that lookup.
 */
using System;

namespace Datto.Common
{
     public class DattoLevel
     {
          public LevelCode code { get; set; }
          public string ProprietaryName { get; set; }
          public string CanonicalName { get; set; }
     }

    public class Utility
    {
        /// <summary>
        /// Returns null for null, empty or unparseable text; parsing uses the current culture.
        /// </summary>
        public static DateTime? StringToDateTime(string dataString)
        {
            DateTime? result = null;
            DateTime value;

            if(!string.IsNullOrEmpty(dataString) && DateTime.TryParse(dataString, out value))
            {
                result = value;
            }

            return result;
        }

        /// <summary>
        /// On null, empty or unparseable text the defaultValue comes back, which is 0 unless given,
        /// e.g. "abc" gives 0, while passing null as defaultValue yields null.
        /// </summary>
        public static long? StringToLong(string dataString,long? defaultValue = 0)
        {
            long? result = defaultValue;
            long value;

            if (!string.IsNullOrEmpty(dataString) && long.TryParse(dataString, out value))
            {
                result = value;
            }

            return result;
        }

        public static DattoLevel GetLevel(LevelCode code)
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
