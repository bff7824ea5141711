/*
 * Defines the JSON shapes for a token reply, holding the access token and its expires_in lifetime,
 * and for a minimal result that carries only __typename.
 */
using Newtonsoft.Json;

namespace RubrikSecurityCloud.Dto
{
    public sealed class TokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
    }

    public sealed class PingData
    {
        [JsonProperty("__typename")]
        public string TypeName { get; set; }
    }
}
