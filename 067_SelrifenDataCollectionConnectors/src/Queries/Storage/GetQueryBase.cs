using Selrifen.DataCollection.Core.Domain;
using static DataDomain.Common.Constants;
using DataDomain.Dto;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;

/// <summary>
/// Interface defining properties shared by GET requests
/// This is done to eliminate an overly complex constructor on GetQueryBase
/// </summary>
public interface IGetQueryBase
{
    /// <summary>
    /// Gets or sets attempt (instance) number
    /// </summary>
    int Attempt { get; set; }

    /// <summary>
    /// Gets Api url
    /// </summary>
    string ApiUrl { get; init; }
    
    /// <summary>
    /// Gets the security protocol
    /// </summary>
    SecurityProtocolEnum SecurityProtocol { get; init; }
    
    /// <summary>
    /// Gets api auth info
    /// </summary>
    AuthResponse Auth { get; set; }
}

/// <summary>
/// Base class for API query.
/// </summary>
public class GetQueryBase<T> : IGetQueryBase, IQuery<T>
{
    /// <inheritdoc />
    public int Attempt { get; set; }

    /// <inheritdoc />
    public string ApiUrl { get; init; }
    
    /// <summary>
    /// API page size
    /// </summary>
    public int ApiPageSize { get; init; }

    /// <inheritdoc />
    public AuthResponse Auth { get; set; } = null!;
    
    /// <inheritdoc />
    public SecurityProtocolEnum SecurityProtocol { get; init; }
}
