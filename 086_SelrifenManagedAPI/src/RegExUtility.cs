/*
 * Small helpers around System.Text.RegularExpressions. GetRegExMatch returns the value of the last
 * group in a match: the capture group if the pattern has one, otherwise the whole match.
 * GetNamedGroup matches a pattern once and copies each group after group 0 into a dictionary keyed
 * by group name. It counts warnings only for empty input.
 */
namespace Selrifen.ManagedAPI;

using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public static class RegExUtility
{

    /// <summary>
    /// The index is zero-based into the collection. A null collection, an index past the end or a
    /// failed match returns null.
    /// </summary>
    public static string? GetRegExMatch(MatchCollection? matches, int index)
    {
        if (matches is not null && matches.Count > index)
        {
            if (matches[index].Success)
            {
                // Groups always holds group 0, so pattern "id=(\d+)" on "id=42" returns "42", and
                // "id=\d+" returns the whole "id=42".
                if (matches[index].Groups.Count > 0)
                    return matches[index].Groups[matches[index].Groups.Count - 1].Value;
                return matches[index].Value;
            }
        }

        return default;
    }

    public static string? GetRegExMatch(String input, string pattern)
    {
        // A null or empty input or pattern returns null without building a Regex.
        if (!String.IsNullOrEmpty(input) && !String.IsNullOrEmpty(pattern))
        {
            var rx = new Regex(pattern);
            var m = rx.Match(input);
            if (m != default && m.Success)
            {
                if (m.Groups.Count > 0)
                    return m.Groups[m.Groups.Count - 1].Value;
                return m.Value;
            }
        }
        return default;

    }

    public static bool GetNamedGroup(string content, string pattern, out IDictionary<string, string> properties, out UInt32 numberOfWarnings)
    {
        properties = new Dictionary<string, string>();
        numberOfWarnings = 0;

        if (String.IsNullOrEmpty(content))
        {
            Logger.LogWarn("No client & target found due to empty content");
            numberOfWarnings++;
            return false;
        }

        if (String.IsNullOrEmpty(pattern))
        {
            Logger.LogWarn("Unexpected empty search pattern. No client properties found with content:'{0}'", content);
            numberOfWarnings++;
            return false;
        }

        var regex = new Regex(pattern);
        var m = regex.Match(content);
        if (m != default && m.Success)
        {
            var groups = regex.GetGroupNames();

            // Copying runs only when the match has one group for each name the pattern defines.
            // Otherwise the method returns false without counting a warning.
            if (m.Groups != default && groups != default
                && m.Groups.Count == groups.Length)
            {
                //m.Groups contains all regex named groups found in the argument content
                //The loop starts at 1,as Groups[0] is always the entire matched string 
                //(see https://msdn.microsoft.com/en-us/library/system.text.regularexpressions.match.groups(v=vs.100).aspx)
                for (int i = 1; i < m.Groups.Count; i++)
                {
                    // A name already in the dictionary keeps its first value. For example,
                    // "(?<client>\w+)@(?<target>\w+)" on "a@b" gives client=a and target=b.
                    if (!properties.ContainsKey(groups[i]))
                        properties.Add(groups[i], m.Groups[i].Value);
                }
                return true;
            }
        }

        return false;
    }

    public static bool GetNamedGroup(string content, string pattern, out IDictionary<string, string> properties)
    {
        uint ignore;
        return GetNamedGroup(content, pattern, out properties, out ignore);
    }
}
