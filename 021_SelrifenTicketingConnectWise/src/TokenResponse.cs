/*
 * Holds the outcome of one HTTP call: a success flag, the response body text and the request URI;
 * MustRetry reads the body to decide whether a failed call is worth repeating.
 */
namespace Selrifen.Ticketing.ConnectWise
{
    public class TokenResponse
    {
        public bool success { get; set; }
        public string token { get; set; }

        public string requestUri { get; set; }

        public bool hasData() { return token != null && token.Length > 0; }

        public TokenResponse(bool success, string token, string requestUri)
        {
            this.success = success;
            this.token = token;
            this.requestUri = requestUri;
        }

        public TokenResponse()
        {
        }

        public bool MustRetry()
        {
            // Null or empty bodies give false; otherwise the lowercased body is matched, so "Rate
            // LIMIT exceeded" returns true.
            return !string.IsNullOrEmpty(token) && (token.ToLower().Contains("time out") || token.ToLower().Contains("timeout") || token.ToLower().Contains("limit"));
        }
    }
}
