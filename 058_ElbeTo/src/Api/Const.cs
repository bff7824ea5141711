/*
 * Holds shared constants for the inSync API client. They include URL path segments that callers
 * join into request paths, and property and query-parameter names that paging code looks up by
 * reflection. A table maps each listed LevelCode to two names. ElbeToApiClient and InSyncHelper
 * import these through "using static", so changing a value changes the requests sent and the
 * response properties read.
 */
using ElbeTo.Api.Dto;
using System.Collections;
using System.Collections.Generic;

namespace ElbeTo.Api
{
    public class InSyncLevel
    {
        public LevelCode code { get; set; }
        public string ProprietaryName { get; set; }
        public string CanonicalName { get; set; }
    }

    public static class Const
    {
        public const string NextPageExists = "NextPageExists";
        public const string Tracker = "Tracker";
        public const string BackupType = "Backup";
        /// <summary>
        /// Name of the response property read by reflection for the next page token, so each
        /// token-paged model class must declare a property with exactly this name.
        /// </summary>
        public const string NextPageTokenPropName = "NextPageToken";
        public const string PageTokenParamName = "pageToken";
        public const string DateTimeApiFormat = "yyyy-MM-ddTHH:mm:ssZ";

        #region Urls
        /// <summary>
        /// Request paths are built by concatenation, e.g. InSyncUrl + UserManagementUrl +
        /// Version1Url + UsersUrl gives "/insync/usermanagement/v1/users".
        /// </summary>
        public const string InSyncUrl = "/insync";
        public const string ApiVersion = "v1";
        public const string Version1Url = "/v1";
        public const string Version2Url = "/v2";
        public const string UserManagementUrl = "/usermanagement";
        public const string UsersUrl = "/users";
        public const string DevicesUrl = "/devices";
        public const string EndpointManagementUrl = "/endpoints";
        public const string BackupUrl = "/backups";
        public const string EventManagementUrl = "/eventmanagement";
        public const string EventsUrl = "/events";
        public const string Full = "Full";
        public const string Unknown = "Unknown";

        #endregion
        #region constants
        public const long BackupFailedError = 1;
        public const long UnknownError = 0x40000000; 
        public const long NullDuration = -999999;
        public const string unknownNameForMediaType = "n/a";
        public const string WindowsOS = @"Windows";

        #endregion
        #region meta-data
        /// <summary>
        /// InSyncHelper.GetLevel falls back to the Unknown entry for any code not listed here, so
        /// that entry must stay present.
        /// </summary>
        public static IDictionary<LevelCode, InSyncLevel> LevelLookup = new Dictionary<LevelCode, InSyncLevel>
        {
            {
                LevelCode.Unknown, new InSyncLevel
                {
                    code = LevelCode.Unknown,
                    ProprietaryName = "Unknown",
                    CanonicalName = "Unknown",
                }
            },
            {
               
                LevelCode.Job, new InSyncLevel
                {
                    code = LevelCode.Job,
                    ProprietaryName = "Full",
                    CanonicalName = "Full",
                }
            }
        };

        #endregion
    }
}
