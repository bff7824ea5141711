/*
 * Token type and access token, joined with a space to form the Authorization header value.
 */
namespace NetApp.RestApiCollections.Api.Model;

public class AuthToken
{
    public string TokenType { get; set; }

    public string AccessToken { get; set; }
}
