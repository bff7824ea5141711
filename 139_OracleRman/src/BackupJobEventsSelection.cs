/*
 * Defines the choices for the plugin's Backup Job Events property. Each choice pairs a display
 * label from StringValue with an integer that equals the event count named in that label.
 */
using Selrifen.ManagedAPI;

namespace OracleRman
{
    public enum BackupJobEventsSelection
    {
        [StringValue("Default: All")]
        DefaultAll = int.MaxValue,
        [StringValue("1000 events limit")]
        EventsLimit1000 = 1000,
        [StringValue("500 events limit")]
        EventsLimit500 = 500,
        [StringValue("200 events limit")]
        EventsLimit200 = 200,
        [StringValue("100 events limit")]
        EventsLimit100 = 100,
        [StringValue("50 events limit")]
        EventsLimit50 = 50,
        [StringValue("20 events limit")]
        EventsLimit20 = 20,
        [StringValue("10 events limit")]
        EventsLimit10 = 10,
        [StringValue("Errors only")]
        ErrorsOnly = 0
    }
}
