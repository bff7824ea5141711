/*
 * Declares how saved reports are listed and how their data is fetched, either as one response
 * object or through a method that also receives the HttpResponse.
 */
using Selrifen.WebApi.Dto;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.WebApi.IoC.Services
{
    public interface ISavedReportsService
    {
        Task<SavedReportResponse[]> GetSavedReports ();
        /// <summary>
        /// Every parameter except the report GUID defaults to null, so callers name only the
        /// filters they need.
        /// </summary>
        Task<SavedReportDataResponse>      GetSavedReportData(Guid savedReportGuid, Guid? correlationId = null, string zoneId = null, Guid? nextToken = null, int? pageSize = null, DateTime? fromDateTime = null, DateTime? toDateTime = null, int[] backupClientIds     = null, string[] backupClientNames   = null);
        /// <summary>
        /// Receives the HttpResponse, a chunk size in hours and a CancellationToken, and returns an
        /// ActionResult instead of a bare response object.
        /// </summary>
        Task<ActionResult<SavedReportDataResponse>> GetSavedReportBigData(HttpResponse httpResponse, int chunkSizeInHours, Guid savedReportGuid, Guid? zoneCorrelationId, CancellationToken ct, string zoneId = null, DateTime? fromDateTime = null, DateTime? toDateTime = null, int[] backupClientIds = null, string[] backupClientNames = null);
    }
}
