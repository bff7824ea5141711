/*
 * Builds a NetAppPlugin from server-model properties. The REST API password is decrypted, and
 * AccessMethod is mapped to ENABLE_HTTPS through StringValueAttribute texts. Required settings
 * such as the base endpoint, request timeout, archive path and capture mode are read, while the
 * API tuning numbers and root aggregates are optional.
 */
using System.Reflection;

using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Common.Encryption;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using NetApp;

namespace Selrifen.DataCollection.Connectors.Factories
{
    /// <summary>
    /// This factory class is used to create plugins.
    /// </summary>
    public class NetAppPluginFactory : INetAppPluginFactory
    {
        /// <summary>
        /// Gets the plugin instance.
        /// </summary>
        /// <param name="properties">The properties to set for the plugin</param>
        /// <returns></returns>
        public object GetPluginInstance(IEnumerable<IServerModelProperty> properties)
        {
            var plugin = new NetAppPlugin();

            SetPluginProperties(properties, plugin);
            return plugin;
        }

        private void SetPluginProperties(IEnumerable<IServerModelProperty> properties, NetAppPlugin plugin)
        {
            // Settings are applied in this order; an exception from any read or parse leaves
            // GetPluginInstance before the plugin is returned.
            plugin.Server = ServerModelPropertyHelper.GetRequiredProperty(properties, "Server");
            plugin.RestApiUsername = ServerModelPropertyHelper.GetRequiredProperty(properties, "RestApiUsername");
            var password = ServerModelPropertyHelper.GetRequiredProperty(properties, "RestApiPassword");
            plugin.RestApiPassword = Encryption.DecryptUnknown(password);
            // An AccessMethod text that matches no StringValueAttribute on ENABLE_HTTPS falls back
            // to ENABLE_HTTPS.HTTPS.
            plugin.AccessMethod = ParseEnumFromString<ENABLE_HTTPS>(ServerModelPropertyHelper.GetRequiredProperty(properties, "AccessMethod"), ENABLE_HTTPS.HTTPS);
            plugin.ServerBaseEndpointUrl = ServerModelPropertyHelper.GetRequiredProperty(properties, "ServerBaseEndpointUrl");
            // This timeout is given in minutes, unlike the seconds used elsewhere, and must be
            // integer text or int.Parse throws.
            plugin.RequestTimeoutInMinutes = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "RequestTimeoutInMinutes"));
            // A missing optional tuning value defaults to 0, whose meaning is left to the plugin.
            // An empty or non-numeric value still throws.
            plugin.ApiMaxRetry = int.Parse(ServerModelPropertyHelper.GetProperty(properties, "ApiMaxRetry") ?? "0");
            plugin.ApiRetryTimeOutSeconds = int.Parse(ServerModelPropertyHelper.GetProperty(properties, "ApiRetryTimeOutSeconds") ?? "0");
            plugin.ApiMaxParallelism = int.Parse(ServerModelPropertyHelper.GetProperty(properties, "ApiMaxParallelism") ?? "0");
            plugin.ApiPageSize = int.Parse(ServerModelPropertyHelper.GetProperty(properties, "ApiPageSize") ?? "0");
            // Optional and copied as is, so it can be null.
            plugin.RootAggregates = ServerModelPropertyHelper.GetProperty(properties, "RootAggregates");
            // Case-sensitive name or numeric text; an unknown name makes Enum.Parse throw
            // ArgumentException.
            plugin.CaptureMode = Enum.Parse<Capture.Capture>(ServerModelPropertyHelper.GetRequiredProperty(properties, "CaptureMode"));
            plugin.ArchivePath = ServerModelPropertyHelper.GetRequiredProperty(properties, "ArchivePath");
            plugin.TimeZone = ServerModelPropertyHelper.GetTimezone(properties);
        }

        /// <summary>
        /// Parses the enum properties
        /// </summary>
        /// <param name="value">String to parse</param>
        /// <param name="defaultValue">Default enum value</param>
        /// <returns></returns>
        public static TEnum ParseEnumFromString<TEnum>(string value, TEnum defaultValue) where TEnum : Enum
        {
            // Same lookup as GenericStoragePluginFactory.ParseEnumFromString; this copy is the one
            // SetPluginProperties uses for AccessMethod.
            foreach (FieldInfo field in typeof(TEnum).GetFields())
            {
                // Fields without the attribute, including the enum's value__ field, are skipped.
                if (field.GetCustomAttributes(typeof(StringValueAttribute), false).FirstOrDefault() is StringValueAttribute attribute)
                {
                    // Ordinal, case-sensitive comparison of the whole text.
                    if (attribute.StringValue == value)
                    {
                        return (TEnum)field.GetValue(null);
                    }
                }
            }
            // With ENABLE_HTTPS.HTTPS passed in, any unmatched AccessMethod text ends here.
            return defaultValue;
        }
    }
}
