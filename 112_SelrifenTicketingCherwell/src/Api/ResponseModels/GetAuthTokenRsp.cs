using Newtonsoft.Json;
using System.Web;

namespace Selrifen.Ticketing.Cherwell.Api.ResponseModels
{
    /// <summary>
    /// Login reply. The JSON names are mapped onto these properties by the JsonProperty attributes.
    /// </summary>
    public class GetAuthTokenRsp
    {

        /// <summary>
        /// The access token
        /// </summary>
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        /// <summary>
        /// The type of token eg :bearer
        /// </summary>
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
        /// <summary>
        /// How many seconds it will be valid
        /// </summary>

        [JsonProperty("expires_in")]
        public string ExpiresIn { get; set; }

    }
}
