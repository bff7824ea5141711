/*
 * Reduces a backslash-separated path to its last non-empty segment; if that segment spans several
 * lines, the lines are returned as a bracketed, comma-joined list.
 */
using System.Linq;

namespace DPM.DataSources
{
    internal class DpmParser
    {
        public static string Parse(string asset)
        {
            var lines = asset.Split('\\').Where(x => !string.IsNullOrEmpty(x)).ToArray();

            // With at most one segment the input is returned as is, e.g. "abc" stays "abc".
            if (lines.Length <= 1)
            {
                return asset;
            }

            var lastElement = lines.Last();
            var lastlines = lastElement.Split('\n');

            if (lastlines.Length == 1)
            {
                return lastlines[0];
            }

            // Example: segments srv and "a" newline "b" give "[a,b]".
            return lastlines.Any() ? $"[{string.Join(",", lastlines)}]" : lastElement;
        }
    }
}
