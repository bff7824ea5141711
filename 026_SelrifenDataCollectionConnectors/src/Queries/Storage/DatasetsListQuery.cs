using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage
{
    /// <summary>
    /// Query to get list of datasets (containers) in InfiniGuard system
    /// </summary>
    public sealed class DatasetsListQuery : GetQueryBase<DatasetsListResponse>;
}
