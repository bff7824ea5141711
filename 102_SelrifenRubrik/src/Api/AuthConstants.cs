/*
 * Holds the relative path of the API token endpoint as a shared constant.
 */
namespace Selrifen.Rubrik.Api
{
	public static class AuthConstants
	{
		public const string APITokenEndpoint = "/api/cdm_client_token";
	}
}
