/*
 * Handles installation registration and exchanges refresh requests for new tokens, both
 * asynchronously.
 */
using Selrifen.DataMover.Api.Services.Models;

namespace Selrifen.DataMover.Api.Services.Contracts
{
    public interface IRegistrationService
    {
        Task<RegistrationResponse> Register(RegistrationRequest request);
        Task<RefreshTokenResponse> RefreshToken(RefreshTokenRequest request);
    }
}
