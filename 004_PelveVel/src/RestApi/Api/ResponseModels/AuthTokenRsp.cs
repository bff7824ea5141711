namespace PelveVel.RestApi.Api.ResponseModels
{
    using Newtonsoft.Json;

    /// <summary>
    /// AuthTokenRsp
    /// </summary>
    public class AuthTokenRsp
    {
        /// <summary>
        /// accessTokenId
        /// </summary>
        [JsonProperty("accessTokenId")]
        public int AccessTokenId { get; set; }

        /// <summary>
        /// renewableUntilTimestamp
        /// </summary>
        [JsonProperty("renewableUntilTimestamp")]
        public long? RenewableUntilTimestamp { get; set; }

        /// <summary>
        /// tokenName
        /// </summary>
        [JsonProperty("tokenName")]
        public string TokenName { get; set; }

        /// <summary>
        /// accessToken
        /// </summary>
        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }

        /// <summary>
        /// userId
        /// </summary>
        [JsonProperty("userId")]
        public int? UserId { get; set; }

        /// <summary>
        /// refreshTokenExpiryTimestamp
        /// </summary>
        [JsonProperty("refreshTokenExpiryTimestamp")]
        public long? RefreshTokenExpiryTimestamp { get; set; }

        /// <summary>
        /// tokenExpiryTimestamp
        /// </summary>
        [JsonProperty("tokenExpiryTimestamp")]
        public long? TokenExpiryTimestamp { get; set; }

        /// <summary>
        /// refreshToken
        /// </summary>
        [JsonProperty("refreshToken")]
        public string RefreshToken { get; set; }
    }
}
