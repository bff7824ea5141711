/*
 * Two ways to authenticate REST calls; BasicAuthentication is the zero default.
 */
using Selrifen.ManagedAPI;

namespace PelveVel {
  public enum RestApiAuthenticationType {
    [StringValue( "Basic Authentication" )]
    BasicAuthentication = 0,
    [StringValue( "Token" )]
    Token = 1
  }
}
