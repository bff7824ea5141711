/*
 * Carries a token-request outcome; token holds either the token or the reply text that the Rule
 * checks search when success is false.
 */
namespace Selrifen.Ticketing.ServiceNow.InputModels
{
    public class TokenResponse
    {
        public TokenResponse(bool success, string token, string requestUri)
        {
            this.success = success;
            this.token = token;
            this.requestUri = requestUri; 
        }

        public TokenResponse()
        {

        }

        /// <summary>
        /// This method Check to must retry or not
        /// </summary>
        /// <returns></returns>
        public bool MustRetry()
        {
            // Case-insensitive: "Request TIMEOUT" or "Rate limit reached" both yield true. Null or
            // empty yields false before ToLower runs, and success is never consulted.
            return !string.IsNullOrEmpty(token) && ((token.ToLower().Contains("time out")||(token.ToLower().Contains("timeout"))||token.ToLower().Contains("limit")));
        }
        public bool success { get; set; }
        public string token { get; set; }
        public string requestUri { get; set; }
        public bool hasData()
        {
            return (token != null) && (token.Length > 0);
        }
    }
}
