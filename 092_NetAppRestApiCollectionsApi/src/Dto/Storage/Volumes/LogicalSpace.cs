/*
 * Logical space used by a volume, read from the "used" key.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Storage.Volumes
{
    public class LogicalSpace
    {
        [JsonProperty("used")]
        public long Used { get; set; }
    }
}
