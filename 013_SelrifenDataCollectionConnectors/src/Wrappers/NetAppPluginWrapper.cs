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
    /// Uses the generic Plugin type also wrapped for Cohesity and AWS, so support flags come from
    /// that shared base.
    /// </summary>
    public class NetAppPluginWrapper : BasePluginWrapper<Plugin>
    {
        /// <summary>
        /// Exact match key in PluginWrapper, and a mismatch falls through to false.
        /// </summary>
        public const string ProductName = "NetApp";
    }
}
