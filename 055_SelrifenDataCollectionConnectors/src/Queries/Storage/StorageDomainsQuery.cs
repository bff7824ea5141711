/*
 * A query typed to return a single StorageDomainsResponse, relying wholly on GetQueryBase for its
 * fields.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class StorageDomainsQuery : GetQueryBase<StorageDomainsResponse>
    {
    }
}
