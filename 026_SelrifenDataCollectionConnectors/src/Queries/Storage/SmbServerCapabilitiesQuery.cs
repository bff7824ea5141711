using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

/// <summary>Query for SMB server capabilities per tenant.</summary>
public sealed class SmbServerCapabilitiesQuery : GetQueryBase<SmbServerCapabilitiesResponse>;
