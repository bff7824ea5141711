/*
 * Holds the two parts joined, with a space, into an Authorization header value.
 */
namespace NetApp.RestApiCollections.Api.Model
{
    public class AuthToken
    {
        public string TokenType { get; set; }

        public string AccessToken { get; set; }
    }
}
