/*
 * Binds the Cohesity product name to BasePluginWrapper over Plugin.
 */
using Cohesity;
using Selrifen.DataCollection.Common;
using Selrifen.DataCollection.Connectors.Abstractions;
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using Selrifen.DataCollection.Connectors.Base;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.Wrappers
{
    /// <summary>
    /// Plugin resolves through the using directives, so importing another Plugin type would make it
    /// ambiguous.
    /// </summary>
    public class CohesityPluginWrapper : BasePluginWrapper<Plugin>
    {
        public const string ProductName = "Cohesity";
    }
}
