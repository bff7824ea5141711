using Newtonsoft.Json;

namespace AcronisCyberCloud.Api.ResponseModels
{
    /// <summary>
    /// Token response from the sign-in call; every field is kept as text, so ExpiresIn must be
    /// parsed before any arithmetic on it.
    /// </summary>
    public class GetAuthTokenRsp
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }//OAuth2 token
        [JsonProperty("token_type")]
        public string TokenType { get; set; }//OAuth2 token type
        [JsonProperty("expires_in")]
        public string ExpiresIn { get; set; }//token life time in seconds
    }
}  
