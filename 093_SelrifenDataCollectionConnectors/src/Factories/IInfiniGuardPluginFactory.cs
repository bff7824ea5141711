/*
 * Declares a plugin factory that takes a product name alongside the server model properties and
 * returns an untyped object.
 */
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Abstractions.Factories
{
    public interface IInfiniGuardPluginFactory
    {
        object GetPluginInstance(IEnumerable<IServerModelProperty> properties, string productName);
    }
}
