/*
 * Holds the constants and lookup tables that the plugin's parts share. The two message codes are
 * stamped on events by EventMessageHelper, and ApiBaseUrl forms the end of the server URL.
 * ClientTypeMap turns an API resource type into a Selrifen client type. BackupLevelNameMap turns
 * an API backup level into a Level whose LevelName is displayed and whose CanonicalName groups
 * related levels. All members are static, so every caller reads the same dictionary instances.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace PowerProtectDM
{
    public static class Const
    {

        /// <summary>
        /// Default code for informational events added by EventMessageHelper.AddMessage when no
        /// text lookup is requested; it is not a key of the message table.
        /// </summary>
        public const string PPDM_STANDARDMSGCODE = "BOC_PPDM0000";
        /// <summary>
        /// Returned by EventMessageHelper.GetErrorCodeByMessage when no table text occurs in the
        /// message. Because it is not a table key itself, GetErrorSetByStatusCode maps it to
        /// BACKUP_UNKNOWN_ERROR.
        /// </summary>
        public const string PPDM_ERRORMSGCODE = "BOC_PPDM0001";
        /// <summary>
        /// Used as the LevelName of the INDEX entry in BackupLevelNameMap.
        /// </summary>
        public const string INDEX = "INDEX";
        /// <summary>
        /// CanonicalName shared by the INDEX and OTHER level entries.
        /// </summary>
        public const string OTHER = "Other";
        /// <summary>
        /// Appears in ClientTypeMap as both key and value, so a lookup returns the same string.
        /// </summary>
        public const string BACKUPSYSTEM = "Backup System";
        public const string ApiBaseUrl = "/api/";
        /// <summary>
        /// LevelCode marker: every entry in BackupLevelNameMap uses it, so this table never
        /// supplies a real numeric level code.
        /// </summary>
        public const int UNAVAILABLE = -1;
        public const string HttpClientName = "Default";

        // For mapping api resource types to Selrifen client types
        public static readonly Dictionary<string, string> ClientTypeMap = new Dictionary<string, string>()
        {
            { "NAS_SHARE", "NAS Share" },
            { "VMWARE_VIRTUAL_MACHINE", "VMWare VM" },
            { "FILE_SYSTEM", "File System"},
            { "KUBERNETES", "Kubernetes" },
            { "MICROSOFT_SQL_DATABASE", "SQL Database" },
            { "ORACLE_DATABASE", "Oracle Database" },
            { "SAP_HANA_DATABASE", "Hana Database" },
            { "MICROSOFT_EXCHANGE_DATABASE", "Exchange" },
            { "VMAX_STORAGE_GROUP", "VMAX Storage" },
            { "CLOUD_NATIVE_ENTITY", "Cloud" },
            { "DR", "Server DR" },
            { BACKUPSYSTEM, BACKUPSYSTEM }
        };

        /// <summary>
        /// Keys are API level strings, matched case-sensitively by the default comparer. Several
        /// keys collapse together: CUMULATIVE and INCREMENTAL both show as Incremental, CLOUD_DR
        /// and CLOUD_DISASTER_RECOVERY share one LevelName, and the nine keys from CONSOLE to
        /// VALIDATE all get the Admin canonical name.
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>()
        {
            { "CONSOLE", new Level{ LevelCode = UNAVAILABLE, LevelName = "Console", CanonicalName = "Admin" } },
            { "CLOUD_TIER", new Level{ LevelCode = UNAVAILABLE, LevelName = "Cloud Tier", CanonicalName = "Admin" } },
            { "CONFIG", new Level{ LevelCode = UNAVAILABLE, LevelName = "Config", CanonicalName = "Admin" } },
            { "DELETE", new Level{ LevelCode = UNAVAILABLE, LevelName = "Delete", CanonicalName = "Admin" } },
            { "DISCOVER", new Level{ LevelCode = UNAVAILABLE, LevelName = "Discovery", CanonicalName = "Admin" } },
            { "MANAGE", new Level{ LevelCode = UNAVAILABLE, LevelName = "Manage", CanonicalName = "Admin" } },
            { "NOTIFY", new Level{ LevelCode = UNAVAILABLE, LevelName = "Notify", CanonicalName = "Admin" } },
            { "SYSTEM", new Level{ LevelCode = UNAVAILABLE, LevelName = "System", CanonicalName = "Admin" } },
            { "VALIDATE", new Level{ LevelCode = UNAVAILABLE, LevelName = "Validate", CanonicalName = "Admin" } },
            { "CLOUD_DR", new Level{ LevelCode = UNAVAILABLE, LevelName = "Cloud Disaster Recovery", CanonicalName = "Full" } },
            { "DISASTER_RECOVERY", new Level{ LevelCode = UNAVAILABLE, LevelName = "Disaster Recovery", CanonicalName = "Full" } },
            { "CLOUD_DISASTER_RECOVERY", new Level{ LevelCode = UNAVAILABLE, LevelName = "Cloud Disaster Recovery", CanonicalName = "Full" } },
            { "CLOUD_COPY_RECOVER", new Level{ LevelCode = UNAVAILABLE, LevelName = "Cloud Copy Recover", CanonicalName = "Full" } },
            { "EXPORT_REUSE", new Level{ LevelCode = UNAVAILABLE, LevelName = "Export Reuse", CanonicalName = "Full" } },
            { "RESTORE", new Level{ LevelCode = UNAVAILABLE, LevelName = "Restore", CanonicalName = "Restore" } },
            { "REPLICATE", new Level{ LevelCode = UNAVAILABLE, LevelName = "Replicate", CanonicalName = "Replication Write" } },
            { "INDEX", new Level{ LevelCode = UNAVAILABLE, LevelName = INDEX, CanonicalName = OTHER } },
            { "SYNTHETIC_FULL", new Level{ LevelCode = UNAVAILABLE, LevelName = "Synthetic Full", CanonicalName = "Synthetic Full" } },
            { "FULL", new Level{ LevelCode = UNAVAILABLE, LevelName = "Full", CanonicalName = "Full" } },
            { "LOG", new Level{ LevelCode = UNAVAILABLE, LevelName = "Log", CanonicalName = "Transaction Log" } },
            { "CUMULATIVE", new Level{ LevelCode = UNAVAILABLE, LevelName = "Incremental", CanonicalName = "Incremental" } },
            { "DIFFERENTIAL", new Level{ LevelCode = UNAVAILABLE, LevelName = "Differential", CanonicalName = "Differential" } },
            { "INCREMENTAL", new Level{ LevelCode = UNAVAILABLE, LevelName = "Incremental", CanonicalName = "Incremental" } },
            { "OTHER", new Level{ LevelCode = UNAVAILABLE, LevelName = "Unknown", CanonicalName = OTHER } }
        };
    }

}
