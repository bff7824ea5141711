/*
 * Returns the managed zones under the authenticated route v1/Zones. Each call creates a fresh
 * correlation id, passes it to the zones service and echoes it in the response envelope, the same
 * value the saved report data endpoint requires together with a zoneId.
 */
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.Helpers.Exceptions;
using Selrifen.WebApi.IoC.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Selrifen.WebApi.Controllers
{
    [Route("v1/[controller]")]
    [ApiController]
    [Authorize]
    public class ZonesController : ControllerBase
    {
        private readonly IZonesService _zonesService;
        private readonly ILogger<ZonesController> _logger;

        public ZonesController(ILogger<ZonesController> logger, IZonesService zonesService)
        {
            _logger = logger;
            _zonesService = zonesService;
        }

        /// <summary>
        /// Gets the managed zones from the Application server.
        /// </summary>
        /// <response code="200">Returns the zones.</response>
        /// <response code="401">Invalid access token.</response>
        /// <response code="500">Internal error.</response>
        [HttpGet]
        public async Task<ActionResult<BaseApiResponse<ZonesResponse[]>>> GetZones()
        {
            try
            {
                // A new Guid is made on every request, so two zone listings never share a
                // correlation id.
                var correlationId = Guid.NewGuid();
                var zones = new BaseApiResponse<ZonesResponse[]>
                {
                    CorrelationId = correlationId,
                    Values = await _zonesService.GetZones(correlationId)
                };

                return zones;
            }
            catch (Exception ex)
            {
                var errorMessage = $"Error getting zones.";
                // Failures are logged as errors and returned as 500 with the exception message.
                _logger.LogError(ex, errorMessage);
                return Problem(ex.Message);
            }
        }
    }
}
