/*
 * Declares the settings contract: SQL Server connection, authentication and credentials, back-fill
 * days, archive choice and path, the backup server, and read-only impersonation, type and final
 * credentials.
 */
using Selrifen.ManagedAPI;

namespace DPM.Parameters
{
    /// <summary>
    /// DPM is 0, so it is the default DpmType.
    /// </summary>
    public enum DpmType { DPM, ABS }

    public interface IDpmParameters
    {
        #region Web Service parameters

        string SQLServerName { get; set; }
        string SQLInstance { get; set; }
        Authentication DatabaseAuthentication { get; set; }
        string SQLDB { get; set; }
        string SQLUserName { get; set; }
        string SQLPassword { get; set; }
        int ExtraBackFillInDays { get; set; }
        ArchiveSelection ArchiveSelection { get; set; }
        string ArchivePath { get; set; }

        #endregion

        #region DPM parameters

        string BackupServerName { get; set; }
        bool Impersonate { get; }
        DpmType Type { get; }

        #endregion

        #region Final parameters

        /// <summary>
        /// Get-only, unlike the SQL credentials, so these cannot be set through this interface.
        /// </summary>
        string FinalUserName { get; }
        string FinalPassword { get; }

        #endregion
    }
}
