/*
 * Carries fields named as in an OAuth 2.0 token response. It also holds the request URI, the error
 * fields and a success flag. expires_in is nullable, so a missing value stays null.
 */
namespace Cmdb.RestClient.Models
{
    public class TokenOauthRsp
    {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public string scope { get; set; }
        public string token_type { get; set; }
        public int? expires_in { get; set; }

        public string requestUri { get; set; }

        public string error_description { get; set; }
        public string error { get; set; }
        public bool success { get; set; }
    }
}
