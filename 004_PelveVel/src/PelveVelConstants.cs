using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace PelveVel
{
    public static class PelveVelConstants
    {
        public const string HostName = "Host Name";
        public const string StoragePolicyTag = "Storage Policy";
        public const string PlanPolicyTag = "Plan";
        public const string AutomaticSchedule = "Automatic";
        public const string ClientsTag = "Clients";
        public const string TargetsTag = "Targets";
        /// <summary>
        /// The value is in milliseconds: 1000 means one second.
        /// </summary>
        public const int failureMessageOffsetMs = 1000;
        /// <summary>
        /// These are label strings. Keep the trailing colon, since other text is written straight
        /// after it.
        /// </summary>
        public const string JobStatusMessage = "Job Status from Pelvevel:";
        public const string JobFailedReason = "Job Failed reason:";
        public const string Unavailable = "Unavailable";
        public const string Unknown = "Unknown";
        public const string WindowsFileSystem = "Windows File System";
        public const string TransactionLog = "Transaction Log";
        public const string LogSchedulePolicy = "Log schedule policy";
        public const string SchedulePolicy = "Schedule policy";

        public const string Full = "Full";
        public const string SyntheticFull = "Synthetic Full";
        public const string Differential = "Differential";
        public const string Incremental = "Incremental";
        /// <summary>
        /// This value is also listed in DataBaseJobs. Change both places together, or job types
        /// compared by name against either one will stop matching.
        /// </summary>
        public const string VirtualServer = "Virtual Server";
        public const string ActivePhysicalNode = "Active Physical Node";
        public const string tagPelvevel_Group = "Pelvevel_Group";


        /// <summary>
        /// These are matched against job type names as exact strings with case, because
        /// List.Contains uses the default string comparer. A name that differs only in case or
        /// spacing will not match.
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
        /// Keys are the product's numeric error codes kept as strings, so a lookup must pass the
        /// code as text with no padding, sign or spaces. A code that is not listed here gets no
        /// category from this table.
        /// </summary>
        public static readonly Dictionary<string, ErrorSet> errorMappings = new Dictionary<string, ErrorSet>()
        {
            { "50331657", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "100663308", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "100663312", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "100663316", ErrorSet.BACKUP_UNSUCCESSFUL_SOME_DATABASES_DID_NOT_COMPLETE_THE_BACKUP },
            { "100663348", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "100663350", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "100663360", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "100663373", ErrorSet.BACKUP_UNSUCCESSFUL_SOME_DATABASES_DID_NOT_COMPLETE_THE_BACKUP },
            { "100663378", ErrorSet.BACKUP_UNSUCCESSFUL_SOME_DATABASES_DID_NOT_COMPLETE_THE_BACKUP },
            { "100663379", ErrorSet.BACKUP_UNSUCCESSFUL_SOME_DATABASES_DID_NOT_COMPLETE_THE_BACKUP },
            { "117440518", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "117440610", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "117440624", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "167772168", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "167772181", ErrorSet.IS_STILL_ALIVE_CALL_FAILED_STREAM_ERROR },
            { "218103837", ErrorSet.BACKUP_COMMAND_FAILED_WITH_AN_ERROR },
            { "218103838", ErrorSet.BACKUP_COMMAND_FAILED_WITH_AN_ERROR },
            { "218103893", ErrorSet.BACKUP_COMMAND_FAILED_WITH_AN_ERROR },
            { "218103894", ErrorSet.BACKUP_COMMAND_FAILED_WITH_AN_ERROR },
            { "218103935", ErrorSet.ACTUAL_BACKUP_SIZE_IS_DIFFERENT_FROM_THE_ESTIMATED_SIZE },
            { "218104053", ErrorSet.UNKNOWN },
            { "234881039", ErrorSet.VIRTUAL_SERVER_CRITICAL },
            { "234881045", ErrorSet.VIRTUAL_SERVER_CRITICAL },
            { "234881088", ErrorSet.VIRTUAL_SERVER_CRITICAL },
            { "234881115", ErrorSet.VIRTUAL_SERVER_CRITICAL },
            { "234881145", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "234881224", ErrorSet.VIRTUAL_SERVER_CRITICAL },
            { "234881225", ErrorSet.VIRTUAL_SERVER_CRITICAL },
            { "285212674", ErrorSet.VIRTUAL_SERVER_CRITICAL },
            { "285212682", ErrorSet.VIRTUAL_SERVER_CRITICAL },
            { "318767268", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318767272", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318767311", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318767620", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318767686", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318767687", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318767690", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318767861", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318767965", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "318768048", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "318768052", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "318768056", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "318768057", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "318768059", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "318768098", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "318768135", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318768145", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "318768166", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "318768185", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "318768196", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "318768197", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "318768204", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "318768236", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318768263", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318768357", ErrorSet.CANNOT_MAP_SPECIFIC_SA_CREDENTIAL_ID_TO_EXISTING_BROWSER_THREAD },
            { "318768601", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "318768602", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "318768605", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "318768701", ErrorSet.BACKUP_FAILURE_SQL_SERVER_BACKUP_ATTEMPT_COMPLETED_WITH },
            { "318768953", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "318768990", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "385876026", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "385876033", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "385876038", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "385876041", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "385876058", ErrorSet.ACTUAL_BACKUP_SIZE_IS_DIFFERENT_FROM_THE_ESTIMATED_SIZE },
            { "402653199", ErrorSet.FAILED_TO_BRING_DATABASE_ONLINE_AFTER_BACKUP },
            { "402653226", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "402653234", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "469762118", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "469762171", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "469762291", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "469762360", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "536870946", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "536870947", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "536871003", ErrorSet.ACTUAL_BACKUP_SIZE_IS_DIFFERENT_FROM_THE_ESTIMATED_SIZE },
            { "536871046", ErrorSet.ACTUAL_BACKUP_SIZE_IS_DIFFERENT_FROM_THE_ESTIMATED_SIZE },
            { "536871166", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "536871172", ErrorSet.METHOD_CALL_RETURN_THREAD_TIMED_OUT },
            { "587203252", ErrorSet.CREATING_SNAPSHOT_DATABASE_ERROR },
            { "671088679", ErrorSet.FIREWALL_IS_BLOCKING_TCP_CONNECTION_TO_THE_CLIENT },
            { "671088695", ErrorSet.UNKNOWN },
            { "671088704", ErrorSet.ACTUAL_BACKUP_SIZE_IS_DIFFERENT_FROM_THE_ESTIMATED_SIZE },
            { "1207959566", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "1207959609", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "1207959658", ErrorSet.BACKUP_COMMAND_FAILED_WITH_AN_ERROR },
            { "1241514301", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "1241514332", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "1241514336", ErrorSet.GENERIC_CVD_NETWORK_SEND_ERROR },
            { "1241514575", ErrorSet.NETWORK_ADDRESS_NOT_FOUND },
            { "1342177299", ErrorSet.CLIENT_DEVICE_IS_NOT_MOUNTED },
            { "1375731839", ErrorSet.SNAPSHOT_CREATE_FAILURE },
            { "1375731840", ErrorSet.SNAPSHOT_CREATE_FAILURE },
            { "1375731841", ErrorSet.SNAPSHOT_CREATE_FAILURE },
            { "1375731859", ErrorSet.A_BACKUP_COPY_OPERATION_FAILED_BECAUSE_THE_SOURCE },
            { "1526726675", ErrorSet.CONNECTION_TO_CLIENT_FAILED },
            { "1526726682", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "1526726686", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "1526726706", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "1526726707", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "1526726711", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "1526726777", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "1526726802", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "1526726809", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "1526726918", ErrorSet.METHOD_CALL_TIMEOUT_NEGOTIATING_VERSION_WITH_FREETDS },
            { "1526726660", ErrorSet.REMOTE_VIRTUAL_PROCESSING_IS_ENABLED },
        };

        /// <summary>
        /// Each member carries its display text in a StringValue attribute. Renaming a member
        /// leaves the text unchanged, but changing the text changes what callers read.
        /// </summary>
        public enum DatabaseSouceType
        {
            [StringValue("SQL Server")]
            SQLServer,
            [StringValue("REST API")]
            RestApi
        };
    }
}
