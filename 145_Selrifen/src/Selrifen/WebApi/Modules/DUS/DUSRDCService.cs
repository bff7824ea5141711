/*
 * Manages RDC configuration for DUS servers by calling the application server over its net.tcp
 * endpoint and translating between DUSDto and the server's DUS type. Each method opens its own
 * client, awaits one or two server operations, and disposes the client when it returns. Write
 * operations turn the server's EDBResult into an EDBResultDto and mark success only for
 * EDBResult.Success.
 */
using AppServerReference;
using Selrifen.WebApi.Modules.Shared.Models;
using Selrifen.WebApi.Services;

namespace Selrifen.WebApi.Modules.DUS;

public interface IDUSRDCService
{
    Task<DUSDto?> GetByIdAsync(int serverId);
    Task<EDBResultDto> AddDUSRDCAsync(DUSDto dto);
    Task<EDBResultDto> UpdateDUSRDCAsync(DUSDto dto);
    Task<EDBResultDto> ToggleRDCAsync(int serverId);
    /// <summary>
    /// Notifies all DUS nodes under the specified RDC hostnode that an RDC status
    /// change has occurred.
    /// </summary>
    Task<EDBResultDto> PushChangeRdcsStatusNotificationAsync(RdcStatusNotificationDto dto);
}

public class DUSRDCService : IDUSRDCService
{
    public async Task<DUSDto?> GetByIdAsync(int serverId)
    {
        // The client lives only for this call, because the using declaration disposes it when the
        // method returns after the await completes.
        using var client = AppServerClient.Create(
            ServerClient.EndpointConfiguration.NetTcpBinding_Server);
        var r = await client.GetDUSByServerIdAsync(serverId);
        return r.GetDUSByServerIdResult is null ? null : ToDto(r.GetDUSByServerIdResult);
    }

    public async Task<EDBResultDto> AddDUSRDCAsync(DUSDto dto)
    {
        using var client = AppServerClient.Create(
            ServerClient.EndpointConfiguration.NetTcpBinding_Server);
        var r = await client.AddDUSRDCAsync(ToEntity(dto));
        // Message carries the enum name, so a failure reports which EDBResult came back and a
        // success reports the Success name itself.
        return new EDBResultDto { Success = r.AddDUSRDCResult == EDBResult.Success, Message = r.AddDUSRDCResult.ToString() };
    }

    public async Task<EDBResultDto> UpdateDUSRDCAsync(DUSDto dto)
    {
        using var client = AppServerClient.Create(
            ServerClient.EndpointConfiguration.NetTcpBinding_Server);
        var r = await client.UpdateDUSRDCAsync(ToEntity(dto));
        return new EDBResultDto { Success = r.UpdateDUSRDCResult == EDBResult.Success, Message = r.UpdateDUSRDCResult.ToString() };
    }

    public async Task<EDBResultDto> ToggleRDCAsync(int serverId)
    {
        using var client = AppServerClient.Create(
            ServerClient.EndpointConfiguration.NetTcpBinding_Server);
        // The server's DUS/RDC is switched to the opposite of its current state.
        var dus = (await client.GetDUSByServerIdAsync(serverId)).GetDUSByServerIdResult;
        // Toggling takes two round trips: the current record is read first, then its IsEnabled is
        // negated and sent with a one-element ID list, e.g. an enabled DUS with Id 7 gives (false,
        // [7]).
        var r = await client.ToggleDUSRDCAsync(!dus.IsEnabled, [dus.Id]);
        return new EDBResultDto { Success = r.ToggleDUSRDCResult == EDBResult.Success, Message = r.ToggleDUSRDCResult.ToString() };
    }

    public async Task<EDBResultDto> PushChangeRdcsStatusNotificationAsync(RdcStatusNotificationDto dto)
    {
        using var client = AppServerClient.Create(
            ServerClient.EndpointConfiguration.NetTcpBinding_Server);
        var r = await client.PushChangeRdcsStatusNotificationAsync(
            dto.DestinationHostNodeId, dto.RemoteDcsOperation, dto.UserSid);
        // Only Success is set here, so Message stays at its default.
        return new EDBResultDto { Success = r.PushChangeRdcsStatusNotificationResult == EDBResult.Success };
    }

    /// <summary>
    /// Field-for-field copy from the server type into the DTO returned by GetByIdAsync.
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

    /// <summary>
    /// The Specified flags are set to true so the XML serializer writes those members even when
    /// they hold default values, such as an Id of 0 or a false flag. Null DTO flags are sent as
    /// false, e.g. IsMaster = null becomes IsMaster = false.
    /// </summary>
    private static AppServerReference.DUS ToEntity(DUSDto d) => new()
    {
        DUSName           = d.DUSName,
        DusStatus         = d.DusStatus,
        Id                = d.Id,
        IdSpecified       = true,
        InstallationId    = d.InstallationId,
        IsEnabled         = d.IsEnabled ?? false,
        IsEnabledSpecified = true,
        IsMaster          = d.IsMaster  ?? false,
        IsMasterSpecified = true,
        IsRdcHostnode     = d.IsRdcHostnode ?? false,
        IsRdcHostnodeSpecified = true,
        Name              = d.Name,
        RdcFileStoragePath = d.RdcFileStoragePath,
        RdcPublicKey      = d.RdcPublicKey,
        RdcRefreshToken   = d.RdcRefreshToken,
        RdcSecret         = d.RdcSecret,
        Status            = d.Status,
        Version           = d.Version,
    };
}
