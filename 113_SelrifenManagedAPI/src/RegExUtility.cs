/*
 * Pulls text out of regular-expression matches. Two overloads return the last group of a match, or
 * null. Two overloads copy the named groups of the first match into a dictionary keyed by group
 * name. Each call builds a new Regex from the pattern, and the methods share no state.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;

namespace Selrifen.ManagedAPI
{
    public static class RegExUtility
    {
        /// <summary>
        /// Regex match
        /// </summary>
        /// <param name="matches">MatchCollection</param>
        /// <param name="index">Which match to retrieve</param>
        /// <returns>group value</returns>
        public static string GetRegExMatch(MatchCollection matches, int index)
        {
            // A null collection, an index at or past Count, or an unsuccessful match all return
            // null.
            if (matches != null &&
                matches.Count > index &&
                matches[index].Success)
            {
                if (matches[index].Groups.Count > 0)
                {
                    // The highest-numbered group wins, so "(\d+)-(\d+)" on "10-20" returns "20".
                    // With no capturing groups, the only group is group 0, the whole match.
                    return matches[index].Groups[matches[index].Groups.Count - 1].Value;
                }
                return matches[index].Value;
            }
            return null;
        }

        /// <summary>
        /// Regex match
        /// </summary>
        public static string GetRegExMatch(string input, string pattern)
        {
            if (!string.IsNullOrEmpty(input) &&
                !string.IsNullOrEmpty(pattern))
            {
                // The pattern is compiled on every call, and an invalid pattern makes the Regex
                // constructor throw ArgumentException. Only the first match in the input is
                // considered.
                Regex regex = new Regex(pattern);
                Match match = regex.Match(input);

                //return last value of matches.
                if (match != null && match.Success)
                {
                    if (match.Groups.Count > 0)
                    {
                        return match.Groups[match.Groups.Count - 1].Value;
                    }
                    return match.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Get Named Group properties from content based on pattern
        /// </summary>
        public static bool GetNamedGroup(string content, string pattern, out IDictionary<string, string> properties, out uint numberOfWarnings)
        {
            // Both outputs are set before any check, so callers always get a non-null dictionary,
            // which is empty when false is returned.
            properties = new Dictionary<string, string>();
            numberOfWarnings = 0;
            
            // An empty content or pattern adds one warning and returns false. These are the only
            // paths that raise the warning count.
            if (string.IsNullOrEmpty(content))
            {
                Logger.LogWarn("No client & target found due to empty content");
                numberOfWarnings++;
                return false;
            }
            if (string.IsNullOrEmpty(pattern))
            {
                Logger.LogWarn("Unexpected empty search pattern. No client properties found with content:'{0}'", content);
                numberOfWarnings++;
                return false;
            }
            
            Regex regex = new Regex(pattern);
            Match match = regex.Match(content);

            if (match.Success)
            {
                string[] groupNames = regex.GetGroupNames();
                // GetGroupNames lists names in group-number order, so the equal-count check keeps
                // groupNames[i] paired with Groups[i]. Starting at 1 skips group 0, the whole
                // match, and unnamed groups are stored under their number, for example "1".
                if (null != match.Groups && null != groupNames && match.Groups.Count == groupNames.Length)
                {
                    for (int i = 1; i < match.Groups.Count; i++)
                    {
                        if (!properties.ContainsKey(groupNames[i]))
                        {
                            properties.Add(groupNames[i], match.Groups[i].Value);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get Named Group properties from content based on pattern
        /// </summary>
        public static bool GetNamedGroup(string content, string pattern, out IDictionary<string, string> properties)
        {
            // The warning count is discarded.
            return GetNamedGroup(content, pattern, out properties, out _);
        }
    }
}
