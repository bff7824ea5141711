/*
 * Maps the GUI overview reply into a nested chain: envelope, GuiOverviewObject, SystemOverview,
 * then its state, capacity, entity counts and SSA Express parts. Each level is null when its key
 * is missing.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities
{
    /// <summary>
    /// Response type for the GUI overview — provides system-level state
    /// and capacity stats.
    /// </summary>
    public sealed class GuiOverviewResponse : ApiEnvelope<GuiOverviewObject>;

    public sealed class GuiOverviewObject
    {
        /// <summary>
        /// Code must check System for null before reaching any of its members, since the "system"
        /// key may be absent.
        /// </summary>
        [JsonProperty("system")]
        public SystemOverview System { get; set; }
    }

    public sealed class SystemOverview
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("serial_number")]
        public string SerialNumber { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("operational_state")]
        public OperationalState OperationalState { get; set; }

        [JsonProperty("capacity")]
        public Capacity Capacity { get; set; }

        [JsonProperty("entity_counts")]
        public EntityCounts EntityCounts { get; set; }

        /// <summary>
        /// This reuses SSAExpressInfo, the same type the separate SSA Express info reply is mapped
        /// to.
        /// </summary>
        [JsonProperty("ssa_express_info")]
        public SSAExpressInfo SsaExpressInfo { get; set; }
    }

    public sealed class OperationalState
    {
        [JsonProperty("state")]
        public string State { get; set; }
    }
}
