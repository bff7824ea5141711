/*
 * Holds a token type and access token pair, with no JSON mapping of its own.
 */
namespace ElbeTo.Api.Model
{
    public class AuthToken
    {
        public string TokenType { get; set; }
        public string AccessToken { get; set; }
    }
}
