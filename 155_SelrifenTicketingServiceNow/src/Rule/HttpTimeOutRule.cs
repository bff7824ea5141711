namespace Selrifen.Ticketing.ServiceNow.Rule
{
    using Selrifen.Ticketing.ServiceNow.InputModels;

    /// <summary>
    /// HttpTimeOutRule is the rule for request timeout ServiceNow api 
    /// </summary>
    public class HttpTimeOutRule : IRule
    {
        private const string HttpTimeOut = "HTTP Status 408 - Request Timeout";

        /// <summary>
        /// This method Check to request time out or Not in ServiceNow 
        /// </summary>
        /// <param name="tokenResponse"></param>
        /// <returns></returns>
        public bool check(TokenResponse tokenResponse)
        {
            // The match is exact and case-sensitive, so other wordings of a timeout, which
            // MustRetry does catch, are not counted here.
            return tokenResponse.hasData() && !tokenResponse.success && tokenResponse.token.Contains(HttpTimeOut);
        }
    }
}
