using Selrifen.WebApi.Modules.DUS;
using Selrifen.WebApi.Modules.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Selrifen.WebApi.Modules.DUS.Controllers;

/// <summary>
/// DCFU — manages RDC upgrade packages and tracks
/// which DUS nodes have received them.
/// </summary>
[ApiController]
[Authorize]
[Route("api/dcfu")]
[Produces("application/json")]
public class DcfuController : RestController
{
    private readonly IDcfuService _service;

    public DcfuController() =>
        _service = new DcfuService();

    /// <summary>Get the latest available DCFU RDC package.</summary>
    [HttpGet("latest-package")]
    [ProducesResponseType(typeof(DcfuPackageDto), 200)]
    [ProducesResponseType(204)]
    public async Task<IActionResult> GetLatestPackage()
    {
        var r = await _service.GetLatestDcfuPackageAsync();
        return r is not null ? Ok(r) : NoContent();
    }

    /// <summary>Get the full list of available RDC upgrade packages.</summary>
    [HttpGet("packages")]
    [ProducesResponseType(typeof(IEnumerable<DcfuPackageDto>), 200)]
    public async Task<IActionResult> GetUpgradeList()
    {
        var r = await _service.GetUpgradeListAsync();
        return Ok(r);
    }

    /// <summary>Get the status of every DUS node that has received an RDC upgrade package.</summary>
    [HttpGet("exchange-packages")]
    [ProducesResponseType(typeof(IEnumerable<DcfuExchangePackageDto>), 200)]
    public async Task<IActionResult> GetExchangePackagesList()
    {
        var r = await _service.GetExchangePackagesListAsync();
        return Ok(r);
    }
}
