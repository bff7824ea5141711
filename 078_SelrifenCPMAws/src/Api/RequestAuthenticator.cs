/*
 * Adds an Authorization header, built from the stored token, to each outgoing RestSharp request.
 */
using Selrifen.CPMAws.Api.Model;
using RestSharp;
using RestSharp.Authenticators;

namespace Selrifen.CPMAws.Api
{
    public class RequestAuthenticator : IAuthenticator
    {
        public AuthToken Token { get; private set; }
        private const string AuthorizationHeader = "Authorization";

        public RequestAuthenticator(AuthToken authToken)
        {
            Token = authToken;
        }
        
        public void Authenticate(IRestClient client, IRestRequest request)
        {
            // The header value is the token type, one space, then the access token; a null Token
            // makes this line throw.
            var authHeader = $"{Token.TokenType} {Token.AccessToken}";
            request.AddHeader(AuthorizationHeader, authHeader);
        }
    }
}
