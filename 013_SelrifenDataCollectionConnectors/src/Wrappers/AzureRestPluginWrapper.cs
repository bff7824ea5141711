/*
 * Binds the AzureREST product name to BasePluginWrapper over AzureRestPlugin.
 */
using AzureREST;
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.Base;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    public class AzureRestPluginWrapper : BasePluginWrapper<AzureRestPlugin>
    {
        /// <summary>
        /// A caller's name must match this exactly, or PluginWrapper returns false.
        /// </summary>
        public const string ProductName = "AzureREST";

    }
}
