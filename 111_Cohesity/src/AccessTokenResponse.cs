/*
 * Holds the access token and its type returned by a bearer-token login.
 */
namespace Cohesity
{
  public class AccessTokenResponse
  {
    public string AccessToken { get; set; }
    public string TokenType { get; set; }
  }
}
