/*
 * Holds the fixed strings, numbers and lookup tables for talking to a DSM web API and for turning
 * its replies into backup types, levels and error messages. Request pieces are scheme, port, path,
 * parameter names, method names and API names, with APIVersions giving the version for each API
 * name. Reply handling uses resultOK for status strings, SynoErrorCodes and SynoMappingErrorCodes
 * for numeric codes, and the chain BackupTypeMap then BackupLevelNameMap for backup kinds. Every
 * member is const or static, so there is one copy per process; the static tables are filled the
 * first time the class's static fields are touched, and the dictionaries stay writable, so a
 * change made through one caller is seen by all.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System.Collections.Generic;

namespace SynoHyperBackup.Helpers
{
    /// <summary>
    /// Only holds values and has no instance state. The const fields are copied into the code that
    /// uses them when that code is compiled. The static readonly tables are filled in declaration
    /// order by the type initializer. If any table initializer throws, for example on a duplicate
    /// key, the first read of any static field fails with TypeInitializationException, and every
    /// later read fails the same way.
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// Stored as strings rather than ints, so a port can be concatenated straight into a URL
        /// with no conversion or formatting step.
        /// </summary>
        public const string DefaultPortHttp = "5000";
        public const string DefaultPortHttps = "5001";
        public const string HttpNoUseSSL = "http://";
        public const string HttpUseSSL = "https://";
        /// <summary>
        /// The value is in seconds, so 330 is 5 minutes 30 seconds. If each of the
        /// DefaultRetryCount attempts waited the full interval, the waits would add up to 5 × 330 =
        /// 1650 seconds, or 27.5 minutes.
        /// </summary>
        public const int DefaultRetrySec = 330;
        public const int DefaultRetryCount = 5;
        /// <summary>
        /// The value is a lowercase three-letter string. Keep it as a single constant so every
        /// place that reads or writes this cookie uses the same spelling.
        /// </summary>
        public const string CookieKeyName = "did";
        /// <summary>
        /// Same text as the BackupTypeMap key that maps to SynoBackupType.LUN, so a data type equal
        /// to this constant resolves to LUN through that table. Changing one without the other
        /// splits the two.
        /// </summary>
        public const string LUN_DataType = "lun";
        /// <summary>
        /// A negative sentinel, so it can never be mistaken for a real count of zero or more. The
        /// -1 LevelCode values in BackupLevelNameMap are separate literals with the same number and
        /// do not refer to this field.
        /// </summary>
        public const int UnknownCount = -1;
        /// <summary>
        /// Same text as the CanonicalName of the Unknown entry in BackupLevelNameMap, but written
        /// there as its own literal, so editing one does not change the other.
        /// </summary>
        public const string Unknown = "Unknown";
        /// <summary>
        /// The success and error codes share everything except the last character. A check must
        /// compare the whole string, because a prefix test would match both.
        /// </summary>
        public const string SynoHB_SUCCESSMSGCODE = "BOC_SHB0001";
        public const string SynoHB_ERRORMSGCODE = "BOC_SHB0002";
        /// <summary>
        /// Compared as an exact string. This value differs from LUN_DataType, so the two cannot
        /// stand in for each other.
        /// </summary>
        public const string LocalLUN_Media = "loclunbkp";
        /// <summary>
        /// Splits a path into its first segment and the rest. For "/volume1/backups/data", group 1
        /// is "volume1" and group 2 is "/backups/data". "/volume1" and "/volume1/" do not match,
        /// because group 2 needs a slash followed by at least one more character. A path without a
        /// leading slash never matches, since the pattern is anchored at both ends.
        /// </summary>
        public const string ClientTargetPattern = @"^/([^/]+)(/.+)$";
        /// <summary>
        /// Not anchored, so it finds the version anywhere in a longer text. For "DSM 7.2.1-69057
        /// Update 5", group 1 is "7.2.1-69057". "DSM 7.2-64570" does not match, because three
        /// dot-separated numbers and a dash-number suffix are required.
        /// </summary>
        public const string VersionPattern = @"DSM (\d+\.\d+\.\d+-\d+)";
        /// <summary>
        /// Plain labels. Nothing else in this class looks them up, so editing them changes only the
        /// text they carry.
        /// </summary>
        public const string ClientOS = "DiskStation Manager";
        public const string ClientType = "File Folder";
        public const string ClientTypeNAS = "NAS";
        /// <summary>
        /// WebAPI already starts and ends with a slash, so EntryPathDefault can be appended with no
        /// separator to give "/webapi/entry.cgi". Adding HostDefault in front as well would give a
        /// double slash.
        /// </summary>
        public const string HostDefault = "/";
        public const string WebAPI = "/webapi/";
        public const string EntryPathDefault = "entry.cgi";

        //API Details
        public const string APIPath = "api";
        /// <summary>
        /// Together with APIPath, these are the three parameter names for a call. Code 101 in
        /// SynoErrorCodes is the text for a reply when one of them is absent.
        /// </summary>
        public const string VersionPath = "version";
        public const string MethodPath = "method";
        //Methods
        public const string QueryMethod = "query";
        /// <summary>
        /// Values for the method parameter. Whether an API accepts a given method is up to the
        /// server, and code 103 in SynoErrorCodes is the text for a method that does not exist.
        /// </summary>
        public const string LoginMethod = "login";
        public const string ListMethod = "list";
        public const string LogoutMethod = "logout";
        public const string GetMethod = "get";
        public const string GetInfoMethod = "getinfo";
        public const string StatusMethod = "status";
        /// <summary>
        /// Unlike the other method values, this one contains an underscore. It must be sent exactly
        /// as written.
        /// </summary>
        public const string LoadMethod = "load_task";
        //Query Apis
        public const string QueryFormat = "{0},{1},{2},{3}.";
        //login constants
        public const string LoginAccount = "account";
        /// <summary>
        /// Spelled exactly as it is sent, passwd and not password. Keep it in step with
        /// LoginAccount, since both go into the same login request.
        /// </summary>
        public const string LoginPasswd = "passwd";
        /// <summary>
        /// This request flag and SynoToken below are unrelated spellings with different casing.
        /// Neither can be derived from the other, so both must stay verbatim.
        /// </summary>
        public const string LoginSynoToken = "enable_syno_token";
        public const string SynoToken = "SynoToken";

        /// <summary>
        /// Seven status strings that count as success, including "backingup" and "resuming", so a
        /// task that is still running passes. A test against this array with default string
        /// equality is case-sensitive, so "Done" would not match "done".
        /// </summary>
        public static string[] resultOK = { "done", "backingup", "resuming", "is_modified", "version_deleting", "preparing_version_delete", "success" };
        /// <summary>
        /// Same text as an entry of resultOK, so a status equal to this both counts as OK and marks
        /// a backup in progress. Test this value first wherever the two outcomes must be told
        /// apart.
        /// </summary>
        public const string resultBackingUp = "backingup";
        //Api filters
        public const string TaskIdFilter = "task_id";
        /// <summary>
        /// Casing differs between filters: task_id uses snake case and taskName uses camel case.
        /// Each must be sent exactly as written.
        /// </summary>
        public const string TaskNameFilter = "taskName";
        public const string AddFields = "additional";
        //apinames
        public const string InfoApi = "SYNO.API.Info";
        public const string AuthApi = "SYNO.API.Auth";
        public const string BackupApi = "SYNO.Backup";
        public const string BackupTaskApi = "SYNO.Backup.Task";
        public const string BackupLUNTaskApi = "SYNO.Backup.Lunbackup";
        public const string DSMSystemHealthApi = "SYNO.Core.System.SystemHealth";
        public const string DSMVersionApi = "SYNO.DSM.Info";


        /// <summary>
        /// The default comparer for string keys is ordinal and case-sensitive, so "LUN" or "Data"
        /// are not found. Only the four lowercase keys resolve. "undefined" maps to Unknown
        /// explicitly, but any other unlisted text is simply absent, so the indexer throws and
        /// TryGetValue returns false. Example: "entire_dsm" gives SynoBackupType.Entired_DMS.
        /// </summary>
        public static readonly Dictionary<string, SynoBackupType> BackupTypeMap = new Dictionary<string, SynoBackupType>
        {
            { "data", SynoBackupType.Data },
            { "lun", SynoBackupType.LUN },
            { "entire_dsm", SynoBackupType.Entired_DMS },
            { "undefined", SynoBackupType.Unknown }
        };
        /// <summary>
        /// Keys are written as literals rather than through the API-name constants above, so
        /// renaming a constant without editing the matching key here breaks the lookup. The Auth
        /// API is pinned to version 6, DSM.Info to 2, and the rest to 1. Code 104 in SynoErrorCodes
        /// is the text for a version that does not support a call.
        /// </summary>
        public static readonly Dictionary<string, int> APIVersions = new Dictionary<string, int>
        {
            {"SYNO.API.Info", 1 },
            {"SYNO.API.Auth", 6 },
            {"SYNO.Backup.Task", 1 },
            {"SYNO.Backup.Lunbackup", 1 },
            {"SYNO.Core.System.SystemHealth", 1 },
            {"SYNO.DSM.Info", 2 }
        };
        /// <summary>
        /// General codes sit between 100 and 160, and login codes between 400 and 410. The keys are
        /// not consecutive, so 112, 113 and 121 are absent and a lookup needs a fallback for
        /// unlisted codes. Codes 109, 110, 111, 117 and 118 share one text, so the text cannot be
        /// turned back into a code. Key 116 also exists in SynoMappingErrorCodes with different
        /// wording.
        /// </summary>
        public static readonly Dictionary<int, string> SynoErrorCodes = new Dictionary<int, string>
        {
            { 100, "Unknown error." },
            { 101, "No parameter of API, method or version." },
            { 102, "The requested API does not exist." },
            { 103, "The requested method does not exist." },
            { 104, "The requested version does not support the functionality." },
            { 105, "The logged in session does not have permission." },
            { 106, "Session timeout." },
            { 107, "Session interrupted by duplicated login." },
            { 108, "Failed to upload the file." },
            { 109, "The network connection is unstable or the system is busy." },
            { 110, "The network connection is unstable or the system is busy." },
            { 111, "The network connection is unstable or the system is busy." },
            { 114, "Lost parameters for this API." },
            { 115, "Not allowed to upload a file." },
            { 116, "Not allowed to perform for a demo site." },
            { 117, "The network connection is unstable or the system is busy." },
            { 118, "The network connection is unstable or the system is busy." },
            { 119, "Invalid session." },
            { 120, "Invalid parameter." },
            { 150, "Request source IP does not match the login IP." },
            { 160, "Insufficient application privilege." },
            { 400, "No such account or incorrect password." },
            { 401, "Disabled account." },
            { 402, "Denied permission." },
            { 403, "2-factor authentication code required." },
            { 404, "Failed to authenticate 2-factor authentication code." },
            { 406, "Enforce to authenticate with 2-factor authentication code." },
            { 407, "Blocked IP source." },
            { 408, "Expired password cannot change." },
            { 409, "Expired password." },
            { 410, "Password must be changed." }
        };

        /// <summary>
        /// Maps a numeric code to its message and an ErrorSet category. Each key matches the code
        /// string given as the first constructor argument, for example 4454 to "4454". The entries
        /// are not in numeric order, and order does not matter for lookup. A second entry with an
        /// existing key makes the initializer throw. Key 116 also exists in SynoErrorCodes, so the
        /// table consulted decides the wording. Several entries share text: 4400, 4401 and 4490
        /// have one message and all use BACKUP_NETWORK_ERROR, while 4402 and 4488 share one message
        /// under BACKUP_MEDIA_IO_ERROR. Many busy or in-progress conditions, such as 4409, 4457 and
        /// 4464, are marked BACKUP_NOT_AN_ERROR, but not all of them, since 4401 and 4499 also say
        /// "try again later" yet use other categories.
        /// </summary>
        public static readonly Dictionary<int, EventMessageHelper.SynoHyperBackupProprietaryMessage> SynoMappingErrorCodes
                    = new Dictionary<int, EventMessageHelper.SynoHyperBackupProprietaryMessage>
                    {
                        { 4484, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4484", "MariaDB (MySQL) service is not enabled.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4482, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4482", "Please enter the correct MariaDB (MySQL) password.", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4485, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4485", "Cannot access MariaDB (MySQL) database because the volume where it is located has crashed.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4489, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4489", "Connection failed. Please check your network settings.", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4488, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4488", "You have run out of space. Please expand the volume on your Synology NAS.", ErrorSet.BACKUP_MEDIA_IO_ERROR) },
                        { 4487, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4487", "Another package is being configured, installed, or restored. Please try again later.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4483, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4483", "Before restoring Surveillance settings, please disable Surveillance service first.", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4480, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4480", "This version of the application does not support application backup and restore.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4486, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4486", "No available volume on the Synology NAS for backup or restoration of applications", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4445, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4445", "No privileges for this service. Please contact the destination administrator for assistance.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4444, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4444", "Authentication failed. Please check your authentication credentials.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4409, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4409", "System is currently backing up or restoring. Please try again later.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4495, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4495", "Failed to back up applications", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4494, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4494", "Failed to back up DSM configurations", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4434, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4434", "Unable to connect to the remote server. Please check your network settings.", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4500, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4500", "Action is completed and cannot be canceled.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4404, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4404", "Quota reached. This backup task cannot be performed.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4402, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4402", "You have run out of space. Please expand the volume on your Synology NAS.", ErrorSet.BACKUP_MEDIA_IO_ERROR) },
                        { 4410, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4410", "Insufficient privileges to access this shared folder. Please contact the system administrator for assistance.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4469, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4469", "Local index broken.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4523, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4523", "Amazon discontinued the access to Amazon Drive through Hyper Backup. Please refer to http://sy.to/wqwnu to learn more.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4436, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4436", "The available disk space of this system is insufficient.", ErrorSet.BACKUP_MEDIA_IO_ERROR) },
                        { 4416, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4416", "The account you are using will no longer belong to the administrators group or will be renamed after restoring. Please log in as admin and try again.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4438, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4438", "The Port(s) to restore conflicted with the current system settings", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4435, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4435", "System is now backing up or restoring system configurations. Please try again later.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4439, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4439", "System failed to import the configuration.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4429, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4429", "The selected configuration file is for a newer version of DSM, and is not compatible with this version.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4428, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4428", "Failed to obtain configuration versions.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4437, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4437", "The file was not encoded with specific format!", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4441, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4441", "This IP address has been blocked because it has reached the maximum number of failed login attempts allowed within a specific time period. Please contact the system administrator.", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4514, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4514", "QuickConnect is not supported. Please enter a server name or IP address.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4454, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4454", "Timeout. Please try again.", ErrorSet.BACKUP_TIMEOUT_ERROR) },
                        { 4453, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4453", "Some backup files are missing from the target folder.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 116, new EventMessageHelper.SynoHyperBackupProprietaryMessage("116", "This function is not available in the demo mode.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4496, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4496", "Invalid password", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4479, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4479", "Failed to restore groups because the completion of this restoration task will result in the number of groups exceeding the maximum.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4401, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4401", "Unable to perform this operation, possibly because the network connection is unstable or the system is busy. Please try again later.", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4452, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4452", "This action is not available because the backup task has not started yet.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4506, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4506", "Failed to mount Synology C2 Express Box. Please make sure the address of Synology C2 Express Box is correct.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4477, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4477", "The mount destination must be an empty folder.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4413, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4413", "This bucket name is invalid. A valid bucket name should follow the following rules, depending on the location you selected.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4520, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4520", "Some data in the backup destination were copied or moved without data checksum. Please run an integrity check for the task first.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4406, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4406", "Only the owner of this backup task is allowed to perform backup.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4503, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4503", "No active subscription found. Please check your subscriptions.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4476, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4476", "There are no versions available to restore.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4440, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4440", "No response from the destination server. Please check your network status and try again later.", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4513, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4513", "Unable to access the backup data. Go to the AWS Management console to check if the data has been moved to another destination (e.g. Amazon Glacier), or different tiers by Intelligent-Tiering.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4430, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4430", "Failed to access the backup destination.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4400, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4400", "Unable to perform this operation, possibly because the network connection is unstable or the system is busy. Please try again later.", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4412, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4412", "One of the port numbers is used by another service. Please choose another port range.", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4432, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4432", "Version incompatibility found. Please update Hyper Backup to the latest version.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4433, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4433", "Version incompatibility found. Please contact the destination administrator to update Hyper Backup Vault to the latest version.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4457, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4457", "The backup destination is busy. Please try again later.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4456, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4456", "The backup destination already exists.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4455, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4455", "The backup destination does not exist.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4459, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4459", "No permission to access the shared folder on the destination. Please contact the destination administrator to grant access permissions to the task owner.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4450, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4450", "Too many requests have been sent. Please try again later.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4431, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4431", "Processing volume settings. Please try again later when it's finished.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4408, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4408", "System is currently restoring. Please try again later.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4516, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4516", "Not enough space remaining on the Synology NAS system partition", ErrorSet.BACKUP_MEDIA_IO_ERROR) },
                        { 4521, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4521", "An internal error has occurred on the backup destination server. Please check the destination server and try again.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4519, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4519", "Cannot download the file. Please contact your cloud service provider to resolve the issue.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4499, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4499", "The backup destination is not ready. Please try again later.", ErrorSet.BACKUP_MEDIA_IO_ERROR) },
                        { 4405, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4405", "Quota reached on the backup destination.", ErrorSet.BACKUP_MEDIA_IO_ERROR) },
                        { 4403, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4403", "Backup destination is out of free space.", ErrorSet.BACKUP_MEDIA_IO_ERROR) },
                        { 4411, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4411", "Insufficient privileges to access this destination shared folder. Please contact the destination administrator for assistance.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4415, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4415", "The server is under maintenance. Please try again later.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4442, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4442", "Failed to connect to the backup destination. Please make sure hostname/IP address/port of the backup destination is correct and backup service is enabled...", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4502, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4502", "The backup service is not enabled on the backup destination. For backup to a remote Synology NAS, Hyper Backup Vault has to be installed and running on the destination.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4419, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4419", "Failed to enable the rsync backup service due to insufficient storage space. Please check your volume status and try again.", ErrorSet.BACKUP_MEDIA_IO_ERROR) },
                        { 4418, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4418", "Volume not found. Please check if the volume status is normal", ErrorSet.BACKUP_FILE_LOCKED_ERROR) },
                        { 4498, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4498", "Verification timeout. Please re-verify with the password/encryption key.", ErrorSet.BACKUP_TIMEOUT_ERROR) },
                        { 4497, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4497", "To restore this file, please mount the local encrypted shared folder first.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4425, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4425", "Restoring to encrypted shared folders is not supported.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4423, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4423", "This shared folder doesn't exist.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4417, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4417", "This shared folder is being used by a running.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4407, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4407", "Restoring snapshot. Please try again later.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4443, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4443", "Failed to establish the SSH connection. Please make sure that your credentials are correct, the SSH service of the destination server is normal, and the 2-step verification is not enabled before trying again.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4447, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4447", "Encrypted transmission is not supported by the DSM version installed on your backup destination. Please upgrade your DSM to 5.2 or above if you want to use this feature.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4448, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4448", "The server's certificate is unknown or self-signed. The authentication of this certificate will be skipped for encrypted transmission in order to proceed your backup task.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4508, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4508", "The certificate has expired.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4507, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4507", "The subject name of the certificate does not match the server name of the task.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4512, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4512", "The certificate has been updated, but it has expired.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4511, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4511", "The certificate has been updated, but the subject name of the certificate does not match the server name\u00A0of task.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4510, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4510", "The certificate has been updated, but the issuer of the new certificate is unknown.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4509, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4509", "Unknown certificate issuer.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4451, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4451", "This operation is unavailable during this stage.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4518, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4518", "Failed to back up because the backup service [synobackupd] is stopped.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4467, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4467", "Stored data on the backup destination are corrupted. Please go to Main Menu > Support Center to seek assistance.", ErrorSet.BACKUP_FILE_LOCKED_ERROR) },
                        { 4462, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4462", "Cannot perform this operation because other operations are in process.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4464, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4464", "Cannot perform this operation because a backup task is in progress.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4466, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4466", "Checking stored data... Please try again later.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4465, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4465", "Cannot perform this operation because a restore task is in progress.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4463, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4463", "This task is temporarily unavailable. Please try again later.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4461, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4461", "The directory is already used by another task. Please specify a different name and try again.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4470, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4470", "The target is linked by another task.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4468, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4468", "Due to some previous erroneous operations, a rollback is required to protect your data. This operation will be performed automatically after the rollback.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4460, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4460", "The specified folder does not exist on the backup destination.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4517, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4517", "There is no backup data in this target.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4471, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4471", "No permission to access some files or subfolders under the shared folder on the destination. Please contact the destination administrator to grant access permissions to the task owner.", ErrorSet.BACKUP_FILE_PERMISSION_ERROR) },
                        { 4505, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4505", "The encrypted shared folder has been unmounted.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4501, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4501", "The backup destination is not created for this backup task. Please choose the correct destination for the backup task to be properly executed.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4414, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4414", "Data version on the backup target is old. Please perform the backup task for data update first.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4449, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4449", "The time on your Synology NAS and the remote server do not match. Please go to Control Panel > Regional Options > Time to synchronize time with the NTP server.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4481, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4481", "Failed to unmount the Hyper Backup mount point. Please make sure it is not currently in use and try again.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4504, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4504", "Unencrypted transmission is not supported by the service or the account being accessed. Please enable transfer encryption", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4515, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4515", "Unable to resume due to power failure or improper package shutdown", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4446, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4446", "Failed to connect to the destination server.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4478, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4478", "Failed to restore users because the completion of this restoration task will result in the number of users exceeding the maximum.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4475, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4475", "Failed to delete this version because it has been locked.", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4472, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4472", "The selected backup version does not exist.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4422, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4422", "A EXT3/EXT4 volume is needed to create a backup task.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4420, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4420", "Volume not found. Please check if the volume status is normal.", ErrorSet.BACKUP_FILE_LOCKED_ERROR) },
                        { 4525, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4525", "This NAS device is busy because other packages may be backing up. Try again later.", ErrorSet.BACKUP_NOT_AN_ERROR) },
                        { 4524, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4524", "Unable to restore the WriteOnce shared folder because there’s another WriteOnce shared folder with the same name on your Synology NAS.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4522, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4522", "Unable to restore because the data conflict with the @ActiveBackup folder.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4490, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4490", "Unable to perform this operation, possibly because the network connection is unstable or the system is busy. Please try again later.", ErrorSet.BACKUP_NETWORK_ERROR) },
                        { 4492, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4492", "This name has already been used or reserved. Please use another name.", ErrorSet.BACKUP_UNKNOWN_ERROR) },
                        { 4491, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4491", "This bucket name is invalid. A valid bucket name should follow the following rules, depending on the location you selected...", ErrorSet.BACKUP_SOFTWARE_ERROR) },
                        { 4493, new EventMessageHelper.SynoHyperBackupProprietaryMessage("4493", "The number of buckets has reached the limit.", ErrorSet.BACKUP_SOFTWARE_ERROR) }

                    };

        /// <summary>
        /// The second step after BackupTypeMap, with one entry for each of the four values that
        /// table can produce. Tracing "lun": BackupTypeMap gives SynoBackupType.LUN, and this table
        /// gives a Level with LevelCode -1 and CanonicalName "Incremental". "entire_dsm" ends at
        /// "Full", and "undefined" ends at "Unknown". LevelName is taken from the GetStringValue
        /// extension on each enum value, so it follows that extension's output and not a literal
        /// here. The entries are built once and returned on every lookup.
        /// </summary>
        public static readonly Dictionary<SynoBackupType, Level> BackupLevelNameMap
                    = new Dictionary<SynoBackupType, Level>
                    {
                        { SynoBackupType.LUN, new Level() { LevelCode = -1, LevelName = SynoBackupType.LUN.GetStringValue(), CanonicalName = "Incremental" } },
                        { SynoBackupType.Entired_DMS, new Level() { LevelCode = -1, LevelName = SynoBackupType.Entired_DMS.GetStringValue(), CanonicalName = "Full" } },
                        { SynoBackupType.Data, new Level() { LevelCode = -1, LevelName = SynoBackupType.Data.GetStringValue(), CanonicalName = "Incremental" } },
                        { SynoBackupType.Unknown, new Level() { LevelCode = -1, LevelName = SynoBackupType.Unknown.GetStringValue(), CanonicalName = "Unknown" } },
                    };

        /// <summary>
        /// Seven tag strings, all different from one another, so no two tags can collide when used
        /// as keys.
        /// </summary>
        public static class CaptureTags
        {
            public const string APIsInfo = "APIsInfo";
            /// <summary>
            /// The field name is Tasks but its value is "TasksList". Anything matching tags by
            /// their text must use the value, not the field name.
            /// </summary>
            public const string Tasks = "TasksList";
            public const string TaskData = "TaskData";
            public const string TaskStatus = "TaskStatus";
            public const string LUNTask = "LUNTask";
            public const string ServerName = "ServerName";
            public const string ServerVersion = "ServerVersion";
        }
        /// <summary>
        /// Declared outside CaptureTags, so it is reached as Constants.CompletedJobsCapture rather
        /// than through the nested class, although it is also a capture tag string.
        /// </summary>
        public const string CompletedJobsCapture = "CompletedJobsCapture";
    }
}
