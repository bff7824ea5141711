/*
 * Holds the eastern and western offset extremes and a single-timezone flag, with no FieldName
 * tags.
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
