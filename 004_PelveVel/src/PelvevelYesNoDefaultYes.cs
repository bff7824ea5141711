/*
 * Same values as PelvevelYesNo, but here the text marks Yes as default.
 */
using Selrifen.ManagedAPI;

namespace PelveVel {
  public enum PelvevelYesNoDefaultYes {
    [StringValue( "No" )]
    No = 0,
    [StringValue( "Default: Yes" )]
    Yes = 1
  }
}
