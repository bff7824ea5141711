/*
 * Maps the SSA Express info reply onto SSAExpressInfo, the same type nested in SystemOverview. It
 * holds total, used and free capacity and a status string.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities
{
    /// <summary>
    /// Response type for SSA Express info.
    /// Shows SSA Express capacity and status.
    /// </summary>
    public sealed class SSAExpressInfoResponse : ApiEnvelope<SSAExpressInfo>;

    public sealed class SSAExpressInfo
    {
        [JsonProperty("total_ssa_express_capacity")]
        public long? TotalSsaExpressCapacity { get; set; }

        [JsonProperty("used_ssa_express_capacity")]
        public long? UsedSsaExpressCapacity { get; set; }

        [JsonProperty("ssa_express_status")]
        public string SsaExpressStatus { get; set; }

        /// <summary>
        /// Free capacity is read from its own key, and nothing here derives it from total minus
        /// used.
        /// </summary>
        [JsonProperty("free_ssa_express_capacity")]
        public long? FreeSsaExpressCapacity { get; set; }
    }
}
