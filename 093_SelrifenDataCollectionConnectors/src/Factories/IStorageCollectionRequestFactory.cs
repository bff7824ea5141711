/*
 * Declares a factory that returns an IStorageCollectionRequest for a given product name and set of
 * server model properties.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Requests;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.Abstractions.Factories
{
    public interface IStorageCollectionRequestFactory
    {
        IStorageCollectionRequest GetStorageCollectionRequest(string productName
            , IEnumerable<IServerModelProperty> serverProperties);
    }
}
