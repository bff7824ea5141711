using Common.Crypto;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Selrifen.DataMover.Api.Authentication;
using Selrifen.DataMover.Api.Services.BLL;
using Selrifen.DataMover.Api.Services.Contracts;
using Selrifen.DataMover.Api.Services.Models;
using Selrifen.RestSql.Common;
using HashAlgorithmName = System.Security.Cryptography.HashAlgorithmName;

namespace Selrifen.DataMover.Api.Services
{
    /// <summary>
    /// Registers a remote data collector (RDC). The collector proves it knows the secret set for it on the
    /// central server (zinstallations.rdc_secret, stored AES-encrypted with AESEncryption.RdcSecreyKey)
    /// without sending it: SecretHash is SHA-256 of "{Id}-{secret}" and Signature signs that text with the
    /// key pair it derives from its FQDN and the secret (DataMoverUtils.Authenticate in the client).
    /// A refused registration or refresh gives null.
    /// </summary>
    public class RegistrationService : IRegistrationService
    {
        private readonly IRdcAuthenticationService authenticationService;
        private readonly RdcBLL rdcBLL;
        private readonly RdcAuthSettings settings;

        public RegistrationService(IRdcAuthenticationService authenticationService, RdcBLL rdcBLL, IOptions<RdcAuthSettings> settings)
        {
            this.authenticationService = authenticationService;
            this.rdcBLL = rdcBLL;
            this.settings = settings.Value;
        }

        public Task<RegistrationResponse> Register(RegistrationRequest request)
        {
            if (string.IsNullOrEmpty(request?.Id) || string.IsNullOrEmpty(request.Name) || string.IsNullOrEmpty(request.SecretHash)
                || string.IsNullOrEmpty(request.Signature) || string.IsNullOrEmpty(request.PublicKeyPem))
            {
                return Task.FromResult<RegistrationResponse>(null);
            }

            var host = rdcBLL.GetRdcHostByName(request.Name);
            if (host == null || string.IsNullOrEmpty(host.RdcSecret) || string.IsNullOrEmpty(host.InstallationId))
            {
                Common.Log.Warn($"RDC registration refused: no enabled remote collector named {request.Name}");
                return Task.FromResult<RegistrationResponse>(null);
            }

            var secret = AESEncryption.Decrypt(host.RdcSecret, AESEncryption.RdcSecreyKey, false);
            var compoundPayload = request.Id + '-' + secret;
            bool proven;
            try
            {
                proven = string.Equals(compoundPayload.CalculateHash(HashAlgorithmName.SHA256), request.SecretHash, StringComparison.OrdinalIgnoreCase)
                    && request.Signature.CheckRSASignature(compoundPayload, request.PublicKeyPem);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is System.Security.Cryptography.CryptographicException)
            {
                proven = false;
            }

            if (!proven)
            {
                Common.Log.Warn($"RDC registration refused for {request.Name}: wrong secret or signature");
                return Task.FromResult<RegistrationResponse>(null);
            }

            var tokens = authenticationService.CreateTokens(host.InstallationId);
            var storagePath = Path.Combine(ConfigParamBLL.GetRDCFileUploadPath(), host.InstallationId);
            rdcBLL.RegisterRdcHost(host.Id, host.InstallationId, tokens.RefreshToken, request.PublicKeyPem, storagePath);
            Common.Log.Info($"RDC {request.Name} registered, installation {host.InstallationId}");

            return Task.FromResult(new RegistrationResponse(request.Id, tokens.AccessToken, tokens.RefreshToken));
        }

        /// <summary>New tokens for the collector's current refresh token (the last one issued to it); the
        /// old refresh token stops working.</summary>
        public async Task<RefreshTokenResponse> RefreshToken(RefreshTokenRequest request)
        {
            if (string.IsNullOrEmpty(request?.RefreshToken))
            {
                return null;
            }

            // Signed by this server, not expired, and a refresh token: its subject is the installation.
            var validation = await new JsonWebTokenHandler().ValidateTokenAsync(request.RefreshToken, new TokenValidationParameters
            {
                ValidIssuer = settings.Authority,
                ValidAudience = settings.Audience,
                IssuerSigningKey = RdcAuthenticationService.SigningKey(settings),
                RequireSignedTokens = true
            });
            var installationId = validation.IsValid ? validation.ClaimsIdentity.FindFirst(JwtRegisteredClaimNames.Sub)?.Value : null;
            var host = installationId == null ? null : rdcBLL.GetRdcHostByInstallationId(installationId);
            if (host == null || host.RdcRefreshToken != request.RefreshToken)
            {
                return null;
            }

            var tokens = authenticationService.CreateTokens(installationId);
            rdcBLL.RegisterRdcHost(host.Id, installationId, tokens.RefreshToken, host.RdcPublicKey, host.RdcFileStoragePath);
            return new RefreshTokenResponse(tokens.AccessToken, tokens.RefreshToken);
        }
    }
}
