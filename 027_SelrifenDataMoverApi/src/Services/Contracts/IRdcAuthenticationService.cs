/*
 * Issues a token response for a given installation id.
 */
using Selrifen.DataMover.Api.Services.Models;

namespace Selrifen.DataMover.Api.Services.Contracts
{
    public interface IRdcAuthenticationService
    {
        CreateTokenResponse CreateTokens(string installationId);
    }
}
