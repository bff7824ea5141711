/*
 * Error message and code reported with a transfer, both kept as strings.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Snapmirror.Transfers;

public class TransferErrorInfo
{
    [JsonProperty("message")]
    public string Message { get; set; }

    [JsonProperty("code")]
    public string Code { get; set; }
}
