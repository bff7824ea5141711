using System.Collections.Generic;
using Common.Enums;
using DAL;
using Entities;

namespace BLL
{
    /// <summary>
    /// General settings of the installation: product keys, the database connection, the SQL Server
    /// version and the backup-day boundary. Storage goes through GeneralSettingsDAL, DbHelper and
    /// SLAProfileDAL.
    /// </summary>
    public class GeneralSettingsBLL
    {
        /// <summary>
        /// The stored product keys; each key's signature and modules are read by Selrifen.Licensing
        /// where the licence is evaluated.
        /// </summary>
        public static List<License> GetProductLicenses()
        {
            return GeneralSettingsDAL.Instance.GetProductLicenses();
        }

        public static EDBResult AddProductKey(string key)
        {
            return GeneralSettingsDAL.Instance.AddProductLicense(key);
        }

        public static void DeleteProductKey(string key)
        {
            GeneralSettingsDAL.Instance.DeleteProductLicense(key);
        }

        /// <summary>The database server's @@VERSION text.</summary>
        public static string GetSQLServerVersion()
        {
            return GeneralSettingsDAL.Instance.GetSQLServerVersion();
        }

        /// <summary>The connection string in use (SelrifenDB), which the settings page takes apart.</summary>
        public static string GetSQLServerSettings()
        {
            return DbHelper.GetConnectionString();
        }

        /// <summary>Tests the new database settings and, when they connect, saves them as SelrifenDB.</summary>
        public static void SaveSQLServerSettings(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections)
        {
            DbHelper.TestAndSaveConnectionString(serverName, databaseName, winAuth, login, password, timeout, maxConnections);
        }

        /// <summary>
        /// The hour (0-23, "DateBoundaryHour") at which a backup day starts: jobs before it count
        /// for the day before.
        /// </summary>
        public static int GetBackupDateBoundaryHour()
        {
            return SLAProfileDAL.Instance.GetBackupDayOffsetHour();
        }

        /// <summary>
        /// How many hours a job time is moved back to fall on its backup day: the boundary hour
        /// itself (a job at 03:00 with the day starting at 06:00 belongs to the day before).
        /// </summary>
        public static int GetBackupDayOffset(int backupDayBoundaryHour)
        {
            return backupDayBoundaryHour;
        }

        /// <summary>
        /// Changing the encryption key means writing it to every installed host's registry, recording a
        /// new key version in the database and re-encrypting every stored password with it. The tree holds
        /// no record of which passwords are re-encrypted nor of how a key version is added, so the change
        /// is refused: a non-empty result is the error message the settings wizard shows, and the key in
        /// use stays as it is.
        /// </summary>
        public static string SetEncryptionKey(string encryptionKey)
        {
            return "Changing the encryption key is not available on this application server.";
        }
    }
}
