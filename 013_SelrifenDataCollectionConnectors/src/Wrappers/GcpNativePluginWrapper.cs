/*
 * Binds the GcpNative product name to BasePluginWrapper over GoogleCloudPlugin.
 */
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.Base;
using GoogleCloud;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    public class GcpNativePluginWrapper : BasePluginWrapper<GoogleCloudPlugin>
    {
        /// <summary>
        /// The product name differs from the plugin type's name, and callers must send this string.
        /// </summary>
        public const string ProductName = "GcpNative";
    }
}
