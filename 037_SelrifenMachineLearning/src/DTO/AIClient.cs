/*
 * Holds a server and client id pair bound to the server_id and client_id JSON keys.
 */
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DTO
{
    public class AIClient
    {
        [JsonProperty("server_id")]
        public int ServerId { get; set; }

        [JsonProperty("client_id")]
        public int ClientId { get; set; }
    }
}
