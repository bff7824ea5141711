/*
 * Converts protection runs, copy runs and restore tasks into BackupJob and InProgressBackupJob
 * records, and also builds Client and VMachine lists. The constructor indexes policies, jobs,
 * source objects and remote clusters by id. It adds "Unknown" job and policy entries so runs that
 * point at missing jobs or policies still resolve. GetBackupJobs and GetInProgressBackupJobs walk
 * each run's per-source statuses and then its copy runs, sharing one lazily built
 * ProtectionRunContext per run; when v2 run details are enabled, that context holds log lines and
 * target names fetched through the capture utility. Error, warning and log texts become
 * BackupEvents classified against the ProprietaryEventMessages table, first by code and then by
 * regex. GetVMachines returns only machines gathered as a side effect of the job and restore
 * methods, so it must be called after them.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cohesity {

    /// <summary>
    /// Holds lookup dictionaries built once in the constructor, plus two lists, _vMachines and
    /// _clients, that grow with every call and are never cleared by this class. An instance reused
    /// across collections therefore keeps returning earlier entries. Every job-producing method
    /// reads the same dictionaries and may add to _vMachines as a side effect.
    /// </summary>
    class BackupJobHelper {

        /// <summary>
        /// Divisor that turns the Usecs timestamps read from the API into milliseconds; for example
        /// 1,500,000 usecs / 1000 = 1,500 ms. The retention arithmetic also multiplies days by
        /// 24*60*60*UsecsInMsec to get milliseconds, so one retention day adds 86,400,000.
        /// </summary>
        public const int UsecsInMsec = 1000;
        private const string RestoreLevel = "Restore";
        private const string UnknownLevel = "Unknown";
        private const string SuccessMessage = "Job completed successfully.";
        private const string EnvironmentkOracle = "kOracle";
        private const string EnvironmentkVMware = "kVMware";
        private const string EnvironmentkPhysical = "kPhysical";
        private const string EnvironmentkAD = "kAD";
        private const string EnvironmentkExchange = "kExchange";
        /// <summary>
        /// Upper bound on per-object progress requests made while building one
        /// ProtectionRunContext. ShouldFetchProgressForObject stops once ProgressLookupCount
        /// reaches it. The count rises before each request, so failed requests also use up the
        /// budget.
        /// </summary>
        private const int MaxProgressLookupsPerRun = 25;
        private const string ObjectTypeDatabase = "kDatabase";
        private const string DiscoveredLocalDrivesPrefix = "Discovered local drive(s):";
        private const string DiscoveredLocalDrivesAlternatePrefix = "Discovered local drives:";
        private const string UnableToFetchLogsPrefix = "Unable to fetch logs:";
        /// <summary>
        /// Sentinel key inserted into _protectionJobsDict by the constructor. Runs whose JobId is
        /// not in the job list resolve to this entry, whose PolicyId is UnknownProtectionPolicyId.
        /// The policy lookup then falls back to the matching sentinel policy with DaysToKeep 0, so
        /// no expiration date is computed.
        /// </summary>
        private const long UnknownProtectionJobId = -1L;
        private const string UnknownProtectionJobName = "Unknown";
        private const string UnknownProtectionPolicyId = "Unknown";
        private const string EnvironmentkSQL = "kSQL";
        /// <summary>
        /// Internal LevelDict key for runs that arrived from a remote cluster; it is not a RunType
        /// value, and GetBackupLevel returns it ahead of any RunType match. Its canonical name
        /// "Replication Write" is also the text IsReplicationDestinationJob compares against, so
        /// both must stay in step.
        /// </summary>
        private const string ReplicationWriteLevel = "ReplicationWrite";

        /// <summary>
        /// Type names passed to ProtectionSourceData.Get in GetClients, whose result supplies the
        /// host type, agents and version used for each client.
        /// </summary>
        public static readonly string[] ProtectionSourcesTypes = { "AcropolisProtectionSource", "AdProtectionSource", "AwsProtectionSource", "AzureProtectionSource", "CassandraProtectionSource", "CouchbaseProtectionSource", "ElastifileProtectionSource", "ExchangeProtectionSource", "FlashBladeProtectionSource", "GcpProtectionSource", "GpfsProtectionSource", "HbaseProtectionSource", "HdfsProtectionSource", "HiveProtectionSource", "HyperFlexProtectionSource", "HypervProtectionSource", "IbmFlashSystemProtectionSource", "IsilonProtectionSource", "KubernetesProtectionSource", "KvmProtectionSource", "MongodbProtectionSource", "NasProtectionSource", "NetappProtectionSource", "NimbleProtectionSource", "Office365ProtectionSource", "OracleProtectionSource", "PhysicalProtectionSource", "PureProtectionSource", "SfdcProtectionSource", "SqlProtectionSource", "UdaProtectionSource", "ViewProtectionSource", "VmWareProtectionSource" };
        /// <summary>
        /// Policies keyed by policy id, keeping the first occurrence per id, plus the "Unknown"
        /// sentinel. Lookups in this class check ContainsKey first and fall back either to the
        /// sentinel or to "Unknown" names.
        /// </summary>
        private Dictionary<string, ProtectionPolicy> _protectionPoliciesDict;
        private Dictionary<long, ProtectionJob> _protectionJobsDict;
        /// <summary>
        /// Source objects keyed by id; only the restore methods consult it, to name the client and
        /// target of each restored object.
        /// </summary>
        private Dictionary<long, ProtectionSourceObject> _protectionSourceObjectsDict;
        /// <summary>
        /// Remote clusters keyed by cluster id. A copy run whose TaskUid.ClusterId is a key here
        /// marks its protection run as replicated in from that cluster, which changes the run's
        /// description and level.
        /// </summary>
        private Dictionary<long, RemoteClusterInfo> _remoteClustersDict;
        /// <summary>
        /// Maps a legacy job id to the composite v2 protection group id. It is empty unless v2 run
        /// details are enabled, and while it is empty no run-detail request is issued, because
        /// GetProtectionGroupV2Id returns null.
        /// </summary>
        private Dictionary<long, string> _protectionGroupV2IdsByJobId;
        private BackupCaptureUtility _captureUtility;
        /// <summary>
        /// When false, no v2 run details are requested: ResolveTargetName returns null,
        /// AddProtectionRunDetailedEvents adds nothing, and BuildProtectionRunContext only records
        /// the first source name.
        /// </summary>
        private bool _enableV2RunDetails;
        /// <summary>
        /// When true, jobs whose canonical level is "Replication Write" stay in the results. When
        /// false, both RemoveReplicationDestinationJobs overloads strip them at the end of the
        /// collection methods.
        /// </summary>
        private bool _reportReplicationDestinationJobs;
        /// <summary>
        /// Matches the VMware size summary line, for example "Number of disks: 2, Total VM size:
        /// 1048576 bytes". ExtractVmwareTargetSummary returns the whole matched text as a
        /// last-resort VMware target.
        /// </summary>
        private static readonly Regex VmwareTargetRegex = new Regex(@"Number of disks:\s*\d+,\s*Total VM size:\s*\d+\s*bytes", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Case-sensitive, so only an uppercase drive letter between slashes counts: "/C/Users"
        /// yields group "/C", which NormalizeWindowsDrive turns into "C:", while "/c/users" is not
        /// matched.
        /// </summary>
        private static readonly Regex WindowsRootPathRegex = new Regex(@"(/[A-Z])/", RegexOptions.Compiled);
        /// <summary>
        /// Matches a drive letter followed by a colon and backslash in either case, such as
        /// "d:\data", capturing "d". The \b keeps a letter inside a longer word, as in "ab:\", from
        /// matching.
        /// </summary>
        private static readonly Regex WindowsDrivePathRegex = new Regex(@"\b([A-Z]):\\", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        // Extracts the database from a Backup Job Run "Initialized db <host>/<db>" log.
        private static readonly Regex SqlInitializedDbRegex = new Regex(@"Initialized\s+db\s+[^/\s]+/(?<db>[^\s,;]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Case-insensitive, so the [A-Z0-9_#$] class also takes lowercase letters. The db group is
        /// the leftmost token that a success word follows. So "ORCL1 backup completed" gives
        /// "ORCL1", but "Database backup successful" gives "Database", which IsUsableTargetName
        /// then rejects.
        /// </summary>
        private static readonly Regex OracleSuccessfulDbRegex = new Regex(@"\b(?<db>[A-Z0-9_#$]+)\b.*\b(success|successful|completed)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Maps a RunType such as "kFull" or "kLog", or an internal key, to the code and names
        /// written onto a job. It uses the default case-sensitive comparer, so a RunType differing
        /// only in case misses, and GetBackupLevel moves on to its archival and Unknown fallbacks.
        /// </summary>
        private static Dictionary<string, Level> LevelDict = new Dictionary<string, Level>() {
            { "kFull", new Level() { LevelCode = 0L, CanonicalName = "Full", LevelName = "Full"} },
            { "kRegular", new Level() { LevelCode = 1L, CanonicalName = "Incremental", LevelName = "Incremental"}},
            { "kLog", new Level() { LevelCode = 2L, CanonicalName = "Transaction Log", LevelName = "Log"}},
            { "kSystem", new Level() { LevelCode = 3L, CanonicalName = "Other", LevelName = "System" } },
            { "kRemote", new Level() { LevelCode = 4L, CanonicalName = "Replication Read", LevelName = "Replication" } },
            { ReplicationWriteLevel, new Level() { LevelCode = 12L, CanonicalName = "Replication Write", LevelName = "Remote" } },
            { "kArchival",  new Level() { LevelCode = 5L,  CanonicalName = "Archival", LevelName = "Cloud Archive"}},
            { RestoreLevel, new Level() { LevelCode = 100L, CanonicalName = RestoreLevel, LevelName = RestoreLevel } },
            { UnknownLevel, new Level() { LevelCode = 101L, CanonicalName = "Other", LevelName = UnknownLevel } },
        };
        /// <summary>
        /// Friendly environment names keyed case-insensitively by environment value. GetClients
        /// uses them for ClientOs when no host type is known, and ProprietaryResourceTypes refers
        /// to this same instance.
        /// </summary>
        private static readonly Dictionary<string, string> Environments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            // Environments enum to friendly name mappings
            {"kVMware", "VMware" },
            {"kHyperV", "HyperV" },
            {"kSQL", "SQL" },
            {"kView", "View" },
            {"kPuppeteer", "Cohesity's Remote Adapter" },
            {"kPhysical", "physical" },
            {"kPure", "Pure Storage" },
            {"Nimble", "Nimble Storage" },
            {"kAzure", "Azure" },
            {"kNetapp", "Netapp" },
            {"kAgent", "Agent" },
            {"kGenericNas", "Generic Network Attached Storage" },
            {"kAcropolis", "Acropolis" },
            {"kPhysicalFiles", "Physical Files" },
            {"kIsilon", "Dell EMC Isilon" },
            {"kGPFS", "IBM GPFS" },
            {"kKVM", "KVM" },
            {"kAWS", "AWS" },
            {"kExchange", "Exchange" },
            {"kHyperVVSS", "HyperV VSS" },
            {"kOracle", "Oracle" },
            {"kGCP", "Google Cloud Platform" },
            {"kFlashBlade", "Flash Blade" },
            {"kAWSNative", "AWS Native" },
            {"kO365", "Office 365" },
            {"kO365Outlook", "Office 365 Outlook" },
            {"kHyperFlex", "Hyper Flex" },
            {"kGCPNative", "GCP Native" },
            {"kAzureNative", "Azure Native" },
            {"kKubernetes", "Kubernetes" },
            {"kElastifile", "Elastifile" },
            {"kAD", "Active Directory" },
            {"kRDSSnapshotManager", "AWS RDS" },
            {"kCassandra", "Cassandra" },
            {"kMongoDB", "MongoDB" },
            {"kCouchbase", "Couchbase" },
            {"kHdfs", "Hdfs" },
            {"kHive", "Hive" },
            {"kHBase", "HBase" },
            {"kUDA", "Universal Data Adapter" }
        };

        /// <summary>
        /// Alias of Environments, not a copy: both names refer to one dictionary, so a change made
        /// through either shows through the other.
        /// </summary>
        private static readonly Dictionary<string, string> ProprietaryResourceTypes = Environments;

        /// <summary>
        /// Groups environments into broad resource categories for CanonicalClientType; environments
        /// missing here give "Unknown".
        /// </summary>
        private static readonly Dictionary<string, string> CanonicalResourceTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "kExchange", "Endpoint"},
            { "kO365", "Endpoint"},
            { "kO365Outlook", "Endpoint"},
            { "kVMware", "Virtual Machine"},
            { "kHyperV", "Virtual Machine"},
            { "kKVM", "Virtual Machine"},
            { "kHyperVVSS", "Virtual Machine"},
            { "kView", "View"},
            { "kPuppeteer", "Remote Adapter"},
            { "kAD", "Domain Controller"},
            { "kPhysical", "Physical Machine"},
            { "kAgent", "Agent"},
            { "kPure", "Storage"},
            { "Nimble", "Storage"},
            { "kNetapp", "Storage"},
            { "kGenericNas", "Storage"},
            { "kAcropolis", "Storage"},
            { "kIsilon", "Storage"},
            { "kFlashBlade", "Storage"},
            { "kHyperFlex", "Storage" },
            { "kGPFS", "Filesystem"},
            { "kHdfs", "Filesystem"},
            { "kPhysicalFiles", "Filesystem"},
            { "kAWS", "Cloud Platform"},
            { "kAWSNative", "Cloud Platform"},
            { "kAzure", "Cloud Platform"},
            { "kAzureNative", "Cloud Platform"},
            { "kGCP", "Cloud Platform"},
            { "kGCPNative", "Cloud Platform"},
            { "kKubernetes", "Container Cluster"},
            { "kElastifile", "Cloud Storage"},
            { "kSQL", "Database"},
            { "kHive", "Database" },
            { "kOracle", "Database"},
            { "kUDA", "Database"},
            { "kRDSSnapshotManager", "Database"},
            { "kCassandra", "NoSQL Database" },
            { "kMongoDB", "NoSQL Database" },
            { "kCouchbase", "NoSQL Database" },
            { "kHBase", "NoSQL Database" }
        };

        /// <summary>
        /// One log line collected for a protection run: the trimmed message and its event time in
        /// microseconds. A time of 0 means none was found, and the caller uses the job start date
        /// instead.
        /// </summary>
        private sealed class ProtectionRunLogEntry
        {
            public ProtectionRunLogEntry(string message, long eventDateUsecs = 0)
            {
                Message = message?.Trim();
                EventDateUsecs = eventDateUsecs;
            }

            public string Message { get; }

            public long EventDateUsecs { get; }
        }

        /// <summary>
        /// Per-run cache built once by BuildProtectionRunContext and passed by ref through every
        /// job created from the same ProtectionRun. This way the run-details, progress and
        /// debug-log requests happen at most once per run, not once per source or copy run.
        /// </summary>
        private sealed class ProtectionRunContext
        {
            /// <summary>
            /// Every distinct log line of the run, from run-level, per-object, progress and
            /// debug-log data. GetLogEntriesForSource returns this list when a source has no
            /// entries of its own.
            /// </summary>
            public List<ProtectionRunLogEntry> AllLogEntries { get; } = new List<ProtectionRunLogEntry>();

            /// <summary>
            /// Per-source log lines keyed by GetSourceLookupKey in the form "id:shorthost". Only
            /// keys with at least one entry are stored, so an empty list never hides the run-wide
            /// fallback.
            /// </summary>
            public Dictionary<string, List<ProtectionRunLogEntry>> LogEntriesBySourceKey { get; } = new Dictionary<string, List<ProtectionRunLogEntry>>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Target names resolved per source object under the same key form; only values that
            /// passed IsUsableTargetName are stored.
            /// </summary>
            public Dictionary<string, string> TargetNamesBySourceKey { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Source keys for which a progress request was attempted. Each key is recorded before
            /// the request, so a failed lookup is not retried for the same source.
            /// </summary>
            public HashSet<string> ProgressAttemptedSourceKeys { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Target used when a source has no entry of its own in TargetNamesBySourceKey. It is
            /// set by DetermineDefaultTargetName or, with v2 details off, to the first source's
            /// name.
            /// </summary>
            public string DefaultTargetName { get; set; }

            /// <summary>
            /// Progress requests made so far for this run, compared against
            /// MaxProgressLookupsPerRun.
            /// </summary>
            public int ProgressLookupCount { get; set; }

            /// <summary>
            /// Adds the entry unless its message is blank, starts with "Unable to fetch logs:", or
            /// already appears ignoring case; the first copy keeps its timestamp.
            /// </summary>
            public void AddGlobalLog(ProtectionRunLogEntry logEntry)
            {
                BackupJobHelper.AddDistinct(AllLogEntries, logEntry);
            }
        }

        /// <summary>
        /// How much detail an environment's targets call for. Only PathDetail (kPhysical) and
        /// DatabaseTarget (kSQL, kOracle) change behaviour, by allowing progress lookups; the other
        /// levels are treated alike.
        /// </summary>
        private enum ProtectionRunDetailLevel
        {
            BasicTarget,
            HostSummary,
            ImageLevelSummary,
            DatabaseTarget,
            PathDetail
        }

        // Proprietary event messages/error codes to friendly event text mappings
        // First try exact match of the proprietary error code, and if missing, fallback to regexp match on the message text
        private static EventMessage[] ProprietaryEventMessages =
        {
            new EventMessage(null, "An entity being protected was not found in the global entity hierarchy", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage("3014", "Insufficient permissions in the host operating system", ErrorSet.BACKUP_FILE_PERMISSION_ERROR, false),
            new EventMessage(null, "Unable to access file since it is locked", ErrorSet.BACKUP_FILE_LOCKED_ERROR, false),
            new EventMessage(null, "Connection failure during the call GetAgentInfo", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "The operation is not allowed in the current state.", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "No previous full backup snapshot found", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "(.+)Timeout(.+)connect failed in tcp_connect\\(\\)", ErrorSet.BACKUP_TIMEOUT_ERROR, false),
            new EventMessage(null, "(.+)Cannot complete login due to an incorrect user name or password", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage("13", "You do not have access rights to this file", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Unable to communicate with the remote host, since it is disconnected", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Failed to initialize the task state", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Unable to quiesce VM for app-consistent job", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "The session is not authenticated", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Cannot read bytes, stream not found", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "An error occurred while saving the snapshot: Failed to quiesce the virtual machine", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "(.+)Connection refused(.+)connect failed in tcp_connect\\(\\)", ErrorSet.BACKUP_NETWORK_ERROR, false),
            new EventMessage(null, "Virtual machine is configured to use a device that prevents the snapshot operation", ErrorSet.BACKUP_FILE_PERMISSION_ERROR, false), // fuzzy match
            new EventMessage(null, "An error occurred while quiescing the virtual machine. See the virtual machine's event log for details.", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "RPC call FetchVolumeSnapshotInfo timed out", ErrorSet.BACKUP_TIMEOUT_ERROR, false),
            new EventMessage(null, "No attribute information available from call to volume-get-iter", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "The VM needs to be powered on", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "VM not found", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "(.+)No route to host(.+)connect failed in tcp_connect\\(\\)", ErrorSet.BACKUP_NETWORK_ERROR, false),
            new EventMessage(null, "Timeout while communicating with the server", ErrorSet.BACKUP_TIMEOUT_ERROR, false),
            new EventMessage(null, "Wait Task timed out due to inactivity", ErrorSet.BACKUP_TIMEOUT_ERROR, false),
            new EventMessage(null, "Could not get metadata for writer SqlServerWriter", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Backup up of VMs with physical RDM disks is not supported", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Detected an invalid snapshot configuration.", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Unable to quiesce VM using VMware tools for an app-consistent job", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "RPC call GetAgentInfo timed out", ErrorSet.BACKUP_TIMEOUT_ERROR, false),
            new EventMessage(null, "Database not found on local system: {instance=", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Error in listing agent processes for cohesity_windows_agent in VM(.+)", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage("21036749815809", "NBD_ERR_DISKLIB", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage("3444563771394", "Inconsistency detected in previous backup, please trigger full backup", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "NBD_ERR_INSUFFICIENT_RESOURCES", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "(.+)Permission to perform this operation was denied(.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "(.+)Name or service not known(.+)getaddrinfo failed in tcp_connect\\(\\)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Writer MSMQ Writer (MSMQ) returned failure code, state = (.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Clone dir failed", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Writing to vm-config.xml failed", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "The operation is not allowed in the current state of the host.", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Connection failure to (.+) during the call GetAgentInfo", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Failed to find LVM version installed on system.", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "(.+)Service Unavailable \\(Failed to connect to endpoint:(.+)", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Unsupported virtual disk (.+) with type: (.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "A general system error occurred(.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Error while reading data - (.+): RPC call ReadVolume timed out", ErrorSet.BACKUP_TIMEOUT_ERROR, false),
            new EventMessage(null, "Error while reading data -(.+)File::Initialize\\(\\) failed in CreateFile : (.+) : The system cannot find the file specified", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Error in listing agent processes for cohesity_windows_agent in VM(.+)The operation is not allowed in the current state(.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Deletion of stale VM snapshot failed with error: A general system error occurred: (.+)", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Unknown error", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, "No databases found for SQL backup", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "NBD_ERR_NETWORK_CONNECT", ErrorSet.BACKUP_NETWORK_ERROR, false), // fuzzy match
            new EventMessage(null, "Cannot connect to the host", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "An error occurred while saving the snapshot: Exceeded the maximum number of permitted snapshots", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "(.+) \\(\\[item: (.+), type: (.+)\\]\\) is using version (.+) which is not supported.", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Writer (.+) returned failure code, state = (.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "RPC call QuerySQLBackupsetTable timed out", ErrorSet.BACKUP_TIMEOUT_ERROR, false),
            new EventMessage(null, "VM (.+) \\(\\[item: (.+), type: (.+)\\]\\) is using version (.+) which is not supported", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Cannot find any eligible backup source for this run", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Cannot delete the agent dir (.+) on VM \\[item: (.+), type: VirtualMachine\\](.+)A general system error occurred: vix error codes = (.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Another task is already in progress", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "VM (.+) \\(\\[item: (.+), type: (.+)\\]\\) is using version (.+) which is not supported", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "VM (.+) \\(\\[item: (.+), type: (.+)\\]\\) is using version (.+) which is not supported.", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "(.+) creation failed", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Unable to access file snapshot", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "The session is not authenticated", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "VM (.+) \\(\\[item: (.+), type: (.+)\\]\\) is using version (.+) which is not supported.", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Database not found on local system: {instance=(.+), db_id=(.+), create_date=(.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "An entity being protected was not found in the global entity hierarchy", ErrorSet.BACKUP_FILE_PERMISSION_ERROR, false),
            new EventMessage(null, "Insufficient free space for taking VM snapshot on the following datastores:", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Connection failure to (.+) during the call: (.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage("4", "VM with name (.+) already exist under the parent:", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "Encountered(.+)backup errors(.*)", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, "Skipped backing up(.+)due to(.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage("5", "(.+)No active snapshot service(.+)", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage("18", "(.+)TakeVolumeSnapshot(.+)failed: Snapshot for task(.+)not found(.*)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage("30", "(.+)(No volumes are included in the snapshot|Cannot open backup device)(.+)", ErrorSet.BACKUP_FILE_PERMISSION_ERROR, false), // fuzzy match
            new EventMessage("65", "Took full backup. Could not retrieve change block information for one or more files in database.", ErrorSet.BACKUP_GROUP_ERROR, false),
            new EventMessage(null, "QueryChangedDiskAreas failed with reason SOAP 1.1 fault(.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Invalid agent registration(.+)", ErrorSet.BACKUP_FILE_PERMISSION_ERROR, false), // fuzzy match
            new EventMessage(null, "Found (.+) existing snapshots. Stale snapshots may be removed(.+)", ErrorSet.BACKUP_NOT_AN_ERROR, false),
            new EventMessage(null, "(.+)No candidate ODBC strings found.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR, false), // fuzzy match
            new EventMessage(null, "(.+)Cannot make ODBC connection(.+)", ErrorSet.BACKUP_FILE_PERMISSION_ERROR, false), // fuzzy match
            new EventMessage(null, "Cohesity service on host(.+)cannot be reached(.+)", ErrorSet.BACKUP_NETWORK_ERROR, false), // fuzzy match
            new EventMessage(null, "(.*)(Unable to communicate|An error occurred while communicating) with the remote host(.+)", ErrorSet.BACKUP_GROUP_ERROR, false), // fuzzy match
            new EventMessage(null, "Failed to create object(.+)Deadline Exceeded", ErrorSet.BACKUP_TIMEOUT_ERROR, false), // fuzzy match
            new EventMessage(null, "(.+)Failed to finalize update intents.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR, false), // fuzzy match
            new EventMessage(null, "(.+)Failed to create a new connection to(.+)", ErrorSet.BACKUP_NETWORK_ERROR, false), // fuzzy match
        };

        /// <summary>
        /// The YesNoSelection flags count as enabled for any value other than No. The v2 flag and
        /// the capture utility must be assigned before BuildProtectionGroupV2IdMap runs, which is
        /// why the map is built last.
        /// </summary>
        public BackupJobHelper(List<ProtectionPolicy> protectionPolicies, List<ProtectionJob> protectionJobs, List<ProtectionSourceObject> protectionSourceObjects, List<RemoteClusterInfo> remoteClusters, BackupCaptureUtility captureUtility, YesNoSelection enableV2RunDetails = YesNoSelection.No, YesNoSelection reportReplicationDestinationJobs = YesNoSelection.No)
        {
            // DistinctBy keeps the first policy for each id, so duplicate ids in the input do not
            // make ToDictionary throw.
            _protectionPoliciesDict = protectionPolicies.DistinctBy(pp => pp.Id).ToDictionary(pp => pp.Id, pp => pp);
            // The sentinel is assigned after the real policies, so it overwrites any policy whose
            // id is literally "Unknown". Its DaysToKeep of 0 suppresses expiration dates.
            _protectionPoliciesDict[UnknownProtectionPolicyId] = new ProtectionPolicy() { Id = UnknownProtectionPolicyId, Name = UnknownProtectionJobName, DaysToKeep = 0 };
            _protectionJobsDict = protectionJobs.DistinctBy(pj => pj.Id).ToDictionary(pj => pj.Id, pj => pj);
            // Same pattern for jobs: id -1 becomes the fallback job, pointing at the sentinel
            // policy, and replaces any real job with that id.
            _protectionJobsDict[UnknownProtectionJobId] = new ProtectionJob() { Id = UnknownProtectionJobId, Name = UnknownProtectionJobName, PolicyId = UnknownProtectionPolicyId };
            _captureUtility = captureUtility;
            _enableV2RunDetails = enableV2RunDetails != YesNoSelection.No;
            _reportReplicationDestinationJobs = reportReplicationDestinationJobs != YesNoSelection.No;
            _protectionSourceObjectsDict = protectionSourceObjects.DistinctBy(pso => pso.Id).ToDictionary(pso => pso.Id, pso => pso);
            // Unlike the other inputs, remote clusters are not deduplicated, so two entries with
            // the same ClusterId make ToDictionary throw an ArgumentException.
            _remoteClustersDict = remoteClusters.ToDictionary(rc => rc.ClusterId, rc => rc);
            // The v2 group map is fetched only when run details are enabled. Otherwise the empty
            // map makes GetProtectionGroupV2Id return null for every run.
            _protectionGroupV2IdsByJobId = _enableV2RunDetails ? BuildProtectionGroupV2IdMap() : new Dictionary<long, string>();
        }

        private List<VMachine> _vMachines = new List<VMachine>();
        /// <summary>
        /// Returns the live list filled by ProcessVmWareProtectionSource during the job and restore
        /// methods. Call it after those methods; the caller receives the field itself, not a
        /// snapshot.
        /// </summary>
        public List<VMachine> GetVMachines()
        {
            return _vMachines;
        }

        private List<Client> _clients = new List<Client>();

        /// <summary>
        /// Builds one Client per protection source, appends it to the shared _clients list and
        /// returns that list. Calling twice with the same sources yields each client twice.
        /// </summary>
        public List<Client> GetClients(List<ProtectionSourceObject> protectionSources)
        {
            foreach (ProtectionSourceObject pso in protectionSources)
            {
                Client client = new Client();
                client.ClientName = pso.Name;

                var psSourceData = ProtectionSourceData.Get(pso, ProtectionSourcesTypes);
                // Host type wins when present, with its first character removed ("kWindows"
                // becomes "Windows"). Otherwise the friendly environment name is used, and an
                // environment missing from the table leaves ClientOs null.
                client.ClientOs = psSourceData?.HostType != null ? psSourceData.HostType.Remove(0, 1) : Environments.ContainsKey(pso.Environment) ? Environments[pso.Environment] : null;
                var agent = psSourceData?.Agents?.FirstOrDefault();
                // Uses the version of the first listed agent, or else the source-level version.
                client.ClientVersion = agent?.Version ?? psSourceData?.Version;
                // Both type fields come from environment tables and default to "Unknown" for
                // environments the tables do not list.
                client.ProprietaryClientType = ProprietaryResourceTypes.ContainsKey(pso.Environment) ? ProprietaryResourceTypes[pso.Environment] : "Unknown";
                client.CanonicalClientType = CanonicalResourceTypes.ContainsKey(pso.Environment) ? CanonicalResourceTypes[pso.Environment] : "Unknown";
                // Both fields carry the VMware UUID, so sources without VMware data get null for
                // each.
                client.Vm_Uuid = pso.VmWareProtectionSource?.Id?.Uuid;
                client.ClientDescription = pso.VmWareProtectionSource?.Id?.Uuid;
                _clients.Add(client);


            }
            return _clients;


        }
        /// <summary>
        /// Turns completed protection runs into BackupJob records: one per finished source, extra
        /// per-database jobs for kSQL runs, then one or more per completed non-local copy run. Runs
        /// with no BackupRun or no source statuses are logged and skipped together with their copy
        /// runs. Replication destination jobs are removed at the end unless they are to be
        /// reported.
        /// </summary>
        public List<BackupJob> GetBackupJobs(IEnumerable<ProtectionRun> protectionRuns)
        {
            var backupJobs = new List<BackupJob>();

            foreach (var protectionRun in protectionRuns)
            {
                
                // Built lazily by the first helper that needs it and shared by every job of this
                // run through ref parameters. Resetting it per source would repeat the remote
                // requests.
                ProtectionRunContext protectionRunContext = null;

                // Unknown job ids fall back to the sentinel job, whose policy is the sentinel
                // policy, so both lookups always succeed.
                ProtectionJob protectionJob = _protectionJobsDict.ContainsKey(protectionRun.JobId) ? _protectionJobsDict[protectionRun.JobId] : _protectionJobsDict[UnknownProtectionJobId];
                ProtectionPolicy protectionPolicy = _protectionPoliciesDict.ContainsKey(protectionJob.PolicyId) ? _protectionPoliciesDict[protectionJob.PolicyId] : _protectionPoliciesDict[UnknownProtectionPolicyId];

                // Counts only sources that produced a job, so keys run JobRunId, JobRunId_1,
                // JobRunId_2 over completed sources, and skipped in-progress sources leave no
                // gaps.
                int index = 0;

                if (protectionRun.BackupRun != null && protectionRun.BackupRun.SourceBackupStatus != null)
                {
                    foreach (SourceBackupStatus sourceBackupStatus in protectionRun.BackupRun.SourceBackupStatus)
                    {

                        // Only kCanceled, kFailure, kWarning and kSuccess count as complete; other
                        // sources are left for GetInProgressBackupJobs.
                        if (!IsProtectionRunCompleted(sourceBackupStatus.Status)) // in progress job
                        {
                            continue;
                        }

                        BackupJob backupJob = new BackupJob();
                        backupJob.Key = protectionRun.BackupRun.JobRunId.ToString();

                        if (index > 0)
                        {
                            backupJob.Key += "_" + index;
                        }

                        // If the key is already present, for example the same JobRunId seen in an
                        // earlier run of the input, this source is skipped without advancing
                        // index, so the next source tries the same key again.
                        if (!backupJobs.Exists(p => p.Key.Equals(backupJob.Key)))
                        {
                            backupJob.Comment = backupJob.Description = GetBackupJobDescription(protectionRun);
                            PopulateBackupJobGroupInfo(backupJob, protectionRun);
                            // Start time prefers the admitted time and falls back to the start
                            // time when the admitted time is 0. The queued date always uses the
                            // start time.
                            if (sourceBackupStatus.Stats.AdmittedTimeUsecs != 0)
                            {
                                backupJob.StartDate = sourceBackupStatus.Stats.AdmittedTimeUsecs / UsecsInMsec;
                            }
                            else
                            {
                                backupJob.StartDate = sourceBackupStatus.Stats.StartTimeUsecs / UsecsInMsec;
                            }
                            backupJob.QueuedDate = sourceBackupStatus.Stats.StartTimeUsecs / UsecsInMsec;
                            // Duration is set only when the end is not before the start, so a run
                            // with no end time (0) keeps the default duration instead of a
                            // negative one.
                            if (sourceBackupStatus.Stats.EndTimeUsecs / UsecsInMsec >= backupJob.StartDate)
                            {
                                backupJob.JobDuration = (sourceBackupStatus.Stats.EndTimeUsecs / UsecsInMsec) - backupJob.StartDate;
                            }
                            if (protectionPolicy.DaysToKeep > 0)
                            {
                                // Expiration counts retention from the job's end. Example:
                                // StartDate 1,000,000 ms, duration 60,000 ms and DaysToKeep 1 give
                                // 1,000,000 + 60,000 + 86,400,000 = 87,460,000 ms.
                                backupJob.ExpirationDate = backupJob.StartDate + backupJob.JobDuration + (protectionPolicy.DaysToKeep * 24 * 60 * 60 * UsecsInMsec);
                            }

                            backupJob.ClientName = sourceBackupStatus.Source.Name;
                            // Uses the target resolved from v2 run details, or the client name
                            // when that yields null, which is always the case with v2 details off.
                            backupJob.TargetName = ResolveTargetName(protectionRun, sourceBackupStatus, ref protectionRunContext) ?? backupJob.ClientName;
                            backupJob.CanonicalType = UnknownLevel;
                            backupJob.ProprietaryType = UnknownLevel;
                            backupJob.PolicyName = protectionPolicy.Name;
                            backupJob.ScheduleName = protectionPolicy.Name;

                            // Each warning becomes an event whose error set defaults to
                            // BACKUP_NOT_AN_ERROR. If its text matches an entry in
                            // ProprietaryEventMessages, that entry supplies the set instead.
                            if (sourceBackupStatus.Warnings != null && sourceBackupStatus.Warnings.Any())
                            {
                                foreach (string warning in sourceBackupStatus.Warnings)
                                {
                                    BackupEvent jobEvent = CreateJobEventFromErrorMessage(String.Empty, warning, backupJob.StartDate.Value, (long)ErrorSet.BACKUP_NOT_AN_ERROR);
                                    backupJob.BackupEvent.Add(jobEvent);
                                }
                            }

                            // For a failure with error text, StartDate is reset to the protection
                            // run's start before the event is made, so the event carries that
                            // time. The expiration date set above keeps its earlier value.
                            if (sourceBackupStatus.Status.Equals("kFailure", StringComparison.InvariantCultureIgnoreCase) && !String.IsNullOrEmpty(sourceBackupStatus.Error))
                            {
                                // failed backup does not have endtime to compute start time
                                backupJob.StartDate = protectionRun.BackupRun.Stats.StartTimeUsecs / UsecsInMsec;
                                BackupEvent jobEvent = CreateJobEventFromErrorMessage(String.Empty, sourceBackupStatus.Error, backupJob.StartDate.Value, (long)ErrorSet.BACKUP_SOFTWARE_ERROR);
                                backupJob.BackupEvent.Add(jobEvent);
                            }

                            // Runs after the warning and failure events exist, so detailed log
                            // lines repeating their text are skipped, and the success event is
                            // added only when no other event exists.
                            AddProtectionRunDetailedEvents(backupJob, protectionRun, sourceBackupStatus, ref protectionRunContext);

                            // Every source of a run gets the same level, since the level depends
                            // only on the run.
                            Level backupLevel = GetBackupLevel(protectionRun);
                            PopulateLevelInfo(backupJob, backupLevel);
                            // Bytes read from the source fill both ByteCount and BytesBackedUp,
                            // and the physical backup size fills both the compressed and
                            // post-dedup counts; FileCount is fixed at 1.
                            backupJob.ByteCount = sourceBackupStatus.Stats.TotalBytesReadFromSource;
                            backupJob.BytesBackedUp = sourceBackupStatus.Stats.TotalBytesReadFromSource;
                            backupJob.BytesProtected = sourceBackupStatus.Stats.TotalSourceSizeBytes;
                            backupJob.BytesCompressed = sourceBackupStatus.Stats.TotalPhysicalBackupSizeBytes;
                            backupJob.BytesPostDedup = sourceBackupStatus.Stats.TotalPhysicalBackupSizeBytes;
                            backupJob.FileCount = 1;

                            // Records the VM for GetVMachines; a VM already listed under the same
                            // UUID is not added again.
                            if (sourceBackupStatus.Source.VmWareProtectionSource != null)
                            {
                                ProcessVmWareProtectionSource(sourceBackupStatus.Source.VmWareProtectionSource);
                            }

                            // extended properties
                            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", protectionRun.BackupRun.RunType.RemovePrefix("k"));

                            // index rises only for jobs actually added.
                            backupJobs.Add(backupJob);
                            index += 1;
                        }
                    }

                    // kSQL runs also yield one job per database entity from the latest finished
                    // task, fetched through the capture utility using the run's start time in
                    // microseconds and the job id. These jobs are not filtered by completion and
                    // are added even when every source above was skipped.
                    if (EnvironmentkSQL.Equals(protectionRun.BackupRun.Environment, StringComparison.InvariantCultureIgnoreCase))
                    {

                        // for kSQL log jobs
                        long startDate = protectionRun.BackupRun.Stats.StartTimeUsecs;
                        long jobId = protectionRun.JobId;
                        List<BackupJobRunsData> backupJobRunsResponse = _captureUtility.GetBackupJobRunsWithCapture("BackupJobRunsTag", startDate, jobId);
                        // Only the first response, its first protection run and that run's first
                        // finished task are used. Any missing or empty level along that chain
                        // skips the per-database jobs.
                        if (backupJobRunsResponse != null && backupJobRunsResponse.Any() && 
                                backupJobRunsResponse[0].BackupJobRuns != null && backupJobRunsResponse[0].BackupJobRuns.ProtectionRuns != null &&
                                backupJobRunsResponse[0].BackupJobRuns.ProtectionRuns.Any() && backupJobRunsResponse[0].BackupJobRuns.ProtectionRuns[0].BackupRun != null &&
                                backupJobRunsResponse[0].BackupJobRuns.ProtectionRuns[0].BackupRun.LatestFinishedTasks != null &&
                                backupJobRunsResponse[0].BackupJobRuns.ProtectionRuns[0].BackupRun.LatestFinishedTasks.Any() &&
                                backupJobRunsResponse[0].BackupJobRuns.ProtectionRuns[0].BackupRun.LatestFinishedTasks[0].AppEntityStateVec != null &&
                                backupJobRunsResponse[0].BackupJobRuns.ProtectionRuns[0].BackupRun.LatestFinishedTasks[0].AppEntityStateVec.Any())
                        {    
                            foreach (AppEntityStateItem appEntityStateItem in backupJobRunsResponse[0].BackupJobRuns.ProtectionRuns[0].BackupRun.LatestFinishedTasks[0].AppEntityStateVec)
                            {
                                BackupJob backupJob = new BackupJob();
                                // Every database job borrows the first source status for its
                                // client name, queue time, failure status and detailed events.
                                SourceBackupStatus sourceBackupStatus = protectionRun.BackupRun.SourceBackupStatus[0];
                                // Keys take the form JobRunId_DisplayName, for example
                                // 881_SalesDb, and are added without the duplicate-key check used
                                // above.
                                backupJob.Key = $"{protectionRun.BackupRun.JobRunId}_{appEntityStateItem.appEntity.DisplayName}";
                                backupJob.Comment = backupJob.Description = GetBackupJobDescription(protectionRun);
                                PopulateBackupJobGroupInfo(backupJob, protectionRun);
                                backupJob.QueuedDate = sourceBackupStatus.Stats.StartTimeUsecs / UsecsInMsec;
                                // An entity start time of 0 makes StartDate fall back to the
                                // admitted or start time, with duration 0 and no expiration.
                                // Otherwise duration and expiration are computed as for sources.
                                backupJob.StartDate = appEntityStateItem.StartTimeUsecs / UsecsInMsec;
                                if (backupJob.StartDate == 0)
                                {
                                    if (sourceBackupStatus.Stats.AdmittedTimeUsecs != 0)
                                    {
                                        backupJob.StartDate = sourceBackupStatus.Stats.AdmittedTimeUsecs / UsecsInMsec;
                                    }
                                    else
                                    {
                                        backupJob.StartDate = sourceBackupStatus.Stats.StartTimeUsecs / UsecsInMsec;
                                    }
                                    backupJob.JobDuration = 0;
                                    backupJob.ExpirationDate = null;
                                }
                                else
                                {
                                    if (appEntityStateItem.EndTimeUsecs / UsecsInMsec >= backupJob.StartDate)
                                    {
                                        backupJob.JobDuration = (appEntityStateItem.EndTimeUsecs / UsecsInMsec) - backupJob.StartDate;
                                    }
                                    if (protectionPolicy.DaysToKeep > 0)
                                    {
                                        backupJob.ExpirationDate = (backupJob.StartDate + backupJob.JobDuration) + (protectionPolicy.DaysToKeep * 24 * 60 * 60 * UsecsInMsec);
                                    }
                                }
                                backupJob.ClientName = sourceBackupStatus.Source.Name;
                                // The display name is passed in so ResolveSqlTargetName can
                                // prefer, among the "Initialized db" lines, the database matching
                                // this entity.
                                backupJob.TargetName = ResolveSqlTargetName(protectionRun, sourceBackupStatus, appEntityStateItem.appEntity.DisplayName, ref protectionRunContext);
                                backupJob.CanonicalType = UnknownLevel;
                                backupJob.ProprietaryType = UnknownLevel;
                                backupJob.PolicyName = protectionPolicy.Name;
                                backupJob.ScheduleName = protectionPolicy.Name;
                                if (appEntityStateItem.Warnings != null && appEntityStateItem.Warnings.Any())
                                {
                                    foreach (AppEntityStateItemError warning in appEntityStateItem.Warnings)
                                    {
                                        if (!String.IsNullOrEmpty(warning.ErrorMsg))
                                        {
                                            // Entity warnings pass their Type as an error code,
                                            // which is tried against ProprietaryEventMessages
                                            // codes before the text. They default to
                                            // BACKUP_SOFTWARE_ERROR rather than the not-an-error
                                            // set used for source warnings.
                                            BackupEvent jobEvent = CreateJobEventFromErrorMessage(warning.Type.ToString(), warning.ErrorMsg, backupJob.StartDate.Value, (long)ErrorSet.BACKUP_SOFTWARE_ERROR);
                                            backupJob.BackupEvent.Add(jobEvent);
                                        }
                                    }
                                }
                                // The failure test uses the borrowed first source status, so when
                                // that source failed, every entity with an Error object gets a
                                // failure event.
                                if (sourceBackupStatus.Status.Equals("kFailure", StringComparison.InvariantCultureIgnoreCase) && appEntityStateItem.Error != null)
                                {
                                    // failed backup does not have endtime to compute start time
                                    backupJob.StartDate = protectionRun.BackupRun.Stats.StartTimeUsecs / UsecsInMsec;
                                    BackupEvent jobEvent = CreateJobEventFromErrorMessage(appEntityStateItem.Error.Type.ToString(), appEntityStateItem.Error.ErrorMsg, backupJob.StartDate.Value, (long)ErrorSet.BACKUP_SOFTWARE_ERROR);
                                    backupJob.BackupEvent.Add(jobEvent);
                                }

                                // Uses the first source's log lines, so all database jobs of a run
                                // can receive the same detailed events.
                                AddProtectionRunDetailedEvents(backupJob, protectionRun, sourceBackupStatus, ref protectionRunContext);
                                
                                Level backupLevel = GetBackupLevel(protectionRun);
                                PopulateLevelInfo(backupJob, backupLevel);
                                backupJob.ByteCount = appEntityStateItem.TotalBytesReadFromSource;
                                backupJob.BytesBackedUp = appEntityStateItem.TotalBytesReadFromSource;
                                backupJob.BytesProtected = appEntityStateItem.TotalLogicalBytes;
                                // Only logical and read byte counts are taken from the entity; the
                                // compressed and post-dedup counts are set to -1, as for copy
                                // jobs.
                                backupJob.BytesCompressed = -1;
                                backupJob.BytesPostDedup = -1;
                                backupJob.FileCount = 1;
                                
                                backupJobs.Add(backupJob);
                            }
                        }
                    }
                }
                else
                {
                    if (protectionRun.BackupRun == null)
                    {
                        // Both warnings cover skipping the whole run, copy runs included, because
                        // of the continue below.
                        Logger.LogWarn($"BackupRun is null for Protection Run JobId={protectionRun.JobId}, JobName={protectionRun.JobName}, skipping the Backup Run and its Copy Runs");
                    }
                    else if (protectionRun.BackupRun.SourceBackupStatus == null)
                    {
                        Logger.LogWarn($"BackupRun.SourceBackupStatus is null for Protection Run JobId={protectionRun.JobId}, skipping the Backup Run and its Copy Runs");
                    }
                    continue;
                }

                // copy (aka target) runs
                if (protectionRun.CopyRun != null)
                {
                    // Copy runs are processed only for runs whose backup part was present. kLocal
                    // targets and incomplete copies produce nothing, and a copy without stats
                    // yields one placeholder job. Otherwise kRemote gives one job per snapshot
                    // task and kArchival gives one job.
                    foreach (CopyRun copyRun in protectionRun.CopyRun)
                    {
                        if (IsProtectionRunCompleted(copyRun.Status))
                        {
                            if (copyRun.Target.Type.Equals("kLocal", StringComparison.InvariantCultureIgnoreCase))
                            {
                                continue;
                            }

                            // Without stats there are no byte counts or task times, so
                            // CreateEmptyCopyBackupJob fills them with zeros and the copy run's
                            // own start time.
                            if (copyRun.Stats == null)
                            {
                                BackupJob backupJob = CreateEmptyCopyBackupJob(copyRun, protectionRun, protectionPolicy, ref protectionRunContext);
                                backupJobs.Add(backupJob);
                            }
                            else
                            {
                                // Target types other than kRemote and kArchival that have stats
                                // produce no job.
                                if (copyRun.Target.Type.Equals("kRemote", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    List<BackupJob> replicationBackupJobs = CreateReplicationBackupJobs(protectionRun, protectionPolicy, copyRun, ref protectionRunContext);
                                    backupJobs.AddRange(replicationBackupJobs);
                                }
                                if (copyRun.Target.Type.Equals("kArchival", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    BackupJob backupJob = CreateArchiveBackupJob(protectionRun, protectionPolicy, copyRun);
                                    backupJobs.Add(backupJob);
                                }
                            }
                        }
                    }
                }
            }

            // Filtering happens after all runs, dropping the jobs of runs replicated in from
            // another cluster, which GetBackupLevel tagged as Replication Write.
            RemoveReplicationDestinationJobs(backupJobs);

            return backupJobs;
        }

        /// <summary>
        /// Same walk as GetBackupJobs but without the completion filter, so completed sources
        /// appear too, with statuses mapped to Pending, Running, SuccessIP or FailedIP. Source
        /// targets here are the client name, and there are no events and no kSQL per-database jobs.
        /// </summary>
        public List<InProgressBackupJob> GetInProgressBackupJobs(IEnumerable<ProtectionRun> protectionRuns)
        {
            var inprogressJobs = new List<InProgressBackupJob>();
            foreach (var protectionRun in protectionRuns)
            {
                ProtectionRunContext protectionRunContext = null;

                ProtectionJob protectionJob = _protectionJobsDict.ContainsKey(protectionRun.JobId) ? _protectionJobsDict[protectionRun.JobId] : _protectionJobsDict[UnknownProtectionJobId];
                ProtectionPolicy protectionPolicy = _protectionPoliciesDict.ContainsKey(protectionJob.PolicyId) ? _protectionPoliciesDict[protectionJob.PolicyId] : _protectionPoliciesDict[UnknownProtectionPolicyId];

                int index = 0;
                if (protectionRun.BackupRun != null && protectionRun.BackupRun.SourceBackupStatus != null)
                {
                    foreach (SourceBackupStatus sourceBackupStatus in protectionRun.BackupRun.SourceBackupStatus)
                    {
                        InProgressBackupJob backupJob = new InProgressBackupJob();
                        backupJob.Key = protectionRun.BackupRun.JobRunId.ToString();

                        if (index > 0)
                        {
                            backupJob.Key += "_" + index;
                        }

                        if (!inprogressJobs.Exists(p => p.Key.Equals(backupJob.Key)))
                        {
                            Level backupLevel = GetBackupLevel(protectionRun);
                            backupJob.LevelCode = backupLevel.LevelCode;
                            backupJob.ProprietaryLevel = backupLevel.LevelName;
                            backupJob.CanonicalLevel = backupLevel.CanonicalName;
                            backupJob.ByteCount = sourceBackupStatus.Stats.TotalBytesReadFromSource;
                            backupJob.ClientName = sourceBackupStatus.Source.Name;
                            backupJob.TargetName = backupJob.ClientName;
                            backupJob.Description = backupJob.Comment = GetBackupJobDescription(protectionRun);
                            // There is no fallback to the start time here: an admitted time of 0
                            // gives a StartDateTime of 0.
                            backupJob.StartDateTime = sourceBackupStatus.Stats.AdmittedTimeUsecs / UsecsInMsec;
                            // Duration is measured from the admitted time, while the queued time
                            // below comes from the start time.
                            if (sourceBackupStatus.Stats.EndTimeUsecs >= sourceBackupStatus.Stats.AdmittedTimeUsecs)
                            {
                                backupJob.BackupDurationSeconds = (sourceBackupStatus.Stats.EndTimeUsecs - sourceBackupStatus.Stats.AdmittedTimeUsecs) / UsecsInMsec;
                            }
                            backupJob.QueuedDateTime = sourceBackupStatus.Stats.StartTimeUsecs / UsecsInMsec;
                            backupJob.QueuedDurationSeconds = 0;

                            if (protectionPolicy.DaysToKeep > 0)
                            {
                                // Adds retention days in milliseconds to start plus duration, as
                                // in GetBackupJobs.
                                backupJob.ExpirationDate = backupJob.StartDateTime + backupJob.BackupDurationSeconds + (protectionPolicy.DaysToKeep * 24 * 60 * 60 * UsecsInMsec);
                            }

                            backupJob.Status = GetInProgressBackupJobStatus(sourceBackupStatus.Status);

                            // Group time and duration describe the whole protection run and are
                            // shared by every source of it.
                            backupJob.GroupDateTime = protectionRun.BackupRun.Stats.StartTimeUsecs / UsecsInMsec;
                            if (protectionRun.BackupRun.Stats.EndTimeUsecs >= protectionRun.BackupRun.Stats.StartTimeUsecs)
                            {
                                backupJob.GroupDuration = (protectionRun.BackupRun.Stats.EndTimeUsecs - protectionRun.BackupRun.Stats.StartTimeUsecs) / UsecsInMsec;
                            }

                            backupJob.ProprietaryType = UnknownLevel;
                            backupJob.CanonicalType = UnknownLevel;
                            backupJob.PolicyName = protectionPolicy.Name;
                            backupJob.ScheduleName = protectionPolicy.Name;

                            if (sourceBackupStatus.Source.VmWareProtectionSource != null)
                            {
                                ProcessVmWareProtectionSource(sourceBackupStatus.Source.VmWareProtectionSource);
                            }

                            inprogressJobs.Add(backupJob);
                            index += 1;
                        }
                    }
                }
                else
                {
                    if (protectionRun.BackupRun == null)
                    {
                        Logger.LogWarn($"BackupRun is null for Protection Run JobId={protectionRun.JobId}, JobName={protectionRun.JobName}, skipping the Backup Run and its Copy Runs");
                    }
                    else if (protectionRun.BackupRun.SourceBackupStatus == null)
                    {
                        Logger.LogWarn($"BackupRun.SourceBackupStatus is null for Protection Run JobId={protectionRun.JobId}, skipping the Backup Run and its Copy Runs");
                    }
                    continue;
                }

                // copy job runs
                if (protectionRun.CopyRun != null)
                {
                    // Unlike GetBackupJobs, copy runs are not filtered by status, so running and
                    // accepted copies appear as well; kLocal targets are still skipped.
                    foreach (CopyRun copyRun in protectionRun.CopyRun)
                    {
                        if (copyRun.Target.Type.Equals("kLocal", StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue;
                        }

                        if (copyRun.Stats == null)
                        {
                            InProgressBackupJob backupJob = CreateEmptyCopyInProgressBackupJob(copyRun, protectionRun, protectionPolicy, ref protectionRunContext);
                            inprogressJobs.Add(backupJob);
                        }
                        else
                        {
                            if (copyRun.Target.Type.Equals("kRemote", StringComparison.InvariantCultureIgnoreCase))
                            {
                                List<InProgressBackupJob> replicationInProgressBackupJobs = CreateInProgressReplicationBackupJobs(protectionRun, protectionPolicy, copyRun, ref protectionRunContext);
                                inprogressJobs.AddRange(replicationInProgressBackupJobs);
                            }
                            if (copyRun.Target.Type.Equals("kArchival", StringComparison.InvariantCultureIgnoreCase))
                            {
                                InProgressBackupJob backupJob = CreateArchiveInProgressBackupJob(protectionRun, protectionPolicy, copyRun);
                                inprogressJobs.Add(backupJob);
                            }
                        }
                    }
                }
            }

            RemoveReplicationDestinationJobs(inprogressJobs);

            return inprogressJobs;
        }

        /// <summary>
        /// Produces one BackupJob per restored object of each finished restore task, or one job for
        /// a task with no object list. Keys use the task id, with _1, _2 suffixes for the second
        /// and later objects.
        /// </summary>
        public List<BackupJob> GetRestoreJobs(IEnumerable<RestoreTask> restoreTasks)
        {
            var restoreJobs = new List<BackupJob>();

            foreach (var restoreTask in restoreTasks)
            {
                if (!IsRestoreTaskCompleted(restoreTask.Status)) // in progress job
                {
                    continue;
                }

                // A task without objects gets only the shared properties: no client, target,
                // policy or type names are set.
                if (restoreTask.Objects == null)
                {
                    BackupJob backupJob = new BackupJob();
                    PopulateBackupJobProps(backupJob, restoreTask);
                    restoreJobs.Add(backupJob);
                }
                else
                {
                    int index = 0;
                    foreach (RestoreObject restoreObject in restoreTask.Objects)
                    {
                        BackupJob backupJob = new BackupJob();
                        PopulateBackupJobProps(backupJob, restoreTask);

                        if (index > 0)
                        {
                            backupJob.Key += "_" + index;
                        }

                        ProtectionSourceObject pso = null;
                        // An object whose source id is unknown is still reported, with client and
                        // target left unset and an error logged.
                        if (_protectionSourceObjectsDict.ContainsKey(restoreObject.ProtectionSourceId))
                        {
                            pso = _protectionSourceObjectsDict[restoreObject.ProtectionSourceId];
                            backupJob.ClientName = pso.Name;
                            backupJob.TargetName = pso.Name;
                        }
                        else
                        {
                            Logger.LogError($"Protection source object {restoreObject.ProtectionSourceId} not found for restore task {restoreTask.Id}");
                        }
                        backupJob.CanonicalType = UnknownLevel;
                        backupJob.ProprietaryType = UnknownLevel;

                        // A missing JobUid is treated as job id 0. The job and its policy must
                        // both be known; otherwise the policy and schedule names become "Unknown".
                        long protectionJobId = restoreObject.JobUid == null ? 0 : restoreObject.JobUid.Id;
                        if (_protectionJobsDict.ContainsKey(protectionJobId) && _protectionPoliciesDict.ContainsKey(_protectionJobsDict[protectionJobId].PolicyId))
                        {
                            ProtectionPolicy protectionPolicy = _protectionPoliciesDict[_protectionJobsDict[protectionJobId].PolicyId];
                            backupJob.PolicyName = protectionPolicy.Name;
                            backupJob.ScheduleName = protectionPolicy.Name;
                        }
                        else
                        {
                            Logger.LogError($"Protection policy not found for restore object id {protectionJobId}");
                            backupJob.PolicyName = UnknownLevel;
                            backupJob.ScheduleName = UnknownLevel;
                        }

                        // Restored VMware sources are added to the VM list as well.
                        if (pso != null && pso.VmWareProtectionSource != null)
                        {
                            ProcessVmWareProtectionSource(pso.VmWareProtectionSource);
                        }

                        restoreJobs.Add(backupJob);
                        index += 1;
                    }
                }
            }


            return restoreJobs;
        }

        /// <summary>
        /// Like GetRestoreJobs but without a status filter, adding a mapped status to each job.
        /// Here an object's policy falls back to the sentinel entries, and a task without objects
        /// gets a status but no policy or type names.
        /// </summary>
        public List<InProgressBackupJob> GetInProgressRestoreJobs(IEnumerable<RestoreTask> restoreTasks)
        {
            var inprogressRestoreJobs = new List<InProgressBackupJob>();

            foreach (var restoreTask in restoreTasks)
            {
                if (restoreTask.Objects == null)
                {
                    InProgressBackupJob backupJob = new InProgressBackupJob();
                    PopulateInProgressRestoreJobProps(backupJob, restoreTask);
                    // hasErrors matters only for kFinished, where it chooses FailedIP over
                    // SuccessIP.
                    backupJob.Status = GetInProgressRestoreJobStatus(restoreTask.Status, restoreTask.Error != null);
                    inprogressRestoreJobs.Add(backupJob);
                }
                else
                {
                    int index = 0;
                    foreach (RestoreObject restoreObject in restoreTask.Objects)
                    {
                        InProgressBackupJob backupJob = new InProgressBackupJob();
                        PopulateInProgressRestoreJobProps(backupJob, restoreTask);

                        if (index > 0)
                        {
                            backupJob.Key += "_" + index;
                        }

                        ProtectionSourceObject pso = null;
                        if (_protectionSourceObjectsDict.ContainsKey(restoreObject.ProtectionSourceId))
                        {
                            pso = _protectionSourceObjectsDict[restoreObject.ProtectionSourceId];
                            backupJob.ClientName = pso.Name;
                            backupJob.TargetName = pso.Name;
                        }
                        else
                        {
                            Logger.LogError($"Protection source object {restoreObject.ProtectionSourceId} not found for restore task {restoreTask.Id}");
                        }

                        long protectionJobId = restoreObject.JobUid == null ? 0 : restoreObject.JobUid.Id;
                        ProtectionJob protectionJob = _protectionJobsDict.ContainsKey(protectionJobId) ? _protectionJobsDict[protectionJobId] : _protectionJobsDict[UnknownProtectionJobId];
                        ProtectionPolicy protectionPolicy = _protectionPoliciesDict.ContainsKey(protectionJob.PolicyId) ? _protectionPoliciesDict[protectionJob.PolicyId] : _protectionPoliciesDict[UnknownProtectionPolicyId];
                        backupJob.CanonicalType = UnknownLevel;
                        backupJob.ProprietaryType = UnknownLevel;
                        backupJob.PolicyName = protectionPolicy.Name;
                        backupJob.ScheduleName = protectionPolicy.Name;
                        backupJob.Status = GetInProgressRestoreJobStatus(restoreTask.Status, restoreTask.Error != null);

                        if (pso != null && pso.VmWareProtectionSource != null)
                        {
                            ProcessVmWareProtectionSource(pso.VmWareProtectionSource);
                        }

                        inprogressRestoreJobs.Add(backupJob);
                        index += 1;
                    }
                }
            }

            return inprogressRestoreJobs;
        }

        /// <summary>
        /// Builds one Replication Read job per snapshot task of a completed remote copy run. Keys
        /// are the copy task id with _1, _2 suffixes, so the tasks of one copy run get distinct
        /// keys. Returns an empty list when the copy run has no snapshot tasks.
        /// </summary>
        private List<BackupJob> CreateReplicationBackupJobs(ProtectionRun protectionRun, ProtectionPolicy protectionPolicy, CopyRun copyRun, ref ProtectionRunContext protectionRunContext)
        {
            var backupJobs = new List<BackupJob>();
            if (copyRun.CopySnapshotTasks == null)
            {
                return backupJobs;
            }

            int index = 0;
            foreach (CopySnapshotTask copySnapshotTask in copyRun.CopySnapshotTasks)
            {
                BackupJob backupJob = new BackupJob();

                backupJob.Key = copyRun.TaskUid.Id.ToString();
                if (index > 0)
                {
                    backupJob.Key += "_" + index;
                }
                backupJob.Description = backupJob.Comment = GetCopyBackupJobDescription(copyRun, protectionRun);
                backupJob.StartDate = copySnapshotTask.Stats.StartTimeUsecs / UsecsInMsec;
                backupJob.QueuedDate = backupJob.StartDate;
                // Expiration comes from the copy run's own expiry time rather than from the policy
                // retention.
                backupJob.ExpirationDate = copyRun.ExpiryTimeUsecs / UsecsInMsec;

                if (copySnapshotTask.Stats.EndTimeUsecs >= copySnapshotTask.Stats.StartTimeUsecs)
                {
                    backupJob.JobDuration = (copySnapshotTask.Stats.EndTimeUsecs - copySnapshotTask.Stats.StartTimeUsecs) / UsecsInMsec;
                }

                PopulateBackupJobGroupInfo(backupJob, protectionRun);
                backupJob.ByteCount = copySnapshotTask.Stats.PhysicalBytesTransferred;
                backupJob.BytesBackedUp = copySnapshotTask.Stats.PhysicalBytesTransferred;
                backupJob.BytesProtected = copySnapshotTask.Stats.LogicalSizeBytes;
                backupJob.BytesCompressed = -1;
                backupJob.BytesPostDedup = -1;
                backupJob.FileCount = 1;
                backupJob.CanonicalType = UnknownLevel;
                backupJob.ProprietaryType = UnknownLevel;
                backupJob.PolicyName = protectionPolicy.Name;
                backupJob.ScheduleName = protectionPolicy.Name;

                // Matches the task to the backup run's status for the same source id. The match
                // may be null, and its name is used only when the task itself carries no source
                // name.
                SourceBackupStatus sourceBackupStaus = protectionRun.BackupRun.SourceBackupStatus.Find(x => x.Source.Id == copySnapshotTask.Source.Id);
                backupJob.ClientName = copySnapshotTask.Source.Name ?? sourceBackupStaus?.Source.Name;
                // ResolveReplicationReadTargetName returns the replication cluster name when the
                // copy target has one, so replication jobs normally name the destination cluster
                // as their target.
                backupJob.TargetName = ResolveReplicationReadTargetName(protectionRun, copyRun, copySnapshotTask, sourceBackupStaus, ref protectionRunContext) ?? backupJob.ClientName;

                // Always the kRemote level: code 4, canonical name "Replication Read", level name
                // "Replication".
                Level level = LevelDict["kRemote"];
                PopulateLevelInfo(backupJob, level);

                // create error event
                if (!String.IsNullOrEmpty(copySnapshotTask.Error))
                {
                    // An error event takes precedence. A successful task without an error gets the
                    // standard success event, and any other status gets no event.
                    BackupEvent jobEvent = CreateJobEventFromErrorMessage(String.Empty, copySnapshotTask.Error, backupJob.StartDate.Value, (long)ErrorSet.BACKUP_SOFTWARE_ERROR);
                    backupJob.BackupEvent.Add(jobEvent);
                }
                else if (IsProtectionRunSuccessful(copySnapshotTask.Status))
                {
                    AddSuccessEventIfMissing(backupJob);
                }
                index += 1;
                backupJobs.Add(backupJob);

            }
            return backupJobs;
        }

        /// <summary>
        /// In-progress counterpart of CreateReplicationBackupJobs. It adds no events, and its start
        /// time falls back to the task start time when the stats start is 0.
        /// </summary>
        private List<InProgressBackupJob> CreateInProgressReplicationBackupJobs(ProtectionRun protectionRun, ProtectionPolicy protectionPolicy, CopyRun copyRun, ref ProtectionRunContext protectionRunContext)
        {
            var inprogressBackupJobs = new List<InProgressBackupJob>();
            if (copyRun.CopySnapshotTasks == null)
            {
                return inprogressBackupJobs;
            }

            int index = 0;
            foreach (CopySnapshotTask copySnapshotTask in copyRun.CopySnapshotTasks)
            {
                InProgressBackupJob backupJob = new InProgressBackupJob();

                backupJob.Key = copyRun.TaskUid.Id.ToString();
                if (index > 0)
                {
                    backupJob.Key += "_" + index;
                }
                backupJob.Description = backupJob.Comment = GetCopyBackupJobDescription(copyRun, protectionRun);
                // Example: a stats start of 0 and a task start of 3,000,000 usecs give
                // StartDateTime 3,000 ms, and QueuedDateTime copies it.
                backupJob.StartDateTime = (copySnapshotTask.Stats.StartTimeUsecs != 0 ? copySnapshotTask.Stats.StartTimeUsecs : copySnapshotTask.TaskStartTimeUsecs) / UsecsInMsec;
                backupJob.QueuedDateTime = backupJob.StartDateTime;
                backupJob.ExpirationDate = copyRun.ExpiryTimeUsecs / UsecsInMsec;

                if (copySnapshotTask.Stats.EndTimeUsecs >= copySnapshotTask.Stats.StartTimeUsecs)
                {
                    backupJob.BackupDurationSeconds = (copySnapshotTask.Stats.EndTimeUsecs - copySnapshotTask.Stats.StartTimeUsecs) / UsecsInMsec;
                }

                PopulateInProgressBackupJobGroupInfo(backupJob, protectionRun);

                backupJob.ByteCount = copySnapshotTask.Stats.PhysicalBytesTransferred;
                backupJob.FileCount = 1;
                backupJob.CanonicalType = UnknownLevel;
                backupJob.ProprietaryType = UnknownLevel;
                backupJob.PolicyName = protectionPolicy.Name;
                backupJob.ScheduleName = protectionPolicy.Name;

                SourceBackupStatus sourceBackupStaus = protectionRun.BackupRun.SourceBackupStatus.Find(x => x.Source.Id == copySnapshotTask.Source.Id);
                backupJob.ClientName = copySnapshotTask.Source.Name ?? sourceBackupStaus?.Source.Name;
                backupJob.TargetName = ResolveReplicationReadTargetName(protectionRun, copyRun, copySnapshotTask, sourceBackupStaus, ref protectionRunContext) ?? backupJob.ClientName;

                Level level = LevelDict["kRemote"];
                PopulateLevelInfo(backupJob, level);

                index += 1;
                inprogressBackupJobs.Add(backupJob);
            }

            return inprogressBackupJobs;
        }

        /// <summary>
        /// Builds the single job for an archival copy run. With stats, the level follows
        /// IsIncremental, Incremental or Full, rather than Archival. GetBackupJobs calls this only
        /// when stats exist, so the branch without stats is not reached from there.
        /// </summary>
        private static BackupJob CreateArchiveBackupJob(ProtectionRun protectionRun, ProtectionPolicy protectionPolicy, CopyRun copyRun)
        {
            BackupJob backupJob = new BackupJob();

            backupJob.Key = copyRun.TaskUid.Id.ToString();
            backupJob.Description = backupJob.Comment = GetCopyBackupJobDescription(copyRun, protectionRun);


            if (copyRun.Stats != null)
            {
                // A stats start of 0 falls back to the copy run's start time.
                backupJob.StartDate = copyRun.Stats.StartTimeUsecs > 0 ? copyRun.Stats.StartTimeUsecs / UsecsInMsec : copyRun.RunStartTimeUsecs / UsecsInMsec;
                backupJob.QueuedDate = backupJob.StartDate;
                backupJob.ExpirationDate = copyRun.ExpiryTimeUsecs / UsecsInMsec;

                if (copyRun.Stats.EndTimeUsecs >= copyRun.Stats.StartTimeUsecs)
                {
                    backupJob.JobDuration = (copyRun.Stats.EndTimeUsecs - copyRun.Stats.StartTimeUsecs) / UsecsInMsec;
                }

                backupJob.ByteCount = copyRun.Stats.PhysicalBytesTransferred;
                backupJob.BytesBackedUp = copyRun.Stats.PhysicalBytesTransferred;
                backupJob.BytesProtected = copyRun.Stats.LogicalSizeBytes;
                backupJob.BytesCompressed = -1;
                backupJob.BytesPostDedup = -1;
                backupJob.FileCount = 1;
                Level level = copyRun.Stats.IsIncremental ? LevelDict["kRegular"] : LevelDict["kFull"];
                PopulateLevelInfo(backupJob, level);
            }
            else
            {
                backupJob.StartDate = protectionRun.BackupRun.Stats.StartTimeUsecs / UsecsInMsec;
                backupJob.QueuedDate = backupJob.QueuedDate;

                Level level = LevelDict["kArchival"];
                PopulateLevelInfo(backupJob, level);
            }

            // Client and target are the backup run's first source, whatever objects the archive
            // held.
            backupJob.ClientName = protectionRun.BackupRun.SourceBackupStatus.First().Source.Name;
            backupJob.TargetName = backupJob.ClientName;
            backupJob.CanonicalType = UnknownLevel;
            backupJob.ProprietaryType = UnknownLevel;
            backupJob.PolicyName = protectionPolicy.Name;
            backupJob.ScheduleName = protectionPolicy.Name;
            PopulateBackupJobGroupInfo(backupJob, protectionRun);

            // Same event rule as for replication: an error event first, otherwise the success
            // event for kSuccess.
            if (!String.IsNullOrEmpty(copyRun.Error))
            {
                BackupEvent jobEvent = CreateJobEventFromErrorMessage(String.Empty, copyRun.Error, backupJob.StartDate.Value, (long)ErrorSet.BACKUP_SOFTWARE_ERROR);
                backupJob.BackupEvent.Add(jobEvent);
            }
            else if (IsProtectionRunSuccessful(copyRun.Status))
            {
                AddSuccessEventIfMissing(backupJob);
            }
            return backupJob;
        }

        /// <summary>
        /// In-progress archival job. Without stats its level is Unknown rather than Archival, and
        /// its status comes from the copy run's status.
        /// </summary>
        private static InProgressBackupJob CreateArchiveInProgressBackupJob(ProtectionRun protectionRun, ProtectionPolicy protectionPolicy, CopyRun copyRun)
        {
            InProgressBackupJob backupJob = new InProgressBackupJob();

            backupJob.Key = copyRun.TaskUid.Id.ToString();
            backupJob.Description = backupJob.Comment = GetCopyBackupJobDescription(copyRun, protectionRun);

            if (copyRun.Stats != null)
            {
                backupJob.StartDateTime = copyRun.Stats.StartTimeUsecs / UsecsInMsec;
                backupJob.QueuedDateTime = backupJob.StartDateTime;
                backupJob.ExpirationDate = copyRun.ExpiryTimeUsecs / UsecsInMsec;

                if (copyRun.Stats.EndTimeUsecs >= copyRun.Stats.StartTimeUsecs)
                {
                    backupJob.BackupDurationSeconds = (copyRun.Stats.EndTimeUsecs - copyRun.Stats.StartTimeUsecs) / UsecsInMsec;
                }

                backupJob.ByteCount = copyRun.Stats.PhysicalBytesTransferred;
                backupJob.FileCount = 1;

                Level level = copyRun.Stats.IsIncremental ? LevelDict["kRegular"] : LevelDict["kFull"];
                PopulateLevelInfo(backupJob, level);
            }
            else
            {
                backupJob.StartDateTime = protectionRun.BackupRun.Stats.StartTimeUsecs / UsecsInMsec;
                backupJob.QueuedDateTime = backupJob.StartDateTime;

                Level level = LevelDict[UnknownLevel];
                PopulateLevelInfo(backupJob, level);
            }

            backupJob.ClientName = protectionRun.BackupRun.SourceBackupStatus.First().Source.Name;
            backupJob.TargetName = backupJob.ClientName;
            backupJob.CanonicalType = UnknownLevel;
            backupJob.ProprietaryType = UnknownLevel;
            backupJob.PolicyName = protectionPolicy.Name;
            backupJob.ScheduleName = protectionPolicy.Name;
            PopulateInProgressBackupJobGroupInfo(backupJob, protectionRun);
            backupJob.Status = GetInProgressBackupJobStatus(copyRun.Status);

            return backupJob;
        }

        /// <summary>
        /// BackupJob stores the level name in LevelName, while the InProgressBackupJob overload
        /// below writes ProprietaryLevel.
        /// </summary>
        private static void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        private static void PopulateLevelInfo(InProgressBackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.ProprietaryLevel = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        /// <summary>
        /// Placeholder job for a completed copy run that has no stats. Byte counts are 0
        /// (compressed and post-dedup -1), times come from the copy run, and the level follows the
        /// target type: kRemote, kArchival or Unknown.
        /// </summary>
        private BackupJob CreateEmptyCopyBackupJob(CopyRun copyRun, ProtectionRun protectionRun, ProtectionPolicy protectionPolicy, ref ProtectionRunContext protectionRunContext)
        {
            BackupJob backupJob = new BackupJob();

            backupJob.Key = copyRun.TaskUid.Id.ToString();
            backupJob.StartDate = copyRun.RunStartTimeUsecs / UsecsInMsec;
            backupJob.QueuedDate = backupJob.StartDate;
            backupJob.ExpirationDate = copyRun.ExpiryTimeUsecs / UsecsInMsec;
            backupJob.Description = backupJob.Comment = GetCopyBackupJobDescription(copyRun, protectionRun);
            PopulateBackupJobGroupInfo(backupJob, protectionRun);
            backupJob.CanonicalType = UnknownLevel;
            backupJob.ProprietaryType = UnknownLevel;
            backupJob.PolicyName = protectionPolicy.Name;
            backupJob.ScheduleName = protectionPolicy.Name;

            SourceBackupStatus sourceBackupStaus = protectionRun.BackupRun.SourceBackupStatus.First();
            backupJob.ClientName = sourceBackupStaus.Source.Name;
            // Only remote copies resolve a separate target, normally the replication cluster name;
            // other copies reuse the client name.
            backupJob.TargetName = copyRun.Target.Type.Equals("kRemote", StringComparison.OrdinalIgnoreCase)
                ? ResolveReplicationReadTargetName(protectionRun, copyRun, null, sourceBackupStaus, ref protectionRunContext) ?? backupJob.ClientName
                : backupJob.ClientName;

            // Target type comparisons here ignore case; a type that is neither remote nor archival
            // gets the Unknown level, code 101.
            Level level = copyRun.Target.Type.Equals("kRemote", StringComparison.OrdinalIgnoreCase) ? LevelDict["kRemote"] :  copyRun.Target.Type.Equals("kArchival", StringComparison.OrdinalIgnoreCase) ? LevelDict["kArchival"] : LevelDict[UnknownLevel];
            PopulateLevelInfo(backupJob, level);
            backupJob.ByteCount = 0;
            backupJob.BytesBackedUp = 0;
            backupJob.BytesProtected = 0;
            backupJob.BytesCompressed = -1;
            backupJob.BytesPostDedup = -1;

            if (!String.IsNullOrEmpty(copyRun.Error))
            {
                BackupEvent jobEvent = CreateJobEventFromErrorMessage(String.Empty, copyRun.Error, backupJob.StartDate.Value, (long)ErrorSet.BACKUP_SOFTWARE_ERROR);
                backupJob.BackupEvent.Add(jobEvent);
            }
            else if (IsProtectionRunSuccessful(copyRun.Status))
            {
                AddSuccessEventIfMissing(backupJob);
            }
            return backupJob;
        }

        /// <summary>
        /// In-progress counterpart of CreateEmptyCopyBackupJob; it adds a mapped status and no
        /// events.
        /// </summary>
        private InProgressBackupJob CreateEmptyCopyInProgressBackupJob(CopyRun copyRun, ProtectionRun protectionRun, ProtectionPolicy protectionPolicy, ref ProtectionRunContext protectionRunContext)
        {
            InProgressBackupJob backupJob = new InProgressBackupJob();

            backupJob.Key = copyRun.TaskUid.Id.ToString();
            backupJob.StartDateTime = copyRun.RunStartTimeUsecs / UsecsInMsec;
            backupJob.QueuedDateTime = backupJob.StartDateTime;
            backupJob.ExpirationDate = copyRun.ExpiryTimeUsecs / UsecsInMsec;
            backupJob.Description = backupJob.Comment = GetCopyBackupJobDescription(copyRun, protectionRun);
            PopulateInProgressBackupJobGroupInfo(backupJob, protectionRun);
            backupJob.ProprietaryType = UnknownLevel;
            backupJob.CanonicalType = UnknownLevel;
            backupJob.PolicyName = protectionPolicy.Name;
            backupJob.ScheduleName = protectionPolicy.Name;

            SourceBackupStatus sourceBackupStaus = protectionRun.BackupRun.SourceBackupStatus.First();
            backupJob.ClientName = sourceBackupStaus.Source.Name;
            backupJob.TargetName = copyRun.Target.Type.Equals("kRemote", StringComparison.OrdinalIgnoreCase)
                ? ResolveReplicationReadTargetName(protectionRun, copyRun, null, sourceBackupStaus, ref protectionRunContext) ?? backupJob.ClientName
                : backupJob.ClientName;
            backupJob.ByteCount = 0;

            Level level = copyRun.Target.Type.Equals("kRemote", StringComparison.OrdinalIgnoreCase) ? LevelDict["kRemote"] : copyRun.Target.Type.Equals("kArchival", StringComparison.OrdinalIgnoreCase) ? LevelDict["kArchival"] : LevelDict[UnknownLevel];
            PopulateLevelInfo(backupJob, level);
            backupJob.Status = GetInProgressBackupJobStatus(copyRun.Status);

            return backupJob;
        }

        /// <summary>
        /// Maps a protection status to the in-progress label; canceling and canceled both count as
        /// FailedIP. kWarning, for example, is not listed, so it logs an error and returns
        /// "Unknown".
        /// </summary>
        private static string GetInProgressBackupJobStatus(string status)
        {
            if (status.Equals("kAccepted", StringComparison.InvariantCultureIgnoreCase))
            {
                return "Pending";
            }
            if (status.Equals("kRunning", StringComparison.InvariantCultureIgnoreCase))
            {
                return "Running";
            }
            if (status.Equals("kSuccess", StringComparison.InvariantCultureIgnoreCase))
            {
                return "SuccessIP";
            }
            if (status.Equals("kFailure", StringComparison.InvariantCultureIgnoreCase) ||
                status.Equals("kCanceling", StringComparison.InvariantCultureIgnoreCase) ||
                status.Equals("kCanceled", StringComparison.InvariantCultureIgnoreCase))
            {
                return "FailedIP";
            }

            Logger.LogError("Unexpected job status: {0}", status);
            return "Unknown";
        }

        /// <summary>
        /// Maps restore task statuses: the four queued states give Pending, the two active states
        /// give Running, and kFinished gives SuccessIP or FailedIP depending on hasErrors. Anything
        /// else logs an error and returns Unknown.
        /// </summary>
        private static string GetInProgressRestoreJobStatus(string status, bool hasErrors)
        {
            if (status.Equals("kReadyToSchedule", StringComparison.InvariantCultureIgnoreCase) ||
                 status.Equals("kProgressMonitorCreated", StringComparison.InvariantCultureIgnoreCase) ||
                 status.Equals("kRetrievedFromArchive", StringComparison.InvariantCultureIgnoreCase) ||
                 status.Equals("kAdmitted", StringComparison.InvariantCultureIgnoreCase))
            {
                return "Pending";
            }

            if (status.Equals("kInProgress", StringComparison.InvariantCultureIgnoreCase) ||
                status.Equals("kFinishingProgressMonitor", StringComparison.InvariantCultureIgnoreCase))
            {
                return "Running";
            }

            if (status.Equals("kFinished", StringComparison.InvariantCultureIgnoreCase))
            {
                return !hasErrors ? "SuccessIP" : "FailedIP";
            }

            Logger.LogError("Unexpected job status: {0}", status);
            return "Unknown";
        }

		private CopyRun GetReplicatedFromRemoteClusterCopyRun(ProtectionRun protectionRun)
		{
            if (protectionRun.CopyRun == null)
            {
                return null;
            }

            // Returns the first copy run whose task uid belongs to a known remote cluster, or
            // null; both the description and the level of a run depend on this result.
            foreach (var copyRun in protectionRun.CopyRun)
            {
                // a run replicated from a remote cluster has a Copy Run whose task uid belongs to that remote cluster
                if (copyRun.TaskUid != null && _remoteClustersDict.ContainsKey(copyRun.TaskUid.ClusterId))
                {
                    return copyRun;
                }
            }

            return null;
        }

        private bool IsReplicatedFromRemoteCluster(ProtectionRun protectionRun)
        {
            return GetReplicatedFromRemoteClusterCopyRun(protectionRun) != null;
        }

        /// <summary>
        /// Compares against the canonical name of LevelDict[ReplicationWriteLevel]; renaming that
        /// level would stop these jobs from being removed.
        /// </summary>
        private bool IsReplicationDestinationJob(BackupJob backupJob)
        {
            return String.Equals(backupJob.CanonicalLevel, "Replication Write", StringComparison.OrdinalIgnoreCase);
        }

        private bool IsReplicationDestinationJob(InProgressBackupJob backupJob)
        {
            return String.Equals(backupJob.CanonicalLevel, "Replication Write", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Does nothing when destination jobs are to be reported. Otherwise it removes them from
        /// the list in place and logs the counts before and after.
        /// </summary>
        private void RemoveReplicationDestinationJobs(List<BackupJob> backupJobs)
        {
            if (backupJobs == null || _reportReplicationDestinationJobs)
            {
                return;
            }

            var totalJobsBeforeRemoval = backupJobs.Count;
            backupJobs.RemoveAll(IsReplicationDestinationJob);

            Logger.LogInfo($"Removed Replication Destination jobs. Total jobs before: {totalJobsBeforeRemoval}, after: {backupJobs.Count}");
        }

        private void RemoveReplicationDestinationJobs(List<InProgressBackupJob> backupJobs)
        {
            if (backupJobs == null || _reportReplicationDestinationJobs)
            {
                return;
            }

            var totalJobsBeforeRemoval = backupJobs.Count;
            backupJobs.RemoveAll(IsReplicationDestinationJob);

            Logger.LogInfo($"Removed Replication Destination jobs. Total jobs before: {totalJobsBeforeRemoval}, after: {backupJobs.Count}");
        }

        /// <summary>
        /// Example: a local run of job "Nightly" with JobRunId 881 gives "Backup: Nightly (881)".
        /// When a copy run belongs to remote cluster "East", the text becomes "Replicated from East
        /// (881)".
        /// </summary>
        private string GetBackupJobDescription(ProtectionRun protectionRun)
		{
            var copyRunReplicatedFromRemoteCLuster = GetReplicatedFromRemoteClusterCopyRun(protectionRun);
            if (copyRunReplicatedFromRemoteCLuster != null)
            {
                // The indexer cannot miss here, because GetReplicatedFromRemoteClusterCopyRun only
                // returns copy runs whose cluster id is a key.
                var remoteCluster = _remoteClustersDict[copyRunReplicatedFromRemoteCLuster.TaskUid.ClusterId];
                return $"Replicated from {remoteCluster.Name} ({protectionRun.BackupRun.JobRunId})";
            }

            return "Backup: " + protectionRun.JobName + " (" + protectionRun.BackupRun.JobRunId + ")";
		}

        /// <summary>
        /// Example: a replication target on cluster "East" with JobRunId 881 gives "Replicate to
        /// East (881)". With neither a replication nor an archival target, the text is just "
        /// (881)" with a leading space.
        /// </summary>
        private static string GetCopyBackupJobDescription(CopyRun copyRun, ProtectionRun protectionRun)
        {
            string targetName = string.Empty;

            if (copyRun.Target.ReplicationTarget != null)
            {
                targetName = "Replicate to " + copyRun.Target.ReplicationTarget.ClusterName;
            }
            else if (copyRun.Target.ArchivalTarget != null)
            {
                targetName = "Cloud Archive to " + copyRun.Target.ArchivalTarget.VaultName;
            }
            targetName += String.Format(" ({0})", protectionRun.BackupRun.JobRunId);
            return targetName;
        }

        /// <summary>
        /// Order matters. A run replicated in from a remote cluster is Replication Write whatever
        /// its RunType; next comes a known RunType; then Archival if any copy run targets
        /// kArchival; otherwise Unknown.
        /// </summary>
        private Level GetBackupLevel(ProtectionRun protectionRun)
		{
            if (IsReplicatedFromRemoteCluster(protectionRun))
            {
                return LevelDict[ReplicationWriteLevel];
            }

            if (LevelDict.ContainsKey(protectionRun.BackupRun.RunType))
            {
                return LevelDict[protectionRun.BackupRun.RunType];
            }

            var archiveCopyRun = protectionRun.CopyRun?.Find(x => String.Equals(x.Target.Type, "kArchival", StringComparison.OrdinalIgnoreCase));
            // Archival is used only when the RunType is not a LevelDict key; the first archival
            // copy run found is enough.
            if (archiveCopyRun != null)
            {
                return LevelDict["kArchival"];
            }

            return LevelDict[UnknownLevel];
        }

        // populate _vMachines fromm job
        private void ProcessVmWareProtectionSource(VmWareProtectionSource vmWareProtectionSource)
		{
            // Adds the VM only if no VM with the same UUID is listed; VMKey is the UUID and the
            // name joined without a separator.
            VMachine vm = new VMachine();
            vm.UUID = vmWareProtectionSource.Id.Uuid;
            vm.VMName = vmWareProtectionSource.Name;
            vm.VMKey = vm.UUID + vm.VMName;

            if (!_vMachines.Exists(m => m.UUID == vm.UUID))
            {
                Logger.LogDebug("Adding a VMachine, VM name is: " + vm.VMName);
                _vMachines.Add(vm);
            }
        }

        /// <summary>
        /// Fills the fields shared by every job of a restore task. These are the key from the task
        /// id, the task name as description and group, and the Restore level (code 100). ByteCount
        /// and FileCount are set to -1, and either an error event or the success event is added.
        /// </summary>
        private void PopulateBackupJobProps(BackupJob backupJob, RestoreTask restoreTask)
        {
            backupJob.Key = restoreTask.Id.ToString();
            backupJob.Description = backupJob.Comment = restoreTask.Name;
            backupJob.StartDate = restoreTask.StartTimeUsecs / UsecsInMsec;
            if (restoreTask.EndTimeUsecs >= restoreTask.StartTimeUsecs)
            {
                backupJob.JobDuration = (restoreTask.EndTimeUsecs - restoreTask.StartTimeUsecs) / UsecsInMsec;
            }

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupName = restoreTask.Name;
            backupJob.GroupSession = restoreTask.Name;

            Level level = LevelDict[RestoreLevel];
            backupJob.CanonicalLevel = level.CanonicalName;
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.ByteCount = -1;
            backupJob.FileCount = -1;

            if (restoreTask.Error != null)
            {
                BackupEvent jobEvent = CreateJobEventFromErrorMessage(restoreTask.Error.ErrorCode, restoreTask.Error.Message, backupJob.StartDate.Value, (long)ErrorSet.BACKUP_SOFTWARE_ERROR);
                backupJob.BackupEvent.Add(jobEvent);
            }
            else
            {
                AddSuccessEventIfMissing(backupJob);
            }
        }

        /// <summary>
        /// Adds "Job completed successfully." only to a job that has a start date and no events
        /// yet, so any earlier warning, error or log event prevents it.
        /// </summary>
        private static void AddSuccessEventIfMissing(BackupJob backupJob)
        {
            if (backupJob == null || !backupJob.StartDate.HasValue || backupJob.BackupEvent.Any())
            {
                return;
            }

            // Error set 0 is the default here, but the text still goes through the pattern
            // matching that every event receives.
            BackupEvent successEvent = CreateJobEventFromErrorMessage(String.Empty, SuccessMessage, backupJob.StartDate.Value, 0L);
            backupJob.BackupEvent.Add(successEvent);
        }

        /// <summary>
        /// Appends the run's v2 log lines for this source as events, then adds a success event for
        /// kSuccess sources that still have none. It requires v2 details and a start date, and
        /// builds the shared context on first use.
        /// </summary>
        private void AddProtectionRunDetailedEvents(BackupJob backupJob, ProtectionRun protectionRun, SourceBackupStatus sourceBackupStatus, ref ProtectionRunContext protectionRunContext)
        {
            if (!_enableV2RunDetails)
            {
                return;
            }

            if (backupJob == null || !backupJob.StartDate.HasValue)
            {
                return;
            }

            if (protectionRunContext == null)
            {
                protectionRunContext = BuildProtectionRunContext(protectionRun);
            }

            var sourceLogEntries = GetLogEntriesForSource(protectionRunContext, sourceBackupStatus);
            // Seeded with the messages already on the job, compared ignoring case, so a log line
            // equal to a warning or error text is not added twice. Add also filters repeats among
            // the log lines.
            var existingMessages = new HashSet<string>(backupJob.BackupEvent.Select(be => be.MessageText ?? string.Empty), StringComparer.OrdinalIgnoreCase);
            foreach (var logEntry in sourceLogEntries)
            {
                if (!existingMessages.Add(logEntry.Message))
                {
                    continue;
                }

                // Converts the log time from usecs to ms, or uses the job's start when the entry
                // has no time. Example: 7,000,000 usecs gives 7,000 ms.
                var eventDateMs = logEntry.EventDateUsecs > 0 ? logEntry.EventDateUsecs / UsecsInMsec : backupJob.StartDate.Value;
                // The error set defaults to 0, but a log line matching a ProprietaryEventMessages
                // pattern takes that entry's set and then counts as an error.
                var detailEvent = CreateJobEventFromErrorMessage(string.Empty, logEntry.Message, eventDateMs, 0L);
                backupJob.BackupEvent.Add(detailEvent);
            }

            // Only a kSuccess source earns the success event; a kWarning source with no events
            // gets none.
            if (sourceBackupStatus?.Status?.Equals("kSuccess", StringComparison.InvariantCultureIgnoreCase) == true)
            {
                AddSuccessEventIfMissing(backupJob);
            }
        }

        /// <summary>
        /// Chooses the target for one SQL database job. With "Initialized db" lines for the source,
        /// it returns the database matching currentTargetName if listed, otherwise all listed
        /// databases joined. Without such lines it tries ResolveTargetName, then currentTargetName.
        /// With v2 details off the context has no logs and ResolveTargetName returns null, so the
        /// result is currentTargetName.
        /// </summary>
        private string ResolveSqlTargetName(ProtectionRun protectionRun, SourceBackupStatus sourceBackupStatus, string currentTargetName, ref ProtectionRunContext protectionRunContext)
        {
            if (protectionRunContext == null)
            {
                protectionRunContext = BuildProtectionRunContext(protectionRun);
            }

            var protectionRunLogValues = GetLogEntriesForSource(protectionRunContext, sourceBackupStatus)
                .Select(entry => entry.Message)
                .ToList();

            // Example: the lines "Initialized db HOST1/SalesDb" and "Initialized db HOST1/HrDb"
            // give [SalesDb, HrDb]. A currentTargetName of "salesdb" returns "SalesDb", while
            // "Other" returns "SalesDb, HrDb".
            var databaseTargets = ExtractSqlInitializedDatabases(protectionRunLogValues);
            if (databaseTargets.Any())
            {
                if (!string.IsNullOrWhiteSpace(currentTargetName))
                {
                    var exactDatabaseMatch = databaseTargets.FirstOrDefault(database => string.Equals(database, currentTargetName, StringComparison.OrdinalIgnoreCase));
                    if (!string.IsNullOrWhiteSpace(exactDatabaseMatch))
                    {
                        return exactDatabaseMatch;
                    }
                }

                return string.Join(", ", databaseTargets);
            }

            var resolvedTargetName = ResolveTargetName(protectionRun, sourceBackupStatus, ref protectionRunContext);
            if (!string.IsNullOrWhiteSpace(resolvedTargetName))
            {
                return resolvedTargetName;
            }

            return currentTargetName;
        }

        /// <summary>
        /// The replication cluster name wins when it is set; otherwise the snapshot task's source
        /// name, then the backup source's name. The context argument is not read here.
        /// </summary>
        private string ResolveReplicationReadTargetName(ProtectionRun protectionRun, CopyRun copyRun, CopySnapshotTask copySnapshotTask, SourceBackupStatus sourceBackupStatus, ref ProtectionRunContext protectionRunContext)
        {
            var replicationClusterName = copyRun.Target?.ReplicationTarget?.ClusterName;
            if (!string.IsNullOrWhiteSpace(replicationClusterName))
            {
                return replicationClusterName;
            }

            return copySnapshotTask?.Source?.Name ?? sourceBackupStatus?.Source?.Name;
        }

        /// <summary>
        /// Returns null with v2 details off, letting callers fall back to the client name.
        /// Otherwise it builds the context if needed and returns the source's own resolved target,
        /// or else the run's default target.
        /// </summary>
        private string ResolveTargetName(ProtectionRun protectionRun, SourceBackupStatus sourceBackupStatus, ref ProtectionRunContext protectionRunContext)
        {
            if (!_enableV2RunDetails)
            {
                return null;
            }

            if (protectionRunContext == null)
            {
                protectionRunContext = BuildProtectionRunContext(protectionRun);
            }

            var sourceKey = GetSourceLookupKey(sourceBackupStatus?.Source);
            if (!string.IsNullOrEmpty(sourceKey) && protectionRunContext.TargetNamesBySourceKey.TryGetValue(sourceKey, out string targetName))
            {
                return targetName;
            }

            return protectionRunContext.DefaultTargetName;
        }

        /// <summary>
        /// Returns the source's own entries when it has any, otherwise every log line of the run,
        /// so a source without per-object logs shares the whole run's lines. A null context gives a
        /// new empty list.
        /// </summary>
        private List<ProtectionRunLogEntry> GetLogEntriesForSource(ProtectionRunContext protectionRunContext, SourceBackupStatus sourceBackupStatus)
        {
            if (protectionRunContext == null)
            {
                return new List<ProtectionRunLogEntry>();
            }

            var sourceKey = GetSourceLookupKey(sourceBackupStatus?.Source);
            if (!string.IsNullOrEmpty(sourceKey)
                && protectionRunContext.LogEntriesBySourceKey.TryGetValue(sourceKey, out var sourceLogEntries)
                && sourceLogEntries.Any())
            {
                return sourceLogEntries;
            }

            return protectionRunContext.AllLogEntries;
        }

        /// <summary>
        /// Gathers log lines and target names for one run. It finds the v2 group and run ids,
        /// fetches run details and collects run-level logs. Then, per object, it collects logs,
        /// resolves a target and, for physical and database environments, may fetch progress logs
        /// and resolve again. Debug logs fill in when no line was found, and a default target is
        /// computed last. Request failures are logged at debug level and leave the context partly
        /// filled.
        /// </summary>
        private ProtectionRunContext BuildProtectionRunContext(ProtectionRun protectionRun)
        {
            var context = new ProtectionRunContext();

            if (!_enableV2RunDetails)
            {
                // With v2 details off no request is made, and the first source's name is the
                // context's only content.
                context.DefaultTargetName = protectionRun?.BackupRun?.SourceBackupStatus?.FirstOrDefault()?.Source?.Name;
                return context;
            }

            var protectionGroupV2Id = GetProtectionGroupV2Id(protectionRun);
            // The run id is "JobId:StartTimeUsecs"; both the group id and the run id must be
            // present before run details are requested.
            var protectionRunV2Id = GetProtectionRunV2Id(protectionRun);
            var detailLevel = GetDetailLevelForEnvironment(protectionRun?.BackupRun?.Environment);
            JToken runDetailsResponse = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(protectionGroupV2Id) && !string.IsNullOrWhiteSpace(protectionRunV2Id))
                {
                    runDetailsResponse = _captureUtility.GetProtectionRunDetailsWithCapture(protectionGroupV2Id, protectionRunV2Id);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDebug($"Unable to fetch run details for JobId={protectionRun.JobId}, GroupId={protectionGroupV2Id}, RunId={protectionRunV2Id}: {ex.Message}");
            }

            // No details came back (missing ids, a failed request or a null reply): try the debug
            // logs, derive a default target from them, and fall back to the first source name.
            if (runDetailsResponse == null)
            {
                AddDebugLogsFallback(context, protectionGroupV2Id, protectionRunV2Id);
                context.DefaultTargetName = DetermineDefaultTargetName(protectionRun, objects: null, context: context) ?? protectionRun.BackupRun.SourceBackupStatus?.FirstOrDefault()?.Source?.Name;
                return context;
            }

            foreach (var logEntry in ExtractLogEntries(runDetailsResponse))
            {
                context.AddGlobalLog(logEntry);
            }

            // Without an objects array there is nothing per source; the default target then comes
            // from run-level logs or the first source name.
            var objects = runDetailsResponse["objects"] as JArray;
            if (objects == null || !objects.Any())
            {
                AddDebugLogsFallback(context, protectionGroupV2Id, protectionRunV2Id);
                context.DefaultTargetName = DetermineDefaultTargetName(protectionRun, objects, context) ?? protectionRun.BackupRun.SourceBackupStatus?.FirstOrDefault()?.Source?.Name;
                return context;
            }

            foreach (var runObject in objects)
            {
                var sourceKey = GetSourceLookupKey(runObject);
                // The object id is 0 when absent, which also blocks progress lookups for the
                // object.
                var objectId = runObject["object"]?["id"]?.Value<long>() ?? 0;
                var localSnapshotInfo = runObject["localSnapshotInfo"];
                // A task id such as "a/b/task_3" later yields the path "a/b" for the progress
                // request.
                var progressTaskId = localSnapshotInfo?["snapshotInfo"]?["progressTaskId"]?.Value<string>();

                var sourceLogEntries = new List<ProtectionRunLogEntry>();
                // Each object line goes into the object's own list and into the run-wide list;
                // both drop duplicates ignoring case.
                foreach (var logEntry in ExtractLogEntries(runObject))
                {
                    AddDistinct(sourceLogEntries, logEntry);
                    context.AddGlobalLog(logEntry);
                }
                // The target is first resolved from the object's own log lines; progress logs may
                // add lines that let the second attempt below succeed.
                var resolvedTarget = DetermineTargetFromObject(protectionRun, runObject, sourceLogEntries.Select(entry => entry.Message), objects);
                if (IsUsableTargetName(resolvedTarget, protectionRun.BackupRun?.Environment) && !string.IsNullOrWhiteSpace(sourceKey))
                {
                    context.TargetNamesBySourceKey[sourceKey] = resolvedTarget;
                }

                // Progress is fetched only when no target was found yet, the environment is
                // physical or database, and both the lookup budget and the per-source attempts
                // allow it.
                if (ShouldFetchProgressForObject(detailLevel, context, sourceKey, resolvedTarget, progressTaskId, objectId))
                {
                    var runTaskPath = GetRunTaskPath(progressTaskId);
                    if (!string.IsNullOrWhiteSpace(runTaskPath))
                    {
                        try
                        {
                            // The counter and the attempted key are updated before the request, so
                            // a throwing request still counts against the limit and is not retried
                            // for this source.
                            context.ProgressLookupCount++;
                            if (!string.IsNullOrWhiteSpace(sourceKey))
                            {
                                context.ProgressAttemptedSourceKeys.Add(sourceKey);
                            }
                            var progressResponse = _captureUtility.GetProtectionRunProgressWithCapture(protectionRunV2Id, runTaskPath, objectId, progressTaskId);
                            foreach (var progressLogEntry in ExtractLogEntries(progressResponse))
                            {
                                AddDistinct(sourceLogEntries, progressLogEntry);
                                context.AddGlobalLog(progressLogEntry);
                            }

                            resolvedTarget = DetermineTargetFromObject(protectionRun, runObject, sourceLogEntries.Select(entry => entry.Message), objects);
                            if (IsUsableTargetName(resolvedTarget, protectionRun.BackupRun?.Environment) && !string.IsNullOrWhiteSpace(sourceKey))
                            {
                                context.TargetNamesBySourceKey[sourceKey] = resolvedTarget;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogDebug($"Unable to fetch progress logs for RunId={protectionRunV2Id}, ObjectId={objectId}: {ex.Message}");
                        }
                    }
                }

                // Per-source lists are stored only when non-empty, so GetLogEntriesForSource falls
                // back to the run-wide lines for objects that logged nothing.
                if (!string.IsNullOrWhiteSpace(sourceKey) && sourceLogEntries.Any())
                {
                    context.LogEntriesBySourceKey[sourceKey] = sourceLogEntries;
                }
            }

            // Debug logs are fetched only when neither the run-level data nor any object produced
            // a line.
            if (!context.AllLogEntries.Any())
            {
                AddDebugLogsFallback(context, protectionGroupV2Id, protectionRunV2Id);
            }

            if (string.IsNullOrWhiteSpace(context.DefaultTargetName))
            {
                context.DefaultTargetName = DetermineDefaultTargetName(protectionRun, objects, context);
            }

            return context;
        }

        /// <summary>
        /// kPhysical maps to PathDetail, kSQL and kOracle to DatabaseTarget, kVMware to
        /// ImageLevelSummary, and kAD and kExchange to HostSummary. Anything else, or null, maps to
        /// BasicTarget; all comparisons ignore case.
        /// </summary>
        private static ProtectionRunDetailLevel GetDetailLevelForEnvironment(string environment)
        {
            if (string.Equals(environment, EnvironmentkPhysical, StringComparison.OrdinalIgnoreCase))
            {
                return ProtectionRunDetailLevel.PathDetail;
            }

            if (string.Equals(environment, EnvironmentkSQL, StringComparison.OrdinalIgnoreCase) || string.Equals(environment, EnvironmentkOracle, StringComparison.OrdinalIgnoreCase))
            {
                return ProtectionRunDetailLevel.DatabaseTarget;
            }

            if (string.Equals(environment, EnvironmentkVMware, StringComparison.OrdinalIgnoreCase))
            {
                return ProtectionRunDetailLevel.ImageLevelSummary;
            }

            if (string.Equals(environment, EnvironmentkAD, StringComparison.OrdinalIgnoreCase) || string.Equals(environment, EnvironmentkExchange, StringComparison.OrdinalIgnoreCase))
            {
                return ProtectionRunDetailLevel.HostSummary;
            }

            return ProtectionRunDetailLevel.BasicTarget;
        }

        /// <summary>
        /// Allows a progress request only when all of these hold: a physical or database detail
        /// level, no target yet, a progress task id, a positive object id, fewer than 25 lookups so
        /// far, and no earlier attempt for this source key.
        /// </summary>
        private static bool ShouldFetchProgressForObject(ProtectionRunDetailLevel detailLevel, ProtectionRunContext context, string sourceKey, string resolvedTarget, string progressTaskId, long objectId)
        {
            if (detailLevel != ProtectionRunDetailLevel.PathDetail && detailLevel != ProtectionRunDetailLevel.DatabaseTarget)
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(resolvedTarget) || string.IsNullOrWhiteSpace(progressTaskId) || objectId <= 0 || context == null)
            {
                return false;
            }

            if (context.ProgressLookupCount >= MaxProgressLookupsPerRun)
            {
                return false;
            }

            return string.IsNullOrWhiteSpace(sourceKey) || !context.ProgressAttemptedSourceKeys.Contains(sourceKey);
        }

        /// <summary>
        /// Fallback source of log lines when no other was found. Each debug log string becomes an
        /// entry with time 0, so its event uses the job start date. It is skipped without both ids,
        /// and failures are logged at debug level.
        /// </summary>
        private void AddDebugLogsFallback(ProtectionRunContext context, string protectionGroupV2Id, string protectionRunV2Id)
        {
            if (context == null || context.AllLogEntries.Any() || string.IsNullOrWhiteSpace(protectionGroupV2Id) || string.IsNullOrWhiteSpace(protectionRunV2Id))
            {
                return;
            }

            try
            {
                foreach (var debugLog in _captureUtility.GetProtectionRunDebugLogsWithCapture(protectionGroupV2Id, protectionRunV2Id))
                {
                    context.AddGlobalLog(new ProtectionRunLogEntry(debugLog));
                }
            }
            catch (Exception ex)
            {
                Logger.LogDebug($"Unable to fetch debug logs for GroupId={protectionGroupV2Id}, RunId={protectionRunV2Id}: {ex.Message}");
            }
        }

        /// <summary>
        /// Reads the v2 protection groups and maps each legacy job id, taken from the third part of
        /// the composite id, to that composite id. The first group per job id wins, and ids that
        /// parse to 0 are ignored. An exception leaves whatever was mapped so far.
        /// </summary>
        private Dictionary<long, string> BuildProtectionGroupV2IdMap()
        {
            var protectionGroupV2IdsByJobId = new Dictionary<long, string>();

            if (!_enableV2RunDetails)
            {
                return protectionGroupV2IdsByJobId;
            }

            try
            {
                var protectionGroupsResponse = _captureUtility.GetProtectionGroupsV2WithCapture();
                var protectionGroups = protectionGroupsResponse?["protectionGroups"] as JArray;
                if (protectionGroups == null)
                {
                    return protectionGroupV2IdsByJobId;
                }

                foreach (var protectionGroup in protectionGroups)
                {
                    var compositeId = protectionGroup["id"]?.Value<string>();
                    var jobId = GetLegacyJobIdFromCompositeProtectionGroupId(compositeId);
                    if (jobId > 0 && !protectionGroupV2IdsByJobId.ContainsKey(jobId))
                    {
                        protectionGroupV2IdsByJobId[jobId] = compositeId;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogDebug($"Unable to build protection group v2 id map: {ex.Message}");
            }

            return protectionGroupV2IdsByJobId;
        }

        private string GetProtectionGroupV2Id(ProtectionRun protectionRun)
        {
            if (protectionRun == null)
            {
                return null;
            }

            return _protectionGroupV2IdsByJobId.TryGetValue(protectionRun.JobId, out var protectionGroupV2Id) ? protectionGroupV2Id : null;
        }

        /// <summary>
        /// Example: JobId 42 and a run start of 5000000 usecs give "42:5000000". Missing stats, a
        /// non-positive job id or a non-positive start time give null, which blocks the run-details
        /// request.
        /// </summary>
        private static string GetProtectionRunV2Id(ProtectionRun protectionRun)
        {
            if (protectionRun?.BackupRun?.Stats == null || protectionRun.JobId <= 0 || protectionRun.BackupRun.Stats.StartTimeUsecs <= 0)
            {
                return null;
            }

            return $"{protectionRun.JobId}:{protectionRun.BackupRun.Stats.StartTimeUsecs}";
        }

        /// <summary>
        /// Example: "1:2:42" gives 42. An id with other than three colon-separated parts, or with a
        /// non-numeric third part, gives 0.
        /// </summary>
        private static long GetLegacyJobIdFromCompositeProtectionGroupId(string compositeId)
        {
            if (string.IsNullOrWhiteSpace(compositeId))
            {
                return 0;
            }

            var segments = compositeId.Split(':');
            if (segments.Length != 3)
            {
                return 0;
            }

            return long.TryParse(segments[2], out var jobId) ? jobId : 0;
        }

        /// <summary>
        /// Run-wide default target by environment, trying each stage only if the previous gave
        /// nothing. kSQL: per-source targets, "Initialized db" names, drive lists, then database
        /// object names. kOracle: similar, using successful-database lines and rejecting generic
        /// words. kAD and kExchange: short job name, then short first object name, then raw job
        /// name. Otherwise, or if the SQL and Oracle chains fail: first per-source target, else
        /// first source name.
        /// </summary>
        private string DetermineDefaultTargetName(ProtectionRun protectionRun, JArray objects, ProtectionRunContext context)
        {
            var environment = protectionRun.BackupRun?.Environment;

            if (string.Equals(environment, EnvironmentkSQL, StringComparison.OrdinalIgnoreCase))
            {
                var sqlDatabaseFromSources = JoinTargetNames(context.TargetNamesBySourceKey.Values);
                if (string.IsNullOrWhiteSpace(sqlDatabaseFromSources))
                {
                    sqlDatabaseFromSources = JoinTargetNames(ExtractSqlInitializedDatabases(context.AllLogEntries.Select(entry => entry.Message)));
                }
                if (string.IsNullOrWhiteSpace(sqlDatabaseFromSources))
                {
                    sqlDatabaseFromSources = ExtractDriveTargetFallback(context.AllLogEntries.Select(entry => entry.Message));
                }
                if (string.IsNullOrWhiteSpace(sqlDatabaseFromSources))
                {
                    sqlDatabaseFromSources = JoinObjectNamesByType(objects, EnvironmentkSQL, ObjectTypeDatabase);
                }
                if (!string.IsNullOrWhiteSpace(sqlDatabaseFromSources))
                {
                    return sqlDatabaseFromSources;
                }
            }

            if (string.Equals(environment, EnvironmentkOracle, StringComparison.OrdinalIgnoreCase))
            {
                var oracleTarget = JoinTargetNames(context.TargetNamesBySourceKey.Values);
                if (!IsUsableTargetName(oracleTarget, EnvironmentkOracle))
                {
                    oracleTarget = null;
                }
                if (string.IsNullOrWhiteSpace(oracleTarget))
                {
                    oracleTarget = JoinTargetNames(ExtractOracleSuccessfulDatabases(context.AllLogEntries.Select(entry => entry.Message)));
                    if (!IsUsableTargetName(oracleTarget, EnvironmentkOracle))
                    {
                        oracleTarget = null;
                    }
                }
                if (string.IsNullOrWhiteSpace(oracleTarget))
                {
                    oracleTarget = ExtractDriveTargetFallback(context.AllLogEntries.Select(entry => entry.Message));
                }
                if (string.IsNullOrWhiteSpace(oracleTarget))
                {
                    oracleTarget = JoinObjectNamesByType(objects, EnvironmentkOracle, ObjectTypeDatabase);
                    if (!IsUsableTargetName(oracleTarget, EnvironmentkOracle))
                    {
                        oracleTarget = null;
                    }
                }
                if (!string.IsNullOrWhiteSpace(oracleTarget))
                {
                    return oracleTarget;
                }
            }

            if (string.Equals(environment, EnvironmentkAD, StringComparison.OrdinalIgnoreCase) || string.Equals(environment, EnvironmentkExchange, StringComparison.OrdinalIgnoreCase))
            {
                var hostName = objects?.Select(obj => obj["object"]?["name"]?.Value<string>()).FirstOrDefault(name => !string.IsNullOrWhiteSpace(name));
                // NormalizeHostName returns null only for a blank value, so a non-blank job name
                // always wins; "dc01.corp" becomes "dc01".
                return NormalizeHostName(protectionRun.JobName) ?? NormalizeHostName(hostName) ?? protectionRun.JobName;
            }

            return context.TargetNamesBySourceKey.Values.FirstOrDefault(value => !string.IsNullOrWhiteSpace(value))
                ?? protectionRun.BackupRun?.SourceBackupStatus?.FirstOrDefault()?.Source?.Name;
        }

        /// <summary>
        /// Resolves the target for one run object from its log lines and JSON fields, by
        /// environment. Null means no target, and the context then falls back to the default.
        /// </summary>
        private string DetermineTargetFromObject(ProtectionRun protectionRun, JToken runObject, IEnumerable<string> logLines, JArray allObjects)
        {
            var environment = protectionRun.BackupRun?.Environment;
            var lines = (logLines ?? Enumerable.Empty<string>())
                .Where(line => !string.IsNullOrWhiteSpace(line))
                .ToList();

            // kSQL: databases from "Initialized db" lines, else drive lists, else the object's
            // name if it is a kSQL kDatabase object.
            if (string.Equals(environment, EnvironmentkSQL, StringComparison.OrdinalIgnoreCase))
            {
                var sqlDatabases = ExtractSqlInitializedDatabases(lines);
                if (sqlDatabases.Any())
                {
                    return string.Join(", ", sqlDatabases);
                }

                var sqlDriveTarget = ExtractDriveTargetFallback(lines);
                if (!string.IsNullOrWhiteSpace(sqlDriveTarget))
                {
                    return sqlDriveTarget;
                }

                var sqlDatabaseName = GetDatabaseObjectName(runObject, EnvironmentkSQL);
                return !string.IsNullOrWhiteSpace(sqlDatabaseName) ? sqlDatabaseName : null;
            }

            // kOracle: successful-database names unless generic, then drive lists, then the
            // object's database name, then all database names of the run's objects. Each named
            // candidate must pass IsUsableTargetName.
            if (string.Equals(environment, EnvironmentkOracle, StringComparison.OrdinalIgnoreCase))
            {
                var oracleDatabases = ExtractOracleSuccessfulDatabases(lines);
                if (oracleDatabases.Any())
                {
                    var oracleTarget = string.Join(", ", oracleDatabases);
                    if (IsUsableTargetName(oracleTarget, EnvironmentkOracle))
                    {
                        return oracleTarget;
                    }
                }

                var driveTarget = ExtractDriveTargetFallback(lines);
                if (!string.IsNullOrWhiteSpace(driveTarget))
                {
                    return driveTarget;
                }

                var databaseName = GetDatabaseObjectName(runObject, EnvironmentkOracle);
                if (IsUsableTargetName(databaseName, EnvironmentkOracle))
                {
                    return databaseName;
                }

                var databaseFromJob = JoinObjectNamesByType(allObjects, EnvironmentkOracle, ObjectTypeDatabase);
                return IsUsableTargetName(databaseFromJob, EnvironmentkOracle) ? databaseFromJob : null;
            }

            if (string.Equals(environment, EnvironmentkAD, StringComparison.OrdinalIgnoreCase) || string.Equals(environment, EnvironmentkExchange, StringComparison.OrdinalIgnoreCase))
            {
                return NormalizeHostName(protectionRun.JobName) ?? NormalizeHostName(runObject["object"]?["name"]?.Value<string>());
            }

            // kVMware: the object name, then the job name cut at its first dot, then the first
            // size summary line; a non-blank job name therefore always gives a result.
            if (string.Equals(environment, EnvironmentkVMware, StringComparison.OrdinalIgnoreCase))
            {
                return runObject["object"]?["name"]?.Value<string>() ?? NormalizeHostName(protectionRun.JobName) ?? lines
                    .Select(ExtractVmwareTargetSummary)
                    .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));
            }

            // kPhysical: the discovered-drive line, normalised to drive letters for Windows hosts,
            // then, for Windows hosts only, any drive paths found in the lines. Other hosts
            // without a discovered-drive line give null.
            if (string.Equals(environment, EnvironmentkPhysical, StringComparison.OrdinalIgnoreCase))
            {
                var osType = runObject["object"]?["osType"]?.Value<string>();
                var discoveredTarget = ExtractDiscoveredDrives(lines, string.Equals(osType, "kWindows", StringComparison.OrdinalIgnoreCase));
                if (!string.IsNullOrWhiteSpace(discoveredTarget))
                {
                    return discoveredTarget;
                }

                if (string.Equals(osType, "kWindows", StringComparison.OrdinalIgnoreCase))
                {
                    var windowsDriveTarget = ExtractWindowsDriveFallback(lines);
                    if (!string.IsNullOrWhiteSpace(windowsDriveTarget))
                    {
                        return windowsDriveTarget;
                    }
                }
            }

            return null;
        }

        private static string JoinObjectNamesByType(JArray objects, string environment, string objectType)
        {
            if (objects == null)
            {
                return null;
            }

            // Keeps the names of objects that have both the given environment and object type,
            // drops blanks and repeats ignoring case, and joins them with ", ", or returns null.
            var names = objects
                .Where(obj => string.Equals(obj["object"]?["environment"]?.Value<string>(), environment, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(obj["object"]?["objectType"]?.Value<string>(), objectType, StringComparison.OrdinalIgnoreCase))
                .Select(obj => obj["object"]?["name"]?.Value<string>())
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            return names.Any() ? string.Join(", ", names) : null;
        }

        /// <summary>
        /// Uses only the first line that starts with a discovered-drives prefix. Example:
        /// "Discovered local drive(s): c:\, D:\, /e" gives "C:, D:, E:" when normalised, or "c:\,
        /// D:\, /e" raw.
        /// </summary>
        private static string ExtractDiscoveredDrives(IEnumerable<string> logLines, bool normalizeWindowsDrives)
        {
            var rawValue = logLines
                .Select(TryExtractDiscoveredDrivesRawValue)
                .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));

            if (string.IsNullOrWhiteSpace(rawValue))
            {
                return null;
            }

            if (!normalizeWindowsDrives)
            {
                return JoinTargetNames(SplitCandidateList(rawValue));
            }

            return JoinTargetNames(NormalizeWindowsDriveCandidates(SplitCandidateList(rawValue)));
        }

        /// <summary>
        /// Both prefixes are matched ignoring case, and the text after the prefix is returned
        /// trimmed.
        /// </summary>
        private static string TryExtractDiscoveredDrivesRawValue(string logLine)
        {
            if (string.IsNullOrWhiteSpace(logLine))
            {
                return null;
            }

            if (logLine.StartsWith(DiscoveredLocalDrivesPrefix, StringComparison.OrdinalIgnoreCase))
            {
                return logLine.Substring(DiscoveredLocalDrivesPrefix.Length).Trim();
            }

            if (logLine.StartsWith(DiscoveredLocalDrivesAlternatePrefix, StringComparison.OrdinalIgnoreCase))
            {
                return logLine.Substring(DiscoveredLocalDrivesAlternatePrefix.Length).Trim();
            }

            return null;
        }

        private static string ExtractVmwareTargetSummary(string logLine)
        {
            var match = VmwareTargetRegex.Match(logLine ?? string.Empty);
            return match.Success ? match.Value.Trim() : null;
        }

        /// <summary>
        /// Tries the normalised drive list, then the raw list, then drive paths in any line.
        /// Example: "Discovered local drives: /, /data" normalises to nothing, since neither is a
        /// drive letter, so the raw "/, /data" is returned.
        /// </summary>
        private static string ExtractDriveTargetFallback(IEnumerable<string> logLines)
        {
            var discoveredTarget = ExtractDiscoveredDrives(logLines, normalizeWindowsDrives: true);
            if (!string.IsNullOrWhiteSpace(discoveredTarget))
            {
                return discoveredTarget;
            }

            discoveredTarget = ExtractDiscoveredDrives(logLines, normalizeWindowsDrives: false);
            if (!string.IsNullOrWhiteSpace(discoveredTarget))
            {
                return discoveredTarget;
            }

            return ExtractWindowsDriveFallback(logLines);
        }

        /// <summary>
        /// Scans each line for "X:\" paths first, then for "/X/" roots, adding each drive once in
        /// order of first appearance. Example: "copy d:\db and /C/tmp" gives "D:, C:".
        /// </summary>
        private static string ExtractWindowsDriveFallback(IEnumerable<string> logLines)
        {
            var discoveredCandidates = new List<string>();
            foreach (var logLine in logLines)
            {
                foreach (Match match in WindowsDrivePathRegex.Matches(logLine ?? string.Empty))
                {
                    AddDistinct(discoveredCandidates, NormalizeWindowsDrive(match.Groups[1].Value));
                }

                foreach (Match match in WindowsRootPathRegex.Matches(logLine ?? string.Empty))
                {
                    AddDistinct(discoveredCandidates, NormalizeWindowsDrive(match.Groups[1].Value));
                }
            }

            return discoveredCandidates.Any() ? string.Join(", ", discoveredCandidates) : null;
        }

        /// <summary>
        /// Returns the object's name only if it is a kDatabase object of the given environment,
        /// else null.
        /// </summary>
        private static string GetDatabaseObjectName(JToken runObject, string environment)
        {
            if (runObject == null)
            {
                return null;
            }

            var objectEnvironment = runObject["object"]?["environment"]?.Value<string>();
            var objectType = runObject["object"]?["objectType"]?.Value<string>();
            if (!string.Equals(objectEnvironment, environment, StringComparison.OrdinalIgnoreCase)
                || !string.Equals(objectType, ObjectTypeDatabase, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return runObject["object"]?["name"]?.Value<string>();
        }

        // A SQL backup target is taken from "Initialized db <host>/<db>" log lines.
        // The host is redundant with the Client Name, so only the database is returned.
        private static List<string> ExtractSqlInitializedDatabases(IEnumerable<string> logLines)
        {
            // Databases are kept in order of first appearance without repeats. The name runs up to
            // whitespace, a comma or a semicolon, so "Initialized db h1/Sales, ok" gives "Sales".
            var databases = new List<string>();

            foreach (var logLine in logLines ?? Enumerable.Empty<string>())
            {
                var match = SqlInitializedDbRegex.Match(logLine ?? string.Empty);
                if (match.Success)
                {
                    var databaseValue = match.Groups["db"].Value?.Trim();
                    if (!string.IsNullOrWhiteSpace(databaseValue))
                    {
                        AddDistinct(databases, databaseValue);
                    }
                }
            }

            return databases;
        }

        /// <summary>
        /// Applies the same collection to Oracle lines matched by OracleSuccessfulDbRegex, giving
        /// distinct db names in order of appearance.
        /// </summary>
        private static List<string> ExtractOracleSuccessfulDatabases(IEnumerable<string> logLines)
        {
            var databases = new List<string>();

            foreach (var logLine in logLines ?? Enumerable.Empty<string>())
            {
                var match = OracleSuccessfulDbRegex.Match(logLine ?? string.Empty);
                if (match.Success)
                {
                    var databaseValue = match.Groups["db"].Value?.Trim();
                    if (!string.IsNullOrWhiteSpace(databaseValue))
                    {
                        AddDistinct(databases, databaseValue);
                    }
                }
            }

            return databases;
        }

        /// <summary>
        /// Splits on commas, trims the pieces and drops empty ones; null input gives an empty
        /// sequence.
        /// </summary>
        private static IEnumerable<string> SplitCandidateList(string rawValue)
        {
            return (rawValue ?? string.Empty)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(value => value.Trim())
                .Where(value => !string.IsNullOrWhiteSpace(value));
        }

        private static IEnumerable<string> NormalizeWindowsDriveCandidates(IEnumerable<string> candidates)
        {
            foreach (var candidate in candidates ?? Enumerable.Empty<string>())
            {
                var normalizedDrive = NormalizeWindowsDrive(candidate);
                if (!string.IsNullOrWhiteSpace(normalizedDrive))
                {
                    yield return normalizedDrive;
                }
            }
        }

        /// <summary>
        /// Reduces a candidate to "X:" or null. Examples: "c:\" and "C:" give "C:", and "/e" gives
        /// "E:". "/" and "data" give null, since after trimming they are neither a lone letter nor
        /// a letter followed by a colon.
        /// </summary>
        private static string NormalizeWindowsDrive(string candidate)
        {
            if (string.IsNullOrWhiteSpace(candidate))
            {
                return null;
            }

            // Trailing slashes are removed first, so "/e/" reduces to "e" and "e:\" to "e:".
            var normalized = candidate.Trim().TrimEnd('\\', '/');
            if (normalized.StartsWith("/", StringComparison.Ordinal))
            {
                normalized = normalized.Substring(1);
            }

            if (normalized.Length == 1 && char.IsLetter(normalized[0]))
            {
                return $"{char.ToUpperInvariant(normalized[0])}:";
            }

            if (normalized.Length >= 2 && char.IsLetter(normalized[0]) && normalized[1] == ':')
            {
                return $"{char.ToUpperInvariant(normalized[0])}:";
            }

            return null;
        }

        /// <summary>
        /// Trims each value and keeps the first spelling of repeats that differ only in case.
        /// Returns null when nothing is left, which the callers treat as a signal to try their next
        /// source.
        /// </summary>
        private static string JoinTargetNames(IEnumerable<string> values)
        {
            var distinctValues = new List<string>();
            foreach (var value in values ?? Enumerable.Empty<string>())
            {
                AddDistinct(distinctValues, value?.Trim());
            }

            return distinctValues.Any() ? string.Join(", ", distinctValues) : null;
        }

        /// <summary>
        /// A blank value is never usable. For environments other than kOracle any non-blank value
        /// is; for kOracle the generic words Database, Databases and Database(s) are rejected,
        /// ignoring case after trimming.
        /// </summary>
        private static bool IsUsableTargetName(string value, string environment)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            if (!string.Equals(environment, EnvironmentkOracle, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            var normalized = value.Trim();
            return !string.Equals(normalized, "Database", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(normalized, "Databases", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(normalized, "Database(s)", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Example: "run/7/task_12" gives "run/7". Without "/task_", or with it at index 0, the
        /// result is null and no progress is fetched.
        /// </summary>
        private static string GetRunTaskPath(string progressTaskId)
        {
            if (string.IsNullOrWhiteSpace(progressTaskId))
            {
                return null;
            }

            var taskIndex = progressTaskId.IndexOf("/task_", StringComparison.OrdinalIgnoreCase);
            if (taskIndex <= 0)
            {
                return null;
            }

            return progressTaskId.Substring(0, taskIndex);
        }

        /// <summary>
        /// Joins the source id and the lowercased host part of the name; for example id 17 and
        /// "Host01.lab" give "17:host01". The JToken overload must produce the same form so that
        /// per-object data can be found from a SourceBackupStatus.
        /// </summary>
        private static string GetSourceLookupKey(BackupSource source)
        {
            if (source == null)
            {
                return null;
            }

            return $"{source.Id}:{NormalizeLookupValue(source.Name)}";
        }

        /// <summary>
        /// A missing id becomes 0 and a missing name an empty part, so this key is never empty:
        /// "0:" at worst.
        /// </summary>
        private static string GetSourceLookupKey(JToken runObject)
        {
            var objectId = runObject["object"]?["id"]?.Value<long>() ?? 0;
            var objectName = runObject["object"]?["name"]?.Value<string>();
            return $"{objectId}:{NormalizeLookupValue(objectName)}";
        }

        private static string NormalizeLookupValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }

            var normalizedHostName = NormalizeHostName(value)?.Trim();
            if (!string.IsNullOrWhiteSpace(normalizedHostName))
            {
                return normalizedHostName.ToLowerInvariant();
            }

            return value.Trim().ToLowerInvariant();
        }

        /// <summary>
        /// Returns the trimmed text before the first dot. A value with no dot, or one starting with
        /// a dot, is returned whole, and a blank value gives null.
        /// </summary>
        private static string NormalizeHostName(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            var trimmed = value.Trim();
            var firstDotIndex = trimmed.IndexOf('.');
            if (firstDotIndex <= 0)
            {
                return trimmed;
            }

            return trimmed.Substring(0, firstDotIndex);
        }

        /// <summary>
        /// Collects message entries from anywhere in a JSON tree, in document order, dropping
        /// repeats ignoring case within one call.
        /// </summary>
        private static List<ProtectionRunLogEntry> ExtractLogEntries(JToken token)
        {
            var logEntries = new List<ProtectionRunLogEntry>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            CollectLogEntries(token, logEntries, seen, captureStrings: false);
            return logEntries;
        }

        /// <summary>
        /// Walks the tree recursively. An object with a string "message" adds that text with its
        /// occuredAtUsecs time, or 0. Inside a property named like a log field (message, logs, text
        /// and so on), every string leaf becomes a line with no time. Example:
        /// {"eventLogs":[{"message":"A","occuredAtUsecs":5000}]} adds "A" at 5000 once; the later
        /// visit to the inner string is dropped by the seen set.
        /// </summary>
        private static void CollectLogEntries(JToken token, List<ProtectionRunLogEntry> results, HashSet<string> seen, bool captureStrings)
        {
            if (token == null)
            {
                return;
            }

            if (token.Type == JTokenType.Object)
            {
                var messageToken = token["message"];
                if (messageToken != null && messageToken.Type == JTokenType.String)
                {
                    AddDistinct(results, seen, new ProtectionRunLogEntry(messageToken.Value<string>(), token["occuredAtUsecs"]?.Value<long>() ?? 0));
                }
            }

            if (captureStrings && token.Type == JTokenType.String)
            {
                AddDistinct(results, seen, new ProtectionRunLogEntry(token.Value<string>()));
                return;
            }

            if (token.Type == JTokenType.Object)
            {
                foreach (var property in token.Children<JProperty>())
                {
                    // The capture flag only turns on on the way down, never off, so every string
                    // below a log property is captured.
                    CollectLogEntries(property.Value, results, seen, captureStrings || IsLogProperty(property.Name));
                }

                return;
            }

            if (token.Type == JTokenType.Array)
            {
                foreach (var child in token.Children())
                {
                    CollectLogEntries(child, results, seen, captureStrings);
                }
            }
        }

        private static bool IsLogProperty(string propertyName)
        {
            return propertyName.Equals("message", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("messages", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("text", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("eventLogs", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("logs", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("log", StringComparison.OrdinalIgnoreCase)
                || propertyName.Equals("content", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Ignores blank candidates; the linear case-insensitive search keeps the first spelling.
        /// </summary>
        private static void AddDistinct(List<string> values, string candidate)
        {
            if (string.IsNullOrWhiteSpace(candidate))
            {
                return;
            }

            if (!values.Contains(candidate, StringComparer.OrdinalIgnoreCase))
            {
                values.Add(candidate);
            }
        }

        /// <summary>
        /// Set-based variant used while walking JSON; the seen set created in ExtractLogEntries
        /// ignores case, matching the list-based overload.
        /// </summary>
        private static void AddDistinct(List<ProtectionRunLogEntry> values, HashSet<string> seen, ProtectionRunLogEntry candidate)
        {
            if (candidate == null || string.IsNullOrWhiteSpace(candidate.Message) || ShouldIgnoreLogMessage(candidate.Message))
            {
                return;
            }

            if (seen.Add(candidate.Message))
            {
                values.Add(candidate);
            }
        }

        /// <summary>
        /// Linear variant used for context lists; the first entry wins and keeps its timestamp.
        /// </summary>
        private static void AddDistinct(List<ProtectionRunLogEntry> values, ProtectionRunLogEntry candidate)
        {
            if (candidate == null || string.IsNullOrWhiteSpace(candidate.Message) || ShouldIgnoreLogMessage(candidate.Message))
            {
                return;
            }

            if (!values.Any(value => string.Equals(value.Message, candidate.Message, StringComparison.OrdinalIgnoreCase)))
            {
                values.Add(candidate);
            }
        }

        /// <summary>
        /// Lines starting with "Unable to fetch logs:" are dropped wherever log entries are added.
        /// </summary>
        private static bool ShouldIgnoreLogMessage(string message)
        {
            return !string.IsNullOrWhiteSpace(message)
                && message.StartsWith(UnableToFetchLogsPrefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fills in-progress restore fields: start, queued and group times all come from the task
        /// start, with durations set only when the end is not before the start. The level is
        /// Restore and both counts are -1.
        /// </summary>
        private void PopulateInProgressRestoreJobProps(InProgressBackupJob backupJob, RestoreTask restoreTask)
        {
            backupJob.Key = restoreTask.Id.ToString();
            backupJob.Description = backupJob.Comment = restoreTask.Name;
            backupJob.StartDateTime = restoreTask.StartTimeUsecs / UsecsInMsec;
            if (restoreTask.EndTimeUsecs >= restoreTask.StartTimeUsecs)
            {
                backupJob.BackupDurationSeconds = (restoreTask.EndTimeUsecs - restoreTask.StartTimeUsecs) / UsecsInMsec;
            }

            backupJob.GroupDateTime = restoreTask.StartTimeUsecs / UsecsInMsec;
            if (restoreTask.EndTimeUsecs >= restoreTask.StartTimeUsecs)
            {
                backupJob.GroupDuration = (restoreTask.EndTimeUsecs - restoreTask.StartTimeUsecs) / UsecsInMsec;
            }

            backupJob.QueuedDateTime = restoreTask.StartTimeUsecs / UsecsInMsec;
            backupJob.QueuedDurationSeconds = 0;

            Level level = LevelDict[RestoreLevel];
            backupJob.LevelCode = level.LevelCode;
            backupJob.ProprietaryLevel = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
            backupJob.ByteCount = -1;
            backupJob.FileCount = -1;
        }

        /// <summary>
        /// Every job of a run shares its group date, duration and name, taken from the backup run
        /// stats and the job name, which keeps the jobs grouped together.
        /// </summary>
        private static void PopulateBackupJobGroupInfo(BackupJob backupJob, ProtectionRun protectionRun)
        {
            backupJob.GroupDate = protectionRun.BackupRun.Stats.StartTimeUsecs / UsecsInMsec;
            if (protectionRun.BackupRun.Stats.EndTimeUsecs >= protectionRun.BackupRun.Stats.StartTimeUsecs)
            {
                backupJob.GroupDuration = (protectionRun.BackupRun.Stats.EndTimeUsecs - protectionRun.BackupRun.Stats.StartTimeUsecs) / UsecsInMsec;
            }

            backupJob.GroupName = protectionRun.JobName;
            backupJob.GroupSession = protectionRun.JobName;
        }

        /// <summary>
        /// The in-progress version sets only the group time and duration.
        /// </summary>
        private static void PopulateInProgressBackupJobGroupInfo(InProgressBackupJob backupJob, ProtectionRun protectionRun)
        {
            backupJob.GroupDateTime = protectionRun.BackupRun.Stats.StartTimeUsecs / UsecsInMsec;
            if (protectionRun.BackupRun.Stats.EndTimeUsecs >= protectionRun.BackupRun.Stats.StartTimeUsecs)
            {
                backupJob.GroupDuration = (protectionRun.BackupRun.Stats.EndTimeUsecs - protectionRun.BackupRun.Stats.StartTimeUsecs) / UsecsInMsec;
            }
        }

        /// <summary>
        /// Case-insensitive check for kSuccess, used to decide whether a copy gets the success
        /// event.
        /// </summary>
        private static bool IsProtectionRunSuccessful(string runStatus)
        {
            return runStatus.Equals("kSuccess", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Exact, case-sensitive match on the four terminal statuses, unlike the case-insensitive
        /// checks elsewhere; "kRunning" or "kAccepted" do not count as complete.
        /// </summary>
        private bool IsProtectionRunCompleted(string runStatus)
        {
            return runStatus == "kCanceled" || runStatus == "kFailure" || runStatus == "kWarning" || runStatus == "kSuccess";
        }

        /// <summary>
        /// Only "kFinished", case-sensitive, counts; other restore tasks are left to
        /// GetInProgressRestoreJobs.
        /// </summary>
        private bool IsRestoreTaskCompleted(string taskStatus)
        {
            return taskStatus == "kFinished";
        }

        /// <summary>
        /// Builds one event from a text and a time. A given code is looked up first; if it is
        /// absent or unmatched, the text is matched against the patterns in table order. A match
        /// supplies the set and a bracketed code: code "13" gives "[13]" and BACKUP_GROUP_ERROR.
        /// Without a match defaultErrorSet applies, and ErrorCount is 1 for any non-zero set.
        /// </summary>
        private static BackupEvent CreateJobEventFromErrorMessage(string errorCode, string errorMessage, long messageTime, long defaultErrorSet)
        {
            BackupEvent backupEvent = new BackupEvent();

            backupEvent.MessageText = errorMessage;
            backupEvent.EventDate = messageTime;

            EventMessage pem = null;
            if (!String.IsNullOrEmpty(errorCode))
            {
                pem = FindErrorByCode(errorCode);
            }
            if (pem == null)
            {
                pem = FindErrorByText(errorMessage);
            }
            if (pem != null)
            {
                if (!String.IsNullOrEmpty(pem.ErrorCode))
                {
                    backupEvent.ProprietaryErrorCode = "[" + pem.ErrorCode + "]";
                }
                backupEvent.ErrorSet = pem.ErrorSet;
            }
            else
            {
                backupEvent.ErrorSet = defaultErrorSet;
            }

            if (backupEvent.ErrorSet != 0)
            {
                backupEvent.ErrorCount = 1;
            }

            return backupEvent;
        }

        /// <summary>
        /// Exact code match ignoring case; entries without a code never match a non-empty code.
        /// </summary>
        private static EventMessage FindErrorByCode(string code)
        {
            return ProprietaryEventMessages.FirstOrDefault(pem => String.Equals(code, pem.ErrorCode, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Returns the first entry whose pattern matches anywhere in the text, ignoring case.
        /// Patterns are regexes, so table order decides overlaps: "...in the current state of the
        /// host." already matches the earlier "...in the current state." entry, whose final dot
        /// matches any character.
        /// </summary>
        private static EventMessage FindErrorByText(string text)
        {
            foreach (EventMessage pem in ProprietaryEventMessages)
            {
                if (!String.IsNullOrEmpty(pem.ErrorSearchText) && Regex.IsMatch(text, pem.ErrorSearchText, RegexOptions.IgnoreCase))
                {
                    return pem;
                }
            }

            return null;
        }
    }
}
