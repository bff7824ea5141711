/*
 * Issues access tokens from client credentials posted as form fields under v1/Token. It carries no
 * Authorize attribute, so callers can reach it before they hold a token for the other controllers.
 * Missing credentials, licence failures and failed authentication all return 400, while unexpected
 * errors return 500.
 */
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.Helpers.Exceptions;
using Selrifen.WebApi.IoC.Services;
using Microsoft.AspNetCore.Mvc;
using Serilog;
using System.Threading.Tasks;

namespace Selrifen.WebApi.Controllers
{
    [Route("v1/[controller]")]
    [ApiController]
    public class TokenController : ControllerBase
    {
        private readonly ILogger<TokenController> _logger;
        private readonly ITokenService _tokenService;

        public TokenController(ILogger<TokenController> logger, ITokenService tokenService)
        {
            _logger = logger;
            _tokenService = tokenService;
        }

        /// <summary>
        /// CreateAccessToken.
        /// </summary>
        /// <response code="200">Returns the access token.</response>
        /// <response code="400">Bad request.</response>
        [HttpPost]
        public async Task<ActionResult<TokenResponse>> Authenticate([FromForm] TokenRequest tokenRequest)
        {
            try
            {
                // The null-conditional access covers a null bound model; a client_id or
                // client_secret that is empty or whitespace is refused before the token service is
                // called.
                if (string.IsNullOrWhiteSpace(tokenRequest?.client_id) || string.IsNullOrWhiteSpace(tokenRequest?.client_secret))
                {
                    return BadRequest("Invalid parameters.");
                }

                // The generated token is returned to the caller as access_token in the response
                // body.
                var token = new TokenResponse
                {
                    access_token = await _tokenService.GenerateToken(tokenRequest),
                };

                return token;
            }
            catch (NotLicensedException ex)
            {
                // Licence and authentication failures are both client errors: logged as warnings
                // and returned as 400 with the exception message.
                _logger.LogWarning(ex, "Error validating Selrifen License");
                return BadRequest(ex.Message);
            }
            catch (AuthenticationNotSuccessfulException ex)
            {
                // The client id is included in the log so failed attempts can be traced to the
                // caller.
                _logger.LogWarning(ex, "Error authenticating client: {clientId}", tokenRequest.client_id);
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unknown error: {clientId}", tokenRequest.client_id);
                return Problem(ex.Message);
            }
        }
    }
}
