using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

/// <summary>Query for Infinisafe configuration.</summary>
public sealed class InfinisafeConfigQuery : GetQueryBase<InfinisafeConfigResponse>;
