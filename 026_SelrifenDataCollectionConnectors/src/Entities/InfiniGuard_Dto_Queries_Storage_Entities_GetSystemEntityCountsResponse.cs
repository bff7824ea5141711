/*
 * Maps the system entity counts reply onto SystemEntityCounts through ApiEnvelope.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities
{
    /// <summary>
    /// Response type for system entity counts
    /// </summary>
    public sealed class SystemEntityCountsResponse : ApiEnvelope<SystemEntityCounts>;

    public sealed class SystemEntityCounts
    {
        /// <summary>
        /// Both counts are nullable, so a missing key leaves null rather than 0.
        /// </summary>
        [JsonProperty("pools")]
        public long? Pools { get; set; }

        [JsonProperty("filesystems")]
        public long? Filesystems { get; set; }
    }
}
