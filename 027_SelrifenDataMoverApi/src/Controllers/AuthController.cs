using Selrifen.DataMover.Api.Services.Contracts;
using Selrifen.DataMover.Api.Services.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Selrifen.DataMover.Api.Controllers
{
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class AuthController : ControllerBase
    {
        private readonly IRegistrationService registrationService;

        public AuthController(IRegistrationService registrationService)
        {
            this.registrationService = registrationService;
        }

        [HttpPost("register")]
        [ProducesResponseType(200, Type = typeof(RegistrationResponse))]
        [ProducesResponseType(401)]
        public async Task<IActionResult> Register([FromBody] RegistrationRequest request)
        {
            var response = await this.registrationService.Register(request);

            if (response is null)
            {
                return Unauthorized();
            }

            return Ok(response);
        }

        [HttpPost("refresh")]
        [ProducesResponseType(200, Type = typeof(RefreshTokenResponse))]
        [ProducesResponseType(401)]
        public async Task<IActionResult> RefreshToken([FromBody] RefreshTokenRequest request)
        {
            var response = await this.registrationService.RefreshToken(request);

            if (response is null)
            {
                return Unauthorized();
            }

            return Ok(response);
        }
    }
}
