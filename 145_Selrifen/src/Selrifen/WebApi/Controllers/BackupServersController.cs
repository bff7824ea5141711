/*
 * Exposes backup server listing and password-field updates as authenticated HTTP endpoints,
 * passing each request straight to the injected backup servers service. Both actions wrap the
 * service call in a try/catch that logs the exception and turns it into a problem response
 * carrying the exception message, so service errors reach the client as a response instead of
 * propagating. The update action also maps its two known lookup and validation exceptions to 400.
 */
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.Helpers.Exceptions;
using Selrifen.WebApi.IoC.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Selrifen.WebApi.Controllers
{
    /// <summary>
    /// [controller] resolves to the class name without the Controller suffix, giving the route
    /// v1/BackupServers; Authorize rejects requests lacking a valid token with 401 before any
    /// action runs.
    /// </summary>
    [Route("v1/[controller]")]
    [ApiController]
    [Authorize]
    public class BackupServersController : ControllerBase
    {
        private readonly ILogger<BackupServersController> _logger;
        private readonly IBackupServersService _backupServersService;

        public BackupServersController(ILogger<BackupServersController> logger, IBackupServersService backupServersService)
        {
            _logger = logger;
            _backupServersService = backupServersService;
        }

        /// <summary>
        /// Gets all backup servers.
        /// </summary>
        /// <response code="200">Returns the backup servers.</response>
        /// <response code="401">Invalid access token.</response>
        /// <response code="500">Internal error. The id was probably not found.</response>
        [HttpGet]
        public async Task<ActionResult<BaseApiResponse<BackupServerResponse[]>>> GetBackupServers(bool? showAllFields)
        {
            try
            {
                // A missing showAllFields query value is treated as false, so omitting the
                // parameter behaves exactly like passing false.
                var backupServers = new BaseApiResponse<BackupServerResponse[]>
                {
                    Values = await _backupServersService.GetBackupServers(showAllFields ?? false)
                };
                return backupServers;
            }
            catch (Exception ex)
            {
                var errorMessage = $"Error getting backup servers.";
                _logger.LogError(ex, errorMessage);
                // Problem produces a 500 problem-details response whose detail is the raw
                // exception message.
                return Problem(ex.Message);
            }
        }

        /// <summary>
        /// Updates backup servers.
        /// </summary>
        /// <response code="200">Password field correctly updated.</response>
        /// <response code="401">Invalid access token.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="500">Internal error.</response>
        [HttpPut("{id}")]
        public async Task<ActionResult> UpdatePasswordFields(int id, [FromBody] Dictionary<string, string> passwordFields)
        {
            try
            {
                // An empty JSON object gets 400 without calling the service; checking which keys
                // are acceptable is left to the service.
                if (passwordFields.Count == 0) 
                {
                    return BadRequest("No password field was passed.");
                }

                await _backupServersService.UpdatePasswordFields(id, passwordFields);
                return Ok();
            }
            catch (Exception ex)
            {
                // A missing server and an invalid field are treated as client errors: logged as
                // warnings and returned as 400 with the exception text, while any other failure is
                // logged as an error and returned as 500.
                if (ex is BackupServerNotFoundException || ex is InvalidPasswordFieldException)
                {
                    _logger.LogWarning(ex, ex.Message);
                    return BadRequest(ex.Message);
                }

                _logger.LogError(ex, "Error updating backup server.");
                return Problem(ex.Message);
            }
        }
    }
}
