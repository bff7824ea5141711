/*
 * Reads and writes configuration parameters and related admin settings in SQL Server through
 * DbHelper, mostly by calling stored procedures on a connection opened for each call. Single
 * parameter values go through a shared static cache keyed by name and optional host node id.
 * GetConfigParam reads through that cache, which loads a missing entry with
 * GetConfigParamForCache. UpdateConfigParam and EnsureDashboardExportTokenSecret call
 * RefreshConfigParam after writing so the cached entry for the written key is reloaded. The
 * remaining methods are uncached: they cover zero-byte error levels, user error categories and
 * mappings, and per-data-collector settings, and turn result rows into strings, lists or
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text; // StringBuilder
using Common;
using DAL.DBAdapter;
using Entities;

namespace DAL
{
    public class ConfigParamDAL
    {
        /// <summary>
        /// Cache key pairing a parameter name with an optional host node id, so the same name can
        /// hold a default value (null id) and per-node values as separate cache entries. Equality
        /// is the default struct comparison of both fields.
        /// </summary>
        private struct ConfigKey
        {
            internal readonly string Name;
            internal readonly int? HostNodeId;

            internal ConfigKey(string name, int? hostNodeId)
            {
                this.Name = name;
                this.HostNodeId = hostNodeId;
            }
            
            /// <summary>
            /// With a host node the hash is taken from the name and id joined as text, e.g. name
            /// "Timeout" with id 5 hashes "Timeout5". Without a host node it hashes the name alone.
            /// Equal keys therefore always produce equal hashes.
            /// </summary>
            public override int GetHashCode()
            {
                if (this.HostNodeId != null)
                    return string.Format("{0}{1}", this.Name, this.HostNodeId).GetHashCode();
                
                return (this.Name).GetHashCode();
            }
        }

        /// <summary>
        /// Shared for the whole process; on a miss the loader lambda queries the database for that
        /// key's name and host node through GetConfigParamForCache.
        /// </summary>
        private static IDataCache<ConfigKey,string> ConfigCache { get; } =
            DataCache.Instance<ConfigKey, string>(key => GetConfigParamForCache(key.Name, key.HostNodeId), 
                60);

        /// <summary>
        /// Runs zdr_have_disaster_recovery_data and reads dr_data_present from the first row only;
        /// returns false when the procedure yields no rows.
        /// </summary>
        public static bool HaveDisasterRecoveryData()
        {
            bool ret = false;
            using( var con = DbHelper.GetConnection( null ) ) { 
            using( var reader = DbHelper.ExecuteReaderEx(con, "zdr_have_disaster_recovery_data") )
            {
                if(reader.Read())
                {
                    ret = reader.GetBoolean("dr_data_present");
                }
            }
            }
            return ret;
        }

        /// <summary>
        /// Returns version_string from the first row of UmpGetDatabaseVersionInfo, or an empty
        /// string when no row comes back.
        /// </summary>
        public static string GetDatabaseVersionInfoString()
		{
            string verstring = "";
            using( var con = DbHelper.GetConnection( null ) ) { 
            using( var reader = DbHelper.ExecuteReaderEx(con, "UmpGetDatabaseVersionInfo") )
            {
                if(reader.Read())
                {
                    verstring = reader.GetString("version_string");
                }
            }
            }
            return verstring;
        }

        /// <summary>
        /// Returns build_label from the first row of UmpGetDatabaseBuildLabel, or an empty string
        /// when no row comes back.
        /// </summary>
        public static string GetDatabaseBuildLabelString()
		{
            string buildLabel = "";
            using( var con = DbHelper.GetConnection( null ) ) { 
            using( var reader = DbHelper.ExecuteReaderEx(con, "UmpGetDatabaseBuildLabel") )
            {
                if(reader.Read())
                {
                    buildLabel = reader.GetString("build_label");
                }
            }
            }
            return buildLabel;
        }
        


        /// <summary>
        /// Gets the csv list of zero byte error levels.
        /// </summary>
        /// <returns>The csv levels.</returns>

        public static string GetZeroByteErrorCsvAsParam()
		{
            Log.Debug("GetZeroByteErrorCsvAsParam: ");
            // Builds the comma-separated result from the first column of every row. Values are
            // trimmed and blank ones skipped, so rows " A ", "" and "B" give "A,B"; no rows give
            // an empty string.
            StringBuilder levels = new StringBuilder();
            bool firstTime = true;
            using( var con = DbHelper.GetConnection(null) ) {
            using (SqlDataReader reader = DbHelper.ExecuteReader(con, "UmpGetZeroByteErrorLevels"))
            {
                while (reader.Read())
                {
                    string name = reader.GetString(0).Trim();
                    if (!string.IsNullOrEmpty(name))
                    {
                        // The firstTime flag puts a comma only between kept items, never before
                        // the first one; it is cleared only after a non-blank value.
                        if(!firstTime)
                        {
                            levels.Append(",");
                        }
                        firstTime = false;
                        levels.Append(name);
                    }
                }
            }
            }
            return levels.ToString();
        }

        /// <summary>
        /// Reads the default (no host node) value through the cache. Only a value equal to "true"
        /// ignoring case allows it, so "TRUE" gives true while "yes", an empty value or a missing
        /// parameter give false.
        /// </summary>
        public static bool AllowNonPrefixedDecryption()
        {
            const string parameterName = "AllowNonPrefixedDecryption";
            bool allow = false;

            string parameterValue = GetConfigParam(parameterName, null);
            if (!String.IsNullOrEmpty(parameterValue))
            {
                if (String.Compare(parameterValue, "true", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    allow = true;
                }
            }
            
            return allow;
        }

        /// <summary>
        /// Reads through the cache, so a value can be served without a database call. A key that is
        /// not cached yet is loaded by GetConfigParamForCache.
        /// </summary>
        public static string GetConfigParam(string name, int? hostNodeId)
        {
            var key = new ConfigKey(name, hostNodeId);
            return ConfigCache[key];
        }
		
        private static string GetConfigParamForCache(string name, int? hostNodeId)
        {
            string paramvalue = "";
            SqlParams sqlParams = new SqlParams();
            sqlParams.Add(new SqlParameter("@paramname", name));
            if (hostNodeId != null)
            {
                sqlParams.Add(new SqlParameter("@hostnode_id", hostNodeId));
            }
            // The single-line text of the parameters is handed to GetConnection along with the
            // request.
            using( var con = DbHelper.GetConnection(sqlParams.ToStringSingleLine()) ) { 
            using (DataReaderAdapter reader = DbHelper.ExecuteReaderEx(con, "UmpSelectConfigParam", sqlParams))
            {
                if (reader.Read()) //only pull first result
                    paramvalue = reader.GetString("paramvalue");
            }
            }
            return paramvalue;
        }

        /// <summary>
        /// Writes the value, then refreshes the cache entry for the same name and host node, so
        /// later GetConfigParam calls see the new value. Returns the row count from
        /// ExecuteProcedure. Cached entries for the same name under other host node ids are not
        /// refreshed here.
        /// </summary>
        public static int UpdateConfigParam(string name, string value, string user_sid, int? hostNodeId)
        {
            int rows;
            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            sqlParameters.Add(new SqlParameter("@paramname", name));
            sqlParameters.Add(new SqlParameter("@paramvalue", value));
            sqlParameters.Add(new SqlParameter("@user_sid", user_sid));

            if (hostNodeId != null)
            {
                sqlParameters.Add(new SqlParameter("@hostnode_id", hostNodeId));
            }
            // The text given to GetConnection carries the procedure name and every parameter, the
            // value included.
            using( var con = DbHelper.GetConnection("UmpUpdateConfigParam " + sqlParameters.ToStringSingleLine()) ) { 
                rows = DbHelper.ExecuteProcedure(con, "UmpUpdateConfigParam", sqlParameters);
            }

            RefreshConfigParam(name, hostNodeId);
            return rows;
        }
        
        /// <summary>
        /// Forcibly updates the encrypted DashboardExportTokenSecret in zParams table
        /// NOTE: The paramvalue needs to be the output of Common.Crypto.EncryptWithPrefixV1(...)
        /// </summary>
        /// <param name="name">name of the parameter</param>
        /// <param name="encryptedValue">Common.Crypto.EncryptWithPrefix(...) encrypted value.</param>
        /// <param name="user_sid">User SID.</param>
        public static void EnsureDashboardExportTokenSecret(string name, string encryptedValue, string user_sid)
        {
            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            sqlParameters.Add(new SqlParameter("@paramname", name));
            sqlParameters.Add(new SqlParameter("@paramvalue", encryptedValue));
            sqlParameters.Add(new SqlParameter("@user_sid", user_sid));
            // Builds the connection text by hand so the encrypted value appears only as
            // [REDACTED], unlike UpdateConfigParam, which passes all parameters.
            string redactedInfo = "UmpEnsureDashboardExportTokenSecret @paramname=" + name + ", @paramvalue=[REDACTED], @user_sid=" + user_sid;
            using( var con = DbHelper.GetConnection(redactedInfo) ) { 
                DbHelper.ExecuteProcedure(con, "UmpEnsureDashboardExportTokenSecret", sqlParameters);
            }

            // Only the default (null host node) cache entry for this name is refreshed; the write
            // passed no host node either.
            RefreshConfigParam(name, null); // null host node id will load default
        }

        /// <summary>
        /// Updates the csv of zero byte error levels.
        /// </summary>
        /// <param name="value">Levels.</param>

        public static void UpdateZeroByteErrorCsvAsParam(string value)
		{
            // Builds one SQL batch: create a temp table, insert one row per comma-separated item,
            // then execute UmpUpdateZeroByteErrorLevels. The batch must run on one connection
            // because a # temp table exists only in the session that created it. value must not be
            // null, since Split is called on it.
            StringBuilder sqlText = new StringBuilder();
            List<SqlParameter> levelParameters = new List<SqlParameter>();

            sqlText.AppendLine("CREATE TABLE #zerobytelevels");
            sqlText.AppendLine("(canonicallevelname VARCHAR(30) COLLATE database_default NOT NULL);");
            // Items are not trimmed and empty items are kept. For example "A,B" produces @level0 =
            // "A" and @level1 = "B", while an empty string produces a single empty @level0.
            foreach (string s in value.Split(','))
            {
                // Parameter names follow the list count, so each INSERT gets a unique placeholder
                // and the values stay bound as parameters rather than pasted into the SQL text.
                string parameterName = "@level" + levelParameters.Count;
                sqlText.Append("INSERT INTO #zerobytelevels VALUES (");
                sqlText.Append(parameterName);
                sqlText.AppendLine(");");
                levelParameters.Add(new SqlParameter(parameterName, s));
            }

            //call SP to parse string and do updates
            sqlText.AppendLine("EXEC UmpUpdateZeroByteErrorLevels;");

            // The logged text holds only the @levelN placeholders, not the level values.
            Log.Info(sqlText.ToString());

            //execute sql
            var command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null), sqlText.ToString());
            command.Parameters.AddRange(levelParameters.ToArray());
            // The connection is opened by hand here, and the finally block closes it even when the
            // batch throws.
            command.Connection.Open();
            try {
                command.ExecuteNonQuery();
            } finally {
                command.Connection.Close();
            }
        }

        /// <summary>
        /// Get dictionary categoryid-Name pairs
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, string> GetUserErrorCategories()
        {
            Log.Debug("GetUserErrorCategories: ");
            // Maps the first column, read as a byte, to the category name in the second column. If
            // a category id repeats, the later row overwrites the earlier name.
            Dictionary<int, string> dict = new Dictionary<int,string>();
            using( var con = DbHelper.GetConnection(null) ) {
            using (SqlDataReader reader = DbHelper.ExecuteReader(con, "UmpGetUserErrorCategories"))
            {
                while (reader.Read())
                {
                    dict[reader.GetByte(0)] = reader.GetString(1);
                }
            }
            }
            return dict;
        }
        
        /// <summary>
        /// Get dictionary of categoryid-Product-ErrorCode pairs
        /// </summary>
        /// <returns>Key is categoryid, inner pair is Key-ProductId, Value-ErrorCode</returns>
        public static Dictionary<int, List<KeyValuePair<int,string>>> GetUserErrorMappings()
        {
            Log.Debug("GetUserErrorMappings: ");
            // Groups rows by category id. Each row appends a (product id, error code) pair to its
            // category's list in read order, so a category appears only if it has at least one
            // mapping row.
            Dictionary<int, List<KeyValuePair<int,string>>> dict = new Dictionary<int, List<KeyValuePair<int,string>>>();
            using( var con = DbHelper.GetConnection(null) ) {
            using (SqlDataReader reader = DbHelper.ExecuteReader(con, "UmpGetUserErrorMappings"))
            {
                while (reader.Read())
                {
                    //category--->product/error
                    byte categoryId = reader.GetByte(0);
                    // Creates the list the first time a category id is seen, so the Add below
                    // always finds one.
                    if(!dict.ContainsKey(categoryId))
                    {
                       dict[categoryId] = new List<KeyValuePair<int, string>>();
                    }
                    dict[categoryId].Add(new KeyValuePair<int, string> (reader.GetInt32(1), reader.GetString(2)));
                }
            }
            }
            return dict;
        }

        /// <summary>
        /// Delete User Error category, call nothing on a NULL category name etc.
        /// </summary>
        public static void DeleteUserErrorMapping(int categoryId, int productId, string errorCode, string userSid)
        {
            // Sends the category, product, error code and user sid to UmpDeleteUserErrorMapping on
            // its own connection; nothing is read back.
            Log.Debug("DeleteUserErrorMapping: ");
            
            using( var con = DbHelper.GetConnection(null) ) {
                List<SqlParameter> sqlParams = new List<SqlParameter>();
                sqlParams.Add(new SqlParameter("@category_id", categoryId));
                sqlParams.Add(new SqlParameter("@product_id", productId));
                sqlParams.Add(new SqlParameter("@error_code", errorCode));
                sqlParams.Add(new SqlParameter("@user_sid", userSid));

                DbHelper.ExecuteProcedure(con, "UmpDeleteUserErrorMapping", sqlParams);
            }
        }

        /// <summary>
        /// Update User error mapping, null old product id if it is an insert, not update, use new if old is NULL
        /// </summary>
        public static void UpdateUserErrorMapping(int categoryId, int newProductId, int? oldProductId, string newErrorCode, string oldErrorCode, string userSid)
        {
            // Passes both the old and the new product id and error code with the category and user
            // in one procedure call; whether a row is inserted or updated is decided by
            // UmpUpdateOrInsertUserErrorMapping.
            Log.Debug("UpdateUserErrorMapping: ");
            
            using( var con = DbHelper.GetConnection(null) ) {
                List<SqlParameter> sqlParams = new List<SqlParameter>();
                sqlParams.Add(new SqlParameter("@category_id", categoryId));
                sqlParams.Add(new SqlParameter("@new_product_id", newProductId));
                sqlParams.Add(new SqlParameter("@old_product_id", oldProductId));
                sqlParams.Add(new SqlParameter("@new_error_code", newErrorCode));
                sqlParams.Add(new SqlParameter("@old_error_code", oldErrorCode));
                sqlParams.Add(new SqlParameter("@user_sid", userSid));

                DbHelper.ExecuteProcedure(con, "UmpUpdateOrInsertUserErrorMapping", sqlParams);
            }
        }

        /// <summary>
        /// Update User Error category name
        /// </summary>
        public static void UpdateUserErrorCategory(int categoryId, string categoryName, string userSid)
        {
            // Sends the category id, new name and user sid to UmpUpdateUserErrorCategory; nothing
            // is read back.
            Log.Debug("UpdateUserErrorCategory: ");
            
            using( var con = DbHelper.GetConnection(null) ) {
                List<SqlParameter> sqlParams = new List<SqlParameter>();
                sqlParams.Add(new SqlParameter("@category_id", categoryId));
                sqlParams.Add(new SqlParameter("@category_name", categoryName));
                sqlParams.Add(new SqlParameter("@user_sid", userSid));

                DbHelper.ExecuteProcedure(con, "UmpUpdateUserErrorCategory", sqlParams);
            }
        }

        /// <summary>
        /// Gets the datacollectorsettings zparams.
        /// </summary>
        /// <returns>The datacollectorsettings zparams.</returns>
        public static List<DataCollectorSettings> GetDataCollectorZParams()
        {
            Log.Debug("GetDataCollectorZParams: ");
            // Builds one settings object per host node from two result sets. The first gives
            // status and named parameters; the second gives per-command-type concurrency.
            List<DataCollectorSettings> settings = new List<DataCollectorSettings>();

            // get overall data collector settings.
            using( var con = DbHelper.GetConnection(null) ) {
                using (SqlDataReader reader = DbHelper.ExecuteReader(con, "UmpGetDataCollectorZParams"))
                {
                    while (reader.Read())
                    {
                        // Each row of the first set is one parameter of one host node, so a host
                        // is created on its first row and then filled in by its later rows.
                        int id = Convert.ToInt32(reader[reader.GetOrdinal("hostnode_id")]);
                        if (!settings.Exists(d => d.DataCollectorId == id))
                        {
                            settings.Add(new DataCollectorSettings()
                            {
                                DataCollectorId = id,
                                CollectorName = reader[reader.GetOrdinal("hostname")].ToString(),
                                MaxConcurrentProcessesPerDcs = 32, // can be overriden below
                                CommandConcurrencySetting = new List<CommandConcurrencySetting>()
                            });
                        }
                        // Single finds exactly one match, because a host id is added only when it
                        // does not already exist.
                        DataCollectorSettings setting = settings.Single(d => d.DataCollectorId == id);

                        string status = reader[reader.GetOrdinal("dusstatus")].ToString();
                        // Every row for a host rewrites these flags from its status column.
                        // Enabled is true unless the status is "DISABLED" ignoring case, and
                        // Master is true only for "MASTER", so "master" gives Enabled true and
                        // Master true.
                        setting.Decommissioned = Convert.ToInt16(reader["decommissioned"]) == 1;
                        setting.Enabled = string.Compare(status, "DISABLED", true) != 0;
                        setting.Master = string.Compare(status, "MASTER", true) == 0;

                        // Only three parameter names are copied into the settings; rows with any
                        // other name only refresh the status flags above.
                        switch (reader[reader.GetOrdinal("paramname")].ToString())
                        {
                            case "SnapshotDirectory":
                                setting.SnapshotLocation = reader[reader.GetOrdinal("paramvalue")].ToString();
                                break;
                            case "CustomTracePath":
                                setting.LogLocation = reader[reader.GetOrdinal("paramvalue")].ToString();
                                break;
                            case "MaxConcurrentProcessesPerDcs":
                                // GetOrdinal throws IndexOutOfRangeException when the paramvalue
                                // column is missing, which leaves the current value in place. A
                                // non-numeric value raises a FormatException, which this catch
                                // does not handle.
                                try {
                                    int maxConcurrentProcessesPerDcs = 32;
                                    maxConcurrentProcessesPerDcs = Convert.ToInt32(reader[reader.GetOrdinal("paramvalue")].ToString());
                                    setting.MaxConcurrentProcessesPerDcs = maxConcurrentProcessesPerDcs;
                                } catch (IndexOutOfRangeException) {
                                    // Do nothing. Field does not exist
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // get command concurrency settings
            using( var con = DbHelper.GetConnection(null) ) {
                // Rows whose command type is not in this list are skipped, so their concurrency
                // never reaches the settings.
                List<string> validCommandTypes = new List<string> { "BackupActivity", "InProgressJobs", "MediaActivity", "MediaInventory", "DisasterRecovery", "SystemEvents", "PolicyUpdate", "BeReportGen", "CustomUpdate", "Storage" };
                using( SqlDataReader reader = DbHelper.ExecuteReader(con, "UmpGetDataCollectorHostConcurrency")) 
                {
                    while (reader.Read())
                    {
                        string commandTypes = reader[reader.GetOrdinal("commandtype")].ToString();
                        if (validCommandTypes.Contains(commandTypes))
                        {
                            // Selects the host whose list receives this command type's concurrency
                            // entry.
                            int dataCollectorId = Convert.ToInt32(reader[reader.GetOrdinal("hostnode_id")].ToString());
                            var commandConcurrencyToAdd = new CommandConcurrencySetting
                            {
                                ConcurrentRequests = Convert.ToInt32(reader[reader.GetOrdinal("concurrent_requests")].ToString()),
                                CommandType = new CommandType
                                {
                                    Id = Convert.ToInt32(reader[reader.GetOrdinal("commandtype_id")].ToString()),
                                    Name = commandTypes,
                                    DescriptionShort = reader[reader.GetOrdinal("description_short")].ToString()
                                }
                            };
                            int id = (int)reader[reader.GetOrdinal("hostnode_id")];
                            // A host with concurrency rows but no rows in the first result set is
                            // added here without a MaxConcurrentProcessesPerDcs value or status
                            // flags.
                            if (!settings.Exists(d => d.DataCollectorId == id))
                            {
                                settings.Add(new DataCollectorSettings()
                                {
                                    DataCollectorId = id,
                                    CollectorName = reader[reader.GetOrdinal("hostname")].ToString(),
                                    CommandConcurrencySetting = new List<CommandConcurrencySetting>()
                                });
                            }
                            settings.Single(r => r.DataCollectorId == dataCollectorId).CommandConcurrencySetting.Add(commandConcurrencyToAdd);
                        }
                    }
                }
            }
            return settings;
        }


        /// <summary>
        /// Sets the datacollectorsettings zparams.
        /// NOTE: default values for the paramaters handle the situtation when the id of the datacollector has not
        /// been persisted.  Currently this is only done in the case where someone is activating a slave for the first time,
        /// because in that case, we dont know the datacollectors id in the DB.  When a datacollector id is unknown, we create
        /// the settigns as default in the DTO on first load, and then store the settings when the activation takes place.
        /// This method sets any data collector parameters provided.
        /// </summary>
        public static void SetDataCollectorZParams(List<DataCollectorSettings> settings)
        {
            // Each setting is written in its own procedure call on its own connection. A -1
            // maximum throws before that setting is written, but settings earlier in the list have
            // already been saved.
            foreach (DataCollectorSettings setting in settings)
            {
                if (setting.MaxConcurrentProcessesPerDcs == -1)
                {
                    throw new ArgumentException("MaxConcurrentProcessesPerDcs is -1.  Invalid Parameter, DCS settings not updated via UmpUpdateDataCollectorHostConcurrency.");
                }
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter("@hostnode_id", setting.DataCollectorId));
                parameters.Add(new SqlParameter("@customTracePath", setting.LogLocation));
                parameters.Add(new SqlParameter("@snapshotDirectory", setting.SnapshotLocation));
                parameters.Add(new SqlParameter("@enabledStatus", setting.Enabled));
                parameters.Add(new SqlParameter("@decommissioned", setting.Decommissioned));
                parameters.Add(new SqlParameter("@maxConcurrentProcessesPerDcs", setting.MaxConcurrentProcessesPerDcs));

                // Each command type's concurrency comes from the setting's list, defaulting to 1
                // when the type is absent. Single throws if the same type appears more than once
                // in the list.
                int backupActivityConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "BackupActivity") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "BackupActivity").ConcurrentRequests : 1;
                int inProgressJobsConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "InProgressJobs") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "InProgressJobs").ConcurrentRequests : 1;
                int mediaInventoryConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "MediaInventory") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "MediaInventory").ConcurrentRequests : 1;
                int disasterRecoveryConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "DisasterRecovery") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "DisasterRecovery").ConcurrentRequests : 1;
                int systemEventsConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "SystemEvents") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "SystemEvents").ConcurrentRequests : 1;
                int mediaActivityConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "MediaActivity") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "MediaActivity").ConcurrentRequests : 1;
                int policyUpdateConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "PolicyUpdate") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "PolicyUpdate").ConcurrentRequests : 1;
                int beReportGenConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "BeReportGen") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "BeReportGen").ConcurrentRequests : 1;
                int storageConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "Storage") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "Storage").ConcurrentRequests : 1;
                // CustomUpdate defaults to -1 instead of 1 and is sent as @xdmUpdateConcurrency.
                int xdmUpdateConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "CustomUpdate") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "CustomUpdate").ConcurrentRequests : -1;

                parameters.Add(new SqlParameter("@backupActivityConcurrency", backupActivityConcurrency));
                parameters.Add(new SqlParameter("@inProgressJobsConcurrency", inProgressJobsConcurrency));
                parameters.Add(new SqlParameter("@mediaInventoryConcurrency", mediaInventoryConcurrency));
                parameters.Add(new SqlParameter("@disasterRecoveryConcurrency", disasterRecoveryConcurrency));
                parameters.Add(new SqlParameter("@systemEventsConcurrency", systemEventsConcurrency));
                parameters.Add(new SqlParameter("@mediaActivityConcurrency", mediaActivityConcurrency));
                parameters.Add(new SqlParameter("@policyUpdateConcurrency", policyUpdateConcurrency));
                parameters.Add(new SqlParameter("@beReportGenConcurrency", beReportGenConcurrency));
                parameters.Add(new SqlParameter("@storageConcurrency", storageConcurrency));
                parameters.Add(new SqlParameter("@xdmUpdateConcurrency", xdmUpdateConcurrency));

                using( var con = DbHelper.GetConnection(null) ) {
                    DbHelper.ExecuteProcedure(con, "UmpUpdateDataCollectorHostConcurrency", parameters);
                }
            }
        }

        public static List<string> QueryValue(string request, string parms)
        {
            List<string> result = new List<string>();
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@request", request));
            if (parms != null)
            {
                parameters.Add(new SqlParameter("@parms", parms));
            }
            using( var con = DbHelper.GetConnection(null) ) {
            using (DataReaderAdapter reader = DbHelper.ExecuteReaderEx(con, "UmpQueryValue", parameters))
            {
            while (reader.Read())
            {
                switch (request)
                {
                    // Each of these requests adds product_id as a string, one entry per returned
                    // row.
                    case "hasDataDomain":
                    case "hasvCenter":
                    case "hasNBU":
                    case "hasVAST":
                    case "hasTSM":
                    case "hasZerto":
                    case "hasStoreOnce":
                    case "hasDPM":
                    case "hasCohesity":
                    case "hasAvamar":
                    case "hasVeeam":
                        result.Add(reader.GetInt32("product_id").ToString());
                        break;
                    case "singleProduct":
                        result.Add(reader.GetInt32("product_id").ToString());
                        break;
                    // Adds one "true" or "false" per row according to whether configured_count is
                    // above zero, e.g. 3 gives "true" and 0 gives "false".
                    case "slaConfigured":
                    case "snowIncidentsConfigured":
                    {
                        int configured_count = reader.GetInt32("configured_count");
                        if (configured_count > 0)
                        {
                            result.Add("true");
                        } else
                        {
                            result.Add("false");
                        }
                    }
                        break;
                    default:
                        break;
                }
            }
            }
            }
            return result;
        }

        public static Dictionary<string, string> GetAllEncryptedParams()
        {
            // Plain SQL text rather than a procedure. It selects values that start with "AES", end
            // with a period and are longer than 4 characters. NOLOCK reads without waiting on row
            // locks, so rows not yet committed can appear.
            string sqlText = "SELECT paramname, paramvalue FROM dbo.zparams WITH (NOLOCK) WHERE paramvalue LIKE 'AES%.' AND LEN(paramvalue) > 4";
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            using( var con = DbHelper.GetConnection(null) ) {
                DataReaderAdapter adapter = DbHelper.ExecuteReaderEx(con, sqlText);
                while (adapter.Read())
                {
                    // Dictionary.Add throws if the same paramname is returned twice.
                    parameters.Add(adapter.GetString("paramname"), adapter.GetString("paramvalue"));
                }
            }
            return parameters;
        }
		
        /// <summary>
        /// Returns paramvalue from the first row of GetRdcPackagesRepositoryPath, or an empty
        /// string when there is none.
        /// </summary>
        public static string GetRdcPackageRepositoryDir()
        {
            string rdcPackageRepositoryDir = "";
            using( var con = DbHelper.GetConnection( null ) ) { 
                using (DataReaderAdapter reader = DbHelper.ExecuteReaderEx(con, "GetRdcPackagesRepositoryPath"))
                {
                    if (reader.Read())
                    {
                        rdcPackageRepositoryDir = reader.GetString("paramvalue"); // value that indicates where to save all the PIs .nPkg file
                    }
                }
            }
            return rdcPackageRepositoryDir;
        }
        
        /// <summary>
        /// Builds the same key GetConfigParam uses and asks the cache to refresh that entry. It is
        /// public, so callers that change a parameter by other means can refresh its cached value;
        /// a null host node refreshes only the default entry.
        /// </summary>
        public static void RefreshConfigParam(string name, int? hostnodeId)
        {
            ConfigKey key = new ConfigKey(name, hostnodeId);
            ConfigCache.Refresh(key);
        }
    }
}
