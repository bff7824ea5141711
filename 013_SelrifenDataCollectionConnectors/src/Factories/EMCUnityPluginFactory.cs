/*
 * Builds an EMCUnityPlugin from a collection's server-model properties. GetPluginInstance creates
 * the plugin and SetPluginProperties copies each named setting onto it, decrypting the password
 * and parsing numeric and enum text. The result is returned as object, so the caller casts it.
 */
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Common.Encryption;
using Selrifen.Capture;
using EMCUnity;

namespace Selrifen.DataCollection.Connectors.Factories
{
    /// <summary>
    /// This factory class is used to create plugins.
    /// </summary>
    public class EMCUnityPluginFactory : IEMCUnityPluginFactory
    {
        /// <summary>
        /// Gets the plugin instance.
        /// </summary>
        /// <param name="properties">The properties to set for the plugin</param>
        /// <returns></returns>
        public object GetPluginInstance(IEnumerable<IServerModelProperty> properties)
        {
            var plugin = new EMCUnityPlugin();

            SetPluginProperties(properties, plugin);
            return plugin;
        }

        private void SetPluginProperties(IEnumerable<IServerModelProperty> properties, EMCUnityPlugin plugin)
        {
            // Any exception raised while reading or parsing a setting leaves GetPluginInstance, so
            // no partly configured plugin is returned.
            plugin.Server = ServerModelPropertyHelper.GetRequiredProperty(properties, "Server");
            plugin.Username = ServerModelPropertyHelper.GetRequiredProperty(properties, "Username");
            var password = ServerModelPropertyHelper.GetRequiredProperty(properties, "Password");
            plugin.Password = Encryption.DecryptUnknown(password);
            plugin.ApiHostnameOrIp = ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiHostnameOrIp");
            // Only the exact text "no" turns this off; "No", "false" or an empty string all give
            // true.
            plugin.SSLCertificateInstalled = ServerModelPropertyHelper.GetRequiredProperty(properties, "SSLCertificateInstalled") != "no";
            // int.Parse uses the current culture and throws FormatException for text such as "" or
            // "abc", and OverflowException above int.MaxValue.
            plugin.ApiUrlPort = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiUrlPort"));
            plugin.ApiRetryTimeOutSeconds = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiRetryTimeOutSeconds"));
            plugin.ApiMaxRetry = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiMaxRetry"));
            plugin.ApiPageSize = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiPageSize"));
            plugin.ApiMaxParallelism = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiMaxParallelism"));
            // Enum.Parse<T> here is case-sensitive. It also accepts a numeric string and maps it
            // even when no Capture member has that value.
            plugin.CaptureMode = Enum.Parse<Capture.Capture>(ServerModelPropertyHelper.GetRequiredProperty(properties, "CaptureMode"));
            plugin.TimeZone = ServerModelPropertyHelper.GetTimezone(properties);
        }
    }
}
