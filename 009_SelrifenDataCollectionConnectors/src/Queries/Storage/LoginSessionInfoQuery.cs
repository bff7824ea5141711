using EMCUnity.Dto;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;

/// <summary>
/// Query that logs in with basic credentials and returns the session's cookies and CSRF token.
/// </summary>
public class LoginSessionInfoQuery : GetQueryBase<LoginSessionInfoResponse>
{
    public string? Username { get; init; }
    public string? Password { get; init; }
}
