/*
 * Holds the session id returned by the session login in RequestManager.
 */
namespace Cohesity
{
  public class SessionResponse
  {
    public string SessionId { get; set; }
  }
}
