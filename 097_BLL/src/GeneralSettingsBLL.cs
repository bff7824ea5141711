using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using BLL.Obladex.User;
using Common;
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
        /// Changes the key the stored passwords and secrets are encrypted with (the configurable key): the key is written to
        /// the registry of every installed host (their remote registries checked first), each stored secret is decrypted with
        /// the key in use and encrypted with the new one, and all are saved at once with the new key's version, which the
        /// hosts holding it are stamped with. The application server's own host must be one of the installed hosts (it reads
        /// the key back from there). Null or empty: done; otherwise the error message the settings page shows, and nothing
        /// changed in the database.
        /// </summary>
        public static string SetEncryptionKey(string encryptionKey)
        {
            if (string.IsNullOrWhiteSpace(encryptionKey))
                return "The encryption key is empty.";

            var settings = GeneralSettingsDAL.Instance;
            string localhost = Utils.GetFullyQualifiedLocalhostName();
            List<string> hosts = settings.GetAllInstalledHostNames();
            if (!hosts.Contains(localhost, StringComparer.OrdinalIgnoreCase))
                return string.Format("Update encryption key failed: this application server's host {0} is not an installed host.", localhost);
            List<string> remoteHosts = hosts.Where(h => !string.Equals(h, localhost, StringComparison.OrdinalIgnoreCase)).ToList();
            if (remoteHosts.Count > 0)
            {
                string unreachable = EncryptionKey.PingRemoteRegistry(remoteHosts);
                if (unreachable != null)
                    return unreachable;
            }

            bool sha256 = string.Equals(ConfigParamDAL.GetConfigParam("EnableSHA256Encryption"), "TRUE", StringComparison.OrdinalIgnoreCase);
            bool allowNonPrefixed = ConfigParamBLL.AllowNonPrefixedDecryption();
            // Server properties are encrypted with the "unknown" default, the others with "911rem", until a key is configured.
            string key = settings.GetEncryptionKey("911rem", true), serverPropertiesKey = settings.GetEncryptionKey("unknown", true);
            Func<string, string, string> reEncrypt = (value, oldKey) =>
                Common.Crypto.AESEncryption.Encrypt(Common.Crypto.AESEncryption.Decrypt(value, oldKey, allowNonPrefixed), encryptionKey, sha256);
            Func<Dictionary<string, string>, Dictionary<string, string>> reEncryptAll = values =>
                values.ToDictionary(v => v.Key, v => reEncrypt(v.Value, key));

            Dictionary<string, Dictionary<string, string>> passwordSets;
            try
            {
                passwordSets = new Dictionary<string, Dictionary<string, string>>
                {
                    ["ZuserPasswords"] = reEncryptAll(ZUserBLL.GetAllZUserPasswords()),
                    ["SocketServerPasswords"] = reEncryptAll(SocksServerDAL.Instance.GetAllSocksServerPasswords()),
                    ["ServerProperties"] = ServerPropertiesBLL.GetAllServerProperties().ToDictionary(p => p.Key, p => ReEncryptProperties(p.Value, v => reEncrypt(v, serverPropertiesKey))),
                    ["TicketingInstanePasswords"] = reEncryptAll(TicketingIncidentBLL.GetAllTicketingInstancePasswords()),
                    ["LicenseMeteringStatusKeys"] = reEncryptAll(AwsMetering.AwsMeteringBLL.GetAllLicenseKeys()),
                    ["PasswordsInZparams"] = reEncryptAll(ConfigParamDAL.GetAllEncryptedParams()),
                };
            }
            catch (Exception ex)
            {
                Common.Log.Error("SetEncryptionKey: a stored secret could not be re-encrypted", ex);
                return "Update encryption key failed: a stored password could not be decrypted with the key in use.";
            }

            Guid keyGuid = Guid.NewGuid();
            List<string> savedOn = new List<string>(hosts);
            string notSaved = EncryptionKey.SaveEncryptionKeyToRegistries(encryptionKey, keyGuid, sha256, ref savedOn);
            if (notSaved == null && hosts.Any(h => !savedOn.Contains(h, StringComparer.OrdinalIgnoreCase)))
                notSaved = "Update encryption key failed: no product settings in the registry of host(s): " +
                    string.Join(", ", hosts.Where(h => !savedOn.Contains(h, StringComparer.OrdinalIgnoreCase)));
            if (notSaved != null)
                return notSaved;

            string error = settings.SaveAllEncryptedPasswords(passwordSets, keyGuid, localhost);
            if (error != null)
                return error;
            // The config params read from now on: the key switched on, the secrets encrypted with it.
            foreach (string name in passwordSets["PasswordsInZparams"].Keys.Concat(new[] { "ConfigurableEncryptionKey" }))
                ConfigParamDAL.RefreshConfigParam(name, null);
            settings.GetLatestEncryptionKeyGuid(out int keyId);
            return settings.SaveEncryptionIdToAllInstalledHosts(keyId, savedOn);
        }

        /// <summary>
        /// A backup server's plugin properties (&lt;Property propid="" value=""/&gt; elements) with each encrypted value
        /// (AES...) passed through reEncrypt.
        /// </summary>
        private static string ReEncryptProperties(string properties, Func<string, string> reEncrypt)
        {
            var encrypted = new Regex("^" + Common.Constants.Crypting.AesEncryptionResultPattern);
            XDocument document = XDocument.Parse(properties);
            foreach (XAttribute value in document.Descendants().Attributes("value").Where(a => encrypted.IsMatch(a.Value)))
                value.Value = reEncrypt(value.Value);
            return document.ToString(SaveOptions.DisableFormatting);
        }
    }
}
