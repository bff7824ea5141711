/*
 * RestSharp authenticator that holds an auth token.
 */
using NetApp.RestApiCollections.Api.Model;
using RestSharp;
using RestSharp.Authenticators;

namespace NetApp.RestApiCollections.Api;

public class RequestAuthenticator : IAuthenticator
{
    private const string AuthorizationHeader = "Authorization";

    public AuthToken Token { get; private set; }

    public RequestAuthenticator(AuthToken authToken)
    {
        this.Token = authToken;
    }

    /// <summary>
    /// Adds the header "TokenType AccessToken" to each request it receives, the same format the
    /// request manager builds.
    /// </summary>
    public void Authenticate(IRestClient client, IRestRequest request)
    {
        var authorizationString = this.Token.TokenType + " " + this.Token.AccessToken;
        request.AddHeader(AuthorizationHeader, authorizationString);
    }
}
