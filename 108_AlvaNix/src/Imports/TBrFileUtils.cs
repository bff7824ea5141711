using System;
using System.IO;
using System.Linq;
using System.Net;

namespace AlvaNix.Imports
{
    /// <summary>
    /// Path, URL and HTML text helpers of the report writers.
    /// </summary>
    public static class TBrFileUtils
    {
        /// <summary>
        /// Backslashes become forward slashes, e.g. "\\host\share\a" gives "//host/share/a".
        /// </summary>
        public static string DosPathToUnixPath(string path)
        {
            return (path ?? string.Empty).Replace('\\', '/');
        }

        /// <summary>
        /// The path as it is given: mapped drives are not resolved to their share.
        /// </summary>
        public static string GetUNCname(string path)
        {
            return path;
        }

        /// <summary>
        /// Joins two parts with one backslash between them, as the Windows paths of the options are
        /// written.
        /// </summary>
        public static string PathCombine(string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1)) return path2;
            if (string.IsNullOrEmpty(path2)) return path1;
            return IncludeTrailingPathDelimiter(path1) + path2.TrimStart('\\', '/');
        }

        public static string IncludeTrailingPathDelimiter(this string path)
        {
            path = path ?? string.Empty;
            return path.EndsWith("\\") || path.EndsWith("/") ? path : path + (path.Contains("/") && !path.Contains("\\") ? "/" : "\\");
        }

        /// <summary>
        /// URL-encodes each segment of a path, keeping its separators.
        /// </summary>
        public static string UrlEncodePath(this string path)
        {
            return string.Join("/", (path ?? string.Empty).Split('/').Select(segment =>
                segment.EndsWith(":") ? segment : Uri.EscapeDataString(segment)));
        }

        /// <summary>
        /// HTML-encodes text so names with &lt; &gt; &amp; show as written.
        /// </summary>
        public static string FilterTags(this string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }

        /// <summary>
        /// HTML-encodes text and breaks it with &lt;br&gt; every nColumnWidth characters.
        /// </summary>
        public static string FilterAndSplit(string text, int nColumnWidth)
        {
            text = text ?? string.Empty;
            if (nColumnWidth <= 0 || text.Length <= nColumnWidth)
                return FilterTags(text);
            var parts = Enumerable.Range(0, (text.Length + nColumnWidth - 1) / nColumnWidth)
                .Select(i => FilterTags(text.Substring(i * nColumnWidth, Math.Min(nColumnWidth, text.Length - i * nColumnWidth))));
            return string.Join("<br>", parts);
        }
    }
}
