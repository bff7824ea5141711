/*
 * Carries the outcome of a token request: a success flag, the token and the request URI.
 */
namespace Selrifen.Ticketing.CustomIntegration.ResponseModels {
    public class TokenResponse {
        public bool success { get; set; }
        public string token { get; set; }
        public string requestUri { get; set; }

        /// <summary>
        /// True only for a non-null, non-empty token, whatever the success flag says.
        /// </summary>
        public bool hasData() {
            return (token != null && token.Length > 0);
        }

        public TokenResponse(bool success, string token, string requestUri) {
            this.success = success;
            this.token = token;
            this.requestUri = requestUri;
        }

        public TokenResponse() {

        }
    }
}
