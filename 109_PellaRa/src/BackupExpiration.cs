/*
 * Defines the backup expiration choices as numeric codes, each tagged with a display label through
 * the StringValue attribute.
 */
using Selrifen.ManagedAPI;

namespace PellaRa
{
    public enum BackupExpiration
    {
        [StringValue("Immediate")]
        Immediate = 0,
        [StringValue("1 Week")]
        OneWeek = 7,
        [StringValue("2 Weeks")]
        TwoWeeks = 14,
        [StringValue("4 Weeks")]
        FourWeeks = 28,
        /// <summary>
        /// The high byte groups the labels: 1 for months, 2 for years and 3 for Never. The low byte
        /// equals the label's count, so 259 is 0x103 for "3 Months".
        /// </summary>
        [StringValue("1 Month")]
        OneMonth = 257,
        [StringValue("3 Months")]
        ThreeMonths = 259,
        [StringValue("6 Months")]
        SixMonths = 262,
        [StringValue("1 Year")]
        OneYear = 513,
        [StringValue("5 Years")]
        FiveYears = 517,
        [StringValue("10 Years")]
        TenYears = 522,
        [StringValue("Never")]
        Never = 768,
        /// <summary>
        /// Default shares 0 with Immediate, so the two are equal as values and code cannot tell
        /// them apart.
        /// </summary>
        [StringValue("Default")]
        Default = 0,
    }
}
