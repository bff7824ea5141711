/*
 * Defines four product versions, numbered 0 (Legacy) through 3 (Version7) in declaration order.
 */
using DbLinq.Data.Linq;

namespace VeeamSPC
{
    public enum ProductVersion
    {
        Legacy,
        Version5,
        Version6,
        Version7
    }
}
