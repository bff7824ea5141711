using System.Text.RegularExpressions;

namespace VAST
{
    /// <summary>
    /// Shared static values; the regex is compiled once and reused.
    /// </summary>
    class Constants
    {
        /// <summary>
        /// Regular expression to match a text like "15d" or "7d"
        /// The regular expression contains two named groups "duration" and "measure"
        /// </summary>
        public static Regex retentionTime = new Regex(@"(?<duration>\d+)(?<measure>[A-Za-z]{1})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    }
}
