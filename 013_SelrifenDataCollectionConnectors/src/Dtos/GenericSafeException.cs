/*
 * Turns an exception into a plain snapshot that can be serialized, and turns a snapshot back into
 * an exception. FromException records the type's assembly-qualified name, message, HResult and
 * stack trace. It also keeps the text of simple public read-write properties and recurses down the
 * inner-exception chain. ToException resolves the type in the current process and builds it
 * through one of three constructor shapes. It then restores HResult and the matching properties
 * through ConvertString, and falls back to a plain Exception from BuildFallback when the type
 * can't be resolved or built.
 */
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text.Json;

namespace Selrifen.DataCollection.Connectors.Dtos
{
    public sealed class GenericSafeException
    {
        /// <summary>
        /// Assembly-qualified, so Type.GetType in ToException can find the type in another process,
        /// provided its assembly loads there.
        /// </summary>
        public string TypeName { get; set; } = default!;
        public string Message { get; set; } = default!;
        public int HResult { get; set; }
        public string? StackTrace { get; set; }
        public GenericSafeException? Inner { get; set; }
        /// <summary>
        /// Keyed by property name; FromException writes the values as text and ConvertString parses
        /// them back in ToException.
        /// </summary>
        public Dictionary<string, string>? Props { get; set; } // only safe primitives

        public static GenericSafeException FromException(Exception ex)
        {
            var dto = new GenericSafeException
            {
                TypeName = ex.GetType().AssemblyQualifiedName!,
                Message = ex.Message,
                HResult = ex.HResult,
                StackTrace = ex.StackTrace,
                Props = new Dictionary<string, string>()
            };

            // Capture readable and writable public props if they are primitives
            foreach (var p in ex.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // Read-only properties such as Message and StackTrace are skipped, since they are
                // captured above and could not be set back.
                if (!p.CanRead || !p.CanWrite) continue;
                try
                {
                    // A getter that throws drops only that one property; the empty catch moves on
                    // to the next.
                    var raw = p.GetValue(ex);
                    if (raw is null) continue;

                    var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    if (!(t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t.IsEnum || t.FullName == "System.Net.HttpStatusCode")) continue;

                    // Enums are stored by name, so HttpStatusCode.NotFound becomes "NotFound".
                    // Other values use invariant formatting, so decimal 1.5 is "1.5" in every
                    // culture.
                    string? s = t.IsEnum ? raw.ToString() : Convert.ToString(raw, CultureInfo.InvariantCulture);
                    if (s is not null) dto.Props[p.Name] = s;
                }
                catch { /* ignore */ }
            }

            // Recursion walks the whole InnerException chain, one nested snapshot per level.
            if (ex.InnerException is not null)
                dto.Inner = FromException(ex.InnerException);

            return dto;
        }

        public Exception ToException()
        {
            // Try to find the type in the CLIENT process
            var t = string.IsNullOrEmpty(TypeName) ? null : Type.GetType(TypeName, throwOnError: false);

            if (t is null || !typeof(Exception).IsAssignableFrom(t))
            {
                // Fallback: generic Exception with flattened info
                return BuildFallback();
            }

            // Try ( (string,Exception) ), then ( (string) ), then ( () )
            Exception? inner = Inner?.ToException();
            // Inner is rebuilt first so it can go to the (string, Exception) constructor. If only
            // the (string) constructor succeeds, the inner exception is not attached. With the
            // parameterless one, the stored Message is not used either.
            Exception? ex = TryCreate(t, new object[] { Message, inner })
                          ?? TryCreate(t, new object[] { Message })
                          ?? TryCreate(t, Array.Empty<object>());    // last resort
            if (ex is null)
                return BuildFallback();

            // When the HResult setter can't be reached or throws, the error is swallowed and the
            // constructor's HResult stays.
            try { typeof(Exception).GetProperty(nameof(Exception.HResult)).SetValue(ex, HResult); } catch { /* some ctor protect HResult */ }

            // Map props where names match and type is primitive
            if (Props is not null)
            {
                var tp = t.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                // The lookup ignores case, so a stored key "helplink" still reaches a property
                // named HelpLink.
                var lookup = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
                foreach (var p in tp) if (p.CanWrite) lookup[p.Name] = p;

                foreach (var kv in Props)
                {
                    // Keys with no writable counterpart, and values ConvertString can't parse, are
                    // skipped one at a time without stopping the rest.
                    if (!lookup.TryGetValue(kv.Key, out var p)) continue;
                    try
                    {
                        var target = ConvertString(kv.Value, p.PropertyType);
                        p.SetValue(ex, target);
                    }
                    catch { /* ignore bad conversions */ }
                }
            }

            // store original stack for logs (not the literal stack)
            try { ex.Data["__capturedStackTrace"] = StackTrace; } catch { }

            return ex;
        }

        private Exception BuildFallback()
        {
            var exTypeName = string.IsNullOrEmpty(TypeName) ? "UnknownExceptionType" : TypeName;
            // For TypeName "MyLib.MyException, MyLib" and Message "boom", the text is "[Rehydrated
            // as System.Exception from MyLib.MyException, MyLib]: boom". Props and Inner are not
            // carried over.
            var ex = new Exception($"[Rehydrated as System.Exception from {exTypeName}]: {Message}");
            try { typeof(Exception).GetProperty(nameof(Exception.HResult)).SetValue(ex, HResult); } catch { }
            return ex;
        }

        private static Exception? TryCreate(Type t, object[] args)
        {
            // CreateInstance throws when no public constructor fits the arguments or the
            // constructor itself throws; either way, null tells ToException to try the next shape.
            try { return (Exception?)Activator.CreateInstance(t, args); }
            catch { return null; }
        }

        /// <summary>
        /// Types not listed here, such as short, char or float, throw InvalidCastException, which
        /// ToException catches. Such properties are therefore dropped on rehydration even though
        /// FromException captures them.
        /// </summary>
        private static object ConvertString(string s, Type targetType)
        {
            var tgt = Nullable.GetUnderlyingType(targetType) ?? targetType;
            // Names are parsed ignoring case, and Enum.Parse also accepts numeric text.
            if (tgt.IsEnum) return Enum.Parse(tgt, s, true);
            if (tgt == typeof(string)) return s;
            if (tgt == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
            if (tgt == typeof(long)) return long.Parse(s, CultureInfo.InvariantCulture);
            if (tgt == typeof(bool)) return bool.Parse(s);
            if (tgt == typeof(double)) return double.Parse(s, CultureInfo.InvariantCulture);
            if (tgt == typeof(decimal)) return decimal.Parse(s, CultureInfo.InvariantCulture);
            // RoundtripKind keeps a UTC or offset marker if the text has one. The invariant text
            // FromException writes carries none, so the value comes back with Kind Unspecified.
            if (tgt == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (tgt == typeof(Guid)) return Guid.Parse(s);
            if (tgt.FullName == "System.Net.HttpStatusCode")
            {
                // numeric or enum name
                if (int.TryParse(s, out var code)) return Enum.ToObject(tgt, code);
                return Enum.Parse(tgt, s, true);
            }
            throw new InvalidCastException($"Unsupported property type for GenericSafeException rehydration: {tgt.FullName}");
        }
    }
}
