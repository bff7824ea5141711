/*
 * Connection timeout choices that carry display text and a seconds value as attributes. The enum's
 * own numbers run from 0 to 6 and are not seconds; for example, timeout_30_Seconds is 1.
 */
namespace Selrifen.ManagedAPI
{
    public enum ConnectionTimeouts
    {
        /// <summary>
        /// Same 120-second value as timeout_120_Seconds; only its display text differs.
        /// </summary>
        [StringValue("Default: 120 seconds")]
        [System.ComponentModel.DefaultValue(120)]
        timeout_Default,

        [StringValue("30 seconds")]
        [System.ComponentModel.DefaultValue(30)]
        timeout_30_Seconds,

        [StringValue("60 seconds")]
        [System.ComponentModel.DefaultValue(60)]
        timeout_60_Seconds,

        [StringValue("120 seconds")]
        [System.ComponentModel.DefaultValue(120)]
        timeout_120_Seconds,

        [StringValue("300 seconds")]
        [System.ComponentModel.DefaultValue(300)]
        timeout_300_Seconds,

        [StringValue("600 seconds")]
        [System.ComponentModel.DefaultValue(600)]
        timeout_600_Seconds,

        [StringValue("1020 seconds")]
        [System.ComponentModel.DefaultValue(1020)]
        timeout_1020_Seconds
    }
}
