/*
 * Retry defaults and the backup-server mode enum that RequestManager uses.
 */
using Selrifen.ManagedAPI;

namespace Zerto
{
    public class ZertoConstants
    {
        #region Consts

        /// <summary>
        /// Same values RequestManager falls back to.
        /// </summary>
        public const int DefaultRetryCount = 5;

        public const int DefaultRetryWaitTimeoutSeconds = 330;

        public enum BackupDataSourceType
        {
            /// <summary>
            /// StringValue attaches a display text.
            /// </summary>
            [StringValue("Windows ZVM")]
            WindowsZVM,
            [StringValue("Linux ZVM")]
            LinuxZVM
        };
    }

    #endregion Consts
}
