/*
 * Serves the email settings and a password-only update as authenticated endpoints under
 * v1/EmailSettings, delegating both to the injected email settings service. Each action logs any
 * exception at error level and answers with a 500 problem response containing the exception
 * message.
 */
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.IoC.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Selrifen.WebApi.Controllers
{
    [Route("v1/[controller]")]
    [ApiController]
    [Authorize]
    public class EmailSettingsController : ControllerBase
    {
        private IEmailSettingsService _emailSettingsService;
        private readonly ILogger<EmailSettingsController> _logger;

        public EmailSettingsController(ILogger<EmailSettingsController> logger, IEmailSettingsService emailSettingsService)
        {
            _emailSettingsService = emailSettingsService;
            _logger = logger;
        }

        /// <summary>
        /// Gets email settings.
        /// </summary>
        /// <response code="200">Valid response.</response>
        /// <response code="401">Invalid access token.</response>
        /// <response code="500">Internal server error.</response>
        [HttpGet]
        public async Task<ActionResult<BaseApiResponse<EmailSettingsResponse>>> GetEmailSettings()
        {
            try
            {
                // The settings object is wrapped in the shared response envelope under Values.
                var backupServers = new BaseApiResponse<EmailSettingsResponse>
                {
                    Values = await _emailSettingsService.GetEmailSettings()
                };
                return backupServers;
            }
            catch (Exception ex)
            {
                const string errorMessage = "Error getting email settings.";
                _logger.LogError(ex, errorMessage);
                return Problem(ex.Message);
            }
        }

        /// <summary>
        /// Updates the email password.
        /// </summary>
        /// <response code="200">Password field correctly updated.</response>
        /// <response code="401">Invalid access token.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="500">Internal error.</response>
        [HttpPut]
        public async Task<ActionResult> UpdatePassword([FromBody] Dictionary<string, string> passwordField)
        {
            try
            {
                // The body must hold exactly one key named password, matched with the dictionary's
                // default case-sensitive comparer; for example {"password":"x"} is accepted, while
                // {"Password":"x"} or {"password":"x","user":"y"} falls through to 400.
                if (passwordField.Count == 1 && passwordField.ContainsKey("password"))
                {
                    await _emailSettingsService.UpdateEmailPassword(passwordField["password"]);
                    return Ok();
                }

                // Reached for empty bodies, extra keys or a differently named key; the service is
                // never called in these cases.
                return BadRequest("No valid password field was passed.");
            }
            catch (Exception ex)
            {
                // Unlike the backup server update, no exception type is mapped to 400 here, so
                // every service failure becomes a 500.
                _logger.LogError(ex, "Error updateing email password.");
                return Problem(ex.Message);
            }
        }
    }
}
