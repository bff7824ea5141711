using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

/// <summary>
/// The system instance's data under "content", holding the fields SystemQuery asks for.
/// </summary>
public class SystemContent
{
    [JsonProperty("name")]
    public string Name { get; set; }
    [JsonProperty("health")]
    public Health Health { get; set; }
    [JsonProperty("model")]
    public string Model { get; set; }
    [JsonProperty("serialNumber")]
    public string SerialNumber { get; set; }
    [JsonProperty("systemUUID")]
    public string SystemUUID { get; set; }
    [JsonProperty("licenseActivationKey")]
    public string LicenseActivationKey { get; set; }
    [JsonProperty("operationalStatus")]
    public List<int> OperationalStatus { get; set; }
}
