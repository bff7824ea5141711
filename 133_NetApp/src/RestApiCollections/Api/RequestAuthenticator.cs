/*
 * Adds an Authorization header to each RestSharp request, built from the stored token type, a
 * space and the access value, for example "Bearer xyz". This is the same header
 * NetAppRequestManager sends.
 */
using NetApp.RestApiCollections.Api.Model;
using RestSharp;
using RestSharp.Authenticators;

namespace NetApp.RestApiCollections.Api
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
            string authorizationHeaderValue = Token.TokenType + " " + Token.AccessToken;
            request.AddHeader(AuthorizationHeader, authorizationHeaderValue);
        }
    }
}
