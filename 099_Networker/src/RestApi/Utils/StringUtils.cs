using System.Collections.Generic;
using System.Text;

namespace Networker.RestApi.Utils
{
    /// <summary>
    /// Text helpers of the REST collector: pieces of job commands and messages, capture keys and settings.
    /// </summary>
    public class StringUtils
    {
        /// <summary>
        /// Stands in for null or empty text in capture keys, so a missing value is told apart.
        /// </summary>
        public static string TOKEN_NULL = "_|NULL|_";

        public static string FormatStringOrNull(string token)
        {
            if (token == null || token.Length == 0)
            {
                return TOKEN_NULL;
            }

            return token;
        }

        /// <summary>
        /// The text between the first startTag and the next endTag after it; null when either is missing.
        /// </summary>
        public static string GetBetween(string token, string startTag, string endTag)
        {
            if (token == null || token.Length == 0)
            {
                return null;
            }

            var p1 = token.IndexOf(startTag);
            if (p1 < 0)
            {
                return null;
            }

            var p2 = p1 + startTag.Length;
            var p3 = token.IndexOf(endTag, p2);
            if (p3 < 0)
            {
                return null;
            }

            return token.Substring(p2, p3 - p2);
        }

        /// <summary>
        /// The last path segment before endTag, after startTag: for "x/a/b.vhd" with "x" and ".vhd", "b".
        /// </summary>
        public static string GetLastFromPath(string token, string startTag, string endTag)
        {
            if (token == null || token.Length == 0)
            {
                return null;
            }

            var startIndex = token.IndexOf(startTag);
            if (startIndex < 0)
            {
                return null;
            }

            var endIndex = token.IndexOf(endTag, startIndex + startTag.Length);
            if (endIndex < 0)
            {
                return null;
            }

            var lastIndexOf = token.Substring(0, endIndex).LastIndexOf("/");
            var startCalc = lastIndexOf < 0 ? startIndex + startTag.Length : lastIndexOf + 1;
            return token.Substring(startCalc, endIndex - startCalc);
        }

        /// <summary>
        /// The setting, or defaultOption when it is empty or "default".
        /// </summary>
        public static string FormatDefault(string currentValue, string defaultOption)
        {
            if (currentValue?.Length > 0 && currentValue.ToLower().Trim().CompareTo("default") != 0)
            {
                return currentValue;
            }

            return defaultOption;
        }

        public static string ConcatIfNotExists(string content, string desired)
        {
            if (content.EndsWith(desired))
            {
                return content;
            }

            return content + desired;
        }

        /// <summary>
        /// The tokens joined by ", "; null for none.
        /// </summary>
        internal static string Merge(List<string> tokens)
        {
            if (tokens == null || tokens.Count == 0)
            {
                return null;
            }

            var str = new StringBuilder();
            foreach (string s in tokens)
            {
                if (str.Length > 0)
                {
                    str.Append(", ");
                }
                str.Append(s);
            }

            return str.ToString();
        }
    }
}
