/*
 * Plain token shapes: AuthToken pairs a token type with an access token, and AccessTokenResponse
 * binds the JSON fields id, organizationId, userId and token.
 */
namespace Selrifen.Rubrik.Api.Model
{
	public class AuthToken
	{
		public string TokenType { get; set; }
		public string AccessToken { get; set; }
	}

	public class AccessTokenResponse
	{
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }
		[Newtonsoft.Json.JsonProperty("organizationId")]
		public string OrganizationId { get; set; }
		[Newtonsoft.Json.JsonProperty("userId")]
		public string UserId { get; set; }
		[Newtonsoft.Json.JsonProperty("token")]
		public string Token { get; set; }

    }
}
