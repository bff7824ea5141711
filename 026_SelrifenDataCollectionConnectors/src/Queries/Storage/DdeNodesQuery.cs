using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage
{
    /// <summary>
    /// Query to get information about DDE Nodes in InfiniGuard system
    /// </summary>
    public sealed class DdeNodesQuery : GetQueryBase<DdeNodesResponse>;
}
