using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Selrifen.ManagedAPI.Extensions
{
    /// <summary>
    /// Extension helpers for strings; most members treat a null receiver as "not found" rather than
    /// throwing, except where a member calls an instance method on it directly.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Finds the first index of any character not in the array of keepSearchingChars.
        /// </summary>
        /// <param name="value">The value to search.</param>
        /// <param name="notAnyOf">The array of characters to ignore while searching.</param>
        /// <returns>The first instance of any character not in the notAnyOf array.  If the value is not found, -1 is returned.</returns>
        public static int IndexOfNotAny(this string value, char[] notAnyOf)
        {
            // int.MaxValue as count means "to the end of the string"; the long arithmetic below
            // keeps startIndex + count from overflowing.
            return IndexOfNotAny(value, notAnyOf, 0, int.MaxValue);
        }

        /// <summary>
        /// Finds the first index of any character not in the array of keepSearchingChars.
        /// </summary>
        /// <param name="value">The value to search.</param>
        /// <param name="notAnyOf">The array of characters to ignore while searching.</param>
        /// <param name="startIndex">The index to start searching at.</param>
        /// <returns>The first instance of any character not in the notAnyOf array.  If the value is not found, -1 is returned.</returns>
        public static int IndexOfNotAny(this string value, char[] notAnyOf, int startIndex)
        {
            return IndexOfNotAny(value, notAnyOf, startIndex, int.MaxValue);
        }

        /// <summary>
        /// Finds the first index of any character not in the array of keepSearchingChars for the specified length of the string.
        /// </summary>
        /// <param name="value">The value to search.</param>
        /// <param name="notAnyOf">The array of characters to ignore while searching.</param>
        /// <param name="startIndex">The index to start searching at.</param>
        /// <param name="count">The number of characters to check.</param>
        /// <returns>The first instance of any character not in the notAnyOf array.  If the value is not found, -1 is returned.</returns>
        public static int IndexOfNotAny(this string value, char[] notAnyOf, int startIndex, int count)
        {
            // Stays -1 when value is null, when the range is empty, or when every character in
            // range is in notAnyOf.
            int idx = -1;

            if (value != null)
            {
                // Duplicate characters in notAnyOf are skipped so Add does not throw; a null
                // notAnyOf throws here.
                Dictionary<char, bool> keep = new Dictionary<char, bool>(notAnyOf.Length + 1);
                foreach (char ch in notAnyOf)
                {
                    if (!keep.ContainsKey(ch))
                    {
                        keep.Add(ch, true);
                    }
                }

                // Widening to long keeps startIndex + int.MaxValue from wrapping negative, so the
                // end is clamped to the string length, e.g. start 3, count int.MaxValue, length 10
                // gives endIndex 10.
                int endIndex = (int)Math.Min(value.Length, (long)startIndex + count);
                // A negative startIndex throws on indexing; a startIndex past the end simply finds
                // nothing.
                for (int i = startIndex; i < endIndex; i++)
                {
                    if (!keep.ContainsKey(value[i]))
                    {
                        idx = i;
                        break;
                    }
                }
            }
            return idx;
        }

        /// <summary>
        /// Checks to see if value is contained within self using the specified comparison type.
        /// </summary>
        /// <param name="self">The string to search within.</param>
        /// <param name="value">What we are looking for inside string.</param>
        /// <param name="comparisonType">How to perform the check.</param>
        /// <returns>True if the value is contained within the self string.</returns>
        /// <remarks>
        /// This was adding by Microsoft in a later version of the dot net framework.  It is occasionally useful
        /// to have in prior releases.
        /// </remarks>
        public static bool Contains(this string self, string value, StringComparison comparisonType)
        {
            // An empty search value yields false here, while string.IndexOf would report a match
            // at position 0.
            if (string.IsNullOrEmpty(self) || string.IsNullOrEmpty(value))
            {
                return false;
            }
            return 0 <= self.IndexOf(value, comparisonType);
        }

        /// <summary>
        /// Returns an identifier from the string.  This is commonly used in reporting to convert variables or a printable name to a form that'll convert nicely to xml and xslt
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <param name="keepCharacters">The set of characters to keep as is.  The default values if nothing is specified is "_0123456789"</param>
        /// <param name="convertCharacters">The set of characters to convert to an underscore.  The default set if nothing is specified is "."</param>
        /// <returns>A string containing a valid xml/xt key equivalent of the string.</returns>
        public static string AsIdentifier(this string text, string keepCharacters = "_", string convertCharacters = ".")
        {
            // A null text throws here; no default is returned for it.
            char[] txt = text.ToCharArray();

            int pos = 0;
            int idx = 0;

            // Digits are always kept; the caller's set replaces only the underscore default, so
            // passing "" keeps digits but drops underscores.
            string keepers = "0123456789" + ((keepCharacters == null) ? ("_") : (keepCharacters));
            string converters = (convertCharacters == null) ? (".") : (convertCharacters);

            // First pass converts in place and stops at the first character that is neither kept
            // nor converted; a leading non-letter stops it at position 0.
            for (pos = 0; pos < txt.Length; pos++)
            {
                if (((char)'A') <= txt[pos] && txt[pos] <= ((char)'Z')) continue;
                if (((char)'a') <= txt[pos] && txt[pos] <= ((char)'z')) continue;

                // Nothing valid was found.
                if (pos == 0) break;

                if (0 > keepers.IndexOf(txt[pos]))
                {
                    if (0 > converters.IndexOf(txt[pos]))
                    {
                        break;
                    }
                    else
                    {
                        txt[pos] = ((char)'_');
                    }
                }
            }

            // Second pass compacts the remainder, dropping characters that are neither kept nor
            // converted, and drops everything before the first letter. Example: "1a.b c" gives
            // "a_bc".
            idx = pos;
            for (; pos < txt.Length; pos++)
            {
                // idx never exceeds pos, so copying forward never overwrites a character still to
                // be read.
                txt[idx] = txt[pos];
                if (((char)'A') <= txt[idx] && txt[idx] <= ((char)'Z'))
                    idx++;

                else if (((char)'a') <= txt[idx] && txt[idx] <= ((char)'z'))
                    idx++;

                else if (idx > 0)
                {
                    if (0 <= keepers.IndexOf(txt[pos]))
                        idx++;

                    else if (0 <= converters.IndexOf(txt[pos]))
                        txt[idx++] = ((char)'_');
                }
            }

            // Result may be empty when the text contains no ASCII letter.
            return new string(txt, 0, idx);
        }

        #region AsXYZ CONVERTERS

        /// <summary>
        /// Returns the value as the desired enumerated type.
        /// </summary>
        /// <typeparam name="TEnum">The enumerated type.</typeparam>
        /// <param name="value">The value to convert.</param>
        /// <param name="defaultValue">What to return if the value cannot be converted.</param>
        /// <param name="ignoreCase">True to be case insensitive.  False if the string searching should respect the current case.</param>
        /// <param name="mustBeValid">
        /// If true and the value provided cannot be converted into the enumerated value, an excption is raised.
        /// If false, the defaultValue is returned if the value cannot be converted to an enumerated value.
        /// </param>
        /// <returns>The value as an instance of the enumerated type.</returns>
        public static TEnum AsEnum<TEnum>(this string value, TEnum defaultValue, bool ignoreCase = false, bool mustBeValid = true) where TEnum : struct
        {
            // Null or whitespace input returns defaultValue without parsing, even when mustBeValid
            // is true.
            TEnum result = defaultValue;
            if (!string.IsNullOrWhiteSpace(value))
            {
                // TryParse also accepts numeric strings, including values not defined in TEnum,
                // e.g. "42".
                if (!Enum.TryParse<TEnum>(value, ignoreCase, out result))
                {
                    if (mustBeValid)
                    {
                        throw new ArgumentException(string.Format("Cannot convert value \"{0}\" to an enumerated type of \"{1}\".", value, typeof(TEnum).FullName));
                    }
                    else
                    {
                        // TryParse overwrote result with default(TEnum) on failure, so
                        // defaultValue must be restored.
                        result = defaultValue;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Converts a string value to an integer.
        /// </summary>
        /// <param name="value">The value to convert to an integer.</param>
        /// <param name="defaultValue">The value to return if the string cannot be converted.</param>
        /// <returns>The value as an integer or the default value supplied.</returns>
        public static int AsInt(this string value, int defaultValue)
        {
            int result = defaultValue;
            if (!int.TryParse(value, out result))
            {
                // TryParse sets result to 0 on failure, so the default has to be reassigned.
                result = defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Evaluates the string and returns the first character in the string as the boolean that was expected and
        /// in the event of an error, return the default value supplied.
        /// </summary>
        /// <param name="value">The string to evaluate.</param>
        /// <param name="defaultValue">The value to use if the character cannot be determined as valid.</param>
        /// <returns>A boolean equivalent of the string.</returns>
        public static bool AsBool(this string value, bool defaultValue = false)
        {
            bool result = defaultValue;
            if (value != null)
            {
                // Only the first non-whitespace character decides: "yes", "Y", " true" and "1x"
                // all give true; any other first character returns defaultValue.
                foreach (char ch in value)
                {
                    if (char.IsWhiteSpace(ch)) continue;
                    switch (ch)
                    {
                        default:
                            return result;
                        case '1':
                        case 'T':
                        case 'Y':
                        case 't':
                        case 'y':
                            result = true;
                            return result;
                        case '0':
                        case 'F':
                        case 'N':
                        case 'f':
                        case 'n':
                            result = false;
                            return result;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Check if self string is equal to any of the passed values
        /// </summary>
        public static bool EqualsAny(this string self, params string[] values)
        {
            bool res = false;

            foreach (string str in values)
            {
                // A null receiver throws; a null entry in values just never matches.
                if (self.Equals(str))
                {
                    res = true;
                    break;
                }
            }

            return res;
        }

        #endregion

        #region Various extensions to string

        #region After ...

        /// <summary>
        /// Shared tail for the After helpers: idx below 0 means not found and yields defaultValue;
        /// a match ending at the last character yields an empty string.
        /// </summary>
        private static string _after(this string self, int idx, int findLng, string defaultValue)
        {
            string result = defaultValue;

            if (self != null && idx >= 0)
            {
                idx += findLng;
                if (idx >= self.Length)
                {
                    result = string.Empty;
                }
                else
                {
                    result = self.Substring(idx);
                }
            }

            return result;
        }

        /// <summary>
        /// Searches the self string until it finds the first instance of the findValue and then
        /// returns the string that comes after the found string.  An empty string is returned
        /// if the findValue is at the end of the self string.  The default value is returned
        /// if the findValue is not located in the self.  Note that a number of other functions
        /// simply return self instead of a default value.  If you want a default value, use
        /// this version of the function.
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findValue">The value to find within the string.</param>
        /// <returns>The string after the findValue.</returns>
        public static string AfterFirst(this string self, string findValue)
        {
            if (self != null)
            {
                // The one-argument overloads pass self as the default, so a miss returns the whole
                // string unchanged; a null findValue throws.
                return _after(self, self.IndexOf(findValue), findValue.Length, self);
            }
            return self;
        }

        /// <summary>
        /// Searches the self string until it finds the first instance of the findValue and then
        /// returns the string that comes after the found string.  An empty string is returned
        /// if the findValue is at the end of the self string.  The default value is returned
        /// if the findValue is not located in the self.  Note that a number of other functions
        /// simply return self instead of a default value.  If you want a default value, use
        /// this version of the function.
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findValue">The value to find within the string.</param>
        /// <param name="defaultValue">The value to return if the findValue is not found.</param>
        /// <returns>The string after the findValue.</returns>
        public static string AfterFirst(this string self, string findValue, string defaultValue)
        {
            if (self != null)
            {
                return _after(self, self.IndexOf(findValue), findValue.Length, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Searches the self string until it finds the first instance of any of the characters in
        /// in the findChars and then returns the string that comes after the found character.  An
        /// empty string is returned if the any character is at the end of the self string.  The
        /// default value is returned if any of the characters is not located in the self. 
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findChars">The values to find within the string.</param>
        /// <returns>The string after the first found character.</returns>
        public static string AfterFirstAny(this string self, char[] findChars)
        {
            if (self != null)
            {
                return _after(self, self.IndexOfAny(findChars), 1, self);
            }
            return self;
        }

        /// <summary>
        /// Searches the self string until it finds the first instance of any of the characters in
        /// in the findChars and then returns the string that comes after the found character.  An
        /// empty string is returned if the any character is at the end of the self string.  The
        /// default value is returned if any of the characters is not located in the self. 
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findChars">The values to find within the string.</param>
        /// <param name="defaultValue">The value to return if the findChars are not found.</param>
        /// <returns>The string after the first found character.</returns>
        public static string AfterFirstAny(this string self, char[] findChars, string defaultValue)
        {
            if (self != null)
            {
                return _after(self, self.IndexOfAny(findChars), 1, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Searches the self string until it finds the last instance of the findValue and then
        /// returns the string that comes after the found string.  An empty string is returned
        /// if the findValue is at the end of the self string.  The default value is returned
        /// if the findValue is not located in the self.  Note that a number of other functions
        /// simply return self instead of a default value.  If you want a default value, use
        /// this version of the function.
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findValue">The value to find within the string.</param>
        /// <returns>The string after the findValue.</returns>
        public static string AfterLast(this string self, string findValue)
        {
            if (self != null)
            {
                return _after(self, self.LastIndexOf(findValue), findValue.Length, self);
            }
            return self;
        }

        /// <summary>
        /// Searches the self string until it finds the last instance of the findValue and then
        /// returns the string that comes after the found string.  An empty string is returned
        /// if the findValue is at the end of the self string.  The default value is returned
        /// if the findValue is not located in the self.  Note that a number of other functions
        /// simply return self instead of a default value.  If you want a default value, use
        /// this version of the function.
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findValue">The value to find within the string.</param>
        /// <param name="defaultValue">The value to return if the findValue is not found.</param>
        /// <returns>The string after the findValue.</returns>
        public static string AfterLast(this string self, string findValue, string defaultValue)
        {
            if (self != null)
            {
                return _after(self, self.LastIndexOf(findValue), findValue.Length, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Searches the self string until it finds the last instance of any of the characters in
        /// in the findChars and then returns the string that comes after the found character.  An
        /// empty string is returned if the any character is at the end of the self string.  The
        /// default value is returned if any of the characters is not located in the self. 
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findChars">The values to find within the string.</param>
        /// <returns>The string after the last found character.</returns>
        public static string AfterLastAny(this string self, char[] findChars)
        {
            if (self != null)
            {
                return _after(self, self.LastIndexOfAny(findChars), 1, self);
            }
            return self;
        }

        /// <summary>
        /// Searches the self string until it finds the last instance of any of the characters in
        /// in the findChars and then returns the string that comes after the found character.  An
        /// empty string is returned if the any character is at the end of the self string.  The
        /// default value is returned if any of the characters is not located in the self. 
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findChars">The values to find within the string.</param>
        /// <param name="defaultValue">The value to return if the findChars are not found.</param>
        /// <returns>The string after the last found character.</returns>
        public static string AfterLastAny(this string self, char[] findChars, string defaultValue)
        {
            if (self != null)
            {
                return _after(self, self.LastIndexOfAny(findChars), 1, defaultValue);
            }
            return defaultValue;
        }

        #endregion

        #region Before ...

        /// <summary>
        /// findLng is unused because the prefix ends where the match starts; a match at position 0
        /// yields an empty string.
        /// </summary>
        private static string _before(this string self, int idx, int findLng, string defaultValue = null)
        {
            string result = defaultValue;

            if (self != null && idx >= 0)
            {
                if (idx == 0)
                {
                    result = string.Empty;
                }
                else
                {
                    result = self.Substring(0, idx);
                }
            }

            return result;
        }

        /// <summary>
        /// Searches the self string until it finds the first instance of the findValue and then
        /// returns the string that comes before the found string.  An empty string is returned
        /// if the findValue is at the beginning of the self string.  The default value is
        /// returned if the findValue is not located in the self.  Note that a number of other
        /// functions simply return self instead of a default value.  If you want a default value,
        /// use this version of the function.
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findValue">The value to find within the string.</param>
        /// <returns>The string before the findValue.</returns>
        public static string BeforeFirst(this string self, string findValue)
        {
            if (self != null)
            {
                return _before(self, self.IndexOf(findValue), findValue.Length, self);
            }
            return self;
        }

        /// <summary>
        /// Searches the self string until it finds the first instance of the findValue and then
        /// returns the string that comes before the found string.  An empty string is returned
        /// if the findValue is at the beginning of the self string.  The default value is
        /// returned if the findValue is not located in the self.  Note that a number of other
        /// functions simply return self instead of a default value.  If you want a default value,
        /// use this version of the function.
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findValue">The value to find within the string.</param>
        /// <param name="defaultValue">The value to return if the findValue is not found.</param>
        /// <returns>The string before the findValue.</returns>
        public static string BeforeFirst(this string self, string findValue, string defaultValue)
        {
            if (self != null)
            {
                return _before(self, self.IndexOf(findValue), findValue.Length, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Searches the self string until it finds the first instance of any of the characters in
        /// in the findChars and then returns the string that comes before the found character.
        /// An empty string is returned if the any character is at the beginning of the self
        /// string.  The default value is returned if any of the characters is not located in the
        /// self.  
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findChars">The values to find within the string.</param>
        /// <returns>The string before the first found character.</returns>
        public static string BeforeFirstAny(this string self, char[] findChars)
        {
            if (self != null)
            {
                return _before(self, self.IndexOfAny(findChars), 1, self);
            }
            return self;
        }

        /// <summary>
        /// Searches the self string until it finds the first instance of any of the characters in
        /// in the findChars and then returns the string that comes before the found character.
        /// An empty string is returned if the any character is at the beginning of the self
        /// string.  The default value is returned if any of the characters is not located in the
        /// self.  
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findChars">The values to find within the string.</param>
        /// <param name="defaultValue">The value to return if the findChars are not found.</param>
        /// <returns>The string before the first found character.</returns>
        public static string BeforeFirstAny(this string self, char[] findChars, string defaultValue)
        {
            if (self != null)
            {
                return _before(self, self.IndexOfAny(findChars), 1, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Searches the self string until it finds the last instance of the findValue and then
        /// returns the string that comes before the found string.  An empty string is returned
        /// if the findValue is at the beginning of the self string.  The default value is
        /// returned if the findValue is not located in the self.  Note that a number of other
        /// functions simply return self instead of a default value.  If you want a default value,
        /// use this version of the function.
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findValue">The value to find within the string.</param>
        /// <returns>The string before the findValue.</returns>
        public static string BeforeLast(this string self, string findValue)
        {
            if (self != null)
            {
                return _before(self, self.LastIndexOf(findValue), findValue.Length, self);
            }
            return self;
        }

        /// <summary>
        /// Searches the self string until it finds the last instance of the findValue and then
        /// returns the string that comes before the found string.  An empty string is returned
        /// if the findValue is at the beginning of the self string.  The default value is
        /// returned if the findValue is not located in the self.  Note that a number of other
        /// functions simply return self instead of a default value.  If you want a default value,
        /// use this version of the function.
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findValue">The value to find within the string.</param>
        /// <param name="defaultValue">The value to return if the findValue is not found.</param>
        /// <returns>The string before the findValue.</returns>
        public static string BeforeLast(this string self, string findValue, string defaultValue)
        {
            if (self != null)
            {
                return _before(self, self.LastIndexOf(findValue), findValue.Length, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Searches the self string until it finds the last instance of any of the characters in
        /// in the findChars and then returns the string that comes before the found character.
        /// An empty string is returned if the any character is at the beginning of the self
        /// string.  The default value is returned if any of the characters is not located in the
        /// self.  
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findChars">The values to find within the string.</param>
        /// <returns>The string before the last found character.</returns>
        public static string BeforeLastAny(this string self, char[] findChars)
        {
            if (self != null)
            {
                return _before(self, self.LastIndexOfAny(findChars), 1, self);
            }
            return self;
        }

        /// <summary>
        /// Returns the original string without the prefix.  If a different string is found, this
        /// function does nothing.
        /// </summary>
        /// <param name="self">The string to be modified.</param>
        /// <param name="prefix">The prefix to be removed.</param>
        /// <returns>The new string without the prefix in it.</returns>
        public static string RemovePrefix(this string self, string prefix)
        {
            // Both self and prefix must be non-null or this throws; the culture-sensitive
            // StartsWith is used when no comparison is given.
            if (!self.StartsWith(prefix)) return self;
            return self.Substring(prefix.Length);
        }

        /// <summary>
        /// Returns the original string without the prefix.  If a different string is found, this
        /// function does nothing.
        /// </summary>
        /// <param name="self">The string to be modified.</param>
        /// <param name="prefix">The prefix to be removed.</param>
        /// <param name="comparisonType">What type of comparison should be made.</param>
        /// <returns>The new string without the prefix in it.</returns>
        public static string RemovePrefix(this string self, string prefix, StringComparison comparisonType)
        {
            if (!self.StartsWith(prefix, comparisonType)) return self;
            return self.Substring(prefix.Length);
        }

        /// <summary>
        /// Returns the original string without the suffix.  If the suffix is not found, this function
        /// does nothing.
        /// </summary>
        /// <param name="self">The string to trim the suffix from.</param>
        /// <param name="suffix">The suffix to be removed.</param>
        /// <returns>The string without the suffix in it.</returns>
        public static string RemoveSuffix(this string self, string suffix)
        {
            // The removed length is suffix.Length, which assumes the matched tail has the same
            // length as suffix under the comparison used.
            if (!self.EndsWith(suffix)) return self;
            return self.Substring(0, self.Length - suffix.Length);
        }

        /// <summary>
        /// Returns the original string without the suffix.  If the suffix is not found, this function
        /// does nothing.
        /// </summary>
        /// <param name="self">The string to trim the suffix from.</param>
        /// <param name="suffix">The suffix to be removed.</param>
        /// <param name="comparisonType">How to interpret the equality of how the string ends.</param>
        /// <returns>The string without the suffix in it.</returns>
        public static string RemoveSuffix(this string self, string suffix, StringComparison comparisonType)
        {
            if (!self.EndsWith(suffix, comparisonType)) return self;
            return self.Substring(0, self.Length - suffix.Length);
        }

        /// <summary>
        /// Searches the self string until it finds the last instance of any of the characters in
        /// in the findChars and then returns the string that comes before the found character.
        /// An empty string is returned if the any character is at the beginning of the self
        /// string.  The default value is returned if any of the characters is not located in the
        /// self.  
        /// </summary>
        /// <param name="self">The string to search.</param>
        /// <param name="findChars">The values to find within the string.</param>
        /// <param name="defaultValue">The value to return if any of the findChars are not found.</param>
        /// <returns>The string before the last found character.</returns>
        public static string BeforeLastAny(this string self, char[] findChars, string defaultValue)
        {
            if (self != null)
            {
                return _before(self, self.LastIndexOfAny(findChars), 1, defaultValue);
            }
            return defaultValue;
        }

        #endregion

        #region Indent ...

        /// <summary>
        /// Returns the same string with the leader string added to the beginning of the first line in the string.
        /// </summary>
        /// <param name="self">The string to add the leader to.</param>
        /// <param name="prefix">The leader string to add.</param>
        /// <returns>The adjusted string.</returns>
        public static string Indent(this string self, string prefix)
        {
            string result = self;

            // Null or whitespace-only input is returned untouched, without the prefix.
            if (!string.IsNullOrWhiteSpace(self))
            {
                // Only CRLF line breaks get the prefix; lines separated by a bare LF are not
                // indented.
                result = prefix + self.Replace("\r\n", "\r\n" + prefix);
            }

            return result;
        }

        /// <summary>
        /// Returns the same string with the leader string added to the beginning of the first line in the string.
        /// </summary>
        /// <param name="self">The string to add the leader to.</param>
        /// <param name="numSpaces">The number of spaces to add, at the front, matching by default.</param>
        /// <param name="paddingChar">The character to pad the string out with.</param>
        /// <returns>The adjusted string.</returns>
        public static string Indent(this string self, int numSpaces, char paddingChar = ' ')
        {
            // A negative numSpaces makes PadRight throw.
            return Indent(self, string.Empty.PadRight(numSpaces, paddingChar));
        }

        #endregion

        #region Repeat ...

        /// <summary>
        /// Repeats the character a number of times.
        /// </summary>
        /// <param name="self">The character to repeat.</param>
        /// <param name="numInstances">The number of times to repeat.</param>
        /// <returns>A string with the character repeated.</returns>
        public static string Repeat(this char self, int numInstances)
        {
            // A negative count throws, unlike the string overload, which returns an empty string.
            return new string(self, numInstances);
        }

        /// <summary>
        /// Repeats the string a number of times.
        /// </summary>
        /// <param name="self">The character to repeat.</param>
        /// <param name="numInstances">The number of times to repeat.</param>
        /// <returns>A string with the character repeated.</returns>
        public static string Repeat(this string self, int numInstances)
        {
            StringBuilder rc = new StringBuilder("");

            // Zero or negative counts and null or empty input yield an empty string.
            if (numInstances > 0 && !string.IsNullOrEmpty(self))
            {
                int size = 1;
                rc.Append(self);
                // Doubling the builder keeps the number of appends logarithmic; size tracks copies
                // held, e.g. 10 grows 1, 2, 4, 8.
                while ((size * 2) < numInstances)
                {
                    size *= 2;
                    rc.Append(rc);
                }

                // A remainder under 5 is appended one copy at a time; a larger one recurses, e.g.
                // 13 reaches 8 and recurses for 5.
                if ((numInstances - size) < 5)
                {
                    while (size < numInstances)
                    {
                        ++size;
                        rc.Append(self);
                    }
                }
                else
                {
                    rc.Append(Repeat(self, numInstances - size));
                }
            }

            return rc.ToString();
        }

        #endregion

        #endregion
    }
}
