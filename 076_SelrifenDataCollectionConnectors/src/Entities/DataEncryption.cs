/*
 * Two nullable flags, so a missing key gives null and can be told apart from false.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class DataEncryption
{
    [JsonProperty("software_encryption_enabled")]
    public bool? SoftwareEncryptionEnabled { get; set; }
    [JsonProperty("drive_protection_enabled")]
    public bool? DriveProtectionEnabled { get; set; }
}
