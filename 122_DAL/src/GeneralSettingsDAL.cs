/*
 * Handles product licences, server information and the configurable encryption key against the
 * database. License calls go through the inherited stored-procedure helpers. The version,
 * key-version and host queries instead open their own connection via DbHelper, read with a data
 * reader, wrap failures in a new Exception and close the connection in finally. GetEncryptionKey
 * ties the key methods together: it checks configuration, finds the newest key version, collects
 * the hosts tagged with it, asks EncryptionKey for the key and, if one comes back, stamps that
 * version onto those hosts. Failures there are logged and, unless the caller asks for them to be
 * thrown, replaced by the default key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common;
using Common.Enums;
using Entities;

namespace DAL
{
    public class GeneralSettingsDAL : ItemDAO<License, LicenseMaterializator>
    {
        #region Singleton
        
        /// <summary>
        /// Being protected, this constructor keeps outside code from creating instances; use
        /// Instance instead.
        /// </summary>
        protected GeneralSettingsDAL()
        {   
        }
        
        /// <summary>
        /// Creates the object on first access and keeps it in the inherited _instance field, then
        /// casts that field back to this type on every read.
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

        #endregion

        /// <summary>
        /// Runs the procedure with no parameters and maps each row through LicenseMaterializator.
        /// </summary>
        public List<License> GetProductLicenses()
        {
            return Execute_GetList("TorrirenGetAllLicenses");
        }

        public EDBResult AddProductLicense(string key)
        {
            List<SqlParameter> parList = new List<SqlParameter>();

            parList.AddInputParameter("@productlicense", SqlDbType.VarChar, key);
            parList.AddInputOutputParameter("@errorcode", SqlDbType.Int, 0);

            Execute_StoredProcedure("TorrirenAddProductKey", parList);
            return (EDBResult)parList[parList.Count - 1].Value;
        }

        public void DeleteProductLicense(string key)
        {
            List<SqlParameter> parList = new List<SqlParameter>();

            parList.AddInputParameter("@productlicense", SqlDbType.VarChar, key);

            Execute_StoredProcedure("TorrirenDeleteProductKey", parList);
        }

        public string GetSQLServerVersion()
        {
            string sql = "SELECT @@VERSION";
            SqlConnection con = DbHelper.GetConnection(null, "GetSQLServerVersion");

            string retVal = string.Empty;
            try
            {
                using (SqlDataReader dataReader = DbHelper.ExecuteReader(con, sql))
                {
                    if (dataReader.Read())
                    {
                        retVal = dataReader.GetString(0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is wrapped, and the connection is still closed by the finally block.
                throw new Exception("Get SQL Server version exception: ", ex);
            }
            finally
            {
                con.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Sends six sets of id/content pairs as table-valued parameters, together with the key
        /// guid and the host, in one procedure call. Returns null on success, or a fixed message
        /// after logging if the call throws.
        /// </summary>
        public string SaveAllEncryptedPasswords(Dictionary<string, Dictionary<string, string>> passwordSets, Guid encryptionkey_guid, string localhost)
        {
            List<SqlParameter> parList = new List<SqlParameter>();
            // The dictionary indexer throws KeyNotFoundException if any of the six keys is
            // missing. This runs before the try block, so that error reaches the caller instead of
            // becoming the returned message.
            parList.AddInputParameter("@zuserPasswords", SqlDbType.Structured, Utils.ToIdContentDataTable(passwordSets["ZuserPasswords"]));
            parList.AddInputParameter("@socketServerPasswords", SqlDbType.Structured, Utils.ToIdContentDataTable(passwordSets["SocketServerPasswords"]));
            parList.AddInputParameter("@serverProperties", SqlDbType.Structured, Utils.ToIdContentDataTable(passwordSets["ServerProperties"]));
            parList.AddInputParameter("@ticketingInstanePasswords", SqlDbType.Structured, Utils.ToIdContentDataTable(passwordSets["TicketingInstanePasswords"]));
            parList.AddInputParameter("@licenseMeteringStatusKeys", SqlDbType.Structured, Utils.ToIdContentDataTable(passwordSets["LicenseMeteringStatusKeys"]));
            parList.AddInputParameter("@passwordsInZparams", SqlDbType.Structured, Utils.ToIdContentDataTable(passwordSets["PasswordsInZparams"]));

            parList.AddInputParameter("@encryptionkey_guid", SqlDbType.UniqueIdentifier, encryptionkey_guid);
            parList.AddInputParameter("@localhost", SqlDbType.VarChar, localhost);

            try
            {
                Execute_StoredProcedure("TorrirenSaveAllEncryptedPasswords", parList);
                return null;
            }
            catch (Exception ex)
            {
                Log.Error("SaveAllEncryptedPasswordsToDB failed with exception: ", ex);
            }

            return "Update encryption key failed due to fail to save all re-encrypted passwords to Database.";
        }

        /// <summary>
        /// Picks the row with the highest encryptionkey_id. If the table is empty, the out value 0
        /// and Guid.Empty come back, and GetEncryptionKey treats that as no configured key.
        /// </summary>
        public Guid GetLatestEncryptionKeyGuid(out int encryption_id)
        {
            string selectLatestEncryptionId = "SELECT TOP 1 encryptionkey_id, encryptionkey_guid FROM dbo.encryptionkey_version ORDER BY encryptionkey_id DESC";
            SqlConnection con = DbHelper.GetConnection(null, "GetLatestEncryptionKeyGuid");

            //default empty guid
            Guid retVal = Guid.Empty;

            // Set before the try so the out parameter is assigned on every path, including when
            // the reader returns no row.
            encryption_id = 0;
            try
            {
                using (SqlDataReader dataReader = DbHelper.ExecuteReader(con, selectLatestEncryptionId))
                {
                    if (dataReader.Read())
                    {
                        encryption_id = dataReader.GetInt32(0);
                        retVal = dataReader.GetGuid(1);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Get encryption key version exception: ", ex);
            }
            finally
            {
                con.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Gathers distinct, trimmed host names from both installation tables, skipping rows whose
        /// dusstatus is 'disabled' and any null or empty name.
        /// </summary>
        public List<string> GetAllInstalledHostNames(int encryptionkey_id = -1)
        {
            SqlConnection con = DbHelper.GetConnection(null, "GetAllInstalledHostNames");

            string sqlFormatString = @"SELECT DISTINCT hostname FROM dbo.zinstallations WITH(NOLOCK) WHERE dusstatus <> 'disabled' {0} UNION
                                    SELECT DISTINCT hostname FROM dbo.zapplicationservers WITH(NOLOCK) WHERE dusstatus <> 'disabled' {0}";

            // Any id of 0 or more adds a filter to both SELECTs; for example, 5 gives 'AND
            // encryptionkey_id =5'. The default of -1 leaves the clause empty, so all enabled
            // hosts are returned.
            string clause = encryptionkey_id > -1 ? "AND encryptionkey_id =" + encryptionkey_id.ToString() : string.Empty;
            string sql = string.Format(sqlFormatString, clause);

            // The HashSet drops names that match only after trimming, so 'srv1 ' and 'srv1' become
            // one entry; the order of the returned list is not defined.
            HashSet<string> retVal = new HashSet<string>();
            try
            {
                using (SqlDataReader dataReader = DbHelper.ExecuteReader(con, sql))
                {
                    while (dataReader.Read())
                    {
                        string host = dataReader.GetString(0);
                        if (!string.IsNullOrEmpty(host))
                        {
                            retVal.Add(host.Trim());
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
                con.Close();
            }

            return retVal.ToList();
        }

        /// <summary>
        /// Stamps the key version onto matching hosts in both tables in one batch. A null or empty
        /// list returns null with no database call, success also returns null, and a failure throws
        /// a wrapped exception.
        /// </summary>
        public string SaveEncryptionIdToAllInstalledHosts(int encryptionkey_id, List<string> hosts)
        {
            if (hosts == null || hosts.Count == 0)
            {
                return null;
            }

            string update_msg = null;

            List<string> hostClone = new List<string>();
            // Lowercases each name to match the SQL side, which compares
            // LOWER(LTRIM(RTRIM(hostname))); for example, 'Srv1' matches a stored ' SRV1 '.
            hosts.ForEach(x => hostClone.Add(x.ToLower()));

            List<string> hostParams = new List<string>();
            // Creates one named parameter per host, so two hosts give 'IN (@host0,@host1)' and the
            // host names are passed as values; only the integer id is formatted into the SQL text.
            for (int index = 0; index < hostClone.Count; index++)
            {
                hostParams.Add("@host" + index);
            }

            SqlConnection con = DbHelper.GetConnection(null, "SaveEncryptionIdToAllInstalledHosts");
            try
            {
                string sqlFormatString = @"UPDATE dbo.zinstallations SET encryptionkey_id = {0} WHERE LOWER(LTRIM(RTRIM(hostname))) IN ({1}) 
                                        UPDATE dbo.zapplicationservers SET encryptionkey_id = {0} WHERE LOWER(LTRIM(RTRIM(hostname))) IN({1})";
                SqlCommand cmd = DbHelper.CreateSqlCommand(con, string.Format(sqlFormatString, encryptionkey_id, string.Join(",", hostParams)));
                for (int index = 0; index < hostClone.Count; index++)
                {
                    cmd.Parameters.Add(hostParams[index], SqlDbType.VarChar).Value = hostClone[index];
                }
                // The connection is opened through the command just before execution and is closed
                // in the finally block.
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                update_msg = "Save encryption version to database failed.";
                throw new Exception("Save encryption version to database exception: ", ex);
            }
            finally
            {
                con.Close();
            }

            return update_msg;
        }

        /// <summary>
        /// Returns defaultEncryptionKey when the ConfigurableEncryptionKey setting is not 'TRUE' in
        /// any letter case, when no key version exists, or when an exception is caught and not
        /// rethrown.
        /// </summary>
        public string GetEncryptionKey(string defaultEncryptionKey, bool explicitlyThrowException = false)
        {
            try
            {
                string configParm = ConfigParamDAL.GetConfigParam("ConfigurableEncryptionKey");
                if (!string.Equals(configParm, "TRUE", StringComparison.OrdinalIgnoreCase))
                {
                    return defaultEncryptionKey;
                }

                int encryption_id;
                Guid latestGuid = GetLatestEncryptionKeyGuid(out encryption_id);
                if (encryption_id == 0)
                {
                    return defaultEncryptionKey;
                }

                // Only hosts already tagged with the latest version are collected. The list is
                // passed by ref, so the save below uses it as it stands after the EncryptionKey
                // call.
                List<string> hostList = GetAllInstalledHostNames(encryption_id);
                bool enableSHA256 = string.Equals(ConfigParamDAL.GetConfigParam("EnableSHA256Encryption"), "TRUE", StringComparison.OrdinalIgnoreCase);

                string encryptionKey = EncryptionKey.GetEncryptionKeyFromRegistry(ref hostList, latestGuid, enableSHA256, explicitlyThrowException);
                // The version is stamped onto the hosts only when a non-empty key comes back. An
                // empty or null key is returned as it is, not replaced by the default.
                if (!string.IsNullOrEmpty(encryptionKey))
                {
                    SaveEncryptionIdToAllInstalledHosts(encryption_id, hostList);
                }
                return encryptionKey;
            }
            catch (Exception e)
            {
                Log.Error("GetEncryptionKey exception", e);
                // Rethrows only when requested; otherwise execution falls through and the default
                // key is returned.
                if (explicitlyThrowException)
                {
                    throw e;
                }
            }

            return defaultEncryptionKey;
        }
    }



    /// <summary>
    /// Supplies the per-row mapping for GeneralSettingsDAL by reading each row straight into a
    /// License with ReadObject.
    /// </summary>
    public class LicenseMaterializator : MaterializatorBase<License>
    {
        protected override License ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<License>();
        }
    }
}
