namespace Selrifen.DataMover.Api.Services.Models
{
    /// <summary>
    /// An access token (JWT carrying the installationid claim) and the refresh token that renews it.
    /// </summary>
    public class CreateTokenResponse
    {
        public CreateTokenResponse(string accessToken, string refreshToken)
        {
            AccessToken = accessToken;
            RefreshToken = refreshToken;
        }

        public string AccessToken { get; init; }

        public string RefreshToken { get; init; }
    }

    public class RefreshTokenRequest
    {
        public string RefreshToken { get; init; }
    }

    public class RefreshTokenResponse
    {
        public RefreshTokenResponse(string accessToken, string refreshToken)
        {
            AccessToken = accessToken;
            RefreshToken = refreshToken;
        }

        public string AccessToken { get; init; }

        public string RefreshToken { get; init; }
    }

    /// <summary>
    /// The zinstallations columns of a remote data collector that registration reads.
    /// </summary>
    public class RdcHost
    {
        public int Id { get; init; }
        public string InstallationId { get; init; }
        public string RdcSecret { get; init; }
        public string RdcRefreshToken { get; init; }
        public string RdcPublicKey { get; init; }
        public string RdcFileStoragePath { get; init; }
    }
}
