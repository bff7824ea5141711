/*
 * Maps the configuration reply into three sections, general, infiniguard and infinisafe, each a
 * small class. InfinisafeConfigResponse reuses the infinisafe section as the whole payload of a
 * separate envelope.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities
{
    /// <summary>
    /// Response type for the Infiniguard configuration, holding the general,
    /// infiniguard and infinisafe settings.
    /// </summary>
    public sealed class InfiniguardConfigResponse : ApiEnvelope<InfiniguardConfigResult>;

    public sealed class InfiniguardConfigResult
    {
        [JsonProperty("general")]
        public InfiniguardGeneralConfig General { get; set; }

        [JsonProperty("infiniguard")]
        public InfiniguardSpecificConfig Infiniguard { get; set; }

        [JsonProperty("infinisafe")]
        public InfiniguardInfinisafeConfig Infinisafe { get; set; }
    }

    public sealed class InfiniguardGeneralConfig
    {
        /// <summary>
        /// System version.
        /// </summary>
        [JsonProperty("system_version")]
        public string SystemVersion { get; set; }
    }

    public sealed class InfiniguardSpecificConfig
    {
        /// <summary>
        /// The JSON key contains a dot, and JsonProperty matches it literally as one key, not as a
        /// nested path.
        /// </summary>
        [JsonProperty("infiniguard.reserved_system_capacity")]
        public int? ReservedSystemCapacity { get; set; }
    }

    public sealed class InfiniguardInfinisafeConfig
    {
        /// <summary>
        /// All three limits are nullable ints, so absent keys stay null.
        /// </summary>
        [JsonProperty("infinisafe.max_user_snapshots_per_dde")]
        public int? MaxUserSnapshotsPerDde { get; set; }

        [JsonProperty("infinisafe.max_snapshots_per_dde")]
        public int? MaxSnapshotsPerDde { get; set; }

        [JsonProperty("infinisafe.reserved_internal_snapshots_per_dde")]
        public int? ReservedInternalSnapshotsPerDde { get; set; }
    }

    /// <summary>
    /// This follows the same ApiEnvelope pattern, but the payload is the infinisafe section alone.
    /// Its dotted keys must therefore appear at the top level of that payload.
    /// </summary>
    public sealed class InfinisafeConfigResponse : ApiEnvelope<InfiniguardInfinisafeConfig>;
}
