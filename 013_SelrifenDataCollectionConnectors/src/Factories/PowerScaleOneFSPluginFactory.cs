/*
 * Builds a PowerScaleOneFSPlugin from server-model properties. It decrypts the password, parses
 * the required port, retry and capture settings, and takes the collection method, time zone and
 * folder depth from helper methods. The SSH command timeout is the one integer that never throws.
 */
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Helpers;
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Common.Encryption;
using Selrifen.Capture;
using PowerScaleOneFS;

namespace Selrifen.DataCollection.Connectors.Factories
{
    /// <summary>
    /// This factory class is used to create plugins.
    /// </summary>
    public class PowerScaleOneFSPluginFactory : IPowerScaleOneFSPluginFactory
    {
        /// <summary>
        /// Gets the plugin instance.
        /// </summary>
        /// <param name="properties">The properties to set for the plugin</param>
        /// <returns></returns>
        public object GetPluginInstance(IEnumerable<IServerModelProperty> properties)
        {
            var plugin = new PowerScaleOneFSPlugin();

            SetPluginProperties(properties, plugin);
            return plugin;
        }

        private void SetPluginProperties(IEnumerable<IServerModelProperty> properties, PowerScaleOneFSPlugin plugin)
        {
            plugin.Server = ServerModelPropertyHelper.GetRequiredProperty(properties, "Server");
            // Read through a helper that takes the property name, not by parsing inline here.
            plugin.CollectionMethod = ServerModelPropertyHelper.GetCollectionMethod(properties, "CollectionMethod");
            plugin.Username = ServerModelPropertyHelper.GetRequiredProperty(properties, "Username");
            var password = ServerModelPropertyHelper.GetRequiredProperty(properties, "Password");
            plugin.Password = Encryption.DecryptUnknown(password);
            plugin.ApiUrl = ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiUrl");
            // These required integers throw on blank or non-numeric text, which stops the whole
            // plugin build.
            plugin.ApiUrlPort = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiUrlPort"));
            plugin.ApiRetryTimeOutSeconds = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiRetryTimeOutSeconds"));
            plugin.ApiMaxRetry = int.Parse(ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiMaxRetry"));
            plugin.ApiVersion = ServerModelPropertyHelper.GetRequiredProperty(properties, "ApiVersion");
            plugin.CaptureMode = Enum.Parse<Capture.Capture>(ServerModelPropertyHelper.GetRequiredProperty(properties, "CaptureMode"));
            plugin.TimeZone = ServerModelPropertyHelper.GetTimezone(properties);
            plugin.FolderDepthLevel = ServerModelPropertyHelper.GetFolderDepthLevel(properties, "FolderDepthLevel");

            // A missing setting becomes the text "900".
            var raw = ServerModelPropertyHelper.GetProperty(properties, "SshCommandTimeoutSeconds") ?? 900.ToString();
            // Text that doesn't parse, or parses to zero or less, also gives 900; "120" gives 120,
            // while "-5" and "abc" give 900.
            plugin.SshCommandTimeoutSeconds = int.TryParse(raw, out var parsed) && parsed > 0
                ? parsed
                : 900;
        }
    }
}
