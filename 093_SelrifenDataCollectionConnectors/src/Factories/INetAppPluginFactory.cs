/*
 * Declares a factory that returns an untyped plugin object for given server model properties.
 */
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Abstractions.Factories
{
    public interface INetAppPluginFactory
    {
        object GetPluginInstance(IEnumerable<IServerModelProperty> properties);
    }
}
