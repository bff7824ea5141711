/*
 * Reads typed values out of System.Text.Json objects and pulls the resource group name out of a
 * slash-separated resource ID. The methods are static, share no state and can be called in any
 * order. A missing property becomes a default (null, false or an empty string). A present value of
 * the wrong JSON type is handed to GetValue, which throws.
 */
using System.Text.Json.Nodes;

namespace Selrifen.DataCollection.Connectors.AzureREST.Infra.Common
{
    public static class Helper
    {
        /// <summary>
        /// Gets a child JsonObject by name.
        /// </summary>
        public static JsonObject GetObject(JsonObject parent, string propertyName)
        {
            var node = parent[propertyName];
            // The as cast yields null both when the property is missing and when it holds an array
            // or a plain value.
            return node as JsonObject;
        }

        /// <summary>
        /// Gets a string by name. Returns empty string if missing or null.
        /// </summary>
        public static string GetString(JsonObject parent, string propertyName)
        {
            var node = parent[propertyName];
            // The indexer returns null both for an absent key and for an explicit JSON null.
            if (node == null) return string.Empty;
            return node.GetValue<string>();
        }

        /// <summary>
        /// Gets a bool by name. Returns false if missing or null.
        /// </summary>
        public static bool GetBool(JsonObject parent, string propertyName)
        {
            if (parent == null) return false;
            var node = parent[propertyName];
            if (node == null) return false;
            return node.GetValue<bool>();
        }

        /// <summary>
        /// Gets a nullable DateTime by name. Returns null if missing.
        /// </summary>
        public static DateTime? GetDateTimeNullable(JsonObject parent, string propertyName)
        {
            if (parent == null) return null;
            var node = parent[propertyName];
            if (node == null) return null;
            return node.GetValue<DateTime>();
        }

        public static string ExtractResourceGroupName(string resourceId)
        {
            if (string.IsNullOrWhiteSpace(resourceId)) 
                return string.Empty;

            // RemoveEmptyEntries drops the empty piece before a leading slash and any pieces from
            // doubled slashes.
            var segments = resourceId.Split('/', StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < segments.Length; i++)
            {
                // Only the first resourceGroups segment counts. For
                // /subscriptions/s1/resourceGroups/MyRG/providers/x the match is at index 2, so
                // index 3, MyRG, is returned.
                if (string.Equals(segments[i], "resourceGroups", StringComparison.OrdinalIgnoreCase))
                {
                    var idx = i + 1;
                    if (idx < segments.Length)
                        return segments[idx]; // case preserved
                    // The ID ends with resourceGroups, so there is no name after it to take.
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        public static bool? GetBoolNullable(JsonObject obj, string propertyName)
        {
            if (obj == null) return null;
            var node = obj[propertyName];
            // The type test makes a missing property, a JSON null, an object or an array all
            // return null instead of throwing.
            if (node is JsonValue val)
                return val.GetValue<bool>();
            return null;
        }

        public static int? GetIntNullable(JsonObject obj, string propertyName)
        {
            if (obj == null) return null;
            var node = obj[propertyName];
            if (node is JsonValue val)
                return val.GetValue<int>();
            return null;
        }
    }
}
