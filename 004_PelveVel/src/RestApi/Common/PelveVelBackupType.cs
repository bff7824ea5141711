/*
 * Backup is 0, so an uninitialized value means Backup, not NotSet.
 */
using Selrifen.ManagedAPI;

namespace PelveVel.RestApi.Common{
    public enum PelveVelBackupType{
        [StringValue( "Undefined" )]
        NotSet = -1,
        [StringValue( "Backup" )]
        Backup = 0,
        [StringValue( "Unknown" )]
        Unknown = 1, 
    }
}
