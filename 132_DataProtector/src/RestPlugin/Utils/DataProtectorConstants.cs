using System.Text.RegularExpressions;

namespace DataProtector.RestPlugin.Utils
{
    internal static class DataProtectorConstants
    {
        /// <summary>
        /// The time in a session message's header, e.g. "[Major] From: BSM@cm.example.com "Daily"  Time: 3/1/2024 1:10:04 AM"
        /// gives "3/1/2024 1:10:04 AM" (the cell manager's local time).
        /// </summary>
        public static readonly Regex MessageDateRegex = new Regex(@"\d{1,4}[/.-]\d{1,2}[/.-]\d{1,4}\s+\d{1,2}:\d{2}(:\d{2})?(\s*[AaPp][Mm])?", RegexOptions.Compiled);
    }
}
