/*
 * Lists the look-back spans offered as choices, each member tagged with StringValue text; every
 * member's integer value equals the hour count in its text, from 0 up to 24.
 */
using Selrifen.ManagedAPI;

namespace PelveVel {
    public enum ActivityLookBackHours {
        [StringValue( "0 Hours" )]
        Hours0 = 0,
        [StringValue( "1 Hour" )]
        Hours1 = 1,
        [StringValue( "2 Hours" )]
        Hours2 = 2,
        [StringValue( "4 Hours" )]
        Hours7 = 4,
        [StringValue( "6 Hours" )]
        Hours10 = 6,
        [StringValue( "8 Hours" )]
        Hours8 = 8,
        [StringValue( "12 Hours" )]
        Hours12 = 12
            , [StringValue( "24 Hours" )]
        Hours24 = 24
    }
}
