using DataDomain.Dto;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;

/// <summary>
/// Represents an API query to get Systems
/// </summary>
public class SystemQuery : GetQueryBase<SystemResponse>;
