/*
 * Looks up a single DUS record on the application server over net.tcp, by host ID or by server ID,
 * and maps it to DUSDto. Each lookup opens and disposes its own client.
 */
using AppServerReference;
using Selrifen.WebApi.Services;

namespace Selrifen.WebApi.Modules.DUS;

public interface IDUSService
{
    Task<DUSDto?> GetByHostIdAsync(int hostId);
    Task<DUSDto?> GetByServerIdAsync(int serverId);
}

public class DUSService : IDUSService
{
    public async Task<DUSDto?> GetByHostIdAsync(int hostId)
    {
        using var client = AppServerClient.Create(
            ServerClient.EndpointConfiguration.NetTcpBinding_Server);
        var r = await client.GetDUSByHostIdAsync(hostId);
        // A null server result becomes null here, and the controller turns that into its not-found
        // response.
        return r.GetDUSByHostIdResult is null ? null : ToDto(r.GetDUSByHostIdResult);
    }

    public async Task<DUSDto?> GetByServerIdAsync(int serverId)
    {
        using var client = AppServerClient.Create(
            ServerClient.EndpointConfiguration.NetTcpBinding_Server);
        var r = await client.GetDUSByServerIdAsync(serverId);
        return r.GetDUSByServerIdResult is null ? null : ToDto(r.GetDUSByServerIdResult);
    }

    /// <summary>
    /// This is the same copy as in DUSRDCService, so a field added to DUSDto has to be mapped in
    /// both places.
    /// </summary>
    private static DUSDto ToDto(AppServerReference.DUS e) => new()
    {
        DUSName           = e.DUSName,
        DusStatus         = e.DusStatus,
        Id                = e.Id,
        InstallationId    = e.InstallationId,
        IsEnabled         = e.IsEnabled,
        IsMaster          = e.IsMaster,
        IsRdcHostnode     = e.IsRdcHostnode,
        Name              = e.Name,
        RdcFileStoragePath = e.RdcFileStoragePath,
        RdcPublicKey      = e.RdcPublicKey,
        RdcRefreshToken   = e.RdcRefreshToken,
        RdcSecret         = e.RdcSecret,
        Status            = e.Status,
        Version           = e.Version,
    };
}
