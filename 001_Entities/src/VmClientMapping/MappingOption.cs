/*
 * Match options valued as powers of two, so they can be combined as bit flags.
 */
namespace Entities.VmClientMapping
{
    public enum MappingOption
    {
        NoMatch = 0,
        ExactMatch = 1,
        MatchShortName = 2,
        MatchLeftPrefix = 4,
        MatchRightSuffix = 8
    }
}
