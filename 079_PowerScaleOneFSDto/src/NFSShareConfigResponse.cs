/*
 * Wraps a page of NFS exports with a digest, a total count and a resume value. Resume is typed
 * object, so its JSON value is kept untyped.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PowerScaleOneFS.Dto
{
    public class NFSShareConfigResponse
    {

        [JsonProperty("digest")]
        public string Digest { get; set; }

        [JsonProperty("exports")]
        public List<Export> Exports { get; set; }

        [JsonProperty("resume")]
        public object Resume { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }
    }
}
