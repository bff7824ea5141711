/*
 * Exposes file and package operations for the calling installation, over versioned routes guarded
 * by the default JWT policy. Every action first reads the installationid claim from the token. It
 * returns 401 if the claim is missing and otherwise passes the id to IFileService, so callers only
 * reach data under their own installation id. A null or false result from the service becomes 404.
 * Results that are already FileStreamResults are returned as they are.
 */
using Selrifen.DataMover.Api.Authentication;
using Selrifen.DataMover.Api.Services.Contracts;
using Selrifen.DataMover.Api.Services.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Selrifen.DataMover.Api.Controllers
{
    /// <summary>
    /// For example, the list action answers at api/v1/Files/list when the version segment is 1.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiController]
    [Authorize]
    public class FilesController : ControllerBase
    {
        private readonly IFileService fileService;

        public FilesController(IFileService fileService)
        {
            this.fileService = fileService;
        }

        [HttpGet("list")]
        [ProducesResponseType(200, Type = typeof(FileListResponse))]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        public async Task<IActionResult> List()
        {
            // This check backs up the default policy, which already demands the claim. It protects
            // the service from a null id if that policy changes.
            var installationId = User.FindFirst(RdcAuthenticationConsts.RdcInstallationId)?.Value;

            if (installationId == null)
            {
                return Unauthorized();
            }

            // The response is wrapped in Ok even when the list is empty, so an empty installation
            // gets 200, not 404.
            var response = await this.fileService.GetFileList(installationId);

            return Ok(response);

        }

        [HttpGet("{id}")]

        [ProducesResponseType(200, Type = typeof(FileStreamResult))]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        public IActionResult GetFile([FromRoute] string id)
        {

            var installationId = User.FindFirst(RdcAuthenticationConsts.RdcInstallationId)?.Value;

            if (installationId == null)
            {
                return Unauthorized();
            }

            // FetchFile is synchronous and returns null for an unknown id, which becomes 404
            // below.
            var result = this.fileService.FetchFile(installationId, id);

            if (result is null)
            {
                return NotFound();
            }

            return result;
        }

        [HttpDelete("{id}")]

        [ProducesResponseType(200, Type = typeof(FileStreamResult))]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        public async Task<IActionResult> DeleteFile([FromRoute] string id)
        {

            var installationId = User.FindFirst(RdcAuthenticationConsts.RdcInstallationId)?.Value;

            if (installationId == null)
            {
                return Unauthorized();
            }

            // False from the service, for example when the id is unknown, is reported as 404. On
            // success, 200 is returned with no body.
            var success = await this.fileService.DeleteFile(installationId, id);

            if (!success)
            {
                return NotFound();
            }

            return Ok();
        }

        /// <summary>
        /// The id is bound as an int, so a non-numeric segment fails model binding and
        /// [ApiController] answers 400 before this action runs.
        /// </summary>
        [HttpGet("packages/{id}")]

        [ProducesResponseType(200, Type = typeof(FileStreamResult))]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        public IActionResult GetPackage([FromRoute] int id)
        {

            var installationId = User.FindFirst(RdcAuthenticationConsts.RdcInstallationId)?.Value;

            if (installationId == null)
            {
                return Unauthorized();
            }

            var result = this.fileService.FetchPackageFile(installationId, id);

            if (result is null)
            {
                return NotFound();
            }

            return result;
        }

        /// <summary>
        /// The literal "packages" segment takes precedence over the "{id}" template, so GET
        /// .../Files/packages reaches this action and not GetFile with the id "packages".
        /// </summary>
        [HttpGet("packages")]

        [ProducesResponseType(200, Type = typeof(PackageListResponse))]
        [ProducesResponseType(401)]
        [ProducesResponseType(403)]
        [ProducesResponseType(404)]
        public IActionResult GetPackageList()
        {
            var installationId = User.FindFirst(RdcAuthenticationConsts.RdcInstallationId)?.Value;

            if (installationId == null)
            {
                return Unauthorized();
            }

            var response = this.fileService.GetPackagesList(installationId);

            return Ok(response);
        }
    }
}
