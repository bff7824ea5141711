/*
 * Binds the shared request settings to the SystemCapacityResponse type the query returns.
 */
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

public sealed class SystemCapacityQuery : GetQueryBase<SystemCapacityResponse>;
