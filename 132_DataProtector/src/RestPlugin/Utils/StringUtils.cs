using System;

namespace DataProtector.RestPlugin.Utils
{
    /// <summary>
    /// Text helpers for the names the REST API gives: a specification name is "&lt;type&gt; &lt;name&gt;" (words split by
    /// spaces), settings may hold "default", and keys spell a missing part as TOKEN_NULL.
    /// </summary>
    internal static class StringUtils
    {
        public const string TOKEN_NULL = "NULL";

        /// <summary>
        /// The value, or defaultValue when the value is empty or "default" (any case, spaces around).
        /// </summary>
        public static string FormatDefault(string value, string defaultValue)
        {
            if (string.IsNullOrWhiteSpace(value) || string.Equals(value.Trim(), "default", StringComparison.OrdinalIgnoreCase))
                return defaultValue;
            return value;
        }

        public static string FormatStringOrNull(string value) => value ?? TOKEN_NULL;

        /// <summary>The text before the first space, or the whole text without one; null stays null.</summary>
        public static string FirstWord(string value)
        {
            if (value == null)
                return null;
            int space = value.IndexOf(' ');
            return space < 0 ? value : value.Substring(0, space);
        }

        /// <summary>The text after the first space, or the whole text without one; null stays null.</summary>
        public static string JumpFirstWord(string value)
        {
            if (value == null)
                return null;
            int space = value.IndexOf(' ');
            return space < 0 ? value : value.Substring(space + 1);
        }

        /// <summary>The text after the last space, or the whole text without one; null stays null.</summary>
        public static string GetLastWord(string value)
        {
            if (value == null)
                return null;
            int space = value.LastIndexOf(' ');
            return space < 0 ? value : value.Substring(space + 1);
        }

        /// <summary>
        /// A "key : value" line split at the first separator, both sides trimmed; null when the line has none.
        /// </summary>
        public static Tuple<string, string> FirstSplit(string line, char separator)
        {
            int at = line?.IndexOf(separator) ?? -1;
            if (at < 0)
                return null;
            return Tuple.Create(line.Substring(0, at).Trim(), line.Substring(at + 1).Trim());
        }
    }
}
