/*
 * Handles product license keys, the SQL Server version lookup and the data used for encryption key
 * versions. License reads and writes go through stored procedures in the ItemDAO base. The
 * version, key and host queries each open their own DbHelper connection and close it in finally.
 * GetEncryptionKey links the key methods in order: it checks a config switch, fetches the newest
 * key version, lists the hosts already on that version, reads the key from the registry through
 * EncryptionKey, and if a key comes back it stamps the version on the resulting hosts.
 */
using System;
using Common;
using Common.Enums;
using Entities;
using System.Security.Principal;
using DAL.DBAdapter;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Text;

namespace DAL
{
    #region protected methods
    public class GeneralSettingsDAL : ItemDAO<License, LicenseMaterializator>
    {
        protected GeneralSettingsDAL()
        {

        }

        /// <summary>
        /// Lazily creates the object in the inherited _instance field and casts it back to this
        /// type.
        /// </summary>
        public static GeneralSettingsDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GeneralSettingsDAL();
                }

                return (GeneralSettingsDAL)_instance;
            }
        }

        public List<License> GetProductLicenses()
        {
            return this.Execute_GetList("UmpGetAllLicenses");
        }

        public EDBResult AddProductLicense(string key)
        {
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            SqlParameters.AddInputParameter("@productlicense", SqlDbType.VarChar, key);
            SqlParameters.AddInputOutputParameter("@errorcode", SqlDbType.Int, 0);
            this.Execute_StoredProcedure("UmpAddProductKey", SqlParameters);
            return (EDBResult)SqlParameters[SqlParameters.Count - 1].Value;
        }

        /// <summary>
        /// Passes the key to the delete procedure and reports no result. Any failure surfaces only
        /// as an exception from the base call.
        /// </summary>
        public void DeleteProductLicense(string key)
        {
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            SqlParameters.AddInputParameter("@productlicense", SqlDbType.VarChar, key);

            this.Execute_StoredProcedure("UmpDeleteProductKey", SqlParameters);
        }

        public string GetSQLServerVersion()
        {
            string query = "SELECT @@VERSION";
            SqlConnection connection = DbHelper.GetConnection(null, "GetSQLServerVersion");
            string versionStr = string.Empty;
            try
            {
                using (SqlDataReader dataReader = DbHelper.ExecuteReader(connection, query))
                {
                    if (dataReader.Read())
                    {
                        versionStr = dataReader.GetString(0);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Get SQL Server version exception: ", ex);
            }
            finally
            {
                connection.Close();
            }

            return versionStr;
        }

        /// <summary>
        /// All six keys must be present in passwordSets. A missing key makes the indexer throw
        /// before the procedure runs, and that exception is not caught here. Each inner dictionary
        /// becomes an id/content table that is passed as a structured parameter. The method returns
        /// null on success. If the procedure throws, the error is logged, not rethrown, and a
        /// message is returned instead.
        /// </summary>
        public String SaveAllEncryptedPasswords(Dictionary<string, Dictionary<string, string>> passwordSets,
            Guid encryptionkey_guid, string localhost)
        {
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            SqlParameters.AddInputParameter("@zuserPasswords", SqlDbType.Structured,
                Utils.ToIdContentDataTable(passwordSets["ZuserPasswords"]));
            SqlParameters.AddInputParameter("@socketServerPasswords", SqlDbType.Structured,
                Utils.ToIdContentDataTable(passwordSets["SocketServerPasswords"]));
            SqlParameters.AddInputParameter("@serverProperties", SqlDbType.Structured,
                Utils.ToIdContentDataTable(passwordSets["ServerProperties"]));
            SqlParameters.AddInputParameter("@ticketingInstanePasswords", SqlDbType.Structured,
                Utils.ToIdContentDataTable(passwordSets["TicketingInstanePasswords"]));
            SqlParameters.AddInputParameter("@licenseMeteringStatusKeys", SqlDbType.Structured,
                Utils.ToIdContentDataTable(passwordSets["LicenseMeteringStatusKeys"]));
            SqlParameters.AddInputParameter("@passwordsInZparams", SqlDbType.Structured,
                Utils.ToIdContentDataTable(passwordSets["PasswordsInZparams"]));

            SqlParameters.AddInputParameter("@encryptionkey_guid", SqlDbType.UniqueIdentifier, encryptionkey_guid);
            SqlParameters.AddInputParameter("@localhost", SqlDbType.VarChar, localhost);
            string errMsg = null;
            try
            {
                Execute_StoredProcedure("UmpSaveAllEncryptedPasswords", SqlParameters);
            }
            catch (Exception ex)
            {
                Log.Error("SaveAllEncryptedPasswordsToDB failed with exception: ", ex);
                errMsg = "Update encryption key failed due to fail to save all re-encrypted passwords to Database.";
            }

            return errMsg;
        }

        /// <summary>
        /// Reads the row with the highest encryptionkey_id. When the table is empty the method
        /// returns Guid.Empty with encryption_id 0, and GetEncryptionKey takes that as meaning no
        /// key version exists.
        /// </summary>
        public Guid GetLatestEncryptionKeyGuid(out int encryption_id)
        {
            string query = "SELECT TOP 1 encryptionkey_id, encryptionkey_guid FROM dbo.encryptionkey_version ORDER BY encryptionkey_id DESC";
            SqlConnection connection = DbHelper.GetConnection(null, "GetLatestEncryptionKeyGuid");
            Guid encryptionKeyGuid = Guid.Empty;
            encryption_id = 0;
            try
            {
                using (SqlDataReader dataReader = DbHelper.ExecuteReader(connection, query))
                {
                    if (dataReader.Read())
                    {
                        encryption_id = dataReader.GetInt32(0);
                        encryptionKeyGuid = dataReader.GetGuid(1);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Get encryption key version exception: ", ex);
            }
            finally
            {
                connection.Close();
            }

            return encryptionKeyGuid;
        }

        /// <summary>
        /// The default of -1 applies no filter. Any value of 0 or more appends the same condition
        /// to both halves of the UNION; for example, 3 adds "AND encryptionkey_id =3" after each
        /// dusstatus test. Null or empty names are skipped and the rest are trimmed. The HashSet
        /// removes exact duplicates left after the UNION, and it is case-sensitive.
        /// </summary>
        public List<string> GetAllInstalledHostNames(int encryptionkey_id = -1)
        {
            SqlConnection connection = DbHelper.GetConnection(null, "GetAllInstalledHostNames");
            string template = "SELECT DISTINCT hostname FROM dbo.zinstallations WITH(NOLOCK) WHERE dusstatus <> 'disabled' {0} UNION " +
                "SELECT DISTINCT hostname FROM dbo.zapplicationservers WITH(NOLOCK) WHERE dusstatus <> 'disabled' {0}";
            string appendant = encryptionkey_id > -1 ? "AND encryptionkey_id =" + encryptionkey_id.ToString() : string.Empty;
            string query = string.Format(template, appendant);
            HashSet<string> hosts = new HashSet<string>();
            try
            {
                using (SqlDataReader dataReader = DbHelper.ExecuteReader(connection, query))
                {
                    while (dataReader.Read())
                    {
                        string host = dataReader.GetString(0);
                        if (!string.IsNullOrEmpty(host))
                        {
                            hosts.Add(host.Trim());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Get all installed host names exception: ", ex);
            }
            finally
            {
                connection.Close();
            }

            return hosts.ToList<string>();
        }

        public string SaveEncryptionIdToAllInstalledHosts(int encryptionkey_id, List<string> hosts)
        {
            // A null or empty list returns null without opening a connection.
            if (hosts == null || hosts.Count == 0)
            {
                return null;
            }

            string errMsg = null;
            List<string> hostClone = new List<string>();
            // Builds one placeholder per host from the growing count (@host0, @host1, ...), so
            // hostClone[i] lines up with hosts[i].
            hosts.ForEach(x => hostClone.Add("@host" + hostClone.Count.ToString()));
            SqlConnection connection = DbHelper.GetConnection(null, "SaveEncryptionIdToAllInstalledHosts");
            try
            {
                string template =
                    "UPDATE dbo.zinstallations SET encryptionkey_id = {0} WHERE LOWER(LTRIM(RTRIM(hostname))) IN ({1}) " +
                    "UPDATE dbo.zapplicationservers SET encryptionkey_id = {0} WHERE LOWER(LTRIM(RTRIM(hostname))) IN({1})";
                // Both UPDATE statements run in one command. The key id is formatted into the
                // text, while host names are bound as parameters. The names are lowercased to
                // match the LOWER(LTRIM(RTRIM(hostname))) applied to the column.
                SqlCommand command = DbHelper.CreateSqlCommand(connection, string.Format(template, encryptionkey_id, string.Join(",", hostClone)));
                for (int i = 0; i < hosts.Count; i++)
                {
                    command.Parameters.AddWithValue(hostClone[i], hosts[i].ToLower());
                }
                // The connection is opened explicitly here because the command is executed
                // directly rather than through a DbHelper reader call.
                command.Connection.Open();
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                errMsg = "Save encryption version to database failed.";
                throw new Exception("Save encryption version to database exception: ", ex);
            }
            finally
            {
                connection.Close();
            }

            return errMsg;
        }

        /// <summary>
        /// Returns defaultEncryptionKey when the ConfigurableEncryptionKey parameter is not "TRUE"
        /// (ignoring case) or when no key version row exists. Otherwise it returns whatever the
        /// registry lookup gives, which may be empty. Exceptions are logged and rethrown only when
        /// explicitlyThrowException is set; in every other case the default key is returned.
        /// </summary>
        public string GetEncryptionKey(string defaultEncryptionKey, bool explicitlyThrowException = false)
        {
            try
            {
                bool enableConfigurableKey = string.Equals(ConfigParamDAL.GetConfigParam("ConfigurableEncryptionKey"), "TRUE", StringComparison.OrdinalIgnoreCase);
                if (!enableConfigurableKey)
                {
                    return defaultEncryptionKey;
                }

                int encriptionId;
                Guid encryption_guid = this.GetLatestEncryptionKeyGuid(out encriptionId);
                if (encriptionId == 0)
                {
                    return defaultEncryptionKey;
                }

                // Only hosts already recorded with this key version are included.
                List<string> hosts = this.GetAllInstalledHostNames(encriptionId);
                bool enableSHA256Encryption = string.Equals(ConfigParamDAL.GetConfigParam("EnableSHA256Encryption"), "TRUE", StringComparison.OrdinalIgnoreCase);
                // hosts is passed by ref, so the lookup can change which hosts are stamped below.
                // The SHA256 flag is read from config in the same case-insensitive way.
                string regKey = EncryptionKey.GetEncryptionKeyFromRegistry(ref hosts, encryption_guid, enableSHA256Encryption, explicitlyThrowException);

                // The key version is saved for the hosts only when a non-empty key came back.
                if (!string.IsNullOrEmpty(regKey))
                {
                    this.SaveEncryptionIdToAllInstalledHosts(encriptionId, hosts);
                }

                return regKey;
            }
            catch (Exception ex)
            {
                Log.Error("GetEncryptionKey exception", ex);
                if (explicitlyThrowException)
                {
                    throw ex;
                }
            }

            return defaultEncryptionKey;
        }
    }

    public class LicenseMaterializator : MaterializatorBase<License>
    {
        /// <summary>
        /// Maps the current reader row to a License with ReadObject.
        /// </summary>
        protected override License ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<License>();
        }
    }

    #endregion protected methods

}
