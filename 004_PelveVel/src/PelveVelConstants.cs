/*
 * Gathers the fixed strings, lists and lookup tables the program matches against: tag and label
 * texts, backup level names, job type names counted as databases, a map from numeric error codes
 * to ErrorSet categories, and an enum of source types carrying display strings. Every member is
 * static, so all of it is shared across the process. Nothing here computes anything; a changed
 * value matters only through the code that reads it.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace PelveVel
{
    public static class PelveVelConstants
    {
        /// <summary>
        /// Public const strings are copied into each assembly that uses them when that assembly is
        /// compiled, so changing a value here takes effect elsewhere only after those assemblies
        /// are rebuilt.
        /// </summary>
        public const string HostName = "Host Name";
        public const string StoragePolicyTag = "Storage Policy";
        public const string PlanPolicyTag = "Plan";
        public const string AutomaticSchedule = "Automatic";
        public const string ClientsTag = "Clients";
        public const string TargetsTag = "Targets";
        /// <summary>
        /// A duration in milliseconds, so 1000 is one second.
        /// </summary>
        public const int failureMessageOffsetMs = 1000;
        /// <summary>
        /// Both of these labels end with a colon and have no trailing space.
        /// </summary>
        public const string JobStatusMessage = "Job Status from Pelvevel:";
        public const string JobFailedReason = "Job Failed reason:";
        public const string Unavailable = "Unavailable";
        public const string Unknown = "Unknown";
        public const string WindowsFileSystem = "Windows File System";
        public const string TransactionLog = "Transaction Log";
        public const string LogSchedulePolicy = "Log schedule policy";
        public const string SchedulePolicy = "Schedule policy";

        /// <summary>
        /// Backup level names. String equality with == is ordinal and case-sensitive, so a value
        /// such as "synthetic full" would not match SyntheticFull, and the inner space must also be
        /// exact.
        /// </summary>
        public const string Full = "Full";
        public const string SyntheticFull = "Synthetic Full";
        public const string Differential = "Differential";
        public const string Incremental = "Incremental";
        public const string VirtualServer = "Virtual Server";
        public const string ActivePhysicalNode = "Active Physical Node";
        public const string tagPelvevel_Group = "Pelvevel_Group";


        /// <summary>
        /// Job type names treated as databases. readonly fixes only the reference; the list itself
        /// stays mutable and is shared by every caller, so an Add anywhere changes it for all.
        /// Contains on it is exact and case-sensitive, and "Virtual Server" here is the same text
        /// as VirtualServer above.
        /// </summary>
        public static readonly List<string> DataBaseJobs = new List<string>
        {
            "SQL Server",
            "Virtual Server",
            "Oracle",
            "Big Data Apps",
            "Exchange Database"
        };

        /// <summary>
        /// Maps error codes, stored as decimal strings, to an ErrorSet category, so a numeric code
        /// must be turned into its string form before lookup. The indexer throws
        /// KeyNotFoundException for an unlisted code, while TryGetValue returns false and leaves
        /// the fallback to the caller. Each key appears once; the collection initializer calls Add,
        /// so a repeated key would throw during type initialization and make the whole class
        /// unusable. Entry order has no effect on lookup, so the last entry can sit out of numeric
        /// order. Many codes share one category.
        /// </summary>
        public static readonly Dictionary<string, ErrorSet> errorMappings = new Dictionary<string, ErrorSet>()
        {
            { "50331657", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "100663308", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "100663312", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "100663316", ErrorSet.BACKUP_GROUP_ERROR },
            { "100663348", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "100663350", ErrorSet.BACKUP_NETWORK_ERROR },
            { "100663360", ErrorSet.BACKUP_NETWORK_ERROR },
            { "100663373", ErrorSet.BACKUP_GROUP_ERROR },
            { "100663378", ErrorSet.BACKUP_GROUP_ERROR },
            { "100663379", ErrorSet.BACKUP_GROUP_ERROR },
            { "117440518", ErrorSet.BACKUP_NETWORK_ERROR },
            { "117440610", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "117440624", ErrorSet.BACKUP_NETWORK_ERROR },
            { "167772168", ErrorSet.BACKUP_NETWORK_ERROR },
            { "167772181", ErrorSet.BACKUP_NETWORK_ERROR },
            { "218103837", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "218103838", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "218103893", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "218103894", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "218103935", ErrorSet.BACKUP_FILE_VERIFY_ERROR },
            { "218104053", ErrorSet.BACKUP_UNKNOWN_ERROR },
            { "234881039", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "234881045", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "234881088", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "234881115", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "234881145", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "234881224", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "234881225", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "285212674", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "285212682", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "318767268", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318767272", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318767311", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318767620", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318767686", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318767687", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318767690", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318767861", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318767965", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768048", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768052", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768056", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768057", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768059", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768098", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768135", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318768145", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768166", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768185", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768196", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768197", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768204", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768236", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318768263", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318768357", ErrorSet.BACKUP_FILE_PERMISSION_ERROR },
            { "318768601", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768602", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768605", ErrorSet.BACKUP_NETWORK_ERROR },
            { "318768701", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "318768953", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "318768990", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "385876026", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "385876033", ErrorSet.BACKUP_NETWORK_ERROR },
            { "385876038", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "385876041", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "385876058", ErrorSet.BACKUP_FILE_VERIFY_ERROR },
            { "402653199", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "402653226", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "402653234", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "469762118", ErrorSet.BACKUP_NETWORK_ERROR },
            { "469762171", ErrorSet.BACKUP_NETWORK_ERROR },
            { "469762291", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "469762360", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "536870946", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "536870947", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "536871003", ErrorSet.BACKUP_FILE_VERIFY_ERROR },
            { "536871046", ErrorSet.BACKUP_FILE_VERIFY_ERROR },
            { "536871166", ErrorSet.BACKUP_NETWORK_ERROR },
            { "536871172", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "587203252", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "671088679", ErrorSet.BACKUP_NETWORK_ERROR },
            { "671088695", ErrorSet.BACKUP_UNKNOWN_ERROR },
            { "671088704", ErrorSet.BACKUP_FILE_VERIFY_ERROR },
            { "1207959566", ErrorSet.BACKUP_NETWORK_ERROR },
            { "1207959609", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "1207959658", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "1241514301", ErrorSet.BACKUP_NETWORK_ERROR },
            { "1241514332", ErrorSet.BACKUP_NETWORK_ERROR },
            { "1241514336", ErrorSet.BACKUP_NETWORK_ERROR },
            { "1241514575", ErrorSet.BACKUP_NETWORK_ERROR },
            { "1342177299", ErrorSet.BACKUP_CONFIGURATION_ERROR },
            { "1375731839", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "1375731840", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "1375731841", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "1375731859", ErrorSet.BACKUP_SOFTWARE_ERROR },
            { "1526726675", ErrorSet.BACKUP_NETWORK_ERROR },
            { "1526726682", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "1526726686", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "1526726706", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "1526726707", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "1526726711", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "1526726777", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "1526726802", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "1526726809", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "1526726918", ErrorSet.BACKUP_TIMEOUT_ERROR },
            { "1526726660", ErrorSet.BACKUP_CONFIGURATION_ERROR },
        };

        /// <summary>
        /// Source kinds, each tagged with a display string through StringValue. The underlying
        /// values are 0 and 1 in declaration order, so a member inserted before RestApi would shift
        /// its number. ToString returns the member name, "SQLServer" rather than "SQL Server", so
        /// matching against display text has to read the attribute.
        /// </summary>
        public enum DatabaseSouceType
        {
            /// <summary>
            /// The attribute text, not the member name, is the form that contains a space.
            /// </summary>
            [StringValue("SQL Server")]
            SQLServer,
            [StringValue("REST API")]
            RestApi
        };
    }
}
