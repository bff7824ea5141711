/*
 * Holds the token and its type returned by the login POST.
 */
namespace NetbackupREST
{
    public class AccessTokenResponse
    {
        public string Token { get; set; }
        public string TokenType { get; set; }
    }
}
