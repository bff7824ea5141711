/*
 * Protected machine from a client listing: name, operating system, agent version, its device and
 * its list of backup jobs.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Datto.Api.Dto
{
    public class DattoClient
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("os")]
        public string Os { get; set; }
        [JsonProperty("backups")]
        public List<DattobBackupJob> Backups { get; set; }
        [JsonProperty("agentVersion")]
        public string AgentVersion { get; set; }
        [JsonProperty("device")]
        public DattoDevice Device { get; set; }
    }
}
