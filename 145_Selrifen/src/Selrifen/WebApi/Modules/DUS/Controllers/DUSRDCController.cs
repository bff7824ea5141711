using Selrifen.WebApi.Modules.DUS;
using Selrifen.WebApi.Modules.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Selrifen.WebApi.Modules.DUS.Controllers;

/// <summary>
/// Endpoints for DUS RDC configuration.
/// </summary>
[ApiController]
[Authorize]
[Route("api/dus-rdc")]
[Produces("application/json")]
public class DUSRDCController : RestController
{
    private readonly IDUSRDCService _service;

    public DUSRDCController() =>
        _service = new DUSRDCService();

    /// <summary>Get RDC configuration for a specific DUS server by its server ID.</summary>
    [HttpGet("{serverId:int}")]
    [ProducesResponseType(typeof(DUSDto), 200)]
    [ProducesResponseType(404)]
    public async Task<IActionResult> GetById(int serverId)
    {
        var r = await _service.GetByIdAsync(serverId);
        return r is not null ? Ok(r) : NotFound();
    }

    /// <summary>Create a new RDC configuration for a DUS server.</summary>
    [HttpPost]
    [ProducesResponseType(typeof(EDBResultDto), 200)]
    public async Task<IActionResult> Add([FromBody] DUSDto dto)
    {
        var r = await _service.AddDUSRDCAsync(dto);
        return Ok(r);
    }

    /// <summary>Update the RDC configuration for a DUS server.</summary>
    [HttpPut]
    [ProducesResponseType(typeof(EDBResultDto), 200)]
    public async Task<IActionResult> Update([FromBody] DUSDto dto)
    {
        var r = await _service.UpdateDUSRDCAsync(dto);
        return Ok(r);
    }

    /// <summary>Toggle the enabled/disabled state of the RDC for a DUS server.</summary>
    [HttpPatch("{serverId:int}/toggle")]
    [ProducesResponseType(typeof(EDBResultDto), 200)]
    public async Task<IActionResult> Toggle(int serverId)
    {
        var r = await _service.ToggleRDCAsync(serverId);
        return Ok(r);
    }

    /// <summary>
    /// Notify all DUS nodes under the specified RDC hostnode that an RDC status
    /// change has occurred.
    /// </summary>
    [HttpPost("rdc-status-notification")]
    [ProducesResponseType(typeof(EDBResultDto), 200)]
    public async Task<IActionResult> PushRdcStatusNotification(
        [FromBody] RdcStatusNotificationDto dto)
    {
        var r = await _service.PushChangeRdcsStatusNotificationAsync(dto);
        return Ok(r);
    }
}
