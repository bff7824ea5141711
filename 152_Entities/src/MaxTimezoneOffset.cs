/*
 * Carries the largest eastern and western offsets and a single-timezone flag, with no attributes
 * on any of them.
 */
namespace Entities
{
    public class MaxTimezoneOffset
    {
        public int MaxEasternOffset { get; set; }
        public int MaxWesternOffset { get; set; }
        public bool SingleTimezone { get; set; }
    }
}
