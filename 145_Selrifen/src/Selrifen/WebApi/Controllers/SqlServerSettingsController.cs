/*
 * Serves SQL Server settings and a password-only update as authenticated endpoints under
 * v1/SqlServerSettings, delegating both to the injected settings service. The update accepts only
 * a body made of exactly one password key, and every exception from either action is logged and
 * returned as a 500 problem response with the exception message.
 */
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.IoC.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Serilog;

namespace Selrifen.WebApi.Controllers
{
    [Route("v1/[controller]")]
    [ApiController]
    [Authorize]
    public class SqlServerSettingsController : ControllerBase
    {
        private ISqlServerSettingsService _sqlServerSettingsService;
        private readonly ILogger<SqlServerSettingsController> _logger;

        public SqlServerSettingsController(ILogger<SqlServerSettingsController> logger, ISqlServerSettingsService sqlServerSettingsService)
        {
            _sqlServerSettingsService = sqlServerSettingsService;
            _logger = logger;
        }

        /// <summary>
        /// Gets Sql Server settings.
        /// </summary>
        /// <response code="200">Valid response.</response>
        /// <response code="401">Invalid access token.</response>
        /// <response code="500">Internal server error.</response>
        [HttpGet]
        public async Task<ActionResult<BaseApiResponse<SqlServerSettingsResponse>>> GetSqlServerSettings()
        {
            try
            {
                // The settings are wrapped in the shared envelope under Values; no correlation id
                // is set.
                var sqlServerResponse = new BaseApiResponse<SqlServerSettingsResponse>
                {
                    Values = await _sqlServerSettingsService.GetSqlServerSettings()
                };
                return sqlServerResponse;
            }
            catch (Exception ex)
            {
                var errorMessage = $"Error getting Sql Server settings.";
                _logger.LogError(ex, errorMessage);
                return Problem(ex.Message);
            }
        }

        /// <summary>
        /// Updates Sql Server settings.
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
                // Exactly one key, spelled password in lower case under the default comparer, is
                // accepted; for example {"password":"p"} reaches the service, while {} or a body
                // with a second key returns 400.
                if (passwordField.Count == 1 && passwordField.ContainsKey("password"))
                {
                    // Only the password value is forwarded; the other connection settings are not
                    // part of this request.
                    await _sqlServerSettingsService.UpdateSqlServerPassword(passwordField["password"]);
                    return Ok();
                }

                return BadRequest("No valid password field was passed.");
            }
            catch (Exception ex)
            {
                // No exception type is singled out here, so any failure from the service call
                // becomes a 500.
                _logger.LogError(ex, "Error updateing Sql Server password.");
                return Problem(ex.Message);
            }
        }
    }
}
