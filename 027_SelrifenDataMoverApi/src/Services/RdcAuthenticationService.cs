using System.Security.Claims;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Selrifen.DataMover.Api.Authentication;
using Selrifen.DataMover.Api.Services.Contracts;
using Selrifen.DataMover.Api.Services.Models;

namespace Selrifen.DataMover.Api.Services
{
    /// <summary>
    /// Issues the collectors' tokens, signed (HMAC-SHA256) with RdcAuthSettings.SymmetricSecurityKey for the
    /// configured issuer (Authority) and audience. The access token carries the installationid claim the API's
    /// policy requires; the refresh token names the installation only as its subject, so it cannot be used
    /// as an access token.
    /// </summary>
    public class RdcAuthenticationService : IRdcAuthenticationService
    {
        private readonly RdcAuthSettings settings;

        public RdcAuthenticationService(IOptions<RdcAuthSettings> settings)
        {
            this.settings = settings.Value;
        }

        public CreateTokenResponse CreateTokens(string installationId)
        {
            var accessToken = CreateToken(new Claim(RdcAuthenticationConsts.RdcInstallationId, installationId), settings.AccessTokenLifetime);
            var refreshToken = CreateToken(new Claim(JwtRegisteredClaimNames.Sub, installationId), settings.RefreshTokenLifetime);
            return new CreateTokenResponse(accessToken, refreshToken);
        }

        private string CreateToken(Claim claim, long lifetimeSeconds)
        {
            var now = DateTime.UtcNow;
            return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                Issuer = settings.Authority,
                Audience = settings.Audience,
                Subject = new ClaimsIdentity(new[] { claim }),
                IssuedAt = now,
                NotBefore = now,
                Expires = now.AddSeconds(lifetimeSeconds),
                SigningCredentials = new SigningCredentials(SigningKey(settings), SecurityAlgorithms.HmacSha256)
            });
        }

        internal static SymmetricSecurityKey SigningKey(RdcAuthSettings settings) => new SymmetricSecurityKey(Convert.FromBase64String(settings.SymmetricSecurityKey));
    }
}
