/*
 * Shared constants and extension helpers used across the Networker code. It locates the NetWorker
 * binary directory from the registry and maps enum members to the strings, tokens, version
 * attributes and replacement values attached to them through reflection. Several string helpers
 * parse integers, join and trim text, and convert between string and SecureString, while
 * LogDomInfo batches lines into a StringBuilder before sending them to TimeLogger. TryConvertValue
 * is the core of a loose value-conversion routine: it chooses a branch by the target type (enum,
 * array, or TypeCode) and reports success instead of throwing, and both ConvertValue overloads sit
 * on top of it.
 */
using System;
using System.Text;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;


namespace Networker
{
    public static class ConstantsExtension
    {
        /// <summary>
        /// Banner prefixes used as format strings, with the message placed in {0} after the rule of
        /// dashes or equals signs.
        /// </summary>
        public const string processStepFormat = "-------------------------------------------------------------------------------------------- {0}";
        public const string processDurationFormat = "============================================================================================ {0}";
        public const int maxProcessingAttempts = 3;


        /// <summary>
        /// Cached result of the registry fallback lookup below.
        /// </summary>
        private static string _networkerBinDir;

        /// <summary>
        /// Looks up the NetWorker client binary directory, first from the service entry and then
        /// from the install key; throws ApplicationException when neither key exists.
        /// </summary>
        public static string GetNetworkerBinDir()
        {
            if (_networkerBinDir == null)
            {
                RegistryKey nsrRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Services\nsrexecd");
                if (nsrRegKey != null)
                    return Path.GetDirectoryName(nsrRegKey.GetValue("ImagePath").ToString().Replace(@"""", ""));

                nsrRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Legato\NetWorker");
                if (nsrRegKey == null)
                    throw new ApplicationException("NetWorker client is not installed");
                // The install key stores the base folder, so "bin" is appended, and the result is
                // cached for later calls.
                _networkerBinDir = Path.Combine(nsrRegKey.GetValue("Path").ToString(), "bin");
            }
            return _networkerBinDir;
        }

        /// <summary>
        /// Reads the VersionAttribute from the enum member, giving the major, minor, maintenance
        /// and revision numbers for a Versions value.
        /// </summary>
        public static RequestedVersionInfo.VersionAttribute GetVersionAttribute(this RequestedVersionInfo.Versions version)
        {
            return version.GetMemberInfo().GetCustomAttribute<RequestedVersionInfo.VersionAttribute>();
        }

        public static FileSystemType AsFileSystemType(this LogAccessMethod logAccessMethod)
        {
            // Each case below overwrites this initial value or throws, so it never reaches the
            // caller on its own.
            FileSystemType result = FileSystemType.SMB;

            switch (logAccessMethod)
            {
                case LogAccessMethod.Local:
                    result = FileSystemType.Local;
                    break;
                case LogAccessMethod.SMB:
                    result = FileSystemType.SMB;
                    break;
                case LogAccessMethod.SSH:
                    // SSH access is served by the SFTP file-system type.
                    result = FileSystemType.SFTP;
                    break;
                default:
                    throw new Exception(string.Format("Unknown log access method '{0}'.", logAccessMethod.ToString()));
            }

            return result;
        }

        /// <summary>
        /// Returns the first TokensAttribute on the enum member whose TypeName matches
        /// tokenTypeName, or null when the member cannot be resolved or has no match. Because the
        /// attribute allows several instances, one member can carry token lists for several type
        /// names.
        /// </summary>
        public static TokensAttribute GetTokensAttribute<TEnum>(this TEnum enumValue, string tokenTypeName, bool ignoreCase = false)
        {
            TokensAttribute attr = null;
            var mi = enumValue.GetMemberInfo();
            if (mi != null)
            {
                attr = mi.GetCustomAttributes<TokensAttribute>()
                    .Where( a => string.Compare( a.TypeName, tokenTypeName, ignoreCase) == 0).FirstOrDefault();
            }

            return attr;
        }

        /// <summary>
        /// Reverse lookup from string to enum value: walks the values in declaration order and
        /// returns the first one whose string value matches, comparing case-insensitively by
        /// default; returns defaultValue when nothing matches.
        /// </summary>
        public static TEnum GetEnumByStringValue<TEnum>(this string value, TEnum defaultValue, bool ignoreCase = true) where TEnum : struct
        {
            TEnum enumResult = defaultValue;

            foreach (TEnum val in Enum.GetValues(typeof(TEnum)))
            {
                string stringValue = val.GetStringValue();
                // Values that have no string value are skipped, so an empty input string can never
                // select one of them.
                if (!string.IsNullOrEmpty(stringValue) && string.Compare(value, stringValue, ignoreCase) == 0)
                {
                    enumResult = val;
                    break;
                }
            }

            return enumResult;
        }

        /// <summary>
        /// Maps a token string to the enum value whose TokensAttribute for tokenTypeName lists it
        /// among its Names; null, empty or whitespace input returns defaultValue at once, as does
        /// input that matches no token.
        /// </summary>
        public static TEnum GetEnumByToken<TEnum>(this string value, TEnum defaultValue, string tokenTypeName, bool ignoreCase = false, bool mustBeValid = true) where TEnum : struct
        {
            TEnum enumResult = defaultValue;

            if (!string.IsNullOrWhiteSpace(value))
            {
                foreach (TEnum val in Enum.GetValues(typeof(TEnum)))
                {
                    var attr = val.GetTokensAttribute<TEnum>(tokenTypeName);
                    if (attr != null)
                    {
                        foreach (string candidate in attr.Names)
                        {
                            if (string.Compare(candidate, value, ignoreCase) == 0)
                            {
                                enumResult = val;
                                // This break leaves only the inner loop over names; the outer loop
                                // goes on to the remaining enum values.
                                break;
                            }
                        }
                    }
                }
            }

            return enumResult;
        }

        /// <summary>
        /// Because the default is a non-null int, the nullable result always has a value here: "42"
        /// gives 42, and "abc" or null gives defaultValue.
        /// </summary>
        public static int ToInteger(this string value, int defaultValue = 0)
        {
            return ToNullableInteger(value, defaultValue).Value;
        }
        public static int? ToNullableInteger(this string value, int? defaultValue = null)
        {
            int? result = defaultValue;
            int intResult;

            // The value is trimmed before parsing, so " 17 " gives 17; text that does not parse,
            // or overflows Int32, leaves the default in place.
            if (!string.IsNullOrWhiteSpace(value) && Int32.TryParse(value.Trim(), out intResult))
                result = intResult;

            return result;
        }

        /// <summary>
        /// Flushes any buffered text as one DOM info entry with Windows line endings turned into
        /// "\n", clears the builder, and then starts the next block with the section header if one
        /// is given.
        /// </summary>
        public static void LogDomInfo(this StringBuilder message, string section = null)
        {
            if (message.Length > 0)
            {
                TimeLogger.LogDomInfo(message.ToString().Replace("\r\n", "\n"));
                message.Clear();
            }
            if (!string.IsNullOrEmpty(section))
                message.AppendLine(section);
        }

        /// <summary>
        /// Adds one formatted line, first flushing the buffer whenever the new line would push it
        /// past 255 characters. For example, with 200 buffered characters and a 60-character line,
        /// 260 &gt; 255, so the 200 characters are logged and the line follows the section header
        /// in a fresh block.
        /// </summary>
        public static void LogDomInfo(this StringBuilder message, string section, string format, params object[] args)
        {
            // Formatting is skipped when there are no arguments, so literal braces in the text are
            // allowed.
            string line = args.Length == 0 ? format : string.Format(format, args);

            // The length count includes the line breaks already added by AppendLine but not the
            // one this line will add.
            if (message.Length + line.Length > 255)
                message.LogDomInfo(section);

            message.AppendLine(line);
        }

        /// <summary>
        /// True only if the value equals one of the declared members; a cast number such as
        /// (TEnum)42, or a flag combination that is not declared as its own member, gives false.
        /// </summary>
        public static bool IsValidEnum<TEnum>(this TEnum value) where TEnum : struct
        {
            bool isValid = false;

            foreach (var val in Enum.GetValues(typeof(TEnum)))
            {
                if (value.Equals(val))
                {
                    isValid = true;
                    break;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Returns the replacement named by DeprecatedEnumConvertToAttribute, or defaultValue when
        /// there is none; callers pass the value itself as the default to keep it unchanged. The
        /// attribute's ReplacementValue must be a boxed TEnum, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public static TEnum ConvertIfDeprecatedEnum<TEnum>(this TEnum enumValue, TEnum defaultValue) where TEnum : struct
        {               
            var mi = enumValue.GetMemberInfo();
            var attr = mi == null ? null : mi.GetCustomAttribute<DeprecatedEnumConvertToAttribute>();

            return attr == null ? defaultValue : ((TEnum)attr.ReplacementValue);
        }
        // ========================================================================

        public static Exception UnknownException<TEnum>(this TEnum value, string paramName)
            where TEnum : struct, System.IConvertible

        {
            // Builds the exception but does not throw it; the caller must throw the returned
            // object. The message names the value and the enum's full type name.
            return new ArgumentOutOfRangeException(paramName, value, string.Format("Unknown value of \"{0}\" for enumerated type \"{1}\".", value.ToString(), typeof(TEnum).FullName));
        }

        /// <summary>
        /// Joins the non-blank values, each trimmed, with the separator: { "a", " ", " b " } builds
        /// ", a, b", which becomes "a, b" once the leading separator is removed. A null sequence,
        /// or one with only blank values, gives null instead of an empty string.
        /// </summary>
        public static string ToSeries(this IEnumerable<string> values, string separator = ", ")
        {
            string seriesString = null;

            if (values != null)
            {
                seriesString = values
                    .Where(val => !string.IsNullOrWhiteSpace(val))
                    .Select(val => val.Trim())
                    .Aggregate<string, StringBuilder>(new StringBuilder(string.Empty), (sb, val) => sb.Append(separator).Append(val))
                    .ToString()
                    .RemovePrefix(separator);
            }

            return string.IsNullOrEmpty(seriesString) ? null : seriesString;
        }

        /// <summary>
        /// Calls the selector with each item and the item before it; the first item is paired with
        /// null, which is why TSource must be a reference type. Evaluation is lazy, so nothing runs
        /// until the result is enumerated.
        /// </summary>
        public static IEnumerable<TResult> SelectWithPrevious<TSource, TResult>(this IEnumerable<TSource> values,
            Func<TSource, TSource, TResult> selector)
            where TSource : class
        {
            TSource previous = null;

            foreach (TSource item in values)
            {
                yield return selector(item, previous);
                previous = item;
            }
        }

        public static SecureString ToSecureString(this string value)
        {
            // A null input gives a null SecureString, while an empty string gives an empty one.
            SecureString result = null;

            if (value != null)
            {
                result = new SecureString();
                foreach (char c in value)
                    result.AppendChar(c);
            }

            return result;
        }

        public static string ToStringValue(this SecureString value)
        {
            // NetworkCredential turns the SecureString back into plain text through its Password
            // property.
            return new NetworkCredential(string.Empty, value).Password;
        }

        /// <summary>
        /// Cuts the string to its first maxLength characters; null, empty and shorter strings come
        /// back unchanged.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Length > maxLength)
                    return value.Substring(0, maxLength);
            }

            return value;
        }

        /// <summary>
        /// The prefix is removed only once: "--x" with prefix "-" gives "-x".
        /// </summary>
        public static string RemovePrefix(this string value, string prefix)
        {
            if (!string.IsNullOrEmpty(value) && value.Length >= prefix.Length)
            {
                return value.StartsWith(prefix) ? value.Substring(prefix.Length) : value;
            }

            return value;
        }

        /// <summary>
        /// Like RemovePrefix but for the end of the string: "file.txt" with suffix ".txt" gives
        /// "file".
        /// </summary>
        public static string RemoveSuffix(this string value, string suffix)
        {
            if (!string.IsNullOrEmpty(value) && value.Length >= suffix.Length)
            {
                return value.EndsWith(suffix) ? value.Substring(0, value.Length - suffix.Length) : value;
            }

            return value;
        }

        public static bool IsOneOf<TValue>(this TValue value, params TValue[] allowValues)
        {
            // Uses LINQ Contains with default equality, so IsOneOf(3, 1, 2, 3) is true.
            return allowValues.Contains(value);
        }

        public static object CreateDefault(this Type type)
        {
            // Value types get their zeroed instance (0, false, default struct); reference types
            // get null.
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        public static object ConvertValue(this object valueObject, Type typeResult)
        {
            // The source object is its own fallback, so a failed conversion returns the input
            // unchanged.
            return ConvertValue(valueObject, typeResult, valueObject);
        }

        /// <summary>
        /// Wraps TryConvertValue and returns defaultValue on failure, because the out value then
        /// holds only the type's default.
        /// </summary>
        public static object ConvertValue(this object valueObject, Type typeResult, object defaultValue)
        {
            object convertedObject = defaultValue;
            if (!TryConvertValue(valueObject, typeResult, out convertedObject))
            {
                convertedObject = defaultValue;
            }
            return convertedObject;
        }

        /// <summary>
        /// Converts valueObject to typeResult and reports success instead of throwing for most bad
        /// input. The result starts as the type's default, so every failed path below leaves 0,
        /// false or null.
        /// </summary>
        public static bool TryConvertValue(this object valueObject, Type typeResult, out object resultValue)
        {
            bool success = false;
            resultValue = typeResult.CreateDefault();

            if (typeResult.IsEnum)
            {
                try
                {
                    // Parsing ignores case and also accepts numeric text, so "warn", "WARN" or "2"
                    // can all give an enum value.
                    resultValue = Enum.Parse(typeResult, valueObject.ToString(), true);
                    success = true;
                }
                catch
                {
                    resultValue = typeResult.CreateDefault();
                    success = false;
                }
            }
            else if (typeResult.IsArray)
            {
                Type arrayElementsType = typeResult.GetElementType();

                // if source is already the an array or arraylist load into typed array
                if (valueObject.GetType().IsArray || typeof(ArrayList).IsAssignableFrom(valueObject.GetType()))
                {
                    // codewise easier to clone to an ArrayList, but less efficient
                    // use IEnumerable cast to iterate - works with Array or ArrayList types
                    IEnumerable valueObjects = valueObject as IEnumerable;
                    List<object> arrayList = new List<object>();

                    foreach (object val in valueObjects)
                    {
                        object valResult;
                        // Elements that fail to convert are dropped rather than failing the whole
                        // call: { "1", "x", "3" } to int[] gives { 1, 3 } with success true.
                        if (val.TryConvertValue(arrayElementsType, out valResult))
                        {
                            arrayList.Add(valResult);
                        }
                    }
                    Array typedArray = Array.CreateInstance(arrayElementsType, arrayList.Count);
                    // Array.Copy unboxes the collected objects into the typed array, which is why
                    // a List<object> can fill an int[].
                    Array.Copy(arrayList.ToArray(), typedArray, arrayList.Count);
                    resultValue = typedArray;
                    success = true;
                }
                else // copy into array of 1
                {
                    object valResult;
                    // A single value becomes a one-element array, but only if it converts to the
                    // element type; otherwise success stays false.
                    if (valueObject.TryConvertValue(arrayElementsType, out valResult))
                    {
                        Array typedArray = Array.CreateInstance(arrayElementsType, 1);
                        typedArray.SetValue(valResult, 0);
                        resultValue = typedArray;
                        success = true;
                    }
                }
            }
            else
            {
                TypeCode tc = Type.GetTypeCode(typeResult);
                switch (tc)
                {
                    case TypeCode.Boolean:
                        {
                            if (valueObject != null)
                            {
                                if (typeof(Boolean).IsAssignableFrom(valueObject.GetType()))
                                {
                                    resultValue = valueObject;
                                    success = true;
                                }
                                else
                                {
                                    string v = valueObject.ToString();
                                    if (!string.IsNullOrEmpty(v))
                                    {
                                        // Only the first character counts: "Yes", "true" and "1"
                                        // give true, "No", "false" and "0" give false, and
                                        // something like "2" or "maybe" fails.
                                        if ("1TtYy".Contains(v[0]))
                                        {
                                            resultValue = true;
                                            success = true;
                                        }
                                        else if ("0FfNn".Contains(v[0]))
                                        {
                                            resultValue = false;
                                            success = true;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case TypeCode.String:
                        {
                            if (valueObject != null)
                                resultValue = valueObject.ToString();
                            // Success is reported even for null input, which leaves the result as
                            // null.
                            success = true;
                        }
                        break;
                    case TypeCode.Char:
                        {
                            char v;
                            if (valueObject != null && char.TryParse(valueObject.ToString(), out v))
                            {
                                resultValue = v;
                                success = true;
                            }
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
                        {
                            long v;
                            // Every integral target is parsed as long and then narrowed. Text
                            // outside the long range, including large UInt64 values, fails the
                            // parse and leaves success false.
                            if (valueObject != null && long.TryParse(valueObject.ToString(), out v))
                            {
                                try
                                {
                                    resultValue = Convert.ChangeType(v, typeResult);
                                    success = true;
                                }
                                catch (OverflowException)
                                {
                                    resultValue = typeResult.CreateDefault();
                                }
                            }
                        }
                        break;
                    case TypeCode.Decimal:
                        {
                            decimal v;
                            // decimal.TryParse and double.TryParse without a provider use the
                            // current culture's number format.
                            if (valueObject != null && decimal.TryParse(valueObject.ToString(), out v))
                            {
                                resultValue = Convert.ChangeType(v, typeResult);
                                success = true;
                            }
                        }
                        break;

                    case TypeCode.Single:
                    case TypeCode.Double:
                        {
                            double v;
                            if (valueObject != null && double.TryParse(valueObject.ToString(), out v))
                            {
                                // For Single, the parsed double is narrowed to float by
                                // ChangeType.
                                resultValue = Convert.ChangeType(v, typeResult);
                                success = true;
                            }
                        }
                        break;

                    case TypeCode.DateTime:
                        {
                            DateTime v;
                            // Parsed with the current culture's date format.
                            if (valueObject != null && DateTime.TryParse(valueObject.ToString(), out v))
                            {
                                resultValue = v;
                                success = true;
                            }
                        }
                        break;

                    case TypeCode.Object:
                        {
                            Guid v;
                            // This check is also true when the target is object itself, so text
                            // that parses as a Guid comes back as a Guid in that case.
                            if (typeResult.IsAssignableFrom(typeof(Guid)))
                            {
                                if (Guid.TryParse(valueObject.ToString(), out v))
                                {
                                    resultValue = v;
                                    success = true;
                                    break;
                                }
                            }
                            // Any other Object-coded target receives the input unchanged and is
                            // reported as a success, with no type check.
                            resultValue = valueObject;
                            success = true;
                        }
                        break;

                    case TypeCode.Empty:
                        success = true;
                        break;

                    case TypeCode.DBNull:
                        {
                            success = !typeResult.IsValueType;
                        }
                        break;

                    default:
                        success = false;
                        break;
                }
            }

            return success;
        }
    }
}
