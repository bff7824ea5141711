/*
 * Holds an OAuth token reply: the standard token fields, plus a request URI and a success flag set
 * by the three-argument constructor. IsError is true whenever error has any text, and hasData only
 * when access_token is non-empty; the two checks are independent, so one reply can satisfy both.
 */
namespace Selrifen.Ticketing.ServiceNow.InputModels
{
    public class TokenOauthRsp
    {
        public TokenOauthRsp(bool success, string token, string requestUri)
        {
            this.success = success;
            access_token = token;
            this.requestUri = requestUri;
        }

        public TokenOauthRsp()
        {

        }

        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public string scope { get; set; }
        public string token_type { get; set; }
        /// <summary>
        /// Nullable, so an absent expires_in reads as null rather than 0.
        /// </summary>
        public int? expires_in { get; set; }
        public string requestUri { get; set; }
        public string error_description { get; set; }
        public string error { get; set; }
        public bool success { get; set; }
        public bool IsError => !string.IsNullOrEmpty(error);
        public bool hasData()
        {
            return (access_token != null) && (access_token.Length > 0);
        }
    }
}
