using Newtonsoft.Json;

namespace PhoenixREST.Api.ResponseModels
{
    /// <summary>
    /// Token endpoint reply; expires_in is kept as a string, unparsed.
    /// </summary>
    public class GetAuthTokenRsp
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public string ExpiresIn { get; set; }
    }
}
