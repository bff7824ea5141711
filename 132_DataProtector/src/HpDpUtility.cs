/*
 * Parses Data Protector configuration text with string searches and regular expressions. It cuts
 * content into keyword or CLIENT sections, reads named regex groups into ClientProperties, takes
 * target names found between a prefix and a suffix, and builds RetentionInfo from a "-protect"
 * line plus any quoted device entries. Problems are logged and returned as warning counts or
 * recorded on a CollectionStatus; LogIssue and CopyCollectionStatus help callers add to and copy
 * that status. GetRetention chains GetClientProperties, the private trimming and parsing helpers
 * and GetRetentionDevice, and the class keeps no state beyond its constant patterns.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace DataProtector
{
  //Data protector utility functions
  static class HpDpUtility
  {
    #region DP Definitions
    private static readonly string RetentionDeviceTag = "device";
    /// <summary>
    /// Matches the word device followed by a double-quoted value and captures the value in the
    /// "device" group. The greedy .+ runs to the last quote on the same line, because . does not
    /// match a newline.
    /// </summary>
    private static readonly string RetentionDeviceRegEx = "device \"(?<" + RetentionDeviceTag + ">.+)\"";
    private static readonly string RetentionTag1 = "retentionTag1";
    private static readonly string RetentionTag2 = "retentionTag2";
    /// <summary>
    /// Captures the word after "-protect " as the first tag and the rest of that line as the
    /// second, e.g. "-protect weeks 4" gives "weeks" and "4".
    /// </summary>
    private static readonly string RetentionRegEx = "-protect (?<" + RetentionTag1 + ">\\w+) (?<" + RetentionTag2 + @">.+)\s*";
    #endregion

    #region Publics
    /// <summary>
    /// Null or empty input gives an empty string. Otherwise the text is trimmed and every single
    /// and double quote is removed, including ones inside the text.
    /// </summary>
    public static string CleanData(string input)
    {
      if (!string.IsNullOrEmpty(input))
      {
        return input.Trim().Replace("'", string.Empty).Replace("\"", string.Empty);
      }
      return string.Empty;
    }
    /// <summary>
    /// Returns every span from an occurrence of keyword through the first closing brace after it.
    /// For example, keyword "A" in "A {x} A {y}" gives "A {x}" and "A {y}". Braces are not
    /// balanced, so the first '}' ends the section even when it is nested.
    /// </summary>
    public static string[] GetKeywordSection(string keyword, string content, out uint numberOfWarnings)
    {
      List<string> result = new List<string>();

      numberOfWarnings = 0;

      if (!string.IsNullOrEmpty(keyword) && !string.IsNullOrEmpty(content))
      {
        int startIndex = 0;
        int offset = 0;

        while (startIndex >= 0)
        {
          startIndex = content.IndexOf(keyword, offset);

          if (startIndex >= 0)
          {
            int firstIndex = content.IndexOf('{', startIndex);
            // A missing brace, or a '}' before the '{', ends the whole scan with one warning;
            // sections found earlier are still returned.
            if (firstIndex < 0)
            {
              Logger.LogWarn("Unexpected format. Missing {{. Input:'{0}'", content);
              numberOfWarnings++;
              break;
            }
            int lastIndex = content.IndexOf('}', startIndex);
            if (lastIndex < 0)
            {
              Logger.LogWarn("Unexpected format. Missing matching }}. Input:'{0}'", content);
              numberOfWarnings++;
              break;
            }
            if (firstIndex > lastIndex)
            {
              Logger.LogWarn("Unexpected format. Matching bracket are out of order. Input:'{0}'", content);
              numberOfWarnings++;
              break;
            }

            var targetEntryLength = lastIndex - startIndex + 1;
            result.Add(content.Substring(startIndex, targetEntryLength));

            // The next search starts just past the closing brace, so a keyword inside a section
            // already taken is not returned again.
            offset = lastIndex + 1;
          }
        }
      }
      else
      {
        // Empty content and an empty keyword are each counted, so numberOfWarnings can reach 2.
        if (string.IsNullOrEmpty(content))
        {
          Logger.LogWarn("No client and target found due to empty content");
          numberOfWarnings++;
        }
        if (string.IsNullOrEmpty(keyword))
        {
          Logger.LogWarn("Missing keyword ...");
          numberOfWarnings++;
        }
      }

      return result.ToArray();
    }

    /// <summary>
    /// Splits content into chunks that each start at an occurrence of "CLIENT" and run to the next
    /// occurrence or the end, then cuts each chunk after its last '}'. Text before the first CLIENT
    /// is dropped, and the word starts a new chunk even inside a longer word.
    /// </summary>
    public static string[] GetClientSection(string content, out uint numberOfWarnings)
    {
      List<string> tempTargets = new List<string>();
      List<string> clientsSection = new List<string>();

      numberOfWarnings = 0;

      string clientStr = "CLIENT";

      if (!string.IsNullOrEmpty(content))
      {
        int firstIndex = -1;
        int startIndex = 0;
        int offset = 0;

        while (startIndex >= 0)
        {
          startIndex = content.IndexOf(clientStr, offset);

          if (startIndex >= 0)
          {
            // Each occurrence closes the previous chunk. The last chunk has no later occurrence to
            // close it, so it is added after the loop.
            if (firstIndex >= 0)
            {
              tempTargets.Add(content.Substring(firstIndex, startIndex - firstIndex));
            }

            firstIndex = startIndex;
            offset = startIndex + clientStr.Length;
          }
        }
        if (firstIndex >= 0)
        {
          tempTargets.Add(content.Substring(firstIndex));
        }
        if (tempTargets.Count > 0)
        {
          foreach (string target in tempTargets)
          {
            if (!string.IsNullOrEmpty(target))
            {
              // A chunk with no braces, or with its last '}' before its first '{', stops
              // processing of every later chunk with one warning; chunks already accepted are
              // kept.
              int firstBracketIndex = target.IndexOf('{');
              if (firstBracketIndex < 0)
              {
                Logger.LogWarn("Unexpected format. Missing {{. Input:'{0}'", target);
                numberOfWarnings++;
                break;
              }
              int lastBracketIndex = target.LastIndexOf('}');
              if (lastBracketIndex < 0)
              {
                Logger.LogWarn("Unexpected format. Missing matching }}. Input:'{0}'", target);
                numberOfWarnings++;
                break;
              }
              if (firstBracketIndex > lastBracketIndex)
              {
                Logger.LogWarn("Unexpected format. Matching bracket are out of order. Input:'{0}'", target);
                numberOfWarnings++;
                break;
              }
              // Text after the last brace, such as whitespace before the next CLIENT, is cut off.
              clientsSection.Add(target.Substring(0, lastBracketIndex + 1));
            }
          }
        }
      }
      else if (string.IsNullOrEmpty(content))
      {
        Logger.LogWarn("No client and target found due to empty content");
        numberOfWarnings++;
      }

      return clientsSection.ToArray();
    }
    /// <summary>
    /// Gets the client properties.
    /// </summary>
    /// <param name="content">The content.</param>
    /// <param name="pattern">The regular expression with named groups.</param>
    /// <param name="clientProperties">The client property.</param>
    /// <param name="numberOfWarnings">The number of warnings.</param>
    public static bool GetClientProperties(string content, string pattern, out ClientProperties clientProperties, out uint numberOfWarnings)
    {
      numberOfWarnings = 0;
      clientProperties = null;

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

      IDictionary<string, string> clientProperty;

      // The dictionary comes from RegExUtility.GetNamedGroup with the given pattern, and its error
      // count is added only when that call returns true. The result is true only when at least one
      // key was found; otherwise clientProperties stays null.
      if (RegExUtility.GetNamedGroup(content, pattern, out clientProperty, out uint numError))
      {
        numberOfWarnings += numError;
        if (clientProperty != null && clientProperty.Keys.Count > 0)
        {
          clientProperties = new ClientProperties(clientProperty);
          return true;
        }
        else
        {
          Logger.LogWarn("No property found in content:'{0}'", content);
          numberOfWarnings++;
        }
      }

      return false;
    }

    /// <summary>
    /// From the first occurrence of prefix onward, splits content on prefix and keeps, from each
    /// piece, the trimmed text before the first suffix. For example, prefix "-a" and suffix ";" in
    /// "x -a T1; -a T2;" give "T1" and "T2". Pieces with no suffix, or only whitespace before it,
    /// are skipped.
    /// </summary>
    public static string[] GetTargets(string content, string prefix, string suffix)
    {
      List<string> targets = new List<string>();
      if (!string.IsNullOrEmpty(content) && prefix != null && !string.IsNullOrEmpty(suffix))
      {
        int offset = content.IndexOf(prefix);
        if (offset >= 0)
        {
          string[] rawEntities = content.Substring(offset).Split(new string[] { prefix }, StringSplitOptions.RemoveEmptyEntries);
          if (rawEntities != null)
          {
            foreach (string rawEntry in rawEntities)
            {
              if (!string.IsNullOrEmpty(rawEntry))
              {
                offset = rawEntry.IndexOf(suffix);
                if (offset >= 0)
                {
                  string target = rawEntry.Substring(0, offset).Trim();
                  if (!string.IsNullOrEmpty(target))
                  {
                    targets.Add(target);
                  }
                }
              }
            }
          }
        }
      }
      return targets.ToArray();
    }
    /// <summary>
    /// Builds a separate CollectionStatus by feeding the source's three counters into a new
    /// instance; a null source gives null.
    /// </summary>
    public static CollectionStatus CopyCollectionStatus(CollectionStatus collectionStatus)
    {
      CollectionStatus status = null;
      if (collectionStatus != null)
      {
        status = new CollectionStatus();
        status.FoundNonRecoverableError(collectionStatus.NumberOfNonRecoverableErrors);
        status.FoundRecoverableError(collectionStatus.NumberOfRecoverableErrors);
        status.FoundWarning(collectionStatus.NumberOfWarnings);
      }
      return status;
    }
    public static void LogIssue(CollectionStatus collectionStatus, LoggingFlag flag, string message)
    {
      LogIssue(collectionStatus, flag, message, 1);
    }
    /// <summary>
    /// Info and Debug messages are only logged. Warning, RecoverableError and NonRecoverableError
    /// also add numberOfIssuesFound to the matching counter when a status is supplied. Any other
    /// flag value is neither logged nor counted.
    /// </summary>
    public static void LogIssue(CollectionStatus collectionStatus, LoggingFlag flag, string message, uint numberOfIssuesFound)
    {
      switch (flag)
      {
        case LoggingFlag.Info:
          Logger.LogInfo(message);
          break;
        case LoggingFlag.Debug:
          Logger.LogDebug(message);
          break;
        case LoggingFlag.Warning:
          Logger.LogWarn(message);
          if (collectionStatus != null)
          {
            collectionStatus.FoundWarning(numberOfIssuesFound);
          }
          break;
        case LoggingFlag.RecoverableError:
          Logger.LogError(message);
          if (collectionStatus != null)
          {
            collectionStatus.FoundRecoverableError(numberOfIssuesFound);
          }
          break;
        case LoggingFlag.NonRecoverableError:
          Logger.LogError(message);
          if (collectionStatus != null)
          {
            collectionStatus.FoundNonRecoverableError(numberOfIssuesFound);
          }
          break;
      }
    }
    #endregion

    #region Privates
    private static string TrimString(string str)
    {
      string result = string.IsNullOrWhiteSpace(str) ? string.Empty : str.Trim();
      return result;
    }
    /// <summary>
    /// Joins every non-blank trimmed device match, in order, with "; ", so entries D1 and D2 give
    /// "D1; D2". No match gives an empty string.
    /// </summary>
    private static string GetRetentionDevice(string content, CollectionStatus collectionStatus)
    {
      StringBuilder retentionDevice = new StringBuilder();

      var re = new Regex(HpDpUtility.RetentionDeviceRegEx, RegexOptions.IgnoreCase);
      var matches = re.Matches(content);

      for (int count = 0; count < matches.Count; count++)
      {
        string device = TrimString(RegExUtility.GetRegExMatch(matches, count));
        if (!string.IsNullOrWhiteSpace(device))
        {
          if (retentionDevice.Length > 0)
          {
            retentionDevice.Append("; ");
          }
          retentionDevice.Append(device);
        }
      }
      return retentionDevice.ToString();
    }

    /// <summary>
    /// Returns the text between the first two double quotes of the trimmed input, so "abc" rest
    /// gives abc. Without an opening or closing quote, the trimmed input is returned as it is.
    /// </summary>
    private static string GetRetentionUntilDate(string content)
    {
      string result = TrimString(content);
      if (!string.IsNullOrEmpty(result))
      {
        int beginQuoteIndex = result.IndexOf('"');// Extract the data between quotations
        if ((beginQuoteIndex > -1) && (result.Length > (beginQuoteIndex + 1)))
        {
          int endQuoteIndex = result.IndexOf('"', beginQuoteIndex + 1);// Extract the data between quotations
          if (endQuoteIndex > -1)
          {
            result = result.Substring(beginQuoteIndex + 1, endQuoteIndex - beginQuoteIndex - 1);
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Parses the leading integer of the trimmed text, up to the first space if there is one. For
    /// example, "3 days" gives 3, "12" gives 12, and "days" or empty input gives null.
    /// </summary>
    private static int? GetRetentionUnit(string content)
    {
      int? result = null;
      content = TrimString(content);
      if (!string.IsNullOrEmpty(content))
      {
        int space = content.IndexOf(' ');
        int retentionUnit;

        if (space > -1)
        {
          if (int.TryParse(content.Substring(0, space), out retentionUnit))
          {
            result = retentionUnit;
          }
        }
        else if (int.TryParse(content, out retentionUnit))
        {
          result = retentionUnit;
        }
      }
      return result;
    }
    #endregion

    /// <summary>
    /// Gets the retention.
    /// </summary>
    /// <param name="content">The content.</param>
    /// <returns></returns>
    public static RetentionInfo GetRetention(string content, CollectionStatus collectionStatus)
    {
      RetentionInfo retention = null;
      // A RetentionInfo is built only when the "-protect" pattern matches. Otherwise null is
      // returned and the lookup's warnings are not recorded on collectionStatus.
      if (GetClientProperties(content, RetentionRegEx, out ClientProperties clientProps, out uint numError))
      {
        if (collectionStatus != null)
        {
          collectionStatus.FoundWarning(numError);
        }
        string tag1 = GetClientProperty(clientProps, RetentionTag1);
        string tag2 = GetClientProperty(clientProps, RetentionTag2);

        tag1 = TrimString(tag1);
        tag2 = TrimString(tag2);

        string device = GetRetentionDevice(content, collectionStatus);

        retention = new RetentionInfo();
        // The exact, case-sensitive word "until" means tag2 holds a quoted value, stored as
        // optionValue with units set to -1. Any other word becomes the period and tag2's leading
        // number becomes units: "weeks" with "4" gives units 4, and a non-numeric tag2 leaves
        // units null.
        if (string.Compare("until", tag1) == 0)
        {
          retention.period = tag1;
          retention.optionValue = GetRetentionUntilDate(tag2);
          retention.units = -1;
          retention.residence = device;
        }
        else
        {
          retention.units = GetRetentionUnit(tag2);
          retention.period = tag1;
          retention.residence = device;
        }
      }
      return retention;
    }
    public static string GetClientProperty(ClientProperties clientProperties, string key)
    {
      if (clientProperties != null)
      {
        return clientProperties.GetProperty(key);
      }
      return null;
    }
  }
}
