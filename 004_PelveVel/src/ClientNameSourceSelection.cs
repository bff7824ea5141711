/*
 * Two naming choices, Name = 0 and DisplayName = 1, each tagged with StringValue text.
 */
using Selrifen.ManagedAPI;

namespace PelveVel{
  public enum ClientNameSourceSelection {
    [StringValue( "Name" )]
    Name = 0,
    [StringValue( "Display Name" )]
    DisplayName = 1
  }
}
