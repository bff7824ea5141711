/*
 * Identifies an account by id, name and type strings, for share permissions and run-as-root lists.
 */
using Newtonsoft.Json;

namespace PowerScaleOneFS.Dto
{
    public class Trustee
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
