/*
 * Receives the JSON registration reply; Authenticate reads only AccessToken from it after
 * deserialization.
 */
namespace Selrifen.RestSql.Common.Models
{
	public class RegistrationResponse
	{
		public RegistrationResponse(string requestId, string accessToken, string refreshToken)
		{
			RequestId = requestId;
			AccessToken = accessToken;
			RefreshToken = refreshToken;
		}

		public string RequestId { get; set; }
		public string AccessToken { get; set; }
		public string RefreshToken { get; set; }
	}
}
