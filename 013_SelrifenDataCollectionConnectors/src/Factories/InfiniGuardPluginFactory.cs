/*
 * Builds an InfiniGuardPlugin for the product name the caller passes, then fills it from
 * server-model properties. Server, credentials, API URL and capture mode are required, the
 * password is decrypted, and the API tuning numbers fall back to fixed defaults when absent.
 */
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Common.Encryption;
using Selrifen.Capture;
using InfiniGuard;

namespace Selrifen.DataCollection.Connectors.Factories
{
    /// <summary>
    /// This factory class is used to create plugins.
    /// </summary>
    public class InfiniGuardPluginFactory : IInfiniGuardPluginFactory
    {
        /// <summary>
        /// Gets the plugin instance.
        /// </summary>
        /// <param name="properties">The properties to set for the plugin</param>
        /// <param name="productName">The product name the plugin is for</param>
        /// <returns></returns>
        public object GetPluginInstance(IEnumerable<IServerModelProperty> properties, string productName)
        {
            var plugin = new InfiniGuardPlugin();
            // Set before the other settings from the caller's product name, which
            // StorageCollectionRequestFactory passes as "InfiniBox" or "InfiniGuard".
            plugin.ProductName = productName;

            SetPluginProperties(properties, plugin);
            return plugin;
        }

        private void SetPluginProperties(IEnumerable<IServerModelProperty> properties, InfiniGuardPlugin plugin)
        {
            plugin.Server = ServerModelPropertyHelper.GetRequiredProperty(properties, "Server");
            plugin.Username = ServerModelPropertyHelper.GetRequiredProperty(properties, "Username");
            var password = ServerModelPropertyHelper.GetRequiredProperty(properties, "Password");
            plugin.Password = Encryption.DecryptUnknown(password);
            plugin.ApiUrl = ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiUrl");

            // The port is fetched as required, but blank or non-integer text becomes 0 instead of
            // throwing; "443" gives 443 and "abc" gives 0.
            var apiUrlPortProp = ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiUrlPort");
            int apiUrlPort = 0;
            if (!string.IsNullOrWhiteSpace(apiUrlPortProp) && int.TryParse(apiUrlPortProp, out var parsedPort))
            {
                apiUrlPort = parsedPort;
            }
            plugin.ApiUrlPort = apiUrlPort;

            // When GetProperty returns null, defaults apply: 2 retries, a 30 s retry timeout, a 60
            // s request timeout, parallelism 4 and page size 50. Text that is present but not
            // numeric, including "", still makes int.Parse throw.
            plugin.ApiMaxRetry = int.Parse(ServerModelPropertyHelper.GetProperty(properties, "ApiMaxRetry") ?? "2");
            plugin.ApiRetryTimeOutSeconds = int.Parse(ServerModelPropertyHelper.GetProperty(properties, "ApiRetryTimeOutSeconds") ?? "30");
            plugin.ApiRequestTimeoutInSeconds = int.Parse(ServerModelPropertyHelper.GetProperty(properties, "ApiRequestTimeoutInSeconds") ?? "60");
            plugin.ApiMaxParallelism = int.Parse(ServerModelPropertyHelper.GetProperty(properties, "ApiMaxParallelism") ?? "4");
            plugin.ApiPageSize = int.Parse(ServerModelPropertyHelper.GetProperty(properties, "ApiPageSize") ?? "50");
            // Case-sensitive; numeric text is accepted even if no Capture member has that value.
            plugin.CaptureMode = Enum.Parse<Capture.Capture>(ServerModelPropertyHelper.GetRequiredProperty(properties, "CaptureMode"));
            plugin.TimeZone = ServerModelPropertyHelper.GetTimezone(properties);
        }
    }
}
