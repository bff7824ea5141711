using Selrifen.DataCollection.Core.Domain;
using EMCUnity.Dto;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;

/// <summary>
/// It is a base class pre-defining the properties that are needed to authenticate to APIs and execute GET calls
/// </summary>
public class GetQueryBase<T> : IGetQueryBase, IQuery<T>
{
    /// <summary>
    /// Retry count for this read; it stays settable after creation so a caller can raise it between
    /// attempts.
    /// </summary>
    public int Attempt { get; set; }
    /// <summary>
    /// Interface address and page size are init-only, fixed once the query is built.
    /// </summary>
    public string? ApiUrl { get; init; }
    public int ApiPageSize { get; init; }
    /// <summary>
    /// Session is settable so a new login can be attached before the same query is retried.
    /// </summary>
    public LoginSessionInfoResponse? LoginSessionInfo { get; set; }
}
