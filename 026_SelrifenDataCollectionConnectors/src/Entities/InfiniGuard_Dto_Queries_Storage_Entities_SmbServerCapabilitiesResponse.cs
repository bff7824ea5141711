/*
 * Maps the SMB server capabilities reply through ApiListEnvelope into one SmbServerCapability per
 * entry. Each entry has a nullable tenant id, a protocol range, signing and encryption settings,
 * and lease settings.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities
{
    /// <summary>
    /// Response type for SMB server capabilities
    /// Documents SMB protocol, signing, encryption settings per tenant
    /// </summary>
    public sealed class SmbServerCapabilitiesResponse : ApiListEnvelope<SmbServerCapability>;

    public sealed class SmbServerCapability
    {
        [JsonProperty("tenant_id")]
        public int? TenantId { get; set; }

        /// <summary>
        /// Protocol bounds, signing and encryption are kept as text, and no enum mapping happens
        /// here.
        /// </summary>
        [JsonProperty("min_smb_protocol")]
        public string MinSmbProtocol { get; set; }

        [JsonProperty("max_smb_protocol")]
        public string MaxSmbProtocol { get; set; }

        [JsonProperty("smb_signing")]
        public string SmbSigning { get; set; }

        [JsonProperty("smb_encryption")]
        public string SmbEncryption { get; set; }

        [JsonProperty("smb_leases_enable")]
        public bool? SmbLeasesEnable { get; set; }

        /// <summary>
        /// This is a nullable int, and this code does not fix its unit.
        /// </summary>
        [JsonProperty("smb_lease_break_timeout")]
        public int? SmbLeaseBreakTimeout { get; set; }
    }
}
