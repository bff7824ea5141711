/*
 * Receives the token endpoint's JSON reply and maps its snake_case keys to properties through
 * Newtonsoft attributes.
 */
using Newtonsoft.Json;
namespace BLL.AcronisCloudIntegration
{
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
