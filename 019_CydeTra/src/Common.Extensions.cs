/*
 * Flattens an object into a dictionary from JSON path to string value, so
 * {"a":{"b":1.5},"c":["x"]} gives a.b=1.5 and c[0]=x. A non-JSON object is first converted to a
 * JObject. Container tokens recurse into each child and merge the results, and each non-null leaf
 * yields one entry keyed by its Path.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydeTra
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Converts an object to dictionary<string, string>
        /// </summary>
        public static Dictionary<string, string> ToKeyValue(this object dataObject, bool allowDuplicateKeys = false)
        {
            if (dataObject == null)
            {
                return null;
            }

            var convertedToken = dataObject as JToken;
            if (convertedToken == null)
            {
                return JObject.FromObject(dataObject).ToKeyValue();
            }

            if (convertedToken.HasValues)
            {
                var contents = new Dictionary<string, string>();
                foreach (var child in convertedToken.Children().ToList())
                {
                    var childContents = child.ToKeyValue();
                    if (childContents == null)
                    {
                        continue;
                    }

                    if (allowDuplicateKeys)
                    {
                        // Existing entries come first in the concatenation, so on a repeated key
                        // the value already collected wins; the other branch throws on any repeat.
                        contents = contents.Concat(childContents).ToLookup(t => t.Key, t => t.Value)
                            .ToDictionary(k => k.Key, v => v.First());
                    }
                    else
                    {
                        contents = contents.Concat(childContents).ToDictionary(k => k.Key, v => v.Value);
                    }
                }

                return contents;
            }

            // Empty objects or arrays and null values end here and return null, which the parent's
            // loop skips; a wholly empty input therefore gives null, not an empty dictionary.
            if ((convertedToken as JValue)?.Value == null)
            {
                return null;
            }

            // Dates use the round-trip "o" format and other values the invariant culture, so the
            // output does not depend on the machine's locale.
            var stringValue = convertedToken.Type == JTokenType.Date
                ? (convertedToken as JValue).ToString("o", System.Globalization.CultureInfo.InvariantCulture)
                : (convertedToken as JValue).ToString(System.Globalization.CultureInfo.InvariantCulture);

            return new Dictionary<string, string>() { { convertedToken.Path, stringValue } };
        }
    }
}
