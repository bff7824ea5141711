using Selrifen.DataCollection.Core.Domain;
using DataDomain.Dto;
using JetBrains.Annotations;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;

/// <summary>
/// Represents a query to authenticate with the DD REST API.
/// </summary>
[PublicAPI]
public class AuthQuery : IQuery<AuthResponse>
{
    /// <summary>
    /// Instance count
    /// </summary>
    public ushort Attempt { get; set; }

    /// <summary>
    /// UserId
    /// </summary>
    public string Username { get; set; } = string.Empty;

    /// <summary>
    /// Password
    /// </summary>
    public string Password { get; set; } = string.Empty;

    /// <summary>
    /// API url
    /// </summary>
    public string ApiUrl { get; set; } = string.Empty;
}
