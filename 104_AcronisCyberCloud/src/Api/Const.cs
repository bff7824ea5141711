using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;

namespace AcronisCyberCloud.Api
{
    /// <summary>
    /// Constants to be used throughout recon & reporter follow a simple guideline,
    /// Configurable constants are stored in the application config file.
    /// Constants that need to be the same as the loaders (i.e. sql artifacts) or
    /// cannot be otherwise configured are stored in this class.
    /// </summary>
    public static class Const
    {
        public const string NullString = "null";

        public const string NextPageExists = "NextPageExists";
        public const string Tracker = "Tracker";
        public const string BackupType = "Backup";
        /// <summary>
        /// DateTime format used in Acronis API
        /// </summary>
        public const string DateTimeApiFormat = "yyyy-MM-ddTHH:mm:ssZ";

        //API relaated
        public const string ApiUri = "/api";
        public const string TaskManagerUri = "/task_manager";
        public const string PolicyManagementUri = "/policy_management";
        public const string ApiVersion = "v1";
        public const string Version2Uri = "/v2";
        public const string Version4Uri = "/v4";
        public const string UriFor1 = "/1";
        public const string UriFor2 = "/2";
        public const string Activities = "/activities";
        public const string Users = "/users";
        public const string Groups = "/groups";
        public const string Policies = "/policies";
        public const string Tenants = "/tenants";
        public const string Children = "/children";
        /// <summary>
        /// This is the number of uuids joined into one tenant-detail query.
        /// </summary>
        public const int NumberOfTenantDetailPerPage = 5;

        ///query parameter name to select the number of rows to return
        public const string PageSizeKey = "limit";

        //page size used when none is set in the request
        public const int DefaultPageSize = 5000;

        ///query parameter name to select the start time for the report
        public const string StartedAtKey = "startedAt";

        ///query parameter name to select the end time for the report 
        public const string CompletedAtKey = "completedAt";

        ///query parameter name for policy to include settings
        public const string IncludeSettingsKey = "include_settings";

        ///query parameter name for cursor
        public const string PageTokenKey = "after";
        #region backup types

        public const string Discovery = "discovery";
        public const string Full = "Full";
        public const string Incremental = "Incremental";
        public const string Differential = "Differential";
        public const string Replicate = "Replicate";

        #endregion

        #region HTTP status codes usually used by Acronis API
        /// <summary>
        /// Status code when request is invalid
        /// </summary>
        public const int BadRequest = 400;

        /// <summary>
        /// Status code when user has no permission to access
        /// </summary>
        public const int Forbidden = 403;
        #endregion

        #region misc
        public const int MaxTargetNameSize = 750;
        ///target name for disk backups
        public const string DisksTarget = "Disks";

        //target name for machine backups
        public const string EntireMachineTarget = "Entire machine";

        ////target marker for O365 backup mailboxes
        public const string O365MailboxMarker = "_O365Mailbox_";

        //target marker for O365 backup SharePoint backup records
        public const string SharePointMarker = "_SharePoint_";
        //sharepoint keyword 
        public const string SharePointKeyword = "sharepoint";
        public const string CanonicalClientTypeVirtualMachine = "Virtual Machine";
        public const string ProprietaryClientTypeMachine = "Machine";
        public const string CanonicalClientTypeEndpoint = "Endpoint";

        public const string Unknown = "Unknown";

        public const long BackupFailedError = 1;

        /// <summary>
        /// Default value for error condition in Acronis (often times means there are
        /// unsupported items in backupset that failed to backup)
        /// </summary>
        public const long UnknownError = 1073741824;

        /// <summary>
        /// Place holder for the duration if this is not set,
        /// should match the API, also be the minimum allowed value
        /// in the db to both kick back an error.
        /// </summary>
        public const long NullDuration = -999999;


        /// <summary>
        /// Value shown when no media type is found.
        /// </summary>
        public const string unknownNameForMediaType = "n/a";

        //Windows OS
        public const string WindowsOS = "Windows";

        ///number of milliseconds in one second
        public const int SecsInMsec = 1000;


