/*
 * Reads DCFU upgrade data from the application server: the latest RDC package, the full package
 * list, and the exchange status of each node. Each method opens a net.tcp client for one call and
 * maps the server's objects into the DTOs defined in DUS.cs.
 */
using AppServerReference;
using Selrifen.WebApi.Services;

namespace Selrifen.WebApi.Modules.DUS;

public interface IDcfuService
{
    Task<DcfuPackageDto?> GetLatestDcfuPackageAsync();
    Task<IEnumerable<DcfuPackageDto>> GetUpgradeListAsync();
    Task<IEnumerable<DcfuExchangePackageDto>> GetExchangePackagesListAsync();
}

public class DcfuService : IDcfuService
{
    public async Task<DcfuPackageDto?> GetLatestDcfuPackageAsync()
    {
        using var client = AppServerClient.Create(
            ServerClient.EndpointConfiguration.NetTcpBinding_Server);
        var r = await client.GetLatestDcfuRdcPackageAsync();
        // A null result means there is no package, which the controller reports as 204 No Content.
        return r.GetLatestDcfuRdcPackageResult is null ? null : MapPkg(r.GetLatestDcfuRdcPackageResult);
    }

    public async Task<IEnumerable<DcfuPackageDto>> GetUpgradeListAsync()
    {
        using var client = AppServerClient.Create(
            ServerClient.EndpointConfiguration.NetTcpBinding_Server);
        var r = await client.GetRdcUpgradePackageListAsync();
        // A null list is treated as empty, so callers get an empty sequence rather than null.
        // Select is deferred, so the mapping runs when the caller enumerates, over the array
        // already received.
        return (r.GetRdcUpgradePackageListResult ?? []).Select(MapPkg);
    }

    public async Task<IEnumerable<DcfuExchangePackageDto>> GetExchangePackagesListAsync()
    {
        using var client = AppServerClient.Create(
            ServerClient.EndpointConfiguration.NetTcpBinding_Server);
        var r = await client.GetDcfuExchangePackagesListAsync();
        // Exchange entries are mapped inline with the same null-as-empty rule as the package list.
        return (r.GetDcfuExchangePackagesListResult ?? []).Select(p => new DcfuExchangePackageDto
        {
            LastMessage   = p.LastMessage,
            PackageType   = p.PackageType,
            PackageVersion = p.PackageVersion,
            RdcFriendlyName = p.RdcFriendlyName,
            RdcName       = p.RdcName,
            Status        = p.Status,
            UpdateDate    = p.UpdateDate,
        });
    }

    /// <summary>
    /// Shared by the single-package and list calls so both produce the same DTO shape.
    /// </summary>
    private static DcfuPackageDto MapPkg(Package p) => new()
    {
        Available   = p.Available,
        Description = p.Description,
        EnumBuild   = p.EnumBuild,
        FilePath    = p.FilePath,
        PackageId   = p.PackageId,
        ProductId   = p.ProductId,
        Type        = p.Type,
    };
}
