/*
 * Defines the shared shape of SSH queries: host, credentials, attempt counter and command timeout.
 * IGetQuerySshBase exposes these fields regardless of a query's result type.
 */
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;

public interface IGetQuerySshBase
{
    int Attempt { get; set; }
    string? HostUrl { get; set; }
    string user { get; set; }
    string password { get; set; }
    int CommandTimeoutSeconds { get; set; }
}

public class GetQuerySshBase<T> : IGetQuerySshBase, IQuery<T>
{
    public int Attempt { get; set; } = 0;
    public string? HostUrl { get; set; }
    public string user { get; set; } = null!;
    public string password { get; set; } = null!;
    /// <summary>
    /// Playback and capture exist only on the class, not on the interface, and both default to
    /// false.
    /// </summary>
    public bool playback { get; set; } = false;
    public bool capture { get; set; } = false;
    /// <summary>
    /// Has no initializer, so the timeout is 0 unless a caller sets it.
    /// </summary>
    public int CommandTimeoutSeconds { get; set; }
}
