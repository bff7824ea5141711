using System.Collections.Generic;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;

namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// Contains the storages for each individual SLAs, that are identified through the keys
    /// </summary>
    public class SlaStorages
    {
        public OfflineStatSummary AvailableStorage { get; set; } //Returns a sum with all SLA domains & system (protection summary objects)

        /// <summary>
        /// The value is a string parsed as a long by the mapper; text that doesn't parse is treated
        /// as unavailable.
        /// </summary>
        public OfflineStatSummary UsedSlaStorage { get; set; } //Also known as a 'Filesets', 'Local Usage', 'Used' on GUI; makes a sum of the others( Protection Summary Objects)

        /// <summary>
        /// Keys are SLA domain Ids, matched against SlaDomainSummary.Id.
        /// </summary>
        public Dictionary<string, OfflineStatSummary> SlaDomainStorages { get; set; } //Storage per SLADomain

        public SystemStorageStats SystemStorage { get; set; } //Maintaned cluster storage stat
    }
}
