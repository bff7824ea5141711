using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Selrifen.Ticketing.Common.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        ///     For implementing the Dispose() pattern against untyped objects
        /// </summary>
        /// <typeparam name="TObject">The type of the containing instance</typeparam>
        /// <param name="value">The instance</param>
        /// <returns>Null</returns>
        public static TObject DisposeObject<TObject>(this TObject value) where TObject : class
        {
            if (value is IDisposable disposable)
                // ReSharper disable once SuspiciousTypeConversion.Global
                try { disposable.Dispose(); }
                catch { }

            return null;
        }

        /// <summary>
        ///     Converts json containing object into a dictionary.
        /// </summary>
        /// <param name="dataObject">object as JSON containing data</param>
        /// <param name="allowDuplicateKeys">false fails on duplicate keys, true keeps the first instance of a duplicated key</param>
        /// <returns>Dictionary of key value pairs from a Json object</returns>
        public static Dictionary<string, string> ToKeyValue(this object dataObject, bool allowDuplicateKeys = false)
        {
            if (dataObject == null) return null;
            if (!(dataObject is JToken token))
                return ToKeyValue(JObject.FromObject(dataObject), false);

            if (token.HasValues)
            {
                var contentData = new Dictionary<string, string>();
                foreach (var child in token.Children().ToList())
                {
                    var childContent = ToKeyValue(child, false);
                    if (childContent == null)
                        continue;
                    if (allowDuplicateKeys)
                        contentData = contentData
                            .Concat(childContent)
                            .ToLookup(t => t.Key, t => t.Value)
                            .ToDictionary(k => k.Key, v => v.First());
                    else
                        contentData = contentData
                            .Concat(childContent)
                            .ToDictionary(k => k.Key, v => v.Value);
                }

                return contentData;
            }

            if (!(token is JValue value)) return null;

            if (value.Value == null)
                return null;


            var textValue = value.Type == JTokenType.Date
                ? value.ToString("o", CultureInfo.InvariantCulture)
                : value.ToString(CultureInfo.InvariantCulture);
            var result = new Dictionary<string, string> { [token.Path] = textValue };
            return result;
        }
    }
}