        #region log availability constants
        ///Parameter to set up, or get the list of log statuses
        public const string BackupLogStatusParam = "Successful,Successful with errors,Failed";
        #endregion
        ///Proprietary job type for Acronis backup jobs
        public const string BackubJobProprietaryType = "Acronis Cloud";
        ///Error code prefix for Acronis error codes mapped to Selrifen error codes
        public const string SelrifenErrorCodePrefix = "BOC_";
        ///Error code prefix for Acronis warning error codes mapped to Selrifen error codes
        public const string SelrifenWarningErrorCodePrefix = "BOCW_";
        ///Custom error code prefix from the provider
        public const string CustomErrorCodePrefix = "ACC";
        ///Error code when we have no equivalent mapping for Acronis error code returned from API in Selrifen error code
        public const long CustomError_NotMapped = -1;
        ///Error code when a new warning error code occurs
        public const long CustomError_ActivitySuccededWithWarnings = 20250717;
        ///Error code when a new warning error code occurs
        public const long CustomError_ActivitySuccededWithWarnings_2 = 20250716;
        ///Error code when a new FailedToProcessSnapshot occurs
        public const long CustomError_FailedToProccessSnapshot = 1098818;
        ///Error code when a new DbOfflineStatus or DbInSuspectStatus occurs
        public const long CustomError_DbOfflineOrInSuspectStatus = 5702419;
        ///Error code when a new DbOfflineStatus occurs
        public const long CustomError_DbInstanceOffline = 5701942;
        ///Error code when a new DeviceNotReady occurs
        public const long CustomError_DeviceNotReady = 66038;
        ///Error code when a Timeout occurs
        public const long CustomError_Timeout = 20250646;
        ///Error code when AD Agent is not installed
        public const long CustomError_AdAgentNotInstalled = 35913786;
        ///Error code when a Timeout occurs
        public const long CustomError_Timeout_2 = 1098825;
        ///Error code when an operation is canceled
        public const long CustomError_OperationCanceled = 20250694;
        #endregion
        #region LookupMapping
        /// <summary>
        /// The proprietary name and the canonical name are the same for every level. This is a
        /// static field that any caller can still change.
        /// </summary>
        public static IDictionary<LevelCode, AcronisLevel> LevelLookup = new Dictionary<LevelCode, AcronisLevel>
        {
            {LevelCode.Unknown, new AcronisLevel { code = LevelCode.Unknown, ProprietaryName = Unknown, CanonicalName = Unknown }},
            {LevelCode.Full, new AcronisLevel { code = LevelCode.Full, ProprietaryName = Full, CanonicalName = Full }},
            {LevelCode.Replicate, new AcronisLevel { code = LevelCode.Replicate, ProprietaryName = Replicate, CanonicalName = Replicate }},
            {LevelCode.Incremental, new AcronisLevel { code = LevelCode.Incremental, ProprietaryName = Incremental, CanonicalName = Incremental }},
            {LevelCode.Differential,  new AcronisLevel { code = LevelCode.Differential, ProprietaryName = Differential, CanonicalName = Differential }},
        };
        #endregion

        /// <summary>
        /// Keys are the decimal text of the long codes, so a lookup must use the same formatting.
        /// For example, -1 becomes "-1" and maps to "ACC0000". Adding the same code twice throws
        /// when the type initializes.
        /// </summary>
        public static readonly Dictionary<string, string> CustomErrors = new Dictionary<string, string>
        {
            //This error means problem in the mapping of provider error code to Selrifen error code
            {$"{CustomError_NotMapped}", "ACC0000"},
            {$"{CustomError_ActivitySuccededWithWarnings}", "ACC0001"},
            {$"{CustomError_ActivitySuccededWithWarnings_2}", "ACC0002"},
            {$"{CustomError_FailedToProccessSnapshot}", "ACC0003"},
            {$"{CustomError_DbOfflineOrInSuspectStatus}", "ACC0004"},
            {$"{CustomError_DbInstanceOffline}", "ACC0005"},
            {$"{CustomError_DeviceNotReady}", "ACC0006"},
            {$"{CustomError_Timeout}", "ACC0007"},
            {$"{CustomError_AdAgentNotInstalled}", "ACC0008"},
            {$"{CustomError_Timeout_2}", "ACC0009"},
            {$"{CustomError_OperationCanceled}", "ACC0010"}
        };
    }
}
