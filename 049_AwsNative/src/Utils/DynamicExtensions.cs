using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;

namespace AwsNative.Utils
{
    public static class DynamicExtensions
    {
        /// <summary>
        /// Tries to get the value of a key from a dynamic object.
        /// </summary>
        /// <param name="obj">The source object.</param>
        /// <param name="key">The key to look for.</param>
        /// <returns>The value or null if not found.</returns>
        public static object? TryGetValue(this object? obj, string key)
        {
            if (obj == null)
                return null;

            try
            {
                // Case 1: Dictionary<string, object> (ExpandoObject or similar)
                if (obj is IDictionary<string, object> dict && dict.ContainsKey(key))
                {
                    return dict[key];
                }

                // Case 2: JToken / JObject / JArray
                if (obj is JObject jObj)
                {
                    // A missing key gives null; a present key returns the JToken, not a plain
                    // value.
                    var val = jObj[key];
                    return val;
                }

                // Case 3: ExpandoObject
                if (obj is ExpandoObject expando)
                {
                    var expandoDict = (IDictionary<string, object>)expando;
                    return expandoDict.ContainsKey(key) ? expandoDict[key] : null;
                }

                // Case 4: Reflection fallback (POCO)
                var prop = obj.GetType().GetProperty(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                return prop != null ? prop.GetValue(obj) : null;
            }
            catch
            {
                return null;
            }
        }
    }
}
