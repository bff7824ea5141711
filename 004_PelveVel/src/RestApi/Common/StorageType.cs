/*
 * Storage kinds with only values 1 and 4; other codes match no member.
 */
using Selrifen.ManagedAPI;
namespace PelveVel.RestApi.Common{
    public enum StorageType {
        [StringValue( "Disk Storage" )]
        DiskStorage = 1,
        [StringValue( "Tape Storage" )]
        TapeStorage = 4
    }
}
