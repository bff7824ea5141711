using Selrifen.DataCollection.Core.Domain;
namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;

/// <summary>
/// Shared connection settings for every query; each subclass fixes only the response type the
/// handler deserializes into.
/// </summary>
public class GetQueryBase<T> : IQuery<T>, IGetQueryBase
{
    /// <summary>
    /// Attempt counter carried with the request; nothing here limits its range.
    /// </summary>
    public int Attempt { get; set; }

    /// <summary>
    /// Url for connection
    /// </summary>
    public string ApiUrl { get; set; }

    /// <summary>
    /// Credentials for the api
    /// </summary>
    public NetAppAuth Auth { get; set; }

    /// <summary>
    /// record limit per GET
    /// </summary>
    public int ApiPageSize { get; set; }

    /// <summary>
    /// max time in seconds for a timeout
    /// </summary>
    public int ApiTimeOut { get; set; }
}
