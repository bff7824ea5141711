/*
 * Defines the shared shape of API queries: an attempt counter, the API URL and version, and the
 * authentication session. IGetQueryBase exposes them so that callers can handle any query without
 * knowing its result type.
 */
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public interface IGetQueryBase
{
    int Attempt { get; set; }
    string ApiUrl { get; init; }
    string ApiVersion { get; init; }
    global::PowerScaleOneFS.Dto.AuthSessionResponse AuthSession { get; set; }
}

/// <summary>
/// ApiUrl and ApiVersion are set in every derived query's object initializer.
/// </summary>
public class GetQueryBase<T> : IGetQueryBase, IQuery<T>
{
    public int Attempt { get; set; } = 0;
    /// <summary>
    /// Init-only with no default, so these can be set only while the object is being constructed
    /// and stay null if omitted.
    /// </summary>
    public string ApiUrl { get; init; }
    public string ApiVersion { get; init; }
    public global::PowerScaleOneFS.Dto.AuthSessionResponse AuthSession { get; set; } = null!;
}
