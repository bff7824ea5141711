/*
 * Provides static extension helpers for string searching and slicing, lenient conversion of
 * strings and boxed values to numbers, booleans, enums and dates with caller-supplied fallbacks,
 * SecureString handling, StringBuilder searching, and a compact text encoding for sets of integer
 * IDs. Most non-nullable converters delegate to a ToNullable counterpart and unwrap its result, so
 * each parsing rule lives in one place. ToCompressedString writes the '$'-prefixed range and
 * offset format that ToIntegerList reads back, and both use CompressedStringConsts. ToDateTime
 * unwraps text with AfterFirst and BeforeFirst, and the generic TryConvertValue reuses ToDateTime.
 * The class keeps no shared mutable state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;
using System.Security;
using System.ComponentModel;
using System.Net;
using System.IO;
using AlvaNix.BrData;

namespace AlvaNix.Common
{
    public static class Extensions
    {
        private const StringComparison defaultStringComparison = StringComparison.CurrentCulture;

        /// <summary>
        /// Returns the index of the first character of self that does not occur in chars, or -1;
        /// for example "  ab" with chars " " gives 2.
        /// </summary>
        public static int IndexOfNotAny(this string self, string chars)
        {
            return IndexOfNotAny(self, chars, 0, self.Length);
        }

        /// <summary>
        /// The count is the rest of the string after startIndex, so the scan always runs to the
        /// end.
        /// </summary>
        public static int IndexOfNotAny(this string self, string chars, int startIndex)
        {
            return IndexOfNotAny(self, chars, startIndex, self.Length - startIndex);
        }

        public static int IndexOfNotAny(this string self, string chars, int startIndex, int count) 
        {
            // -1 remains the result for a null or empty self and when every character in the range
            // occurs in chars.
            int result = -1;

            if (!string.IsNullOrEmpty(self))
            {
                // Clamping to self.Length keeps an oversized count from reading past the end;
                // length 5, startIndex 2 and count 10 give lastIndex 5.
                int lastIndex = Math.Min(self.Length, startIndex + count);
                // One single-element array is reused for every character so chars.IndexOfAny can
                // test membership without a new array per step; its first content is overwritten
                // before it is used.
                char[] compareChars = new char[] { self[0] };

                for (int index = startIndex; index < lastIndex; index += 1)
                {
                    compareChars[0] = self[index];
                    // A negative result means the current character is absent from chars, which
                    // makes it the first position being looked for.
                    if (chars.IndexOfAny(compareChars) < 0)
                    {
                        result = index;
                        break;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Always returns null so a caller can dispose and clear a field in one statement, as in
        /// field = field.DisposeObject().
        /// </summary>
        public static TObject DisposeObject<TObject>(this TObject value) where TObject : class 
        {
            // The test uses the compile-time type TObject, not the runtime type, so a value passed
            // through a variable whose type does not implement IDisposable is not disposed; any
            // exception thrown by Dispose is swallowed.
            if((value != null) && (typeof(System.IDisposable)).IsAssignableFrom(typeof(TObject)))
                try
                { 
                    ((System.IDisposable)value).Dispose();
                }
                catch
                {
                }

            return null;
        }

        public static System.Security.SecureString ToSecureString(this string value)
        {
            // A null string gives null rather than an empty SecureString.
            SecureString result = null;

            if (value != null)
            {
                result = new SecureString(); 
                foreach (char chr in value)
                {
                    result.AppendChar(chr);
                }
                // After MakeReadOnly any further AppendChar on the returned instance throws
                // InvalidOperationException, so callers receive a fixed value.
                result.MakeReadOnly();
            }

            return result;
        }

        /// <summary>
        /// Same as the string overload but reads from a char array; a null array gives null.
        /// </summary>
        public static System.Security.SecureString ToSecureString(this char[] value)
        {
            System.Security.SecureString result = null;

            if (value != null)
            {
                result = new SecureString();
                foreach (char chr in value)
                {
                    result.AppendChar(chr);
                }
                result.MakeReadOnly();
            }

            return result;
        }

        public static System.Security.SecureString ToSecureString(this byte[] obfuscateValues, char obfuscateChar)
        {
            System.Security.SecureString result = null;

            if (obfuscateValues != null)
            {
                result = new SecureString();
                foreach (byte chrByte in obfuscateValues)
                {
                    // The byte and the char are widened to int, XORed and cast back to char; for
                    // example byte 3 with a char of code 1 stores code 2, and a char above 255
                    // sets high bits in every stored character.
                    char chr = (char)((byte)chrByte ^ obfuscateChar);
                    result.AppendChar(chr);
                }
                result.MakeReadOnly();
            }

            return result;
        }


        public static string ToStringValue(this System.Security.SecureString value)
        {
            // NetworkCredential is used only to read the SecureString back as plain text through
            // its Password property; the result is an ordinary managed string holding the secret.
            NetworkCredential credentials = new NetworkCredential(string.Empty, value);

            return credentials.Password;
        }


        /// <summary>
        /// Orders two SecureStrings by their plain-text contents: null sorts before any value and
        /// two nulls are equal, otherwise the culture-sensitive string.CompareTo of both decoded
        /// texts decides.
        /// </summary>
        public static int CompareReference(this System.Security.SecureString value1, System.Security.SecureString value2)
        {
            int result = 0;

            if (value1 == null) 
                result = value2 == null ? 0 : -1;
            else if (value2 == null)
                result = 1;
            else
                result = value1.ToStringValue().CompareTo(value2.ToStringValue());
            
            return result;
        }


        /// <summary>
        /// Uses the same null ordering for any IComparable&lt;TValue&gt;; for a non-nullable value
        /// type the null tests never succeed and the call reduces to CompareTo.
        /// </summary>
        public static int CompareReference<TValue>(this TValue value1, TValue value2) where TValue : System.IComparable<TValue>
        {
            int result = 0;

            if (value1 == null)
                result = value2 == null ? 0 : -1;
            else if (value2 == null)
                result = 1;
            else
                result = value1.CompareTo(value2);

            return result;
        }


        public static string QuotedStr(this string value) 
        {
            // Wraps the text in single quotes and doubles each inner quote, so it's becomes
            // 'it''s'; a null value throws from Replace.
            return "'" + value.Replace("'", "''") + "'";
        }


        public static string QuoteCommaText(this string value)
        {
            // Quotes are doubled before splitting, then every comma-separated piece is quoted and
            // prefixed by a comma, so "a,b'c" becomes ",'a','b''c'" and the leading comma is
            // dropped below; pieces are not trimmed, so "a, b" yields 'a',' b'.
            string result = value.Replace("'", "''").Split(',').Aggregate(new StringBuilder(string.Empty), (sb, s) => sb.Append(",'").Append(s).Append("'")).ToString();

            if (result.Length > 1)
                return result.Substring(1);

            return "'" + "__EMPTY__" + "'";
        }

        /// <summary>
        /// defaultValue is a non-null bool here, so ToNullableBoolean always returns a value and
        /// .Value cannot throw.
        /// </summary>
        public static bool ToBoolean(this string value, bool defaultValue = false)
        {
            return ToNullableBoolean(value, defaultValue).Value;
        }


        public static bool? ToNullableBoolean(this string value, bool? defaultValue = null)
        {
            // Null, empty and whitespace-only text skip the check below and keep defaultValue.
            bool? result = defaultValue;

            if ((!string.IsNullOrWhiteSpace(value)))
            {
                // Only the first non-blank character decides, so "yes", "Y", "true" and "1" give
                // true, "no", "false" and "0" give false, and "2" or "maybe" fall back to
                // defaultValue.
                string valuePrefix = value.TrimStart().Substring(0, 1);

                if ("tTyY1".IndexOf(valuePrefix) >= 0)
                    result = true;
                else if ("fFnN0".IndexOf(valuePrefix) >= 0)
                    result = false;
                else
                    result = defaultValue;
            }

            return result;
        }


        /// <summary>
        /// Reinterprets the 32 bits of an int as a uint without a range check: -1 becomes
        /// 4294967295 and int.MinValue becomes 2147483648.
        /// </summary>
        public static uint ToMaskUInt(this int value)
        {
            Extensions.MaskConversion conversion = new MaskConversion();

            conversion.uintValue = 0;
            conversion.intValue = value;
            return conversion.uintValue;
        }

        /// <summary>
        /// The reverse reinterpretation: 4294967295 gives -1 and 2147483648 gives int.MinValue,
        /// while values up to int.MaxValue come back unchanged.
        /// </summary>
        public static int ToMaskInt(this uint value)
        {
            MaskConversion conversion = new MaskConversion();

            conversion.intValue = 0;
            conversion.uintValue = value;
            return conversion.intValue;
        }

        /// <summary>
        /// Both fields sit at byte offset 0 and so overlay the same four bytes, which is what lets
        /// ToMaskUInt and ToMaskInt switch between the signed and unsigned view of the bits.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct MaskConversion
        {
            [FieldOffset(0)]
            public int intValue;

            [FieldOffset(0)]
            public uint uintValue;
        }


        /// <summary>
        /// Orders nullable values with null before any value and two nulls equal; otherwise the
        /// underlying IComparable.CompareTo decides, so null against 3 gives -1 and 5 against 3
        /// gives a positive number.
        /// </summary>
        public static int CompareTo<TValue>(this Nullable<TValue> value1, Nullable<TValue> value2) where TValue : struct, IComparable
        {
            int result = 0;

            if (value1 != null)
                result = value2 == null ? 1 : value1.Value.CompareTo(value2.Value);
            else 
                result = value2 == null ? 0 : -1;

            return result;
        }


        public static TEnum ToEnum<TEnum>(this string value, TEnum defaultValue = default(TEnum)) where TEnum : struct
        {
            TEnum result;

            // Blank text or text Enum.TryParse rejects gives defaultValue; this parse is
            // case-sensitive, and numeric text such as "7" succeeds even when no member has that
            // value.
            if (string.IsNullOrWhiteSpace(value) || (!Enum.TryParse(value.Trim(), out result)))
                result = defaultValue;

            return result;
        }

        public static TEnum ToEnum<TEnum>(this int value, TEnum defaultValue = default(TEnum)) where TEnum : struct
        {
            TEnum result = defaultValue;

            // Unlike the string overload, only a number with a named member passes Enum.IsDefined;
            // any other number yields defaultValue.
            if(Enum.IsDefined(typeof(TEnum), value))
                result = (TEnum)(object)(value);

            return result;
        }


        /// <summary>
        /// Looks up the member field by the value's formatted name; an undefined value formats as a
        /// number and a flags combination as a comma list, neither matches a field, and null is
        /// returned.
        /// </summary>
        public static System.Reflection.FieldInfo GetFieldInfo<TEnum>(this TEnum value) where TEnum : struct 
        {
            return typeof(TEnum).GetField(value.ToString());
        }


        /// <summary>
        /// With throwNotFound true, the default, a missing member field or a missing
        /// DescriptionAttribute raises an Exception; with false, defaultValue is returned in both
        /// cases.
        /// </summary>
        public static string GetDescription<TEnum>(this TEnum value, string defaultValue = null, bool throwNotFound = true) where TEnum : struct
        {
            string result = defaultValue;
            FieldInfo fieldInfo = value.GetFieldInfo();

            if (fieldInfo == null)
            {
                if (throwNotFound)
                    throw new Exception(string.Format("Field information for enumerated value '{0}' of enumerated type '{1}' not found.", value.ToString(), typeof(TEnum).FullName));
            }
            else
            {
                // Only a DescriptionAttribute placed directly on the enum member is read.
                DescriptionAttribute descriptionAttribute = fieldInfo.GetCustomAttribute<DescriptionAttribute>();

                if (descriptionAttribute == null)
                {
                    if (throwNotFound)
                        throw new Exception(string.Format("Description attribute not found for enumerated value '{0}' of enumerated type '{1}'", value.ToString(), typeof(TEnum).FullName));
                }
                else
                    result = descriptionAttribute.Description;
            }

            return result;
        }

        /// <summary>
        /// Applies to any object and returns defaultValue for null; for an expression typed
        /// SecureString the more specific SecureString overload is chosen instead and returns the
        /// secret text.
        /// </summary>
        public static string ToStringValue(this object value, string defaultValue = null)
        {
            if (value != null)
                return value.ToString();
            else
                return defaultValue;
        }


        /// <summary>
        /// defaultValue is non-null, so the nullable result always has a value and .Value is safe
        /// to read.
        /// </summary>
        public static double ToFloat(this object value, double defaultValue = 0f) 
        {
            return ToNullableFloat(value, defaultValue).Value;
        }

        public static double? ToNullableFloat(this object value, double? defaultValue = null)
        {
            double? result = defaultValue;

            if (value != null)
            {
                Type valueType = value.GetType();

                // IsAssignableFrom on these value types is an exact type match, so boxed double,
                // float and int are unboxed directly, while every other type, including long and
                // decimal, is converted through its ToString text.
                if (typeof(double).IsAssignableFrom(valueType))
                    result = (double)value; 
                else if (typeof(float).IsAssignableFrom(valueType))
                    result = Convert.ToDouble((float)value);
                else if (typeof(int).IsAssignableFrom(valueType))
                    result = Convert.ToDouble((int)value);
                else
                {
                    double resultValue;

                    // double.TryParse uses the current culture, so "1.5" parses only where the
                    // decimal separator is a point; a failed parse keeps defaultValue.
                    if(double.TryParse(value.ToString().Trim(), out resultValue))
                        result = resultValue;
                }
            }

            return result;
        }


        /// <summary>
        /// The non-null default makes .Value safe; unparsable text such as "12x" gives
        /// defaultValue, 0 unless given.
        /// </summary>
        public static int ToInteger(this string value, int defaultValue = 0)
        {
            return ToNullableInteger(value, defaultValue).Value;
        }

        /// <summary>
        /// Goes through ToNullableLong, so blank or unparsable text gives defaultValue.
        /// </summary>
        public static long ToLong(this string value, long defaultValue = 0)
        {
            return ToNullableLong(value, defaultValue).Value;
        }

        /// <summary>
        /// Enums, boxed ints and the trimmed text of other values are handled by
        /// ToNullableInteger(object); a failed parse gives defaultValue.
        /// </summary>
        public static int ToInteger(this object value, int defaultValue = 0)
        {
            return ToNullableInteger(value, defaultValue).Value;
        }

        public static int? ToNullableInteger(this object value, int? defaultValue = null)
        {
            int? result = defaultValue;

            if (value != null)
            {
                Type valueType = value.GetType();

                // Enum values convert to their underlying number and a boxed int is unboxed; every
                // other type, such as a boxed long, is parsed from its trimmed text, so
                // 5000000000L fails int.TryParse and leaves defaultValue.
                if (valueType.IsEnum)
                    result = Convert.ToInt32(value);
                else if (typeof(int).IsAssignableFrom(valueType))
                    result = (int)value;
                else
                {
                    int resultValue; 

                    if(int.TryParse(value.ToString().Trim(), out resultValue))
                        result = resultValue;
                }
            }

            return result;
        }

        public static int? ToNullableInteger(this string value, int? defaultValue = null)
        {
            int? result = defaultValue;
            int resultValue;

            // String-typed arguments bind to this overload rather than the object one; blank text
            // or anything int.TryParse rejects, such as "3.0" or a number above int.MaxValue,
            // keeps defaultValue.
            if ((!string.IsNullOrWhiteSpace(value)) && int.TryParse(value.Trim(), out resultValue)) 
                    result = resultValue;

            return result;
        }

        public static long? ToNullableLong(this string value, long? defaultValue = null)
        {
            long? result = defaultValue;

            if ((!string.IsNullOrWhiteSpace(value)))
            {
                long resultValue;

                // Text is trimmed before parsing; blank text, non-numeric text and digits beyond
                // the range of long all keep defaultValue.
                if (long.TryParse(value.Trim(), out resultValue))
                    result = resultValue;

                if (long.TryParse(value, out resultValue))
                    result = resultValue;
            }

            return result;
        }


        /// <summary>
        /// The int defaultValue is widened to long and, being non-null, guarantees that .Value
        /// succeeds.
        /// </summary>
        public static long ToLargeInteger(this object value, int defaultValue = 0)
        {
            return ToNullableLargeInteger(value, (long)(defaultValue)).Value;
        }


        public static long? ToNullableLargeInteger(this object value, long? defaultValue = null)
        {
            long? result = defaultValue;

            if (value != null)
            {
                Type valueType = value.GetType();

                // Checks run in order: enums via Convert.ToInt64, boxed long, boxed int widened,
                // then trimmed text; a boxed short or uint, for example, takes the text path.
                if (valueType.IsEnum)
                    result = Convert.ToInt64(value);
                else if (typeof(long).IsAssignableFrom(valueType))
                    result = (long)value;
                else if (typeof(int).IsAssignableFrom(valueType))
                    result = (long)(int)(value);
                else
                {
                    long resultValue;

                    if (long.TryParse(value.ToString().Trim(), out resultValue))
                        result = resultValue;
                }
            }

            return result;
        }


        /// <summary>
        /// Characters of the compressed ID-list format: '$' marks compressed text, ',' separates
        /// values, '-' joins a range start to its end and '~' means the following digits are added
        /// to the previous value; the string forms serve StartsWith and StringBuilder appends.
        /// </summary>
        static class CompressedStringConsts
        {
            public const char IndicatorChar = '$';
            public const char OffsetValueChar = '~';
            public const char SeparatorChar = ',';
            public const char RangeChar = '-';

            public readonly static string Indicator = IndicatorChar.ToString();
            public readonly static string OffsetValue = OffsetValueChar.ToString();
            public readonly static string Separator = SeparatorChar.ToString();
            public readonly static string Range = RangeChar.ToString();
        }

        /// <summary>
        /// Only the leading '$' is checked; the rest of the text is not validated.
        /// </summary>
        public static bool IsCompressed(this string value)
        {
            bool result = false;

            if (!string.IsNullOrEmpty(value) && value.StartsWith(CompressedStringConsts.Indicator))
                result = true;

            return result;
        }


        public static bool IsIntegerList(this string value)
        {
            // Every comma-separated piece must parse as an int after trimming, so "1, 2" is true
            // while "1,,2", an empty string and compressed text such as "$1-3" are false.
            return value.Split(',').Select(v => v.ToNullableInteger()).All(v => v.HasValue);
        }


        /// <summary>
        /// Decodes either the compressed form written by ToCompressedString or a plain list; as an
        /// iterator it parses nothing until the sequence is enumerated, and each new enumeration
        /// parses the text again.
        /// </summary>
        public static IEnumerable<long> ToIntegerList(this string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                // A lone "$" has nothing after the marker and falls through to the plain branch,
                // which finds no number in it and yields nothing.
                if (value.Length > 1 && value.StartsWith(CompressedStringConsts.Indicator))
                {
                    bool inRange = false;
                    bool offsetActive = false;
                    // The first number is read as absolute; lastValue only becomes meaningful once
                    // a number has been emitted.
                    long lastValue = long.MinValue; 
                    StringBuilder valueText = new StringBuilder(32);

                    valueText.Clear();

                    string inValue = value.Substring(1);
                    int index = 0;

                    while(index < inValue.Length)
                    {
                        char chr = inValue[index];

                        // Digits build up the current number and any non-digit ends it; a
                        // non-digit met while no digits are pending is ignored unless it is '~'.
                        if ('0' <= chr && chr <= '9')
                            valueText.Append(chr);
                        else if(valueText.Length == 0)
                        {
                            // A '~' right after another marker, as in "-~4" written for a range
                            // end, makes the number that follows an offset.
                            if (chr == CompressedStringConsts.OffsetValueChar)
                                offsetActive = true;
                        }
                        else
                        {
                            // ToLong returns 0 for a digit run too long to fit in a long.
                            long longValue = valueText.ToString().ToLong();
                            long idxValue;

                            valueText.Clear();

                            // An offset number is relative to the last emitted value, so after 7
                            // the text "~3" gives 10.
                            if(offsetActive)
                            {
                                offsetActive = false;
                                longValue += lastValue; 
                            }

                            // Closing a range emits the values strictly between its start and this
                            // end, and the end itself is emitted below, so "1-5" yields 1, then 2,
                            // 3, 4, then 5.
                            if(inRange)
                            {
                                inRange = false;
                                idxValue = (lastValue + 1);

                                while(idxValue < longValue)
                                {
                                    yield return idxValue;
                                    idxValue += 1;
                                }
                            }

                            // The character that ended the number sets up the next one; ',' needs
                            // no action because numbers are absolute by default.
                            switch(chr)
                            {
                                case CompressedStringConsts.RangeChar:
                                    inRange = true;
                                    break;
                                case CompressedStringConsts.OffsetValueChar:
                                    offsetActive = true;
                                    break;
                            }

                            // lastValue is updated after yielding so the next offset or range is
                            // based on this number.
                            yield return longValue;
                            lastValue = longValue;
                        }

                        index += 1;
                    }

                    // A number still pending at the end of the text has no terminating character,
                    // so it is flushed here with the same offset and range rules; "$1-5,7~3" as a
                    // whole yields 1, 2, 3, 4, 5, 7, 10.
                    if(valueText.Length > 0)
                    {
                        long longValue = valueText.ToString().ToLong();
                        long idxValue;

                        valueText.Clear();

                        if (offsetActive)
                        {
                            offsetActive = false;
                            longValue += lastValue;
                        }

                        if (inRange)
                        {
                            inRange = false;
                            idxValue = (lastValue + 1);

                            while (idxValue < longValue)
                            {
                                yield return idxValue;
                                idxValue += 1;
                            }
                        }

                        yield return longValue;
                    }
                }
                else
                {
                    // Plain text is split on both ',' and '.', empty pieces are dropped and
                    // unparsable pieces skipped, so "1,2.3,x" yields 1, 2, 3.
                    var longValues = value.Split(new char[] { ',', '.' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.ToNullableLong()).Where(v => v.HasValue).Select(v => v.Value);

                    foreach (long lValue in longValues)
                    {
                        yield return lValue;
                    }
                }
            }
        }


        /// <summary>
        /// Each value is written with the separator in front and then one leading character is cut
        /// off; with the default "," the values 1, 2, 3 give "1,2,3" and an empty sequence gives an
        /// empty string.
        /// </summary>
        public static string ToSerializedString(this IEnumerable<int> values, string separator = ",")
        {
            string result = values.Aggregate(new StringBuilder(string.Empty), (sb, v) => sb.Append(separator).Append(v)).ToString();

            if (result.Length > 1)
                return result.Substring(1);
            else
                return result;
        }


        /// <summary>
        /// Same joining rule as the int overload, for long values.
        /// </summary>
        public static string ToSerializedString(this IEnumerable<long> values, string separator = ",")
        {
            string result = values.Aggregate(new StringBuilder(string.Empty), (sb, v) => sb.Append(separator).Append(v)).ToString();

            if (result.Length > 1)
                return result.Substring(1);
            else
                return result;
        }


        /// <summary>
        /// Same joining rule for strings; a null element appends nothing, leaving two separators
        /// next to each other.
        /// </summary>
        public static string ToSerializedString(this IEnumerable<string> values, string separator = ",")
        {
            string result = values.Aggregate(new StringBuilder(string.Empty), (sb, v) => sb.Append(separator).Append(v)).ToString();

            if (result.Length > 1)
                return result.Substring(1);
            else
                return result;
        }

        /// <summary>
        /// Sorts the IDs ascending and writes them as text, collapsing runs of consecutive IDs into
        /// start-end and writing a value as '~' plus its gap to the previous one when that is
        /// shorter; a '$' goes in front only if a range or offset was used. Example: 1, 2, 3, 4, 5,
        /// 7, 10 becomes "$1-5,7~3", while 3, 9 stays "3,9".
        /// </summary>
        public static string ToCompressedString(this IEnumerable<long> values, int maxLength = 2080)
        {
            // Only the builder's initial capacity is capped at 2080; the length checks below
            // compare against maxLength itself.
            int stringLength = Math.Min(maxLength, 2080);
            StringBuilder builder = new StringBuilder(stringLength);
            bool compressed = false;
            long lastId = long.MinValue;
            // rangeSinceOffset holds the first ID of the current run, the base used when a range
            // end is written as an offset.
            long rangeSinceOffset = long.MinValue;
            bool inRange = false;
            bool is1stRecord = true;

            builder.Clear();

            // Sorting places runs and gaps side by side; OrderBy keeps duplicates, and a repeated
            // ID is written again as a separate value.
            foreach(long id in values.OrderBy(v => v))
            {
                if(is1stRecord)
                {
                    is1stRecord = false;
                    builder.Append(id.ToString());
                }
                else if (id == lastId + 1)
                {
                    // A run opens only on its first adjacent pair; further adjacent IDs just
                    // advance lastId, so nothing is written until the run ends.
                    if(!inRange)
                    {
                        inRange = true;
                        compressed = true;
                        rangeSinceOffset = lastId;
                    }
                }
                else
                {
                    // A gap after a run first closes the run: its end is written in full or as '~'
                    // plus its distance from the run start, whichever is not longer, so 1000 to
                    // 1010 becomes "1000-~10" instead of "1000-1010".
                    if (inRange)
                    {
                        inRange = false;

                        string lastValText = lastId.ToString();
                        string lastOffsetValue = CompressedStringConsts.OffsetValue + (lastId - rangeSinceOffset).ToString();
                        string lastIdCur = lastValText.Length <= lastOffsetValue.Length ? lastValText : lastOffsetValue;

                        // When the next piece would push the text past maxLength the loop stops,
                        // so the output holds only a leading part of the sorted IDs.
                        if (maxLength < builder.Length + CompressedStringConsts.Range.Length + lastIdCur.Length)
                            break;
                        builder.Append(CompressedStringConsts.Range).Append(lastIdCur);

                        // After a run the next ID is written as ',' plus the ID or as '~' plus its
                        // gap to the run end; on equal length the ',' form is kept.
                        string idText = CompressedStringConsts.Separator + id.ToString();
                        string valueOffsetText = CompressedStringConsts.OffsetValue + (id - lastId).ToString();
                        string valueText = idText.Length <= valueOffsetText.Length ? idText : valueOffsetText; 

                        if (maxLength < builder.Length + valueText.Length)
                            break;
                        builder.Append(valueText);
                    }
                    else
                    {
                        // Outside a run the same shorter-form choice is made, and choosing the
                        // offset is what marks the text as compressed; after 7, ID 10 gives "~3"
                        // because ",10" is longer.
                        string idText = CompressedStringConsts.Separator + id.ToString();
                        string valueOffsetText = CompressedStringConsts.OffsetValue + (id - lastId).ToString();
                        string valueText = idText;
                        
                        if (idText.Length > valueOffsetText.Length)
                        { 
                            valueText = valueOffsetText;
                            compressed = true;
                        }

                        if (maxLength < builder.Length + valueText.Length)
                            break;
                        builder.Append(valueText);
                    }
                }

                // lastId must advance even inside a run so the adjacency test and the later range
                // end see the latest ID.
                lastId = id;
            }

            // A run reaching the last ID was never closed in the loop and is closed here with the
            // same shorter-form rule.
            if (inRange)
            {
                string idText = lastId.ToString();
                string valueOffsetText = CompressedStringConsts.OffsetValue + (lastId - rangeSinceOffset).ToString();

                builder.Append(CompressedStringConsts.Range).Append(idText.Length <= valueOffsetText.Length ? idText : valueOffsetText);
            }

            // The '$' is inserted last, after all length choices; an empty input returns an empty
            // string and a single ID returns just its digits.
            if (compressed)
                builder.Insert(0, CompressedStringConsts.Indicator);

            return builder.ToString();
        }


        /// <summary>
        /// Unlike ToNullableBoolean(string), which reads the first character, text here must be
        /// accepted by bool.TryParse, such as "True" or "false", so "yes" or "1" keep defaultValue;
        /// a string-typed argument binds to ToBoolean(string) instead.
        /// </summary>
        public static bool? ToBoolean(this object value, bool? defaultValue = null)
        {
            bool resultValue;
            bool? result = defaultValue;

            if (value != null)
            {
                if(typeof(System.Boolean).IsAssignableFrom(value.GetType()))
                    result = (bool)value; 
                else if(bool.TryParse(value.ToString(), out resultValue))
                    result = resultValue;
            }

            return result;
        }


        /// <summary>
        /// A boxed DateTime is returned as it is; anything else is parsed from its text with the
        /// current culture, and a failed parse keeps defaultValue.
        /// </summary>
        public static DateTime? ToDateTime(this object value, DateTime? defaultValue = null)
        {
            DateTime resultValue;
            DateTime? result = defaultValue;

            if (value != null)
            {
                if (typeof(System.DateTime).IsAssignableFrom(value.GetType()))
                    result = (DateTime)value; 
                else
                {
                    var stringValue = value.ToString();

                    // Removes "{ts '2024-07-17 15:52:48.000'}" --> "2024-07-17 15:52:48.000"
                    if(stringValue.StartsWith("{ts"))
                    {
                        // Text without a quote passes through unchanged, because AfterFirst and
                        // BeforeFirst both return their input when nothing is found.
                        stringValue = stringValue.AfterFirst("'").BeforeFirst("'");

                    }

                    if (DateTime.TryParse(stringValue, out resultValue))
                        result = resultValue;
                }
            }
            return result;
        }


        public static DateTime? ToDateTime(this object value, DateTimeKind kind, DateTime? defaultValue = null)
        {
            // defaultValue is substituted before ToKind runs, so a fallback date also goes through
            // ToKind with the given kind.
            return value.ToDateTime(defaultValue).ToKind(kind);
        }


        public static IBcTimeZone ToTimeZone(this string value, IBcTimeZone defaultValue = null)
        {
            // A null from the name lookup is replaced by defaultValue; how names are matched is
            // decided by GetTimeZoneByName.
            IBcTimeZone result = TBcTimeZones.GetInstance().GetTimeZoneByName(value);

            if (result == null)
                result = defaultValue;

            return result;
        }


        /// <summary>
        /// Maps a TypeCode to its CLR type; SByte, Byte, Object, DBNull and Empty are not listed
        /// and give null.
        /// </summary>
        public static Type ToType(this TypeCode typeCode)
        {
            Type result = null;

            switch (typeCode)
            {
                case TypeCode.Boolean:
                    result = typeof(bool);
                    break;
                case TypeCode.Char:
                    result = typeof(char);
                    break;
                case TypeCode.DateTime:
                    result = typeof(DateTime);
                    break;
                case TypeCode.Decimal:
                    result = typeof(decimal);
                    break;
                case TypeCode.Double:
                    result = typeof(double);
                    break;
                case TypeCode.Int16:
                    result = typeof(Int16);
                    break;
                case TypeCode.Int32:
                    result = typeof(Int32);
                    break;
                case TypeCode.Int64:
                    result = typeof(Int64);
                    break;
                case TypeCode.Single:
                    result = typeof(float);
                    break;
                case TypeCode.String:
                    result = typeof(string);
                    break;
                case TypeCode.UInt16:
                    result = typeof(UInt16);
                    break;
                case TypeCode.UInt32:
                    result = typeof(UInt32);
                    break;
                case TypeCode.UInt64:
                    result = typeof(UInt64);
                    break;
                default:
                    break;
            }

            return result;
        }


        public static bool IsString(this System.Type type)
        {
            // True only for typeof(string), since string is sealed; a null type gives false.
            return typeof(string).IsAssignableFrom(type);
        }


        public static TResult ConvertValue<TValue, TResult>(this TValue value, TResult defaultValue = default(TResult))
        {
            var result = defaultValue;

            // TryConvertValue leaves default(TResult) on failure, so the caller's defaultValue is
            // put back here; "abc".ConvertValue(5) gives 5.
            if (!TryConvertValue(value, out result))
                result = defaultValue;

            return result;
        }



        
        /// <summary>
        /// Converts by target type: enums by name, bools by first character, numbers, chars and
        /// dates by parsing the value's text, strings by ToString, and other Object-code targets by
        /// Guid parsing or a direct cast; it returns whether a value was produced and leaves
        /// default(TResult) otherwise.
        /// </summary>
        public static bool TryConvertValue<TValue, TResult>(this TValue value, out TResult resultValue) 
        {
            object fromValue = value; 
            bool result = false;

            resultValue = default(TResult);

            if (typeof(TResult).IsEnum)
            {
                string valueString = fromValue.ToString();

                try
                {
                    // Enum.Parse ignores case here and accepts member names, comma lists of names
                    // and numeric text.
                    resultValue = (TResult)Enum.Parse(typeof(TResult), valueString, true);
                    result = true;
                }
                catch
                {
                    resultValue = default(TResult);
                    result = false;
                    // When no member name matches, each member's StringValuesAttribute is searched
                    // case-insensitively; the loop does not stop at a match, so if several members
                    // list the same text the last in field order wins.
                    valueString = valueString.ToLower();

                    foreach (var field in typeof(TResult).GetFields())
                    {
                        StringValuesAttribute enumValues = field.GetCustomAttribute<StringValuesAttribute>();

                        if (enumValues != null)
                        {
                            if (enumValues.Values.Any(v => v.ToLower() == valueString))
                            {
                                // Enum members are static fields, so GetValue ignores its argument
                                // and returns the member value.
                                resultValue = (TResult)field.GetValue(typeof(TResult));
                                result = true;
                            }
                        }
                    }
                }
            }
            else
            {
                TypeCode typeResult = Type.GetTypeCode(typeof(TResult));

                switch (typeResult)
                { 
                    case TypeCode.Boolean:
                        if (fromValue != null)
                        {
                            // The check uses the static type TValue, so a bool boxed as object
                            // goes through the text path below, where "True" still maps to true by
                            // its first letter.
                            if (typeof(bool).IsAssignableFrom(typeof(TValue)))
                            {
                                resultValue = (TResult)fromValue;
                                result = true;
                            }
                            else
                            {
                                string fromText = (fromValue.ToString());

                                // Only the first character counts and the text is not trimmed:
                                // "Yes" and "1" give true, while " true" with a leading space
                                // fails and leaves default(TResult).
                                if ((!string.IsNullOrEmpty(fromText)))
                                { 
                                    if(("1TtYy").Contains(fromText[0]))
                                    {
                                        resultValue = (TResult)(object)true;  
                                        result = true;
                                    }
                                    else if (("0FfNn").Contains(fromText[0]))
                                    {
                                        resultValue = (TResult)(object)false;  
                                        result = true; 
                                    }
                                }
                            }
                        }
                        break;
                    case TypeCode.String:
                        // A null value still reports success, with the null default for string.
                        if (fromValue != null)
                            resultValue = (TResult)(object)(fromValue.ToString()); 
                        result = true;
                        break;
                    case TypeCode.Char:
                        char chrValue;
                        // char.TryParse succeeds only for text of exactly one character, so "ab"
                        // fails.
                        if ((fromValue != null) && (char.TryParse(fromValue.ToString(), out chrValue)))
                        {
                            resultValue = (TResult)(object)(chrValue);
                            result = true;
                        }
                        break;
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                    case TypeCode.UInt64:
                        long longValue;
                        // Every integer target is parsed through long, so text above long.MaxValue
                        // fails even for UInt64. Values outside a smaller target's range return
                        // false.
                        if ((fromValue != null) && (long.TryParse(fromValue.ToString(), out longValue)))
                        {
                            // Text with a decimal point, such as "1.5", has already failed
                            // long.TryParse and never reaches this conversion for any integer
                            // target.
                            try
                            {
                                resultValue = (TResult)Convert.ChangeType(longValue, typeof(TResult));
                                result = true;
                            }
                            catch (OverflowException)
                            {
                                result = false;
                            }
                        }
                        break;
                    case TypeCode.Decimal:
                        decimal decimalValue;
                        // Decimal and floating-point text are parsed with the current culture and
                        // then converted to TResult with Convert.ChangeType.
                        if ((fromValue != null) && (decimal.TryParse(fromValue.ToString(), out decimalValue)))
                        {
                            resultValue = (TResult)Convert.ChangeType(decimalValue, typeof(TResult));
                            result = true;
                        }
                        break;
                    case TypeCode.Single:
                    case TypeCode.Double:
                        double doubleValue;
                        if ((fromValue != null) && (double.TryParse(fromValue.ToString(), out doubleValue)))
                        {
                            resultValue = (TResult)Convert.ChangeType(doubleValue, typeof(TResult));
                            result = true;
                        }
                        break;
                    case TypeCode.DateTime:
                        if (fromValue != null) 
                        {
                            // Dates go through ToDateTime, so a boxed DateTime passes unchanged
                            // and "{ts '...'}" text is unwrapped before parsing.
                            DateTime? resultDateValue = fromValue.ToDateTime();

                            if (resultDateValue != null)
                            { 
                                resultValue = (TResult)(object)resultDateValue.Value;
                                result = true;
                            }
                        }
                       
                        break;
                    case TypeCode.Object:
                        Guid guidValue;
                        // Any TResult a Guid can be assigned to, including object, takes the Guid
                        // path when the text parses, so converting GUID-format text to object
                        // yields a Guid rather than the string.
                        if (typeof(TResult).IsAssignableFrom(typeof(Guid)) && (Guid.TryParse(fromValue.ToString(), out guidValue)))
                        { 
                            resultValue = (TResult)(object)guidValue;
                            result = true;
                        }
                        else
                        { 
                            // Other Object-code targets, which include Nullable<T> types, receive
                            // the value by a direct cast and report success without any parsing.
                            resultValue = (TResult)fromValue;
                            result = true;
                        }
                        break;
                    case TypeCode.Empty:
                        resultValue = default(TResult);
                        result = true;
                        break;
                    case TypeCode.DBNull:
                        resultValue = default(TResult);
                        // DBNull is a reference type, so a DBNull target succeeds with its null
                        // default.
                        result = !typeof(TResult).IsValueType;
                        break;
                    default:
                        result = false;
                        break; 
                } 
            }

            return result;
        }




        /// <summary>
        /// Returns null for reference types and a zero-initialized instance for value types, the
        /// runtime counterpart of default(T).
        /// </summary>
        public static object CreateDefault(this System.Type type)
        {
            if(!type.IsValueType)
                return null;
            return Activator.CreateInstance(type);
        }


        public static bool TryConvertValue(this object valueObject, System.Type typeResult, out object resultValue)
        {
            bool result = false;

            // Runtime-type counterpart of the generic TryConvertValue for targets known only as a
            // Type; resultValue starts as that type's default so every failed branch leaves it
            // there.
            resultValue = typeResult.CreateDefault();

            if (typeResult.IsEnum)
            {
                try
                {
                    // Enum text is parsed case-insensitively with no StringValuesAttribute
                    // fallback, unlike the generic overload.
                    resultValue = Enum.Parse(typeResult, valueObject.ToString(), true);
                    result = true;
                }
                catch
                {
                    resultValue = typeResult.CreateDefault();
                    result = false;
                }
            }
            else
            {
                TypeCode typeResultCode = Type.GetTypeCode(typeResult);

                switch (typeResultCode)
                {
                    case TypeCode.Boolean:
                        if (valueObject != null)
                        {
                            // Here the value's runtime type is tested, so any boxed bool is passed
                            // through unchanged.
                            if (typeof(bool).IsAssignableFrom(valueObject.GetType()))
                            {
                                resultValue = valueObject;
                                result = true;
                            }
                            else
                            {
                                string fromText = (valueObject.ToString());

                                if ((!string.IsNullOrEmpty(fromText)))
                                {
                                    if (("1TtYy").Contains(fromText[0]))
                                    {
                                        resultValue = (object)true;
                                        result = true;
                                    }
                                    else if (("0FfNn").Contains(fromText[0]))
                                    {
                                        resultValue = (object)false;
                                        result = true;
                                    }
                                }
                            }
                        }
                        break;
                    case TypeCode.String:
                        if (valueObject != null)
                            resultValue = (object)(valueObject.ToString());
                        result = true;
                        break;
                    case TypeCode.Char:
                        char chrValue;
                        if ((valueObject != null) && (char.TryParse(valueObject.ToString(), out chrValue)))
                        {
                            resultValue = (object)(chrValue);
                            result = true;
                        }
                        break;
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                    case TypeCode.Int64:
                    case TypeCode.UInt64:
                        long longValue;
                        if ((valueObject != null) && (long.TryParse(valueObject.ToString(), out longValue)))
                        {
                            try
                            {
                                // Convert.ChangeType narrows the parsed long to the target; "300"
                                // for Byte raises OverflowException, which becomes a false result.
                                resultValue = Convert.ChangeType(longValue, typeResult);
                                result = true;
                            }
                            catch (OverflowException)
                            {
                                result = false;
                            }
                        }
                        break;
                    case TypeCode.Decimal:
                        decimal decimalValue;
                        if ((valueObject != null) && (decimal.TryParse(valueObject.ToString(), out decimalValue)))
                        {
                            resultValue = Convert.ChangeType(decimalValue, typeResult);
                            result = true;
                        }
                        break;
                    case TypeCode.Single:
                    case TypeCode.Double:
                        double doubleValue;
                        if ((valueObject != null) && (double.TryParse(valueObject.ToString(), out doubleValue)))
                        {
                            resultValue = Convert.ChangeType(doubleValue, typeResult);
                            result = true;
                        }
                        break;
                    case TypeCode.DateTime:
                        if (valueObject != null)
                        {
                            // DateTime.Parse is called directly, so text it cannot read raises
                            // FormatException instead of returning false, and "{ts '...'}" text is
                            // not unwrapped as in the generic overload.
                            resultValue = DateTime.Parse(valueObject.ToString());
                            result = true;
                        }

                        break;
                    case TypeCode.Object:
                        Guid guidValue;
                        if (typeResult.IsAssignableFrom(typeof(Guid)) && (Guid.TryParse(valueObject.ToString(), out guidValue)))
                        {
                            resultValue = (object)guidValue;
                            result = true;
                        }
                        else
                        {
                            // Non-Guid targets, including Nullable<T> types, receive the original
                            // object unchanged, whatever its runtime type.
                            resultValue = valueObject;
                            result = true;
                        }
                        break;
                    case TypeCode.Empty:
                        result = true;
                        break;
                    case TypeCode.DBNull:
                        result = !typeResult.IsValueType;
                        break;
                    default:
                        result = false;
                        break;
                }
            }

            return result;
        }


        // The function AfterFirst returns the portion of a string following a given first occurrence of a defining string or sub-string.
        private static string _after(this string self, int idx, int findLng, string defaultValue)
        {
            // defaultValue is returned when self is null or the search found nothing, which shows
            // as idx below 0.
            string result = defaultValue;

            if (self != null)
            {
                if (idx >= 0)
                {
                    // idx moves past the match; if that reaches the end, the text ended with the
                    // match and the remainder is empty, so "a=b" with '=' at 1 gives idx 2 and
                    // "b", while "a=" gives "".
                    idx += findLng;

                    if (idx >= self.Length)
                        result = string.Empty;
                    else
                        result = self.Substring(idx);
                }
            }

            return result;
        }


        /// <summary>
        /// Returns the text after the first match, or self unchanged when findValue does not occur,
        /// so "a=b=c".AfterFirst("=") gives "b=c"; string.IndexOf(string) compares with the current
        /// culture.
        /// </summary>
        public static string AfterFirst(this string self, string findValue) 
        {
            if (self != null)
                return self._after(self.IndexOf(findValue), findValue.Length, self);
            else
                return self;
        }


        /// <summary>
        /// Same as the overload above, but defaultValue is returned when self is null or nothing is
        /// found.
        /// </summary>
        public static string AfterFirst(this string self, string findValue, string defaultValue)
        {
            if (self != null)
                return self._after(self.IndexOf(findValue), findValue.Length, defaultValue);
            else
                return defaultValue;
        }


        // The function AfterLast returns the portion of a string following a given last occurrence of a defining string or sub-string.
        public static string AfterLast(this string self, string findValue)
        {
            // Uses the last match, so "a=b=c" gives "c"; when nothing is found self is returned.
            if (self != null)
                return self._after(self.LastIndexOf(findValue), findValue.Length, self);
            else
                return self;
        }


        /// <summary>
        /// Last-match variant that returns defaultValue when self is null or nothing is found.
        /// </summary>
        public static string AfterLast(this string self, string findValue, string defaultValue)
        {
            if (self != null)
                return self._after(self.LastIndexOf(findValue), findValue.Length, defaultValue);
            else
                return defaultValue;
        }


        // The function BeforeFirst returns the portion of a string after the beginning of a string up to a given first occurrence of a defining string or sub-string.
        private static string _before(this string self, int idx, int findLng, string defaultValue = null)
        {
            string result = defaultValue;

            if (self != null)
            {
                if (idx >= 0)
                {
                    // A match at position 0 leaves nothing before it; otherwise the text up to the
                    // match is returned, so "a=b=c" cut at the first '=' gives "a".
                    if (idx == 0)
                        result = string.Empty;
                    else
                        result = self.Substring(0, idx);
                }
            }

            return result;
        }

        /// <summary>
        /// When nothing is found self is returned unchanged, which ToDateTime relies on for text
        /// without quotes.
        /// </summary>
        public static string BeforeFirst(this string self, string findValue)
        {
            if (self != null)
                return self._before(self.IndexOf(findValue), findValue.Length, self);
            else
                return self;
        }

        // The function BeforeLast returns the portion of a string after the beginning of a string up to a given last occurrence of a defining string or sub-string.
        public static string BeforeLast(this string self, string findValue)
        {
            // Cuts at the last match, so "a=b=c".BeforeLast("=") gives "a=b"; when nothing is
            // found self is returned.
            if (self != null)
                return self._before(self.LastIndexOf(findValue), findValue.Length, self);
            else
                return self;
        }

        public static string BeforeLast(this string self, string findValue, string defaultValue)
        {
            // Last-match variant that returns defaultValue when self is null or nothing is found.
            if (self != null)
                return self._before(self.LastIndexOf(findValue), findValue.Length, defaultValue);
            else
                return defaultValue;
        }


        public static string BeforeFirst(this string self, string findValue, string defaultValue)
        {
            // First-match variant that returns defaultValue when self is null or nothing is found.
            if (self != null)
                return self._before(self.IndexOf(findValue), findValue.Length, defaultValue);
            else
                return defaultValue;
        }


        public static bool HasPrefix(this string value, string prefix, StringComparison comparisonType = StringComparison.CurrentCulture)
        {
            bool result = false;

            // A null value gives false and the length check runs before StartsWith; the default
            // comparison is culture-sensitive and case-sensitive.
            if ((value != null) && (value.Length >= prefix.Length) && value.StartsWith(prefix, comparisonType))
                    result = true;

            return result;
        }

        /// <summary>
        /// A value without the prefix, including null, is returned as it is;
        /// "ab:cd".RemovePrefix("ab:") gives "cd".
        /// </summary>
        public static string RemovePrefix(this string value, string prefix, StringComparison comparisonType = StringComparison.CurrentCulture) 
        {
            if (!value.HasPrefix(prefix, comparisonType))
                return value;

            return value.Substring(prefix.Length); 
        }


        public static bool HasSuffix(this string value, string suffix, StringComparison comparisonType = StringComparison.CurrentCulture)
        {
            bool result = false;

            // A null value gives false; the length check runs before EndsWith with the given
            // comparison.
            if ((value != null) && (value.Length >= suffix.Length) && value.EndsWith(suffix, comparisonType))
                result = true;

            return result;
        }


        public static string RemoveSuffix(this string value, string suffix, StringComparison comparisonType = StringComparison.CurrentCulture)
        {
            if (!value.HasSuffix(suffix, comparisonType))
                return value;

            // The suffix is cut by length once HasSuffix has confirmed it, so
            // "file.txt".RemoveSuffix(".txt") gives "file".
            return value.Substring(0, value.Length - suffix.Length);
        }


        /// <summary>
        /// Keeps only the text before the first tab and trims it, so " name" followed by a tab and
        /// anything else gives "name"; text without a tab is just trimmed.
        /// </summary>
        public static string FormatTargetName(this string targetName)
        {
            int index;
            string result = targetName;

            index = targetName.IndexOfAny(new char[]{'\t'});
            if (index < 0)
                result = result.Trim();
            else
                result = result.Substring(0, index).Trim();
            return result;
        }


        /// <summary>
        /// Tries each start position in turn, copying out a slice of value.Length characters with
        /// ToString and comparing it with comparisonType, and returns the first matching position
        /// or notFoundValue.
        /// </summary>
        public static int IndexOf(this StringBuilder self, string value, int startIndex, int count, StringComparison comparisonType, int notFoundValue)
        {
            int result = notFoundValue;

            // Negative start and count are clamped to 0, so they mean the beginning or an empty
            // range instead of throwing.
            startIndex = Math.Max(0, startIndex);
            count = Math.Max(0, count);

            if (self != null)
            {
                // If the pattern cannot fit after startIndex, notFoundValue is returned without
                // scanning.
                if(self.Length >= (startIndex + value.Length))
                {
                    // The sum is taken in long because the overloads pass int.MaxValue as count,
                    // which would overflow int; the first bound is the last start where value
                    // still fits, so length 6, pattern length 2, start 0 and count int.MaxValue
                    // give maxIndex 5.
                    int maxIndex = (int)Math.Min(self.Length - value.Length + 1L, (long)startIndex + count);

                    for(int idx=startIndex; idx < maxIndex; idx += 1)
                    {
                        if(string.Compare(value, self.ToString(idx, value.Length), comparisonType) == 0)
                        {
                            // "abcabc" searched for "ca" from 0 matches at 2.
                            result = idx;
                            break;
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// The shorter overloads fill missing arguments with -1 for not found, 0 for start,
        /// int.MaxValue for count and current-culture comparison.
        /// </summary>
        public static int IndexOf(this StringBuilder self, string value, int startIndex, int count, StringComparison comparisonType)
        {
            return self.IndexOf(value, startIndex, count, comparisonType, -1);
        }

        public static int IndexOf(this StringBuilder self, string value, int startIndex, int count, int notFoundValue)
        {
            return self.IndexOf(value, startIndex, count, StringComparison.CurrentCulture, notFoundValue);
        }

        public static int IndexOf(this StringBuilder self, string value, int startIndex, int count)
        {
            return self.IndexOf(value, startIndex, count, StringComparison.CurrentCulture, -1);
        }

        public static int IndexOf(this StringBuilder self, string value, int startIndex, StringComparison comparisonType, int notFoundValue)
        {
            return self.IndexOf(value, startIndex, int.MaxValue, comparisonType, notFoundValue);
        }

        public static int IndexOf(this StringBuilder self, string value, int startIndex, StringComparison comparisonType)
        {
            return self.IndexOf(value, startIndex, int.MaxValue, comparisonType, -1);
        }

        public static int IndexOf(this StringBuilder self, string value, int startIndex)
        {
            return self.IndexOf(value, startIndex, int.MaxValue, StringComparison.CurrentCulture, -1);
        }

        public static int IndexOf(this StringBuilder self, string value, StringComparison comparisonType, int notFoundValue)
        {
            return self.IndexOf(value, 0, int.MaxValue, comparisonType, notFoundValue);
        }

        public static int IndexOf(this StringBuilder self, string value, StringComparison comparisonType)
        {
            return self.IndexOf(value, 0, int.MaxValue, comparisonType, -1);
        }

        public static int IndexOf(this StringBuilder self, string value)
        {
            return self.IndexOf(value, 0, int.MaxValue, StringComparison.CurrentCulture, -1);
        }


        /// <summary>
        /// Scans forward for the first character contained in anyOf; negative start and count clamp
        /// to 0, and the scan stops at the builder's length.
        /// </summary>
        public static int IndexOfAny(this StringBuilder self, char[] anyOf, int startIndex, int count, int notFoundValue)
        {
            int result = notFoundValue;

            startIndex = Math.Max(0, startIndex);
            count = Math.Max(0, count);

            {
                int maxIndex = Math.Min(self.Length, startIndex + count);

                for (int idx = startIndex; idx < maxIndex; idx += 1)
                {
                    if(anyOf.Contains(self[idx]))
                    {
                        result = idx;
                        break;
                    }
                }
            }

            return result;
        }

        public static int IndexOfAny(this StringBuilder self, char[] anyOf, int startIndex, int count)
        {
            return self.IndexOfAny(anyOf, startIndex, count, -1);
        } 
            
        public static int IndexOfAny(this StringBuilder self, char[] anyOf, int startIndex)
        {
            // Passing self.Length as count always reaches the end, since the range is cut at the
            // builder's length anyway.
            return self.IndexOfAny(anyOf, startIndex, self.Length, -1);
        }

        public static int IndexOfAny(this StringBuilder self, char[] anyOf)
        {
            return self.IndexOfAny(anyOf, 0, self.Length, -1);
        }

        /// <summary>
        /// Searches backward from startIndex over at most count characters, checking indexes from
        /// maxIndex down to minIndex + 1; length 10, startIndex 7 and count 3 check 7, 6 and 5.
        /// </summary>
        public static int LastIndexOfAny(this StringBuilder self, char[] anyOf, int startIndex, int count, int notFoundValue)
        {
            int result = notFoundValue;
            int minIndex = Math.Max(-1, startIndex - count);
            // A startIndex past the end is pulled back to the last character, and a negative
            // startIndex leaves no indexes to check and gives notFoundValue.
            int maxIndex = Math.Min(self.Length - 1, startIndex);

            for (int idx = maxIndex; idx > minIndex; idx -= 1)
            {
                if (anyOf.Contains(self[idx]))
                {
                    result = idx;
                    break;
                }
            }

            return result;
        }

        public static int LastIndexOfAny(this StringBuilder self, char[] anyOf, int startIndex, int count)
        {
            return self.LastIndexOfAny(anyOf, startIndex, count, -1);
        }

        public static int LastIndexOfAny(this StringBuilder self, char[] anyOf, int startIndex)
        {
            return self.LastIndexOfAny(anyOf, startIndex, self.Length, -1);
        }

        public static int LastIndexOfAny(this StringBuilder self, char[] anyOf)
        {
            // Starts at the last character and covers the whole builder; an empty builder gives
            // -1.
            return self.LastIndexOfAny(anyOf, self.Length - 1, self.Length, -1);
        }


        /// <summary>
        /// Builds but does not throw the exception, so callers write throw
        /// value.UnknownException(nameof(param)); the value is also stored as ActualValue.
        /// </summary>
        public static Exception UnknownException<TEnum>(this TEnum value, string paramName) where TEnum : struct, IConvertible
        {
            return new ArgumentOutOfRangeException(paramName, value, string.Format("Unknown value of \"{0}\" for enumerated type \"{1}\".", value.ToString(), typeof(TEnum).FullName));
        }

        /// <summary>
        /// Uses Enumerable.Contains with the default equality comparer; with no allowed values the
        /// result is false.
        /// </summary>
        public static bool IsOneOf<TValue>(this TValue value, params TValue[] allowValues)
        {
            return allowValues.Contains(value);
        }


        /// <summary>
        /// True if a value of any listed type could be stored in a variable of type, so
        /// typeof(object).IsAssignableFromOneOf(typeof(string)) is true.
        /// </summary>
        public static bool IsAssignableFromOneOf(this System.Type type, params System.Type[] allowTypes)
        {
            bool result = false;

            foreach (var allowType in allowTypes)
            {
                if (type.IsAssignableFrom(allowType))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }


        /// <summary>
        /// Opposite direction: true if type can be stored in any listed type, so
        /// typeof(string).IsAssignableToOneOf(typeof(object)) is true and the reverse call is
        /// false.
        /// </summary>
        public static bool IsAssignableToOneOf(this System.Type type, params System.Type[] allowTypes)
        {
            bool result = false;

            foreach (var allowType in allowTypes)
            {
                if (allowType.IsAssignableFrom(type))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }


        /// <summary>
        /// Picks the largest unit whose total is at least 1 and prints the fractional total, so 90
        /// minutes gives "1.5 hours" and 36 hours "1.5 days"; negative spans fail every test and
        /// are printed in milliseconds, with numbers in the current culture's format.
        /// </summary>
        public static string ToLoggingText(this TimeSpan value)
        {
            string result = string.Empty;

            if (value.TotalDays >= 1)
                result = string.Format("{0} days", value.TotalDays);
            else if (value.TotalHours >= 1)
                result = string.Format("{0} hours", value.TotalHours);
            else if (value.TotalMinutes >= 1)
                result = string.Format("{0} minutes", value.TotalMinutes);
            else if (value.TotalSeconds >= 1)
                result = string.Format("{0} seconds", value.TotalSeconds);
            else
                result = string.Format("{0} milliseconds", value.TotalMilliseconds);

            return result;
        }


        /// <summary>
        /// Shallow copy into a new Dictionary that uses the default equality comparer for TKey;
        /// values are not cloned and a null source gives null.
        /// </summary>
        public static Dictionary<TKey, TValue> Clone<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> value)
        {
            Dictionary<TKey, TValue> result = null;

            if (value != null)
            {
                result = new Dictionary<TKey, TValue>(value.Count);

                foreach (var item in value)
                {
                    result.Add(item.Key, item.Value);
                }
            }

            return result;
        }


        /// <summary>
        /// For an existing key with updateFunc given, the stored value becomes updateFunc(key,
        /// existingValue) and the value argument is ignored; without updateFunc the value
        /// overwrites, and a missing key always receives value.
        /// </summary>
        public static void AddOrUpdate<TKey, TValue>(this Dictionary<TKey, TValue> self, TKey key, TValue value, Func<TKey, TValue, TValue> updateFunc = null)
        {
            if (self.TryGetValue(key, out var existingValue))
            {
                if (updateFunc == null)
                {
                    self[key] = value;
                }
                else
                {
                    self[key] = updateFunc(key, existingValue);
                }
            }
            else
            {
                self.Add(key, value);
            }
        }


        public static string GetValue(this Dictionary<string, string> self, string key, string defaultValue = null)
        {
            string value = defaultValue;

            // TryGetValue sets value to null on a miss, so defaultValue has to be assigned again
            // afterwards.
            if (!self.TryGetValue(key, out value))
                value = defaultValue;

            return value;
        }


        /// <summary>
        /// Combines path with prefix, a timestamp down to the second and the extension, adding a
        /// missing leading dot; if that file exists it tries _1, _2 and so on until a name is free.
        /// Not an extension method, so it is called as Extensions.TempFileName.
        /// </summary>
        public static string TempFileName(string path, string prefix, string extension, DateTime fileDate) 
        {
            if (!extension.StartsWith("."))
                extension = "." + extension;
            int suffix = 0;
            string result = Path.Combine(path, prefix + string.Format("{0:yyyyMMdd-HHmmss}", fileDate) + extension);

            while (File.Exists(result))
            {
                suffix += 1;
                result = Path.Combine(path, prefix + string.Format("{0:yyyyMMdd-HHmmss}_{1}", fileDate, suffix) + extension);
            }

            return result;
        }


        public static string TempFileName(string path, string prefix, string extension)
        {
            // Uses local time from DateTime.Now for the timestamp.
            return TempFileName(path, prefix, extension, DateTime.Now);
        }


        public static string SecsToTimeString(this int nSeconds) 
        { 
            // Formats the hours, minutes and seconds of the span without whole days, so 90061
            // seconds, one day plus one hour, one minute and one second, gives "01:01:01".
            return TimeSpan.FromSeconds(nSeconds).ToString(@"hh\:mm\:ss"); 
        } 
    }
}
