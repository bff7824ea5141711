using System.Text.RegularExpressions;

namespace Veeam.MessageHandler
{
    /// <summary>
    /// String helpers used for wildcard template patterns.
    /// </summary>
    public static class StringExtensions
    {

        /// <summary>
        /// Indicates whether string contains specified SQL statement Like ('Failed%%REST exception') from begining to end
        /// </summary>
        /// <param name="source">string</param>
        /// <param name="like">SQL LIKE 'text'</param>
        /// <returns>true if string contains like and false if string does not contain like</returns>
        public static bool ContainsLike(this string source, string like)
        {
            // An empty source or an empty pattern is treated as no match instead of matching
            // everything.
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(like)) return false;

            // CRLF becomes a space so ".*" can span lines; Singleline lets it span a lone "\n" too. Escape
            // leaves "%" alone, so "%%" survives and becomes ".*". Anchoring with "^.*" and ".*$"
            // makes this a case-sensitive substring test. Example: "Media %% has" matches "Tape
            // Media 7 has".
            return Regex.IsMatch(source.Replace("\r\n", " "), "^.*" + Regex.Escape(like).Replace("%%", ".*") + ".*$", RegexOptions.Singleline);
        }

    }
}
