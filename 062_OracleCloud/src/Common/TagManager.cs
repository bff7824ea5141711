/*
 * Converts OCI resource tags into ClientTag records and merges them into a keyed collection.
 * ParseTags flattens defined and system tags, which arrive grouped by namespace, into
 * namespace-qualified keys, and copies free-form tags with their keys as given. AddRange then
 * drops repeats by client, key and resource type.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.Linq;

namespace OracleCloud.Common
{
    public static class TagManager
    {
        private const string NAMESPACE_SEPARATOR = ".";

        /// <summary>
        /// Keyed by client name, tag key and resource type joined with '@'. The first tag for a key
        /// wins, later ones with the same key are ignored, and null items are skipped.
        /// </summary>
        public static void AddRange(this Dictionary<string, ClientTag> tags, IEnumerable<ClientTag> items)
        {
            foreach (var item in items)
            {
                if (item != null)
                {
                    var key = $"{item.ClientName}@{item.TagKey}@{item.ResourceType}";
                    if (!tags.ContainsKey(key))
                        tags.Add(key, item);
                }
            }
        }

        /// <summary>
        /// Splits all the tags included in the response of the connected client into instances of ClientTag.
        /// </summary>
        public static List<ClientTag> ParseTags(string clientName, Dictionary<string, Dictionary<string, object>> definedTags, Dictionary<string, Dictionary<string, object>> systemTags, Dictionary<string, string> freeFormTags, TagResourceOrigin tagResourceOrigin)
        {
            // Order is defined, then system, then free-form; a null or empty group adds nothing.
            var result = new List<ClientTag>();

            if (definedTags != null && definedTags.Count > 0)
                result.AddRange(GetNestedTags(definedTags, clientName, tagResourceOrigin));

            if (systemTags != null && systemTags.Count > 0)
                result.AddRange(GetNestedTags(systemTags, clientName, tagResourceOrigin));

            if (freeFormTags != null && freeFormTags.Count > 0)
                result.AddRange(freeFormTags?.Select(x => CreateClientTag(clientName, x.Key, x.Value, tagResourceOrigin)));
            return result;
        }
        /// <summary>
        /// Concatenates the value of tagNamespace and tagKey.
        /// </summary>
        private static string FormatTagKey(string tagNamespace, string tagKey) => $"{tagNamespace ?? string.Empty}{NAMESPACE_SEPARATOR}{tagKey ?? string.Empty}";

        /// <summary>
        /// A null value becomes an empty string. ResourceType stores the origin enum's GetHashCode,
        /// which for an int-based enum is its numeric value.
        /// </summary>
        private static ClientTag CreateClientTag(string clientName, string key, string value, TagResourceOrigin tagResourceOrigin) =>
            new ClientTag
            {
                ClientName = clientName,
                TagKey = key,
                TagValue = value ?? string.Empty,
                ResourceType = tagResourceOrigin.GetHashCode()
            };

        /// <summary>
        /// Splits tags which are received with nested format (Dictionary<a, Dictionary<b,c>>) in instances of ClientTag.
        /// </summary>
        private static List<ClientTag> GetNestedTags(Dictionary<string, Dictionary<string, object>> tags, string clientName, TagResourceOrigin tagResourceOrigin)
        {
            if (tags == null)
                return null;

            // Example: namespace "Operations" holding key "CostCenter" with value 42 gives tag key
            // "Operations.CostCenter" and value "42"; a null inner value becomes an empty string.
            return tags?.SelectMany(
                tagNamespace => tagNamespace.Value.Select(
                    tag => CreateClientTag(
                        clientName,
                        FormatTagKey(tagNamespace.Key, tag.Key),
                        tag.Value?.ToString(),
                        tagResourceOrigin)))
                .ToList();
        }
    }
}
