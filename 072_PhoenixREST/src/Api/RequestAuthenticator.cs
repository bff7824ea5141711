/*
 * Adds an Authorization header, built from a token fixed at construction, to each RestSharp
 * request.
 */
using RestSharp;
using RestSharp.Authenticators;
using PhoenixREST.Api.Model;

namespace PhoenixREST.Api
{
    public class RequestAuthenticator : IAuthenticator
    {
        private const string AuthorizationHeader = "Authorization";

        public AuthToken Token { get; private set; }

        public RequestAuthenticator(AuthToken authToken)
        {
            Token = authToken;
        }

        public void Authenticate(IRestClient client, IRestRequest request)
        {
            // The value is the token type, one space, then the access token: type Bearer and token
            // abc give "Bearer abc".
            var authHeader = Token.TokenType + " " + Token.AccessToken;
            request.AddHeader(AuthorizationHeader, authHeader);
        }
    }
}
