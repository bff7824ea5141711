/*
 * Backup levels as long values with StringValue text; Full, Incremental, Differential and
 * SyntheticFull each use a distinct single bit, Unknown is -1 and Job is 100.
 */
using Selrifen.ManagedAPI;

namespace PelveVel.RestApi.Common{
    public enum LevelCode : long { 
        [StringValue( "Unknown" )]
        Unknown = -1,
        [StringValue( "Empty" )]
        Empty = 0x0,
        [StringValue( "Full" )]
        Full = 0x1,
        [StringValue( "Incremental" )]
        Incremental = 0x2,
        [StringValue( "Differential" )]
        Differential = 0x4,
        [StringValue( "Synthetic Full" )]
        SyntheticFull = 0x40,
        [StringValue( "Job" )]
        Job = 100
    }
}
