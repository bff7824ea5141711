using System;

namespace Nutanix.Common
{
    /// <summary>
    /// Shared literals for authentication, retries, paging and job classification.
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// Auth Success URL
        /// </summary>
        public const string AuthenticationSuccessUrl = "/PrismGateway/nmb/loginsuccess";

        /// <summary>
        /// Backup Type for Nutnix
        /// </summary>
        public const string BackupType = "Disk";

        /// <summary>
        /// Nutanix Default retry count
        /// </summary>
        public const int DefaultRetryCount = 5;

        /// <summary>
        /// Nutanix default retry wait time
        /// </summary>
        public const int DefaultRetryWaitTimeoutSeconds = 330;

        /// <summary>
        /// Token Key
        /// </summary>
        public const string TokenKeyName = "JSESSIONID";

        /// <summary>
        /// meta token
        /// </summary>
        public const string NtnxSessionMeta = "NTNX_SESSION_META";

        /// <summary>
        /// Used as both the canonical level name and the level name for every job, paired with
        /// LevelCode 1.
        /// </summary>
        public const string Full = "Full";

        public const string Unknown = "Unknown";

        public const long LevelCode = 1;

        public const int PageSizeLimit = 100;
    }
}
