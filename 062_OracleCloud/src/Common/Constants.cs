/*
 * Holds the connector's shared constants: the backup level mapping, product identity strings and
 * default connection settings. It also has the client-name pattern, a fixed list of OCI region
 * identifiers, client and level names, call tags, error codes and fallback values. Every member is
 * const, static or a nested class, so other code reads them directly without an instance.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace OracleCloud.Common
{
    public class Constants
    {
        /// <summary>
        /// Maps each backup level string reported by the service to a Level with a numeric code and
        /// a canonical name. Several service levels share a canonical name: LONGTERM and
        /// VIRTUAL_FULL count as Full, CUMULATIVE_INCREMENTAL as Incremental, and
        /// ROLL_FORWARD_IMAGE_COPY as Other. Lookups use the default comparer, so they are
        /// case-sensitive and an unlisted level string is simply absent.
        /// </summary>
        public static readonly Dictionary<string, Level> LevelDict = new Dictionary<string, Level>
        {
            {ProprietarylLevel.Full, new Level { LevelCode = 0, CanonicalName = CanonicalLevel.Full, LevelName = ProprietarylLevel.Full } },
            {ProprietarylLevel.Incremental, new Level { LevelCode = 1, CanonicalName = CanonicalLevel.Incremental, LevelName = ProprietarylLevel.Incremental } },
            {ProprietarylLevel.Longterm, new Level { LevelCode = 2, CanonicalName = CanonicalLevel.Full, LevelName = ProprietarylLevel.Longterm } },
            {ProprietarylLevel.VirtualFull, new Level { LevelCode = 3, CanonicalName = CanonicalLevel.Full, LevelName = ProprietarylLevel.VirtualFull } },
            {ProprietarylLevel.CumulativeIncremental, new Level { LevelCode = 4, CanonicalName = CanonicalLevel.Incremental, LevelName = ProprietarylLevel.CumulativeIncremental } },
            {ProprietarylLevel.RollForwardImageCopy, new Level { LevelCode = 5, CanonicalName = CanonicalLevel.Other, LevelName = ProprietarylLevel.RollForwardImageCopy } }
        };

        /// <summary>
        /// Fixed identity strings for product, vendor and server version, reported as plain text.
        /// </summary>
        public const string ProductName = "OracleCloud";
        public const string VendorName = "Oracle";
        public const string ServerVersion = "SaaS";

        public class ConnectorPropertiesDefaultValues
        {
            //These values will be used if they are not specified in the connector's configuration file (i.e. OracleCloud.exe.config)
            public const string Profile = "DEFAULT";
            /// <summary>
            /// Simple means credentials are built from the private key file and connector settings
            /// rather than from an OCI config profile, as AuthenticationDetailsProviderFactory
            /// shows.
            /// </summary>
            public const AuthenticationDetailsProviderType AuthProviderType = AuthenticationDetailsProviderType.Simple;
            /// <summary>
            /// Without configuration, a request gets 30 seconds, and retries wait 5 seconds between
            /// attempts with at most 3 attempts.
            /// </summary>
            public const int RequestTimeoutInSeconds = 30;
            public const int RetryDelayInSeconds = 5;
            public const int RetryMaxAttempts = 3;
            /// <summary>
            /// Fallbacks of 10 items per page and at most 10 collections running in parallel.
            /// </summary>
            public const int PageSizeLimit = 10;
            public const int MaximumNumberOfParallelCollections = 10;
        }
        /// <summary>
        /// Splits a client name into up to three groups: a lazily matched leading name, an optional
        /// second part after spaces or underscores, and an optional suffix of "backup_" plus eight
        /// digits, an underscore and six digits. Because both name groups are lazy, the first
        /// separator ends group 1. For example, "a_b_c" gives group 1 "a" and group 2 "b_c", while
        /// "db" alone fills only group 1.
        /// </summary>
        public const string ClientNameRegExPattern = "^(.+?)(?:[ _]+(.+?))??(?:[ _]+(backup_\\d{8}_\\d{6}))?$";

        /// <summary>
        /// Expression-bodied, so every read builds a new array, and a caller can change its copy
        /// without affecting later reads.
        /// </summary>
        public static string[] Regions =>
            new string[]
            {
                "ap-chuncheon-1",
                "ap-hyderabad-1",
                "ap-melbourne-1",
                "ap-mumbai-1",
                "ap-osaka-1",
                "ap-seoul-1",
                "ap-sydney-1",
                "ap-tokyo-1",
                "ca-montreal-1",
                "ca-toronto-1",
                "eu-amsterdam-1",
                "eu-frankfurt-1",
                "eu-zurich-1",
                "me-jeddah-1",
                "sa-saopaulo-1",
                "uk-london-1",
                "us-ashburn-1",
                "us-phoenix-1",
                "us-sanjose-1",
                "me-dubai-1",
                "uk-cardiff-1",
                "sa-santiago-1",
                "sa-vinhedo-1",
                "il-jerusalem-1",
                "eu-marseille-1",
                "ap-singapore-1",
                "me-abudhabi-1",
                "eu-milan-1",
                "eu-stockholm-1",
                "af-johannesburg-1",
                "eu-paris-1",
                "mx-queretaro-1",
                "eu-madrid-1",
                "us-chicago-1",
                "mx-monterrey-1",
                "us-saltlake-2",
                "sa-bogota-1",
                "sa-valparaiso-1",
                "ap-singapore-2",
                "me-riyadh-1",
                "ap-delhi-1",
                "ap-kulai-1",
                "ap-batam-1",
                "us-langley-1",
                "us-luke-1",
                "us-gov-ashburn-1",
                "us-gov-chicago-1",
                "us-gov-phoenix-1",
                "uk-gov-london-1",
                "uk-gov-cardiff-1",
                "ap-chiyoda-1",
                "ap-ibaraki-1",
                "me-dcc-muscat-1",
                "ap-dcc-canberra-1",
                "eu-dcc-milan-1",
                "eu-dcc-milan-2",
                "eu-dcc-dublin-2",
                "eu-dcc-rating-2",
                "eu-dcc-rating-1",
                "eu-dcc-dublin-1",
                "ap-dcc-gazipur-1",
                "eu-madrid-2",
                "eu-frankfurt-2",
                "eu-jovanovac-1",
                "me-dcc-doha-1",
                "us-somerset-1",
                "us-thames-1",
                "eu-dcc-zurich-1",
                "eu-crissier-1",
                "me-abudhabi-3",
                "me-alain-1",
                "me-abudhabi-2",
                "me-abudhabi-4",
                "ap-seoul-2",
                "ap-suwon-1",
                "ap-chuncheon-2",
                "us-ashburn-2"
            };

        public static class CannonicalClientType
        {
            public const string CloudVolume = "Cloud Volume";
            public const string CloudDatabase = "Cloud Database";
        }

        /// <summary>
        /// Names for six specific resource kinds, kept separate from the two broader canonical
        /// types above.
        /// </summary>
        public static class ProprietaryClientType
        {
            public const string BlockVolume = "Block Volume";
            public const string BootVolume = "Boot Volume";
            public const string VolumeGroup = "Volume Group";
            public const string HeatWaveMySqlDb = "HeatWave MySQL Database";
            public const string AutonomousDb = "Autonomous DB";
            public const string OciVolume = "OCI Volume";
        }

        /// <summary>
        /// These strings are the keys of LevelDict, so changing one changes which incoming level
        /// string is recognised.
        /// </summary>
        public static class ProprietarylLevel
        {
            public const string Full = "FULL";
            public const string Incremental = "INCREMENTAL";
            public const string Longterm = "LONGTERM";
            public const string VirtualFull = "VIRTUAL_FULL";
            public const string CumulativeIncremental = "CUMULATIVE_INCREMENTAL";
            public const string RollForwardImageCopy = "ROLL_FORWARD_IMAGE_COPY";
        }

        /// <summary>
        /// Private, so outside code reaches canonical names only through the Level objects in
        /// LevelDict.
        /// </summary>
        private static class CanonicalLevel
        {
            public const string Full = "Full";
            public const string Incremental = "Incremental";
            public const string Restore = "Restore";
            public const string ReplicationWrite = "Replication Write";
            public const string Other = "Other";
        }

        /// <summary>
        /// Each tag's value is its own identifier through nameof; for example, ListCompartments
        /// holds "ListCompartments", so renaming a constant changes its value too.
        /// </summary>
        public static class CaptureTags
        {
            public static class Compartment
            {
                public const string ListCompartments = nameof(ListCompartments);
                public const string GetCompartmentById = nameof(GetCompartmentById);
            }

            public static class Volume
            {
                public const string ListVolumeBackups = nameof(ListVolumeBackups);
                public const string GetVolume = nameof(GetVolume);
                public const string GetVolumeBackupPolicyAssetAssignment = nameof(GetVolumeBackupPolicyAssetAssignment);
                public const string GetVolumeBackupPolicy = nameof(GetVolumeBackupPolicy);
                public const string ListVolumes = nameof(ListVolumes);
            }

            public static class BootVolume
            {
                public const string ListBootVolumeBackups = nameof(ListBootVolumeBackups);
                public const string GetBootVolume = nameof(GetBootVolume);
                public const string ListBootVolumes = nameof(ListBootVolumes);
            }

            public static class VolumeGroup
            {
                public const string ListVolumeGroupBackups = nameof(ListVolumeGroupBackups);
                public const string GetVolumeGroup = nameof(GetVolumeGroup);
                public const string ListVolumeGroups = nameof(ListVolumeGroups);
            }

            public static class HeatWaveMySql
            {
                public const string ListDbBackups = nameof(ListDbBackups);
                public const string ListWorkRequests = nameof(ListWorkRequests);
                public const string GetWorkRequest = nameof(GetWorkRequest);
                public const string ListDbSystems = nameof(ListDbSystems);
                public const string GetDbSystem = nameof(GetDbSystem);
            }

            public static class AutonomousDb
            {
                public const string ListAutonomousDatabaseBackups = nameof(ListAutonomousDatabaseBackups);
                public const string GetAutonomousDatabase = nameof(GetAutonomousDatabase);
                public const string ListAutonomousDatabases = nameof(ListAutonomousDatabases);
            }
        }
        public static class DefaultErrorCodes
        {
            public const string StandardMsg = "BOC_OCI0000";
            public const string ErrorMsg = "BOC_OCI0001";
        }

        public static class Compartment
        {
            public const string Id = "Compartment Id";
            public const string Name = "Compartment Name";
        }

        /// <summary>
        /// Name of the environment variable to read, and the value that marks a testing run.
        /// </summary>
        public static class EnvConstants
        {
            public const string ASPNETCORE_ENVIRONMENT = nameof(ASPNETCORE_ENVIRONMENT);
            public const string TestingEnvironment = "Testing";
        }
        public const string NotAvailable = "n/a";
        public const string Automatic = "Automatic";
        public const string Manual = "Manual";
        public const string Other = "Other";
        /// <summary>
        /// Numeric sentinel -1, alongside the text sentinel NotAvailable ("n/a") that
        /// BackupScheduleHelper returns when no schedule matches.
        /// </summary>
        public const int Unavailable = -1;
        public const string CannonicalType = "Oracle Cloud";
    }
}
