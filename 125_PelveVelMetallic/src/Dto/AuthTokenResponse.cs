/*
 * Holds an access token, a refresh token and their expiry values read from a JSON reply, each
 * field bound to its key by a Newtonsoft attribute.
 */
using Newtonsoft.Json;

namespace PelveVelMetallic.Dto
{
    public class AuthTokenResponse
    {
        [JsonProperty("accessTokenId")]
        public int AccessTokenId { get; set; }

        /// <summary>
        /// The timestamp and user id fields are nullable, so a key missing from the JSON leaves
        /// them null rather than zero.
        /// </summary>
        [JsonProperty("renewableUntilTimestamp")]
        public long? RenewableUntilTimestamp { get; set; }

        [JsonProperty("tokenName")]
        public string TokenName { get; set; }

        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }

        [JsonProperty("userId")]
        public int? UserId { get; set; }

        [JsonProperty("refreshTokenExpiryTimestamp")]
        public long? RefreshTokenExpiryTimestamp { get; set; }

        [JsonProperty("tokenExpiryTimestamp")]
        public long? TokenExpiryTimestamp { get; set; }

        [JsonProperty("refreshToken")]
        public string RefreshToken { get; set; }
    }
}
