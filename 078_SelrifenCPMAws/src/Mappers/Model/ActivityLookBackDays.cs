/*
 * Lists look-back choices with display labels; the zero value is Default, labelled two days, so
 * the explicit zero-day choice uses -1 instead.
 */
using Selrifen.ManagedAPI;

namespace Selrifen.CPMAws.Mappers.Model
{
    public enum ActivityLookBackDays
    {
        [StringValue("0 days")]
        Days0 = -1,
        [StringValue("Default (2 days)")]
        Default = 0,
        [StringValue("1 days")]
        Days1 = 1,
        [StringValue("2 days")]
        Days2 = 2,
        [StringValue("3 days")]
        Days3 = 3,
        [StringValue("7 day")]
        Days7 = 7,
        [StringValue("10 days")]
        Days10 = 10
    }
}
