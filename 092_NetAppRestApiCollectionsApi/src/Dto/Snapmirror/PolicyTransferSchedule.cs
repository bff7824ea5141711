/*
 * Names the schedule a policy uses for transfers, from the "name" key.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Snapmirror
{
    public class PolicyTransferSchedule
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
