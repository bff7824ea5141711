/*
 * Runs a caller's operation through a named cassette so its result is either replayed from stored
 * JSON or produced live and, when capturing, written back as JSON, all under a tag key. The tag
 * comes from an explicit tag, the calling member's name or the result type's name, with an
 * optional region suffix. Sync and async entry points first hand work to the
 * `OverrideSync`/`OverrideAsync` delegates when set, otherwise they ask
 * `CaptureUtil.Get("capture")` whether to play back or record. The auto-tag variants build the tag
 * from an expression tree, then compile it and delegate. Running out of playback records can be
 * turned into a default value instead of an exception.
 */
using Amazon;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace AwsNative.Utils
{
    /// <summary>
    /// All state is static and shared by every caller in the process, so changing the mode or
    /// region tag affects concurrent users too.
    /// </summary>
    public static class AWSCaptureUtility
    {
        /// <summary>
        /// Volatile makes each write visible to other threads, but separate settings such as
        /// enabling tagging and setting the region are not updated together atomically.
        /// </summary>
        private static volatile Selrifen.Capture.Capture _globalMode = Selrifen.Capture.Capture.None;

        // Tagging controls
        private static volatile bool _regionTaggingEnabled = false;
        /// <summary>
        /// Null means no region suffix is added even when tagging is enabled.
        /// </summary>
        private static volatile string _regionTag = null; // normalized lowercase system name e.g. "us-east-1"
        /// <summary>
        /// Joins base tag and region, e.g. "S3.ListBuckets" becomes "S3.ListBuckets|us-east-1".
        /// </summary>
        private const string _regionSep = "|";

        // Default capture name
        public const string DefaultCaptureName = "capture";

        // JSON settings
        private static readonly JsonSerializerSettings _jsonSettings = CreateSettings();

        // Mode properties
        public static Selrifen.Capture.Capture Mode => _globalMode;
        /// <summary>
        /// Each flag is true only for that exact mode value, so both are false for None.
        /// </summary>
        public static bool IsPlayback => _globalMode == Selrifen.Capture.Capture.Playback;
        public static bool IsCapture => _globalMode == Selrifen.Capture.Capture.Capture;

        // Optional overrides for storage or handler selection.
        // Default: null => static Selrifen.Capture.CaptureUtil is used.
        public static Func<Func<object>, string, bool, Func<object>, Type, object> OverrideSync { get; set; }
        /// <summary>
        /// Both overrides receive the wrapped operation, the final tag, the swallow flag, a boxed
        /// default factory and the expected result type. When one is set, the inline cassette logic
        /// is skipped entirely and the returned object goes through CoerceResultTo.
        /// </summary>
        public static Func<Func<Task<object>>, string, bool, Func<object>, Type, Task<object>> OverrideAsync { get; set; }

        /// <summary>
        /// Sets the global cassette mode.
        /// </summary>
        public static void SetMode(Selrifen.Capture.Capture mode)
        {
            // No validation is done; the value is stored as given.
            _globalMode = mode;
        }

        /// <summary>
        /// Enables or disables capture/playback tag suffixing by AWS region (e.g., "|us-east-1").
        /// Disabled by default; when disabled, captures use the base tag only.
        /// </summary>
        public static void EnableRegionTagging(bool enabled)
        {
            // Only changes whether a stored region is appended; the stored region itself is left
            // as it is.
            _regionTaggingEnabled = enabled;
        }

        /// <summary>
        /// Sets the current region tag from a region system name.
        /// The tag is normalized to lowercase "system name" (e.g., "us-east-1").
        /// </summary>
        public static void SetRegionTag(string regionSystemName)
        {
            // Example: "  US-East-1 " is stored as "us-east-1"; null or whitespace stores null,
            // which turns suffixing off.
            _regionTag = NormalizeRegion(regionSystemName);
        }

        /// <summary>
        /// Clears the current region tag. Captures will not be tagged by region even if tagging is enabled.
        /// </summary>
        public static void ClearRegionTag()
        {
            _regionTag = null;
        }

        /// <summary>
        /// Gets the normalized current region tag (lowercase system name) or null if not set.
        /// </summary>
        public static string GetRegionTag() => _regionTag;

        private static string NormalizeRegion(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            return s.Trim().ToLowerInvariant();
        }

        /// <summary>
        /// Both tagging must be enabled and a region must be set before a suffix is added.
        /// </summary>
        private static string WithRegionTag(string tag)
        {
            if (!_regionTaggingEnabled) return tag;
            // Reading the field once into a local means a concurrent ClearRegionTag cannot produce
            // a tag ending in a bare separator.
            var r = _regionTag;
            if (string.IsNullOrEmpty(r)) return tag;
            // tag + "|" + region
            return tag + _regionSep + r;
        }

        /// <summary>
        /// These settings are shared by every serialize and deserialize call in this class.
        /// </summary>
        private static JsonSerializerSettings CreateSettings()
        {
            var settings = new JsonSerializerSettings
            {
                MissingMemberHandling = MissingMemberHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Include,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };
            // Ignore serialization errors for individual members
            settings.Error += (object sender, Newtonsoft.Json.Serialization.ErrorEventArgs args) =>
            {
                // Marking every error handled makes failing members get skipped instead of
                // throwing, so a round-tripped object can come back partially filled.
                args.ErrorContext.Handled = true;
            };
            return settings;
        }

        /// <summary>
        /// Executes the provided function with Selrifen cassette capture/playback support.
        /// Uses Newtonsoft.Json for serialization; member serialization errors are ignored.
        /// </summary>
        public static T GetWithCaptureJson<T>(Func<T> op, string tag, bool swallowNoMoreRecords = false, Func<T> defaultValueFactory = null, [CallerMemberName] string caller = null)
        {
            // Precedence is explicit tag, then the compiler-supplied caller name, then the type
            // name. Example: tag "S3.Get" with tagging on and region "us-west-2" gives
            // "S3.Get|us-west-2".
            string finalTag = WithRegionTag(tag ?? caller ?? typeof(T).Name);

            // Boxes the typed factory to match the override delegate's signature.
            Func<object> defaultFactoryObj = defaultValueFactory == null ? null : new Func<object>(() => defaultValueFactory());

            // If an override is present, route all calls through it and convert the result back to T.
            if (OverrideSync != null)
            {
                try
                {
                    object raw = OverrideSync(() => op(), finalTag, swallowNoMoreRecords, defaultFactoryObj, typeof(T));
                    return CoerceResultTo<T>(raw);
                }
                catch (KeyNotFoundException)
                {
                    // On the override path, KeyNotFoundException is the end-of-records signal; any
                    // other exception propagates unchanged.
                    if (swallowNoMoreRecords)
                    {
                        // Without a factory this yields default(T), which is null for reference
                        // types.
                        return defaultValueFactory != null ? defaultValueFactory() : default;
                    }
                    throw;
                }
            }

            // Inline Selrifen capture/playback logic
            var capture = Selrifen.Capture.CaptureUtil.Get(DefaultCaptureName);

            try
            {
                // Playback is checked first, so the live operation is never invoked when a record
                // exists.
                if (capture.PlayingBack(finalTag))
                {
                    string json = capture.ReadPlayback(finalTag);
                    // Stored JSON "null" deserializes to default(T).
                    return JsonConvert.DeserializeObject<T>(json, _jsonSettings);
                }

                // live call
                var result = op();

                // Recording happens only after op succeeds; if op throws, nothing is written and
                // the exception propagates.
                if (capture.Capturing(finalTag))
                {
                    var json = JsonConvert.SerializeObject(result, Formatting.None, _jsonSettings);
                    capture.WriteCapture(finalTag, json);
                }

                return result;
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // Only NoMoreRecordsToPlaybackException is converted to a default; other failures
                // rethrow.
                if (swallowNoMoreRecords)
                {
                    return defaultValueFactory != null ? defaultValueFactory() : default;
                }
                throw;
            }
        }

        /// <summary>
        /// Being a non-async wrapper, this method is where CallerMemberName is resolved, so the
        /// caller recorded is the user's method rather than the Impl method.
        /// </summary>
        public static Task<T> GetWithCaptureJsonAsync<T>(Func<Task<T>> op, string tag, bool swallowNoMoreRecords = false, Func<T> defaultValueFactory = null, [CallerMemberName] string caller = null)
        {
            // Delegate to async method so we can 'await' on overrides and Selrifen APIs.
            return GetWithCaptureJsonAsyncImpl(op, tag, swallowNoMoreRecords, defaultValueFactory, caller);
        }

        private static async Task<T> GetWithCaptureJsonAsyncImpl<T>(Func<Task<T>> op, string tag, bool swallowNoMoreRecords, Func<T> defaultValueFactory, string caller)
        {
            string baseTag = tag ?? caller ?? typeof(T).Name;
            string finalTag = WithRegionTag(baseTag);

            var defaultFactoryObj = defaultValueFactory == null ? (Func<object>)null
                                : () => (object)defaultValueFactory();

            if (OverrideAsync != null)
            {
                try
                {
                    // The result is boxed to object to fit the override signature;
                    // ConfigureAwait(false) avoids resuming on the caller's synchronization
                    // context.
                    var raw = await OverrideAsync(async () => (object)await op().ConfigureAwait(false), finalTag, swallowNoMoreRecords, defaultFactoryObj, typeof(T))
                                .ConfigureAwait(false);
                    return CoerceResultTo<T>(raw);
                }
                catch (KeyNotFoundException)
                {
                    if (swallowNoMoreRecords)
                        return defaultValueFactory != null ? defaultValueFactory() : default;
                    throw;
                }
            }

            // Inline Selrifen async logic
            var capture = Selrifen.Capture.CaptureUtil.Get(DefaultCaptureName);

            // Mirrors the sync path: playback first, then a live await and optional recording.
            try
            {
                if (capture.PlayingBack(finalTag))
                {
                    string json = capture.ReadPlayback(finalTag);
                    return JsonConvert.DeserializeObject<T>(json, _jsonSettings);
                }

                // live call
                var result = await op().ConfigureAwait(false);

                if (capture.Capturing(finalTag))
                {
                    var json = JsonConvert.SerializeObject(result, Formatting.None, _jsonSettings);
                    capture.WriteCapture(finalTag, json);
                }

                return result;
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                if (swallowNoMoreRecords)
                    return defaultValueFactory != null ? defaultValueFactory() : default;
                throw;
            }
        }

        // Auto-tag sync variant
        public static T GetWithCaptureJsonAutoTag<T>(Expression<Func<T>> opExpr, string tagOverride = null, bool swallowNoMoreRecords = false, Func<T> defaultValueFactory = null)
        {
            // If the expression is not a recognizable method call the derived tag is null, and
            // because the caller name is passed as a literal, every such call shares the tag
            // "GetWithCaptureJsonAutoTag".
            string tag = tagOverride ?? DeriveTagFromExpression(opExpr);
            // The expression is compiled again on every invocation.
            var func = opExpr.Compile();
            return GetWithCaptureJson(func, tag, swallowNoMoreRecords, defaultValueFactory, "GetWithCaptureJsonAutoTag");
        }

        // Auto-tag async variant
        public static Task<T> GetWithCaptureJsonAutoTagAsync<T>(Expression<Func<Task<T>>> opExpr, string tagOverride = null, bool swallowNoMoreRecords = false, Func<T> defaultValueFactory = null)
        {
            // Same fallback as the sync variant, with "GetWithCaptureJsonAutoTagAsync" as the
            // shared tag.
            string tag = tagOverride ?? DeriveTagFromExpression(opExpr);
            var func = opExpr.Compile();
            return GetWithCaptureJsonAsync(func, tag, swallowNoMoreRecords, defaultValueFactory, "GetWithCaptureJsonAutoTagAsync");
        }

        // ===== Helpers =====

        private static string DeriveTagFromExpression(LambdaExpression expr)
        {
            // Accept direct call or convert (like async lambdas wrapped in object)
            var mce = expr.Body as MethodCallExpression;
            // A conversion around the call, such as a cast to object, appears as a UnaryExpression
            // whose operand holds the call.
            if (mce == null)
            {
                var unary = expr.Body as UnaryExpression;
                if (unary != null)
                    mce = unary.Operand as MethodCallExpression;
            }
            // Property accesses, constants or lambdas containing several statements give null
            // here.
            if (mce == null) return null;

            var method = mce.Method;
            string methodName = method != null ? method.Name : "Unknown";
            string clientName = "AWS";
            var ownerType = method != null ? method.DeclaringType : null;
            if (ownerType != null)
            {
                var name = ownerType.Name;
                // Trim common suffixes/prefixes
                if (name.StartsWith("Amazon", StringComparison.Ordinal)) name = name.Substring("Amazon".Length);
                // Example: AmazonS3Client trims to "S3", so a ListBucketsAsync call becomes
                // "S3.ListBucketsAsync".
                if (name.EndsWith("Client", StringComparison.Ordinal)) name = name.Substring(0, name.Length - "Client".Length);
                // If trimming leaves nothing, e.g. a type named AmazonClient, the client name
                // stays "AWS".
                if (!String.IsNullOrEmpty(name)) clientName = name;
            }
            return clientName + "." + methodName;
        }

        private static T CoerceResultTo<T>(object result)
        {
            // Null maps to default(T), so value types come back as their zero value.
            if (result == null) return default;

            // When T is string, a string result is returned here before the JSON branch below can
            // parse it.
            if (result is T t) return t;
            // Any other string is treated as JSON text.
            if (result is string s) return JsonConvert.DeserializeObject<T>(s, _jsonSettings);
            if (result is Newtonsoft.Json.Linq.JToken jt) return JsonConvert.DeserializeObject<T>(jt.ToString(Formatting.None), _jsonSettings);
            // Byte arrays are taken to be UTF-8 encoded JSON.
            if (result is byte[] bytes) return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes), _jsonSettings);

            var str = result.ToString();
            if (!string.IsNullOrEmpty(str))
            {
                // Objects whose ToString starts with a brace or bracket are parsed as JSON.
                if (str.StartsWith("{") || str.StartsWith("["))
                    return JsonConvert.DeserializeObject<T>(str, _jsonSettings);
            }
            // Everything else is cast directly, which throws InvalidCastException when the types
            // are incompatible.
            return (T)result;
        }
    }
}
