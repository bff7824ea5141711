namespace PelveVel.RestApi.Api.ResponseModels
{
    using Newtonsoft.Json;

    /// <summary>
    /// Response body received from login
    /// </summary>
    public class AuthenticationRsp
    {
        /// <summary>
        /// token
        /// </summary>
        [JsonProperty("token")]
        public string Token { get; set; }
    }
}
