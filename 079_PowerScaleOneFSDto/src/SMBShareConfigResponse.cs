/*
 * Wraps a page of SMB shares with a digest, a total and an untyped resume value. Shares stays null
 * when its key is missing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PowerScaleOneFS.Dto
{
    public class SMBShareConfigResponse
    {

        [JsonProperty("digest")]
        public string Digest { get; set; }

        [JsonProperty("resume")]
        public object Resume { get; set; }

        [JsonProperty("shares")]
        public List<Share> Shares { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }
    }
}
