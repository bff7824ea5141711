/*
 * Two flags for whether drive protection and software encryption are enabled; an absent key reads
 * as false.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Aggregates;

public class DataEncryption
{
    [JsonProperty("drive_protection_enabled")]
    public bool DriveProtectionEnabled { get; set; }

    [JsonProperty("software_encryption_enabled")]
    public bool SoftwareEncryptionEnabled { get; set; }
}
