using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;

/// <summary>
/// Represents an API query to get MTrees
/// </summary>
public class MTreesQuery : GetQueryBase<MTreesResponse>;
