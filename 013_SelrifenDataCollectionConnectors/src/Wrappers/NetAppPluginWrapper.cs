/*
 * Binds the NetApp product name to BasePluginWrapper over NetAppPlugin.
 */
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.Base;
using Selrifen.DataCollection.Connectors.Factories;
using Microsoft.Extensions.Logging;
using Cohesity;
using NetApp;
using MediatR;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    /// <summary>
    /// Only NetAppPlugin is used as the type argument, even though the Cohesity namespace is also
    /// imported.
    /// </summary>
    public class NetAppPluginWrapper : BasePluginWrapper<NetAppPlugin>
    {
        /// <summary>
        /// PluginWrapper returns false for any name not equal to this string.
        /// </summary>
        public const string ProductName = "NetApp";
    }
}
