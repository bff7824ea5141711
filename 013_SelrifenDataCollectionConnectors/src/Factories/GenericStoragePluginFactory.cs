/*
 * Builds a GenericStoragePlugin from server-model properties. The access key and secret are
 * optional and pass through DecryptUnknown only when present, while AccountId and Endpoint are
 * copied as read. ParseEnumFromString maps a text value to an enum member through its
 * StringValueAttribute.
 */
using System.Reflection;

using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.DataCollection.Common.Encryption;
using GenericStorage;

namespace Selrifen.DataCollection.Connectors.Factories
{
    /// <summary>
    /// This factory class is used to create plugins.
    /// </summary>
    public class GenericStoragePluginFactory : IGenericStoragePluginFactory
    {
        /// <summary>
        /// Gets the plugin instance.
        /// </summary>
        /// <param name="properties">The properties to set for the plugin</param>
        /// <returns></returns>
        public object GetPluginInstance(IEnumerable<IServerModelProperty> properties)
        {
            var plugin = new GenericStoragePlugin();

            SetPluginProperties(properties, plugin);
            return plugin;
        }

        private void SetPluginProperties(IEnumerable<IServerModelProperty> properties, GenericStoragePlugin plugin)
        {
            var accessKey = ServerModelPropertyHelper.GetProperty(properties, "AccessKey");
            // Blank or whitespace-only text leaves AccessKey null instead of being passed to
            // DecryptUnknown; unlike the other factories' passwords, these credentials are
            // optional.
            plugin.AccessKey = string.IsNullOrWhiteSpace(accessKey) ? null : Encryption.DecryptUnknown(accessKey);

            var secret = ServerModelPropertyHelper.GetProperty(properties, "Secret");
            plugin.Secret = string.IsNullOrWhiteSpace(secret) ? null : Encryption.DecryptUnknown(secret);

            // Copied as returned, with no default or check, so either can be null.
            plugin.AccountId = ServerModelPropertyHelper.GetProperty(properties, "AccountId");
            plugin.Endpoint = ServerModelPropertyHelper.GetProperty(properties, "Endpoint");
            // The key comes from nameof, so renaming the plugin's CaptureMode property also
            // changes which setting is looked up.
            plugin.CaptureMode = ParseHelpers.ParseCaptureMode(properties, nameof(GenericStoragePlugin.CaptureMode));
        }

        /// <summary>
        /// Parses the enum properties
        /// </summary>
        /// <param name="value">String to parse</param>
        /// <param name="defaultValue">Default enum value</param>
        /// <returns></returns>
        public static TEnum ParseEnumFromString<TEnum>(string value, TEnum defaultValue) where TEnum : Enum
        {
            // GetFields returns the enum members as public static fields, plus the instance field
            // value__; that field has no StringValueAttribute and is passed over.
            foreach (FieldInfo field in typeof(TEnum).GetFields())
            {
                if (field.GetCustomAttributes(typeof(StringValueAttribute), false).FirstOrDefault() is StringValueAttribute attribute)
                {
                    // Ordinal, case-sensitive match; for an attribute text of "https", the value
                    // "HTTPS" does not match.
                    if (attribute.StringValue == value)
                    {
                        return (TEnum)field.GetValue(null);
                    }
                }
            }
            // Reached when no member carries the given text, for example for an empty string.
            return defaultValue;
        }
    }
}
