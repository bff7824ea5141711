/*
 * Finds the template whose pattern matches a message. How it matches depends on the template's
 * pattern type: a "%%" wildcard test through ContainsLike, exact equality, a case-insensitive
 * prefix, or a case-insensitive substring. A status filter skips templates whose specific status
 * differs from the given one. Templates without a specific status always pass that filter. When
 * asked, a failed match is retried with "Error:" removed from the pattern.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Veeam.MessageHandler
{
    public static class MessageExtensions
    {
        /// <summary>
        /// Searches message from template list
        /// </summary>
        public static VeeamJobMessageTemplate Search(this List<VeeamJobMessageTemplate> templates, string message, string status = null, bool searchWithoutErrorPrefix = false)
        {
            // A null or empty message, or a null or empty list, returns null without searching.
            if (string.IsNullOrEmpty(message) || templates == null || templates.Count == 0) return null;

            // List.Find returns the first matching template in list order, so list order sets
            // priority; null when none match.
            return templates.Find(x =>
            {
                bool isFound = false;
                if (status != null && x.SpecificMessageStatus != null && 
                    x.SpecificMessageStatus != status)
                    return false;


                switch (x.PatternType)
                {
                    case VeeamJobMessageTemplate.SearchPatternType.Regex:
                        isFound = message.ContainsLike(x.Pattern);
                        break;
                    case VeeamJobMessageTemplate.SearchPatternType.Exact:
                        // Exact uses ordinal equality, so unlike StartsWith and Contains it is
                        // case-sensitive.
                        isFound = message == x.Pattern;
                        break;
                    case VeeamJobMessageTemplate.SearchPatternType.StartsWith:
                        isFound = message.IndexOf(x.Pattern, StringComparison.OrdinalIgnoreCase) == 0;
                        break;
                    // Contains
                    default:
                        // Any pattern type not listed above, Contains included, falls back to a
                        // case-insensitive substring test.
                        isFound = message.IndexOf(x.Pattern, StringComparison.OrdinalIgnoreCase) >= 0;
                        break;
                }

                // If not found and search for messages without error prefix
                if (!isFound & searchWithoutErrorPrefix)
                {
                    // Replace strips every "Error:", not just a leading one; "Error: Disk full"
                    // becomes "Disk full".
                    string patternWithoutErrorPrefix = x.Pattern.Replace("Error:", string.Empty).Trim();

                    switch (x.PatternType)
                    {
                        case VeeamJobMessageTemplate.SearchPatternType.Regex:
                            isFound = message.ContainsLike(patternWithoutErrorPrefix);
                            break;
                        case VeeamJobMessageTemplate.SearchPatternType.Exact:
                            isFound = message == patternWithoutErrorPrefix;
                            break;
                        case VeeamJobMessageTemplate.SearchPatternType.StartsWith:
                            isFound = message.IndexOf(patternWithoutErrorPrefix, StringComparison.OrdinalIgnoreCase) == 0;
                            break;
                        // Contains
                        default:
                            isFound = message.IndexOf(patternWithoutErrorPrefix, StringComparison.OrdinalIgnoreCase) >= 0;
                            break;
                    }
                }

                return isFound;
            });
        }
    }
}
