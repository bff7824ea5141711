using Selrifen.ManagedAPI;
using VeeamO365.Collector;

namespace VeeamO365
{
    /// <summary>
    /// Factory class for instantiating the correct implementation of the Veeam API plugin based on API version.
    /// </summary>
    public class VeeamFactory
    {
        /// <summary>
        /// Creates an instance of IPluginVeeam based on the specified API version.
        /// </summary>
        /// <param name="requestManager">An existing RequestManager instance.</param>
        /// <param name="apiVersion">The API version string (e.g., v5, v8).</param>
        /// <returns>An implementation of IPluginVeeam compatible with the given version.</returns>
        public static IPluginVeeam Create(RequestManager requestManager, string apiVersion)
        {
            IPluginVeeam result = null;

            if (apiVersion == Constants.version5 || apiVersion == Constants.version6)
                result = new PluginVeeam5_6(requestManager, apiVersion);
            else
            if (apiVersion == Constants.version8)
                result = new PluginVeeam8(requestManager);
            else
                result = new PluginVeeam7(requestManager);

            return result;
        }

    }
}
