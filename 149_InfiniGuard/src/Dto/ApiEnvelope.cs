/*
 * Generic JSON wrapper binding a response's result, error and metadata members to typed
 * properties.
 */
using Newtonsoft.Json;

namespace InfiniGuard.Dto
{
    public class ApiEnvelope<TObject> : IHasMetadata
    {
        [JsonProperty("result")]
        public TObject Result { get; set; }

        [JsonProperty("error")]
        public ApiError Error { get; set; }

        [JsonProperty("metadata")]
        public ApiMetadata Metadata { get; set; }
    }
}
