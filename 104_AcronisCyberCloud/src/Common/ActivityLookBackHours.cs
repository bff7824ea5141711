/*
 * Look-back windows whose integer value equals the hour count, so casting a member to int gives
 * the hours directly; each also carries a matching text label.
 */
using Selrifen.ManagedAPI;

namespace AcronisCyberCloud.Common
{
    public enum ActivityLookBackHours
    {
        [StringValue("0 hours")]
        Hours0 = 0,
        [StringValue("2 hours")]
        Hours2 = 2,
        [StringValue("4 hours")]
        Hours4 = 4,
        [StringValue("8 hours")]
        Hours8 = 8,
        [StringValue("12 hours")]
        Hours12 = 12,
        [StringValue("24 hours")]
        Hours24 = 24,
    }
}
