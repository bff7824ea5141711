/*
 * String helpers for parsing and formatting text, built around TOKEN_NULL, a sentinel string
 * written in place of null or empty values. FormatStringOrNull and DictionaryToString write the
 * sentinel, and IsNull tests for it. The other helpers cut tokens at spaces, separators or tag
 * strings. When the marker is absent, they return null or the input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AwsNative.Utils
{
    class StringUtils
    {
        /// <summary>
        /// The field is public and writable; FormatStringOrNull, IsNull and DictionaryToString all
        /// read its current value.
        /// </summary>
        public static string TOKEN_NULL = "_|NULL|_";
        public static string FormatStringOrNull(string? token)
        {
            if (token == null || token.Length == 0)
            {
                return TOKEN_NULL;
            }
            return token;
        }

        public static bool IsNull(string token)
        {
            // token must not be null, since CompareTo is called on it.
            return token.CompareTo(TOKEN_NULL) == 0;
        }


        public static string GetLastWord(string token)
        {
            if (token == null || token.Length == 0)
            {
                return token;
            }
            // Returns everything after the first space: "a b c" gives "b c". A space at index 0
            // does not count as a separator, so the whole token is returned.
            var index = token.IndexOf(" ");
            if (index > 0)
            {
                index++;
                return token.Substring(index);
            }
            return token;
        }

        public static string GetLastWordAfter(string token, string tokenAfter)
        {
            if (token == null || token.Length == 0)
            {
                return token;
            }
            // The last occurrence is found and one character past its start is skipped, e.g.
            // "a/b/c" with "/" gives "c"; a match at index 0 returns the whole token.
            var index = token.LastIndexOf(tokenAfter);
            if (index > 0)
            {
                index++;
                return token.Substring(index);
            }
            return token;
        }
        internal static string? FirstWord(string? token)
        {
            if (token == null || token.Length == 0)
            {
                return null;
            }

            // As in GetLastWord, a space at index 0 means no split, and the whole token is
            // returned.
            int index = token?.IndexOf(" ") ?? -1;
            if (index > 0)
            {
                return token.Substring(0, index);
            }
            return token;
        }

        public static string DictionaryToString(Dictionary<string, string> dic)
        {
            if (dic == null)
            {
                return TOKEN_NULL;
            }
            Dictionary<string, string>.KeyCollection keys = dic.Keys;
            string result = "";
            // Each pair becomes key=value; in the dictionary's enumeration order, with null or
            // empty values written as TOKEN_NULL, e.g. a="1", b="" gives "a=1;b=_|NULL|_;". An
            // empty dictionary gives "".
            foreach (string key in keys)
            {

                string value = FormatStringOrNull(dic[key]);
                string combi = key + "=" + value + ";";
                result += combi;
            }
            return result;
        }

        public static string[] SplitLines(string token)
        {
            // Only Environment.NewLine splits, so other line-break sequences stay inside a line;
            // empty lines are kept.
            return token.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        }

        public static Tuple<string, string> FirstSplit(string line, char separator)
        {
            // A separator that is missing or at index 0 returns null. Both halves are trimmed and
            // all tabs removed, e.g. "Key :\tValue" with ':' gives ("Key", "Value").
            int index = line.IndexOf(separator);
            if (index > 0)
            {
                var token1 = line.Substring(0, index);
                var token2 = line.Substring(index + 1);
                var item = token1.TrimStart().TrimEnd().Replace("\t", "");
                token2 = token2.TrimStart().TrimEnd().Replace("\t", "");
                return new Tuple<string, string>(item, token2);
            }
            return null;
        }
        public static string JumpFirstWord(string token)
        {
            if (token == null || token.Length == 0)
            {
                return null;
            }

            int index = token?.IndexOf(" ") ?? -1;
            // Unlike FirstWord, a leading space does split: " abc" gives "abc"; a space as the
            // last character returns the token unchanged.
            if (index >= 0 && index + 1 < token.Length)
            {
                return token.Substring(index + 1);
            }
            return token;
        }
        public static string GetBetween(string token, string startTag, string endTag)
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
            int start = startIndex + startTag.Length;
            // The end tag is searched only after the start tag, e.g. "x[a]b]" with "[" and "]"
            // gives "a"; either tag missing gives null.
            var endIndex = token.IndexOf(endTag, start);
            if (endIndex < 0)
            {
                return null;
            }
            return token.Substring(start, endIndex - start);
        }
        public static string GetAfter(string token, string startTag)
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
            int start = startIndex + startTag.Length;
            return token.Substring(start);
        }

        public static string GetLastFromPath(string token, string startTag, string endTag)
        {
            if (token == null || token.Length == 0)
            {
                return null;
            }
            string rootTag = startTag;
            var rootIndex = token.IndexOf(rootTag);
            if (rootIndex < 0)
            {
                return null;
            }
            var lastindex = token.IndexOf(endTag, rootIndex + startTag.Length);
            if (lastindex < 0)
            {
                return null;
            }
            // The result is the segment between the last '/' before endTag and endTag:
            // "root/a/b/c.json" with "root/" and ".json" has endTag at 10 and its last slash at 8,
            // giving "c". That slash may lie before the root tag; if there is no slash, the text
            // right after startTag is used.
            var oneless = token.Substring(0, lastindex).LastIndexOf("/");
            var from = oneless < 0 ? (rootIndex + rootTag.Length) : (oneless + 1);
            var to = lastindex - from;
            return token.Substring(from, to);
        }

        public static string FormatDefault(string currentValue, string defaultOption)
        {
            // A null or empty value, or "default" in any case once trimmed, is replaced by
            // defaultOption; " Default " gives defaultOption.
            if (currentValue?.Length > 0 && currentValue.ToLower().Trim().CompareTo("default") != 0)
            {
                return currentValue;
            }
            return defaultOption;
        }

        public static string ConcatIfNotExists(string content, string desired)
        {
            // content must not be null; the suffix is added at most once, so "path/" with "/"
            // stays "path/".
            if (content.EndsWith(desired))
            {
                return content;
            }
            return content + desired;
        }

        /// <summary>
        /// Joins items with commas
        /// </summary>
        /// <param name="tokens"></param>
        internal static string? Merge(List<string> tokens)
        {
            if (tokens == null || tokens.Count == 0)
            {
                return null;
            }
            var stb = new StringBuilder();
            foreach (var token in tokens)
            {
                // The separator is added only once the builder holds text, so leading null or
                // empty items leave no ", " before them.
                if (stb.Length > 0)
                {
                    stb.Append(", ");
                }
                stb.Append(token);
            }
            return stb.ToString();
        }
    }
}
