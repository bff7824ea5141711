/*
 * Read-only HTTP endpoints for authenticated callers that look up a DUS record through
 * IDUSService, either by host ID or by server ID.
 */
using Selrifen.WebApi.Modules.DUS;
using Selrifen.WebApi.Modules.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Serilog;

namespace Selrifen.WebApi.Modules.DUS.Controllers;

[ApiController]
[Authorize]
[Route("api/dus")]
[Produces("application/json")]
public class DUSController : RestController
{
    private readonly IDUSService _service;

    /// <summary>
    /// The service is created directly rather than injected, so each controller instance gets its
    /// own DUSService.
    /// </summary>
    public DUSController() =>
        _service = new DUSService();

    /// <summary>Get the DUS for a host ID.</summary>
    [Obsolete]
    [HttpGet("get-dus-by-host-id/{hostId:int}")]
    public async Task<IActionResult> GetDUSByHostId(int hostId)
    {
        var r = await _service.GetByHostIdAsync(hostId);
        // A missing DUS is wrapped in ResultResponse with false and "DUS not found" instead of
        // getting an HTTP error status.
        return r is not null
            ? new ResultResponse(true, "", r)
            : new ResultResponse(false, "DUS not found", null);
    }

    /// <summary>Get a single DUS by its server ID.</summary>
    [HttpGet("server/{serverId:int}")]
    [ProducesResponseType(typeof(DUSDto), 200)]
    [ProducesResponseType(404)]
    public async Task<IActionResult> GetByServerId(int serverId)
    {
        var r = await _service.GetByServerIdAsync(serverId);
        // Unlike the obsolete route, a missing DUS here maps to a 404 with no body.
        return r is not null ? Ok(r) : NotFound();
    }
}
