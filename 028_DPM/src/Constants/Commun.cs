/*
 * Shares a connection-test timeout value and a collection-type enum whose members each carry a
 * text label through the imported StringValue attribute.
 */
using Selrifen.ManagedAPI;

namespace DPM.Constants
{
    public static class Commun
    {
        public const int TestConnectionTimeOut = 30;

        // Enums
        public enum PluginCollectionType
        {
            /// <summary>
            /// Unknown comes first, so it is 0 and the default value.
            /// </summary>
            [StringValue("(unknown)")]      Unknown,
            [StringValue("Backup")]         CollectBackupLog,
            [StringValue("InProgress")]     CollectInProgressJobs,
            [StringValue("Policy")]         CollectPolicies,
            [StringValue("MediaInventory")] CollectMediaInventory,
            [StringValue("Test Connection")]TestConnection
        }
    }
}
