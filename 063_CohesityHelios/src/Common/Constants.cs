/*
 * Holds the connector's fixed values: the -1 sentinels for data the API does not supply, the map
 * from activity kind to reported backup level, the catalogue of Helios environment keys with
 * display names, API endpoint paths, retry and paging limits, capture tags, and the strings used
 * for activity types, canonical levels, run status and run types. Every member is static, so the
 * map and list are built once when the type initialises and are shared by all callers.
 */
using System.Collections.Generic;

using Selrifen.ManagedAPI;
using CohesityHelios.Common.Enums;
using CohesityHelios.Dto;

namespace CohesityHelios.Common;

public static class Constants
{
    public static class DataConstants
    {
        public const long UnavailableCount = -1; // signifies not provided by app for a given value
        public const long UnavailableCode = -1; // signifies not provided by app for a given value

        public const string EventMessageSuccess = "Backup task finished successfully";

        public const string Unknown = "Unknown";
        public const string Incremental = "Incremental";

        /// <summary>
        /// Keys cover all six EnumActivityType members, so indexing with any defined value finds an
        /// entry. ArchivalRunFull, ArchivalRunRegular and ArchivalRunLog all collapse to the same
        /// ArchivalRun/Archival level. BackupRun and Restore both resolve to the canonical name
        /// Full. LevelCode is UnavailableCode (-1) in every entry, so no numeric level code comes
        /// from this map.
        /// </summary>
        public static readonly Dictionary<EnumActivityType, Level> BackupLevelNameMap = new()
        {
            {
                EnumActivityType.Unknown,
                new Level {LevelCode = UnavailableCode, LevelName = "Unknown", CanonicalName = "Unknown"}
            },
            {
                EnumActivityType.ArchivalRunFull,
                new Level {LevelCode = UnavailableCode, LevelName = "ArchivalRun", CanonicalName = "Archival"}
            },
            {
                EnumActivityType.ArchivalRunRegular,
                new Level {LevelCode = UnavailableCode, LevelName = "ArchivalRun", CanonicalName = "Archival"}
            },
            {
                EnumActivityType.ArchivalRunLog,
                new Level {LevelCode = UnavailableCode, LevelName = "ArchivalRun", CanonicalName = "Archival"}
            },
            {
                EnumActivityType.BackupRun,
                new Level {LevelCode = UnavailableCode, LevelName = "BackupRun", CanonicalName = "Full"}
            },
            {
                EnumActivityType.Restore,
                new Level {LevelCode = UnavailableCode, LevelName = "Restore", CanonicalName = "Full"}
            }
        };

        /// <summary>
        /// Each entry pairs a k-prefixed environment key with a display name. Entries without
        /// booleans take the KEnvironment constructor defaults; the others override them. kSQL and
        /// kView set only flgRequiredForMap to false, by name. Enumerating the list yields the
        /// entries in the order written here.
        /// </summary>
        public static readonly List<KEnvironment> environments = new List<KEnvironment>()
        {
            new KEnvironment("kVMware", "VMware"),
            new KEnvironment("kHyperV", "HyperV"),
            new KEnvironment("kPhysical", "physical"),
            new KEnvironment("kPure", "Pure Storage"),
            new KEnvironment("kNimble", "Nimble Storage"),
            new KEnvironment("kAzure", "Azure"),
            new KEnvironment("kNetapp", "Netapp"),
            new KEnvironment("kAgent", "Agent", true, false),
            new KEnvironment("kGenericNas", "Generic Network Attached Storage"),
            new KEnvironment("kAcropolis", "Acropolis"),
            new KEnvironment("kIsilon", "Dell EMC Isilon"),
            new KEnvironment("kPuppeteer", "Cohesity's Remote Adapter", true, false),
            new KEnvironment("kGPFS", "IBM GPFS"),
            new KEnvironment("kKVM", "KVM"),
            new KEnvironment("kAWS", "AWS"),
            new KEnvironment("kHyperVVSS", "HyperV VSS", true, false),
            new KEnvironment("kGCP", "Google Cloud Platform"),
            new KEnvironment("kFlashBlade", "Flash Blade"),
            new KEnvironment("kAWSNative", "AWS Native", true, false),
            new KEnvironment("kCouchbase", "Couchbase"),
            new KEnvironment("kHdfs", "Hdfs"),
            new KEnvironment("kSfdc", "kSfdc"),
            new KEnvironment("kHive", "Hive"),
            new KEnvironment("kHBase", "HBase"),
            new KEnvironment("kHyperFlex", "Hyper Flex"),
            new KEnvironment("kGCPNative", "GCP Native", true, false),
            new KEnvironment("kAzureNative", "Azure Native", true, false),
            new KEnvironment("kKubernetes", "Kubernetes"),
            new KEnvironment("kRDSSnapshotManager", "AWS RDS", true, false),
            new KEnvironment("kSQL", "SQL", flgRequiredForMap: false),
            new KEnvironment("kView", "View", flgRequiredForMap: false),
            new KEnvironment("kPhysicalFiles", "Physical Files", false, false),
            new KEnvironment("kExchange", "Exchange", false),
            new KEnvironment("kOracle", "Oracle", false),
            new KEnvironment("kO365", "Office 365", false),
            new KEnvironment("kO365Outlook", "Office 365 outlooken", false, false),
            new KEnvironment("kElastifile", "Elastifile", false),
            new KEnvironment("kAD", "Active Directory", false),
            new KEnvironment("kCassandra", "Cassandra", false),
            new KEnvironment("kMongoDB", "MongoDB", false),
            new KEnvironment("kUDA", "Universal Data Adapter", false)
        };
    }

