using AppServerReference;
using Microsoft.AspNetCore.Mvc;

namespace Selrifen.WebApi.Modules.Shared.Models;

/// <summary>Outcome of an application server write, as the DUS module returns it.</summary>
public class EDBResultDto
{
    public bool Success { get; set; }
    public string? Message { get; set; }
    public string? Details { get; set; }
}

/// <summary>Body of POST api/dus-rdc/rdc-status-notification.</summary>
public class RdcStatusNotificationDto
{
    public int DestinationHostNodeId { get; set; }
    public ERemoteDcsActionType RemoteDcsOperation { get; set; }
    public string? UserSid { get; set; }
}

/// <summary>A 200 reply that says whether the lookup succeeded, with a message and the data.</summary>
public class ResultResponse : ObjectResult
{
    public ResultResponse(bool success, string message, object? data)
        : base(new { success, message, data })
    {
    }
}

/// <summary>Base of the DUS module's REST controllers.</summary>
public abstract class RestController : ControllerBase
{
}
