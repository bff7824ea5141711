namespace Selrifen.Ticketing.ServiceNow.Rule
{
    using Selrifen.Ticketing.ServiceNow.InputModels;

    /// <summary>
    /// This is the rule for http load balance rate limiting exceeded for ServiceNow api
    /// </summary>
    public class HttpRateLimitingExceeded : IRule
    {
        private const string HttpRateLimited = "Rate limiting exceeded";
        private const string HttpRateLimitedCode = "429";

        /// <summary>
        /// This method Check to RateLimitingExceeded or Not for ServiceNow 
        /// </summary>
        /// <param name="tokenResponse"></param>
        /// <returns></returns>
        public bool check(TokenResponse tokenResponse)
        {
            // hasData keeps Contains from seeing a null token. A reply that succeeded never
            // counts. "429" matches anywhere in the text, so any message holding those digits
            // counts as rate limited.
            return tokenResponse.hasData() && !tokenResponse.success &&
                   (tokenResponse.token.Contains(HttpRateLimited) || tokenResponse.token.Contains(HttpRateLimitedCode));
        }
    }
} 
