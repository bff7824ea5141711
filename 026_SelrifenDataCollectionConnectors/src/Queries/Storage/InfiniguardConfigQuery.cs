using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

/// <summary>Query for Infiniguard configuration.</summary>
public sealed class InfiniguardConfigQuery : GetQueryBase<InfiniguardConfigResponse>;
