/*
 * Adds an Authorization header to each RestSharp request from a stored token, formed as its type,
 * a space and its access token, e.g. "Bearer" and "abc" give "Bearer abc".
 */
using ElbeTo.Api.Model;
using RestSharp;
using RestSharp.Authenticators;

namespace ElbeTo.Api
{
    public class RequestAuthenticator : IAuthenticator
    {
        private const string AuthorizationHeader = "Authorization";

        public AuthToken Token { get; private set; }

        public RequestAuthenticator(AuthToken authToken)
        {
            this.Token = authToken;
        }

        public void Authenticate(IRestClient client, IRestRequest request)
        {
            var concatToken = Token.TokenType + " " + Token.AccessToken;
            request.AddHeader(AuthorizationHeader, concatToken);
        }
    }
}
