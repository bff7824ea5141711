namespace PowerProtectCSM.Dto
{
using System.Collections.Generic;
using Newtonsoft.Json;

    /// <summary>
    /// Auth Service response class.
    /// </summary>
    public class AuthTokenResponse
    {
        #region Instance Properties

        /// <summary>
        /// Gets or sets the auth token access token.
        /// </summary>
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets the auth token token type.
        /// </summary>
        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        /// <summary>
        /// Gets or sets the auth token expiration in seconds.
        /// </summary>
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        /// <summary>
        /// Gets or sets the auth token scope.
        /// </summary>
        [JsonProperty("scope")]
        public string Scope { get; set; }

        /// <summary>
        /// Gets or sets the auth token resource id's.
        /// </summary>
        [JsonProperty("resource")]
        public List<string> Resources { get; set; }

        #endregion
    }
}
