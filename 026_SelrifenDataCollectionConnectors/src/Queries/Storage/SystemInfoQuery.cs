/*
 * Binds the shared request settings to SystemInfoResponse, a type from InfiniGuard.Dto.
 */
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using InfiniGuard.Dto;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

public sealed class SystemInfoQuery : GetQueryBase<SystemInfoResponse>;
