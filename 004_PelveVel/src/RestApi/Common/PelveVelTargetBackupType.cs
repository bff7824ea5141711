/*
 * Target kinds with lowercase StringValue text; value 0 is Files, so an uninitialized value means
 * Files, not NotSet.
 */
using Selrifen.ManagedAPI;

namespace PelveVel.RestApi.Common{
  public enum PelveVelTargetBackupType {
    [StringValue( "Undefined" )]
    NotSet = -1,
    [StringValue( "files" )]
    Files = 0,
    [StringValue( "disks" )]
    Disks = 1,
    [StringValue( "items" )]
    Items = 2,
    [StringValue( "Unknown" )]
    Unknown = 3,
    
  }
}
