/*
 * Wraps an optional string dictionary so that lookups return null, without throwing, when the
 * dictionary is null, the key is null or empty, or the key is absent.
 */
using System.Collections.Generic;

namespace DataProtector
{
    internal class ClientProperties
    {
        IDictionary<string, string> properties;
        public ClientProperties(IDictionary<string, string> properties) {
            this.properties = properties;
        }

        public string GetProperty(string key) {
            if (properties != null && !string.IsNullOrEmpty(key) && properties.ContainsKey(key)) 
            {
                return properties[key];
            }
            return null;
        }
    }
}
