/*
 * Lists saved reports and returns a saved report's data through authenticated endpoints under
 * v1/SavedReports. The data action validates its query parameters in pairs before touching the
 * service, then picks one of two service paths: a chunked path handed the HTTP Response object
 * when chunkSizeInHours is supplied and non-negative, or a paged path driven by nextToken and
 * pageSize otherwise. A nextToken the service cannot find surfaces as SearchTokenNotFoundException
 * and becomes 400; any other failure is logged with the report id and becomes 500.
 */
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.Helpers;
using Selrifen.WebApi.Helpers.Exceptions;
using Selrifen.WebApi.IoC.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Serilog;

namespace Selrifen.WebApi.Controllers
{
    [Route("v1/[controller]")]
    [ApiController]
    [Authorize]
    public class SavedReportsController : ControllerBase
    {
        private readonly ILogger<SavedReportsController> _logger;
        private readonly ISavedReportsService _savedReportsService;

        public SavedReportsController(ILogger<SavedReportsController> logger, ISavedReportsService savedReportsService)
        {
            _logger = logger;
            _savedReportsService = savedReportsService;
        }

        /// <summary>
        /// Gets all saved reports available.
        /// </summary>
        /// <response code="200">Returns the saved reports.</response>
        /// <response code="401">Invalid access token.</response>
        /// <response code="500">Internal error.</response>
        [HttpGet]
        public async Task<ActionResult<BaseApiResponse<SavedReportResponse[]>>> GetSavedReports()
        {
            try
            {
                // The listed reports are returned inside the shared envelope's Values.
                var savedReports = new BaseApiResponse<SavedReportResponse[]>
                {
                    Values = await _savedReportsService.GetSavedReports()
                };
                return savedReports;
            }
            catch (Exception ex)
            {
                var errorMessage = $"Error getting saved reports.";
                _logger.LogError(ex, errorMessage);
                return Problem(ex.Message);
            }
        }

        /// <summary>
        /// Gets data from a given report id.
        /// Could return 200 OK but someamount of errors inside the errorsOnFetchData array.
        /// Uses the first token until the last one is returned.
        /// This endpoint is case insensitive.
        /// </summary>
        /// <response code="200">Returns the saved reports.</response>
        /// <response code="401">Invalid access token.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="500">Internal error.</response>
        [HttpGet("{savedReportGuid}")]
        public async Task<ActionResult<SavedReportDataResponse>> GetSavedReportData(
            CancellationToken ct,
            Guid savedReportGuid,
            Guid? correlationId,
            string? zoneId,
            Guid? nextToken,
            int? pageSize,
            int? chunkSizeInHours,
            DateTime? fromDateTime,
            DateTime? toDateTime,
            [FromQuery] int[] backupClientIds,
            [FromQuery] string[] backupClientNames
            )
        {
            // Logged before validation, so rejected requests still leave their inputs in the log;
            // the paging, chunk and date parameters are not included.
            _logger.LogDebug("Query string parameters: id = {savedReportGuid} # correlationId = {correlationId} # zoneId = {zoneId} # clientIds = {backupClientIds} # backupClientNames {backupClientNames}",
                savedReportGuid, correlationId, zoneId, backupClientIds, backupClientNames);

            try
            {
                // correlationId and zoneId must be given together or not at all; a whitespace-only
                // zoneId counts as missing, so a correlationId with zoneId " " is rejected.
                if ((correlationId != null && string.IsNullOrWhiteSpace(zoneId)) || (correlationId == null && !string.IsNullOrWhiteSpace(zoneId)))
                {
                    var errorMessage = "Zone parameters correlationId and zoneId must have value.";
                    _logger.LogWarning(errorMessage);
                    return BadRequest(errorMessage);
                }

                // The date range likewise needs both ends or neither.
                if ((fromDateTime != null && toDateTime == null) || (fromDateTime == null && toDateTime != null))
                {
                    var errorMessage = "Date range parameters fromDateTime and toDateTime must have value.";
                    _logger.LogWarning(errorMessage);
                    return BadRequest(errorMessage);
                }

                // Equal from and to values pass; only a start later than the end is refused.
                if (fromDateTime != null && toDateTime != null && fromDateTime > toDateTime)
                {
                    var errorMessage = "Invalid date range. fromDateTime must be less than toDateTime.";
                    _logger.LogWarning(errorMessage);
                    return BadRequest(errorMessage);
                }

                // A chunk size of 0 or more selects the chunked path, which also receives the
                // cancellation token and Response, so it can write to the response itself;
                // nextToken and pageSize are not passed on this path. A negative value such as -1
                // falls through to the paged path as if omitted.
                if (chunkSizeInHours != null && chunkSizeInHours >= 0)
                {
                    return await _savedReportsService.GetSavedReportBigData(Response, (int)chunkSizeInHours, savedReportGuid, correlationId, ct, zoneId, fromDateTime, toDateTime, backupClientIds, backupClientNames);
                }

                // Paged path: nextToken and pageSize are passed as given, nulls included, and the
                // cancellation token is not passed.
                var savedReport = await _savedReportsService.
                            GetSavedReportData(savedReportGuid,
                                               correlationId, zoneId, nextToken, pageSize, fromDateTime, toDateTime,
                                               backupClientIds, backupClientNames);

                return savedReport;
            }
            catch (SearchTokenNotFoundException ex)
            {
                // Caught before the general handler so an unknown paging token is answered as a
                // client error (400) rather than a 500.
                _logger.LogWarning(ex, "Error geting nextToken from cache. nextToken: {nextToken}", nextToken);
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error geting saved report data. Id: {id}", savedReportGuid);
                return Problem(ex.Message);
            }
        }
    }
}