    public static class ApiConstants
    {
        /// <summary>
        /// The endpoint paths below are relative and start with a slash, so each can be joined to
        /// this host by plain concatenation.
        /// </summary>
        public const string ApiHostName =
            "https://helios.cohesity.com";

        public const string EndPoint_Regions = "/v2/mcm/dms/regions";

        public const string EndPoint_Activity = "/v2/mcm/data-protect/objects/activity";

        public const string EndPoint_Policies = "/v2/mcm/data-protect/policies";

        public const string EndPoint_Sources = "/v2/mcm/data-protect/sources";


        /// <summary>
        /// One second in microseconds (1 s = 1,000,000 µs). It is a static field, not a const, so
        /// it can be reassigned at run time.
        /// </summary>
        public static long ChunkSizeOneSecondInMicroseconds = 1000000;
        
        /// <summary>
        /// Like the field above, this is a mutable static field, unlike the const retry and query
        /// limits that follow.
        /// </summary>
        public static int BackupChunkSizeOverrideDefault = 300; // default amount of chunk
        
        //retry time out
        public const int RetryTimeOutSeconds = 10;

        //max retry
        public const int MaxRetry = 5;

        // query limit
        public const int MaxJobsReturned = 999;
    }

    /// <summary>
    /// Holds one tag per API area, matching the four endpoint paths above. Only TagActivity is
    /// const; the other three are assignable static fields.
    /// </summary>
    public static class CaptureTags
    {
        public const string TagActivity = "Activities";
        public static string TagPolicies = "Policies";
        public static string TagRegions = "Regions";
        public static string TagSources = "Sources";
    }

    /// <summary>
    /// The same three names appear as LevelName values in BackupLevelNameMap.
    /// </summary>
    public static class ActivityType
    {
        public const string ArchivalRun = "ArchivalRun";
        public const string BackupRun = "BackupRun";
        public const string Restore = "Restore";
    }

    /// <summary>
    /// Of these names, BackupLevelNameMap assigns only Full and Archival; its Unknown entry uses
    /// its own literal.
    /// </summary>
    public static class CanonicalLevel
    {
        public const string Full = "Full";
        public const string Incremental = "Incremental";
        public const string Log = "Log";
        public const string Restore = "Restore";
        public const string ReplicationWrite = "Replication Write";
        public const string Archival = "Archival";
        public const string Other = "Other";
    }

    public static class RunStatus
    {
        public const string Running = "Running";
    }

    /// <summary>
    /// Run-type codes carry the same k prefix as the environment keys in DataConstants.
    /// </summary>
    public static class RunType
    {
        public const string Regular = "kRegular";
        public const string Full = "kFull";
        public const string Log = "kLog";
        public const string System = "kSystem";
    }
}
