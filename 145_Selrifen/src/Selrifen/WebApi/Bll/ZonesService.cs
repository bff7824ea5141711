using AppServerReference;
using Microsoft.Extensions.Caching.Memory;
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.Helpers.Constants;
using Selrifen.WebApi.Helpers.Extensions;
using Selrifen.WebApi.IoC.Repositories;
using Selrifen.WebApi.IoC.Services;
using Zone = Selrifen.WebApi.Dto.Zone;

namespace Selrifen.WebApi.Bll;

/// <summary>
/// Zones come from the zones administration report. Each list is kept under the correlation id it was
/// returned with, so a saved report can be asked for all of those zones or for one zone id.
/// </summary>
public class ZonesService(IMemoryCache cache, IReportsRepository reportsRepository) : IZonesService
{
    private readonly IMemoryCache _cache = cache;
    private readonly IReportsRepository _reportsRepository = reportsRepository;

    public async Task<ZonesResponse[]> GetZones(Guid correlationId)
    {
        var data = await _reportsRepository.GetReportData(Constants.ZONES_ADMIN_REPORT_GUID, []);
        var zones = data.DataSet.ToDataSet().Tables.Cast<System.Data.DataTable>().FirstOrDefault()?.Rows
            .Cast<System.Data.DataRow>().Select(Zone.ConvertFromDataRow).ToArray() ?? [];

        _cache.Set(correlationId, zones, TimeSpan.FromHours(2));

        return [.. zones.Select(z => new ZonesResponse { ZoneName = z.fqzonename, ZoneId = z.zone_id.ToString() })];
    }

    public Task<ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e> BuildZonesCriteria(Guid? zoneCorrelationId, string zoneId)
    {
        object[]? zoneIds = null;
        if (!string.IsNullOrEmpty(zoneId))
            zoneIds = [int.Parse(zoneId)];
        else if (zoneCorrelationId.HasValue && _cache.TryGetValue(zoneCorrelationId.Value, out Zone[]? zones))
            zoneIds = [.. zones!.Select(z => (object)z.zone_id)];

        return Task.FromResult(zoneIds == null ? null! : new ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e
        {
            Key = "Zones",
            Value = new QueryCriteriaItem { Name = "Zones", Qualifier = "", Values = zoneIds }
        });
    }
}
