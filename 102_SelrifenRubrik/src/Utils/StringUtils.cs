/*
 * Static string helpers covering a sentinel for null or empty values, first-space word splitting,
 * tag-based extraction, key/value line parsing, joining and random text. Most methods return null
 * or the input unchanged on null or empty tokens. IsNull, SplitLines, FirstSplit and
 * ConcatIfNotExists call members on their argument directly, so they expect it to be non-null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Selrifen.Rubrik.Utils
{
    public class StringUtils
    {
        /// <summary>
        /// Sentinel written by FormatStringOrNull and DictionaryToString and recognised by IsNull.
        /// </summary>
        public static string TOKEN_NULL = "_|NULL|_";

        /// <summary>
        /// Format en empty string noo null
        /// </summary>
        /// <param name="token">String</param>
        public static string FormatStringOrNull(string token)
        {
            // Null and "" both become the sentinel, so callers cannot tell them apart afterwards.
            if (token == null || token.Length == 0)
            {
                return TOKEN_NULL;
            }

            return token;
        }

        /// <summary>
        /// Determine if token is a null value.
        /// </summary>
        /// <param name="token">String</param>
        public static bool IsNull(string token)
        {
            return token.CompareTo(TOKEN_NULL) == 0;
        }

        /// <summary>
        /// Returns the last word of a not null string.
        /// </summary>
        /// <param name="token">String</param>
        public static string GetLastWord(string token)
        {
            if (token == null || token.Length == 0)
            {
                return token;
            }

            // Splits at the first space, not the last, so "a b c" gives "b c". A leading space has
            // index 0 and fails the check, so " abc" comes back unchanged.
            var index = token.IndexOf(" ");

            if (index > 0)
            {
                index++;
                return token.Substring(index);
            }

            return token;
        }

        /// <summary>
        /// Returns the first word of a not null string.
        /// </summary>
        /// <param name="token">String</param>
        internal static string FirstWord(string token)
        {
            if (token == null || token.Length == 0)
            {
                return null;
            }

            // A token with no space, or whose first space is at index 0, is returned whole, while
            // "copy job now" gives "copy".
            var index = token?.IndexOf(" ") ?? -1;

            if (index > 0)
            {
                return token.Substring(0, index);
            }

            return token;
        }

        /// <summary>
        /// Returns a representative string for a key/value dictionary.
        /// </summary>
        public static string DictionaryToString(Dictionary<string, string> dic)
        {
            if (dic == null)
            {
                return TOKEN_NULL;
            }

            Dictionary<string, string>.KeyCollection keys = dic.Keys;
            string representation = "";

            // Pairs follow the dictionary's enumeration order. For example, {a: "1", b: null}
            // gives "a=1;b=_|NULL|_;", and an empty dictionary gives "".
            foreach (string k in keys)
            {
                string v = dic[k];
                v = FormatStringOrNull(v);
                string pair = k + "=" + v + ";";
                representation += pair;
            }

            return representation;
        }

        /// <summary>
        /// Returns an array of lines from a string.
        /// </summary>
        public static string[] SplitLines(string token)
        {
            // Only the exact Environment.NewLine sequence splits, and empty entries are kept.
            return token.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        }

        public static Tuple<string, string> FirstSplit(string line, char separator)
        {
            // Only the first separator splits, and a separator at index 0 or none at all returns
            // null. For example, "  Name:\tvalue: x" with ':' gives ("Name", "value: x").
            var indexOf = line.IndexOf(separator);

            if (indexOf > 0)
            {
                var key = line.Substring(0, indexOf);
                var value = line.Substring(indexOf + 1);
                var keyTrim = key.TrimStart().TrimEnd().Replace("\t", "");
                var valueTrim = value.TrimStart().TrimEnd().Replace("\t", "");

                return new Tuple<string, string>(keyTrim, valueTrim);
            }

            return null;
        }

        /// <summary>
        /// Returns the string without first word.
        /// </summary>
        public static string JumpFirstWord(string token)
        {
            if (token == null || token.Length == 0)
            {
                return null;
            }

            var index = token?.IndexOf(" ") ?? -1;

            // "copy job" gives "job" and " ab" gives "ab". A space that is the last character, or
            // no space at all, leaves the token unchanged.
            if (index >= 0 && (index + 1) < token.Length)
            {
                return token.Substring(index + 1);
            }

            return token;
        }

        /// <summary>
        /// Returns value between two tags in a string.
        /// </summary>
        public static string GetBetween(string token, string startTag, string endTag)
        {
            if (token == null || token.Length == 0)
            {
                return null;
            }

            // The end tag is searched only after the start tag, so "x[abc]y" with "[" and "]"
            // gives "abc". The result is null if either tag is missing.
            var p1 = token.IndexOf(startTag);

            if (p1 < 0)
            {
                return null;
            }

            var p2 = p1 + startTag.Length;
            var p3 = token.IndexOf(endTag, p2);

            if (p3 < 0)
            {
                return null;
            }

            var result = token.Substring(p2, p3 - p2);

            return result;
        }

        public static string GetAfter(string token, string startTag)
        {
            if (token == null || token.Length == 0)
            {
                return null;
            }

            var p1 = token.IndexOf(startTag);

            if (p1 < 0)
            {
                return null;
            }

            // Returns everything after the first start tag, which may be "".
            var p2 = p1 + startTag.Length;
            var result = token.Substring(p2);

            return result;
        }

        public static string GetLastFromPath(string token, string startTag, string endTag)
        {
            if (token == null || token.Length == 0)
            {
                return null;
            }

            var start = startTag;
            var startIndex = token.IndexOf(start);

            if (startIndex < 0)
            {
                return null;
            }

            var endIndex = token.IndexOf(endTag, startIndex + startTag.Length);

            if (endIndex < 0)
            {
                return null;
            }

            // The slash search covers the whole text before the end tag, so "/a/b/c.vhd?x" with
            // "/a/" and "?" gives "c.vhd". With no slash, the result starts right after the start
            // tag.
            var lastIndexOf = token.Substring(0, endIndex).LastIndexOf("/");
            var startCalc = lastIndexOf < 0 ? startIndex + start.Length : lastIndexOf + 1;
            var result = token.Substring(startCalc, endIndex - startCalc);

            return result;
        }

        public static string FormatDefault(string currentValue, string defaultOption)
        {
            // Null, "" or "default" in any case with outer spaces yields defaultOption. A
            // whitespace-only value is non-empty and is not "default" after trimming, so it is
            // returned as is.
            if (currentValue?.Length > 0 && currentValue.ToLower().Trim().CompareTo("default") != 0)
            {
                return currentValue;
            }

            return defaultOption;
        }

        public static string ConcatIfNotExists(string content, string desired)
        {
            // "path" and "path/" with "/" both give "path/".
            if (content.EndsWith(desired))
            {
                return content;
            }

            return content + desired;
        }


        internal static string Merge(List<string> tokens)
        {
            if (tokens == null || tokens.Count == 0)
            {
                return null;
            }

            var str = new StringBuilder();

            foreach (String s in tokens)
            {
                // The separator depends on the builder's length, so empty leading strings add no
                // comma. ["", "b"] gives "b", while ["a", "b"] gives "a, b".
                if (str.Length > 0)
                {
                    str.Append(", ");
                }

                str.Append(s);
            }

            return str.ToString();
        }

        public static string GenerateRandomString(int length)
        {
            const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            // Each call seeds a new Random. Length 0 gives "", and a negative length makes the
            // StringBuilder constructor throw.
            Random random = new Random();
            var builder = new StringBuilder(length);

            for (int i = 0; i < length; i++)
            {
                int index = random.Next(chars.Length);
                builder.Append(chars[index]);
            }

            return builder.ToString();
        }
    }
}
