/*
 * Holds the login reply, mapping the API's snake_case JSON fields onto properties; RequestManager
 * caches it and reads AccessToken and ExpiresIn to judge token validity.
 */
using Newtonsoft.Json;

namespace PowerProtectDM.Api.ResponseModels
{
	public class GetAuthTokenRsp
	{
		[JsonProperty("access_token")]
		public string AccessToken { get; set; }

		[JsonProperty("token_type")]
		public string TokenType { get; set; }

		[JsonProperty("expires_in")]
		public int ExpiresIn { get; set; }

		[JsonProperty("jti")]
		public string Jti { get; set; }

		[JsonProperty("scope")]
		public string Scope { get; set; }

		[JsonProperty("refresh_token")]
		public string RefreshToken { get; set; }
	}
}
