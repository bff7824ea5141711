/*
 * Result of one GET: success flag, body text and the URL requested; HasData is true only for a
 * non-null, non-empty body.
 */
namespace Cohesity
{
  public class TokenResponse
  {
    public bool Success { get; set; }
    public string Token { get; set; }
    public string RequestUri { get; set; }

    public bool HasData()
    {
      return Token != null && Token.Length > 0;
    }

    public TokenResponse(bool success, string token, string requestUri)
    {
      Success = success;
      Token = token;
      RequestUri = requestUri;
    }

    public TokenResponse()
    {
    }
  }
}
