/*
 * Result of a token request: success flag, token text and request URI.
 */
namespace Cmdb.RestClient.Models
{
    public class TokenResponse
    {
        public bool success { get; set; }
        public string token { get; set; }
        public string requestUri { get; set; }

        public TokenResponse(bool success, string token, string requestUri)
        {
            this.success = success;
            this.token = token;
            this.requestUri = requestUri;
        }

        public TokenResponse() { }

        /// <summary>
        /// Matches case-insensitively, so a token reading "Rate Limit exceeded" returns true. Null
        /// or empty returns false.
        /// </summary>
        public bool MustRetry()
        {
            return !string.IsNullOrEmpty(this.token) && (
                this.token.ToLower().Contains("time out")
                || this.token.ToLower().Contains("timeout")
                || this.token.ToLower().Contains("limit"));
        }
    }
}
