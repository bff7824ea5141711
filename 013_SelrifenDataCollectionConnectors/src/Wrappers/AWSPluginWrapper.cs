/*
 * Binds the AwsNative product name to BasePluginWrapper over the Plugin type.
 */
using AwsNative;
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.Base;
using Selrifen.DataCollection.Connectors.Factories;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    public class AWSPluginWrapper : BasePluginWrapper<Plugin>
    {
        /// <summary>
        /// PluginWrapper's switches compare against this exact, case-sensitive string.
        /// </summary>
        public const string ProductName = "AwsNative";
    }
}
