/*
 * Holds only the id of the user in an export's identity mapping.
 */
using Newtonsoft.Json;

namespace PowerScaleOneFS.Dto
{
    public class User
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
