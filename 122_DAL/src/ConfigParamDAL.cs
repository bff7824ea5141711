/*
 * Reads and writes configuration parameters and related settings in SQL Server through stored
 * procedures and ad hoc SQL, mostly opening one connection per call through DbHelper and disposing
 * it when the call ends. Single named parameters are read through a process-wide cache keyed by
 * name and optional host node id; a cache miss loads the value with the UmpSelectConfigParam
 * procedure. Writers that change a cached parameter call RefreshConfigParam afterwards, so later
 * reads go back to the database instead of returning the old value. Other methods return the
 * zero-byte error levels as a comma-joined string, user error categories and mappings, and
 * per-host data collector settings, and write them back.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Common;
using DAL.DBAdapter;
using Entities;

namespace DAL
{
    public class ConfigParamDAL
    {
        /// <summary>
        /// Return whether or not the database has disaster recovery data.
        /// </summary>
        public static bool HaveDisasterRecoveryData()
        {
            // Stays false when the procedure returns no rows; only the first row's flag is read.
            bool hasDRData = false;
            using (SqlConnection connection = DbHelper.GetConnection())
            using (DataReaderAdapter reader = DbHelper.ExecuteReaderEx(connection, "zdr_have_disaster_recovery_data"))
            {
                // Only the first row counts, and any further rows are ignored.
                if (reader.Read())
                {
                    hasDRData = reader.GetBoolean("dr_data_present");
                }
            }
            return hasDRData;
        }

        public static string GetDatabaseVersionInfoString()
        {
            // The empty string is the result when the procedure returns no row, so callers cannot
            // tell a missing version from an empty one.
            string versionString = "";
            using (SqlConnection connection = DbHelper.GetConnection())
            using (DataReaderAdapter reader = DbHelper.ExecuteReaderEx(connection, "UmpGetDatabaseVersionInfo"))
            {
                if (reader.Read())
                {
                    versionString = reader.GetString("version_string");
                }
            }
            return versionString;
        }

        public static string GetDatabaseBuildLabelString()
        {
            // As with the version string, the empty string is returned when no row comes back.
            string buildLabelString = "";
            using (SqlConnection connection = DbHelper.GetConnection())
            using (DataReaderAdapter reader = DbHelper.ExecuteReaderEx(connection, "UmpGetDatabaseBuildLabel"))
            {
                if (reader.Read())
                {
                    buildLabelString = reader.GetString("build_label");
                }
            }
            return buildLabelString;
        }

        /// <summary>
        /// Retrieve ZeroByteErrorLevels as a csv string
        /// </summary>
        /// <returns>string of comma separated list of levels - no spaces</returns>
        public static string GetZeroByteErrorCsvAsParam()
        {
            // Only the method name is logged, and no values.
            Log.Debug("GetZeroByteErrorCsvAsParam: ");
            StringBuilder csvBuilder = new StringBuilder();
            // Tracks whether a comma is needed, so the output has no leading, trailing or doubled
            // separators.
            bool first = true;

            using (SqlConnection connection = DbHelper.GetConnection())
            using (SqlDataReader reader = DbHelper.ExecuteReader(connection, "UmpGetZeroByteErrorLevels"))
            {
                while (reader.Read())
                {
                    // Values are trimmed and blank ones skipped; rows "A ", "" and "B" give "A,B".
                    // The value is read as a string from the first column.
                    string value = reader.GetString(0).Trim();
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (!first)
                        {
                            csvBuilder.Append(",");
                        }
                        first = false;
                        csvBuilder.Append(value);
                    }
                }
            }
            return csvBuilder.ToString();
        }

        /// <summary>
        /// Return whether or not to allow decryption of zparams that are not prefixed with a scheme name
        /// </summary>
        public static bool AllowNonPrefixedDecryption()
        {
            bool ret = false;
            // Goes through the cached reader, so a change to this parameter can take up to the
            // cache timeout to be seen unless RefreshConfigParam is called.
            string val = ConfigParamDAL.GetConfigParam(name: "AllowNonPrefixedDecryption");
            // Only a case-insensitive "true" enables it: "TRUE" gives true, while "yes", "1",
            // empty or a missing parameter give false.
            if (!String.IsNullOrEmpty(value: val) && String.Compare(strA: val, strB: "true", comparisonType: StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Looks up ConfigCache by name and host node id; a null host node id is a separate key
        /// from any numbered one, so ("X", null) and ("X", 5) are cached and loaded apart.
        /// </summary>
        public static string GetConfigParam(string name, int? hostNodeId = null)
        {
            return ConfigCache[new ConfigKey(name, hostNodeId)];
        }

        /// <summary>
        /// The loader the cache calls on a miss; it returns the empty string when the procedure
        /// finds no row, and that empty string is what gets cached.
        /// </summary>
        private static string GetConfigParamForCache(string name, int? hostNodeId = null)
        {
            string result = "";

            SqlParams parameters = new SqlParams();
            parameters.Add(new SqlParameter("@paramname", name));
            // @hostnode_id is sent only when a host node is given, which leaves the procedure's
            // own handling of a missing host node in charge.
            if (hostNodeId.HasValue)
            {
                parameters.Add(new SqlParameter("@hostnode_id", hostNodeId.Value));
            }

            // The parameter list is passed as command info, in a single-line form.
            using (var connection = DbHelper.GetConnection(commandInfo: parameters.ToStringSingleLine()))
            using (DataReaderAdapter reader = DbHelper.ExecuteReaderEx(connection, "UmpSelectConfigParam", parameters))
            {
                if (reader.Read())
                {
                    result = reader.GetString("paramvalue");
                }
            }

            return result;
        }

        /// <summary>
        /// Updates config param.
        /// </summary>
        /// <param name="name">the variable name</param>
        /// <param name="value">the variable value</param>
        /// <param name="user_sid">the user sid</param>
        /// <param name="hostNodeId">optional host node id</param>
        public static int UpdateConfigParam(string name, string value, string user_sid, int? hostNodeId = null)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@paramname", name));
            parameters.Add(new SqlParameter("@paramvalue", value));
            parameters.Add(new SqlParameter("@user_sid", user_sid));
            if (hostNodeId.HasValue)
            {
                parameters.Add(new SqlParameter("@hostnode_id", hostNodeId.Value));
            }

            // The command description includes every parameter value, including the value being
            // written.
            using (SqlConnection connection = DbHelper.GetConnection(commandInfo: $"UmpUpdateConfigParam {parameters.ToStringSingleLine()}"))
            {
                var result = DbHelper.ExecuteProcedure(connection, "UmpUpdateConfigParam", parameters);
                // Refreshes the cache entry for this exact name and host node id after the write,
                // so the next GetConfigParam sees the new value; an entry for the same name under
                // another host node id is not refreshed.
                RefreshConfigParam(name, hostNodeId);
                return result;
            }
        }

        /// <summary>
        /// Conditionally creates a DashboardExportTokenSecret in the dbo.zparams table.  (If no DashboardExportTokenSecret exists, it will create one.)
        /// </summary>
        public static void EnsureDashboardExportTokenSecret(string name, string encryptedValue, string user_sid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@paramname", name));
            parameters.Add(new SqlParameter("@paramvalue", encryptedValue));
            parameters.Add(new SqlParameter("@user_sid", user_sid));
            // The command description writes [REDACTED] in place of the encrypted value, so the
            // secret does not appear in that text.
            using (SqlConnection connection = DbHelper.GetConnection(commandInfo: $"UmpEnsureDashboardExportTokenSecret @paramname={name}, @paramvalue=[REDACTED], @user_sid={user_sid}" ))
            {
                DbHelper.ExecuteProcedure(connection, "UmpEnsureDashboardExportTokenSecret", parameters);
            }
            // The refresh runs after the connection is disposed, and is skipped if the procedure
            // throws.
            RefreshConfigParam(name, null);
        }

        /// <summary>
        /// Update ZeroByteErrorCsvAsParam
        /// </summary>
        /// <param name="value">string of comma separated list of levels - no spaces</param>
        public static void UpdateZeroByteErrorCsvAsParam(string value)
        {
            StringBuilder sqlString = new StringBuilder();
            // The temporary table lives only for this session, so the table creation, the inserts
            // and the procedure call are sent as one batch on one connection.
            sqlString.AppendLine("CREATE TABLE #zerobytelevels");
            sqlString.AppendLine("(canonicallevelname VARCHAR(30) COLLATE database_default NOT NULL);");
            string[] levels = value.Split(',');
            for (int i = 0; i < levels.Length; i++)
            {
                // Each level gets its own parameter name: "A,B" builds inserts for @level0 and
                // @level1, filled in the second loop by the same index.
                sqlString.AppendLine($"INSERT INTO #zerobytelevels VALUES (@level{i});");
            }
            sqlString.AppendLine("EXEC UmpUpdateZeroByteErrorLevels;");
            // The logged SQL holds only the parameter names, not the level values.
            Log.Info(sqlString.ToString());

            SqlConnection connection = DbHelper.GetConnection();
            SqlCommand cmd = DbHelper.CreateSqlCommand(connection, sqlString.ToString());
            // This loop must use the same indexes as the insert loop above, or a parameter named
            // in the SQL would have no value.
            for (int i = 0; i < levels.Length; i++)
            {
                cmd.Parameters.AddWithValue($"@level{i}", levels[i]);
            }
            cmd.Connection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Closing in finally makes sure the connection is closed even when the batch
                // throws.
                cmd.Connection.Close();
            }
        }

        #region User Error Config - User configurable mapping of Error codes to categories

        /// <summary>
        /// Retrieve the list of user error categories
        /// </summary>
        public static Dictionary<int, string> GetUserErrorCategories()
        {
            Log.Debug("GetUserErrorCategories: ");
            var results = new Dictionary<int, string>();

            using (SqlConnection connection = DbHelper.GetConnection())
            using (SqlDataReader reader = DbHelper.ExecuteReader(connection, "UmpGetUserErrorCategories"))
            {
                while (reader.Read())
                {
                    // The first column is read as a byte and widened to int; if an id repeats, the
                    // later row overwrites the earlier name.
                    results[(int)reader.GetByte(0)] = reader.GetString(1);
                }
            }

            return results;
        }

        /// <summary>
        /// Retrieve the list of current user Product/Error Code to User Error Category mappings
        /// </summary>
        public static Dictionary<int, List<KeyValuePair<int, string>>> GetUserErrorMappings()
        {
            Log.Debug("GetUserErrorMappings: ");
            var results = new Dictionary<int, List<KeyValuePair<int, string>>>();

            using (SqlConnection connection = DbHelper.GetConnection())
            using (SqlDataReader reader = DbHelper.ExecuteReader(connection, "UmpGetUserErrorMappings"))
            {
                while (reader.Read())
                {
                    // Rows are grouped by the byte in the first column, and each group keeps the
                    // procedure's row order.
                    byte pid = reader.GetByte(0);
                    if (!results.ContainsKey(pid))
                    {
                        results[pid] = new List<KeyValuePair<int, string>>();
                    }
                    // Each entry pairs the integer second column with the string third column.
                    results[pid].Add(new KeyValuePair<int, string>(reader.GetInt32(1), reader.GetString(2)));
                }
            }
            return results;
        }

        /// <summary>
        /// Delete a Product/Error Code User Error Category mapping
        /// </summary>
        public static void DeleteUserErrorMapping(int categoryId, int productId, string errorCode, string userSid)
        {
            Log.Debug("DeleteUserErrorMapping: ");
            using (SqlConnection connection = DbHelper.GetConnection())
            {
                var parms = new List<SqlParameter>();
                parms.Add(new SqlParameter("@category_id", categoryId));
                parms.Add(new SqlParameter("@product_id", productId));
                parms.Add(new SqlParameter("@error_code", errorCode));
                parms.Add(new SqlParameter("@user_sid", userSid));

                // Runs under a connection from DbHelper and adds no cache refresh, since these
                // mappings are not read through ConfigCache.
                DbHelper.ExecuteProcedure(connection, "UmpDeleteUserErrorMapping", parms);
            }
        }

        /// <summary>
        /// Update or Insert a Product/Error Code User Error Category mapping
        /// </summary>
        public static void UpdateUserErrorMapping(int categoryId, int newProductId, int? oldProductId, string newErrorCode, string oldErrorCode, string userSid)
        {
            Log.Debug("UpdateUserErrorMapping: ");
            using (SqlConnection connection = DbHelper.GetConnection())
            {
                var parms = new List<SqlParameter>();
                parms.Add(new SqlParameter("@category_id", categoryId));
                parms.Add(new SqlParameter("@new_product_id", newProductId));
                // The old product id may be null, which is passed straight to the procedure
                // together with the old error code.
                parms.Add(new SqlParameter("@old_product_id", oldProductId));
                parms.Add(new SqlParameter("@new_error_code", newErrorCode));
                parms.Add(new SqlParameter("@old_error_code", oldErrorCode));
                parms.Add(new SqlParameter("@user_sid", userSid));

                // One procedure handles both cases, updating or inserting a mapping according to
                // the parameters it receives.
                DbHelper.ExecuteProcedure(connection, "UmpUpdateOrInsertUserErrorMapping", parms);
            }
        }

        /// <summary>
        /// Update a User Error Category
        /// </summary>
        public static void UpdateUserErrorCategory(int categoryId, string categoryName, string userSid)
        {
            Log.Debug("UpdateUserErrorCategory: ");
            using (SqlConnection connection = DbHelper.GetConnection())
            {
                var parms = new List<SqlParameter>();
                parms.Add(new SqlParameter("@category_id", categoryId));
                parms.Add(new SqlParameter("@category_name", categoryName));
                parms.Add(new SqlParameter("@user_sid", userSid));

                // Changes the name of an existing category id; nothing is cached here, so no
                // refresh follows.
                DbHelper.ExecuteProcedure(connection, "UmpUpdateUserErrorCategory", parms);
            }
        }
        #endregion


        #region Data Collector Concurrency Settings

        /// <summary>
        /// Retrieve the Data Collector Concurrency Settings.
        /// </summary>
        public static List<DataCollectorSettings> GetDataCollectorZParams()
        {
            // Builds one DataCollectorSettings per host node from two queries: the first fills
            // paths, status and process limits, and the second adds per-command concurrency for a
            // fixed set of job types.
            Log.Debug("GetDataCollectorZParams: ");
            var configCollection = new List<DataCollectorSettings>();

            using (SqlConnection connection = DbHelper.GetConnection())
            using (SqlDataReader reader = DbHelper.ExecuteReader(connection, "UmpGetDataCollectorZParams"))
            {
                while (reader.Read())
                {
                    // The first query returns one row per host and parameter, so a host usually
                    // appears on several rows and is found again with Single.
                    int hostnode_id = Convert.ToInt32(reader[reader.GetOrdinal("hostnode_id")]);

                    //If the data collector with the hostnode_id has not yet been added to the list of configured DCS's, add it now
                    if (!configCollection.Exists(d => d.DataCollectorId == hostnode_id))
                    {
                        // A new host starts with a process limit of 32, which stays unless a
                        // MaxConcurrentProcessesPerDcs row overrides it.
                        configCollection.Add(new DataCollectorSettings
                        {
                            DataCollectorId = hostnode_id,
                            CollectorName = reader[reader.GetOrdinal("hostname")].ToString(),
                            MaxConcurrentProcessesPerDcs = 32,
                            CommandConcurrencySetting = new List<CommandConcurrencySetting>()
                        });
                    }

                    DataCollectorSettings dcs = configCollection.Single(d => d.DataCollectorId == hostnode_id);

                    string dusStatus = reader[reader.GetOrdinal("dusstatus")].ToString();
                    // Status fields are set again from every row of the host, so the last row read
                    // decides them.
                    dcs.Decommissioned = Convert.ToInt16(reader["decommissioned"]) == 1;
                    // Any status other than a case-insensitive "DISABLED" counts as enabled; only
                    // "MASTER" sets Master, so a master host is also enabled.
                    dcs.Enabled = !(String.Compare(dusStatus, "DISABLED", true) == 0);
                    dcs.Master = (String.Compare(dusStatus, "MASTER", true) == 0);

                    //For each new param returned, set the corresponding property on the data collector instance
                    switch (reader[reader.GetOrdinal("paramname")].ToString())
                    {
                        case "SnapshotDirectory":
                            dcs.SnapshotLocation = reader[reader.GetOrdinal("paramvalue")].ToString();
                            break;
                        case "CustomTracePath":
                            dcs.LogLocation = reader[reader.GetOrdinal("paramvalue")].ToString();
                            break;
                        case "MaxConcurrentProcessesPerDcs":
                            try
                            {
                                int currentConcurrentProcesses = 32; //default value
                                // A missing paramvalue column makes GetOrdinal throw
                                // IndexOutOfRangeException, which the catch below absorbs, so the
                                // limit stays at its earlier value.
                                currentConcurrentProcesses = Convert.ToInt32(reader[reader.GetOrdinal("paramvalue")].ToString());
                                dcs.MaxConcurrentProcessesPerDcs = currentConcurrentProcesses;
                            }
                            catch (IndexOutOfRangeException)
                            {
                                //MaxConcurrentProcessesPerDcs likely doesn't exist, leaving the default value.
                            }
                            break;
                    }
                }
            }

            //Append the provided host concurrency params
            using (SqlConnection connection = DbHelper.GetConnection())
            {
                // Only rows whose command type is in this list become concurrency settings; other
                // command types from the procedure are skipped.
                var communicatingOnlyJobTypes = new List<string> { "BackupActivity", "InProgressJobs", "MediaActivity", "MediaInventory", "DisasterRecovery", "SystemEvents", "PolicyUpdate", "BeReportGen", "CustomUpdate", "Storage" };

                using (SqlDataReader reader = DbHelper.ExecuteReader(connection, "UmpGetDataCollectorHostConcurrency"))
                {
                    while (reader.Read())
                    {
                        string jobType = reader[reader.GetOrdinal("commandtype")].ToString();

                        //Retrieve concurrency only properties
                        if (communicatingOnlyJobTypes.Contains(jobType))
                        {
                            int dataCollectorId = Convert.ToInt32(reader[reader.GetOrdinal("hostnode_id")].ToString());
                            CommandConcurrencySetting setting = new CommandConcurrencySetting
                            {
                                ConcurrentRequests = Convert.ToInt32(reader[reader.GetOrdinal("concurrent_requests")].ToString()),
                                CommandType = new CommandType
                                {
                                    Id = Convert.ToInt32(reader[reader.GetOrdinal("commandtype_id")].ToString()),
                                    Name = jobType,
                                    DescriptionShort = reader[reader.GetOrdinal("description_short")].ToString()
                                }
                            };

                            // A host that had no row in the first query is added here, with name
                            // and an empty list but without the 32 default set above.
                            var hostnode_id = (int)reader[reader.GetOrdinal("hostnode_id")];
                            //If the data collector with the hostnode_id has not yet been added to the list of configured DCS's, add it now
                            if (!configCollection.Exists(d => d.DataCollectorId == hostnode_id))
                            {
                                configCollection.Add(new DataCollectorSettings
                                {
                                    DataCollectorId = hostnode_id,
                                    CollectorName = reader[reader.GetOrdinal("hostname")].ToString(),
                                    CommandConcurrencySetting = new List<CommandConcurrencySetting>()
                                });
                            }

                            // Found by the same hostnode_id column read earlier as
                            // dataCollectorId, so this always finds the host that was just checked
                            // or added.
                            var dcs = configCollection.Single(r => r.DataCollectorId == dataCollectorId);
                            dcs.CommandConcurrencySetting.Add(setting); //add the current command type to the list of settings
                        }
                    }
                }
            }

            return configCollection;
        }

        /// <summary>
        /// Update the Data Collector Concurrency settings based on user update.
        /// </summary>
        public static void SetDataCollectorZParams(List<DataCollectorSettings> settings)
        {
            // Each setting is written with its own connection and procedure call, so if a later
            // item throws, the items before it are already saved.
            foreach (var setting in settings)
            {
                // -1 is rejected with an ArgumentException before any parameter is built for that
                // host.
                if (setting.MaxConcurrentProcessesPerDcs == -1)
                {
                    throw new ArgumentException("MaxConcurrentProcessesPerDcs is -1.  Invalid Parameter, DCS settings not updated via UmpUpdateDataCollectorHostConcurrency.");
                }

                #region setup sql parms
                List<SqlParameter> parms = new List<SqlParameter>();
                parms.Add(new SqlParameter("@hostnode_id", setting.DataCollectorId));
                parms.Add(new SqlParameter("@customTracePath", setting.LogLocation));
                parms.Add(new SqlParameter("@snapshotDirectory", setting.SnapshotLocation));
                parms.Add(new SqlParameter("@enabledStatus", setting.Enabled));
                parms.Add(new SqlParameter("@decommissioned", setting.Decommissioned));

                parms.Add(new SqlParameter("@maxConcurrentProcessesPerDcs", setting.MaxConcurrentProcessesPerDcs)); 


                // A command type missing from the list sends 1; Single would throw if the same
                // name appeared twice.
                int backupActivityConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "BackupActivity") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "BackupActivity").ConcurrentRequests : 1;
                int inProgressJobsConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "InProgressJobs") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "InProgressJobs").ConcurrentRequests : 1;
                int mediaInventoryConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "MediaInventory") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "MediaInventory").ConcurrentRequests : 1;
                int disasterRecoveryConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "DisasterRecovery") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "DisasterRecovery").ConcurrentRequests : 1;
                int systemEventsConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "SystemEvents") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "SystemEvents").ConcurrentRequests : 1;
                int mediaActivityConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "MediaActivity") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "MediaActivity").ConcurrentRequests : 1;
                int policyUpdateConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "PolicyUpdate") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "PolicyUpdate").ConcurrentRequests : 1;

                int beReportGenConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "BeReportGen") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "BeReportGen").ConcurrentRequests : 1;

                int storageConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "Storage") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "Storage").ConcurrentRequests : 1;

				// CustomUpdate alone defaults to -1 rather than 1 when the host has no setting for
				// it.
				int xdmUpdateConcurrency = setting.CommandConcurrencySetting.Exists(s => s.CommandType.Name == "CustomUpdate") ? setting.CommandConcurrencySetting.Single(s => s.CommandType.Name == "CustomUpdate").ConcurrentRequests : -1;

                parms.Add(new SqlParameter("@backupActivityConcurrency", backupActivityConcurrency));
                parms.Add(new SqlParameter("@inProgressJobsConcurrency", inProgressJobsConcurrency));
                parms.Add(new SqlParameter("@mediaInventoryConcurrency", mediaInventoryConcurrency));
                parms.Add(new SqlParameter("@disasterRecoveryConcurrency", disasterRecoveryConcurrency));
                parms.Add(new SqlParameter("@systemEventsConcurrency", systemEventsConcurrency));
                parms.Add(new SqlParameter("@mediaActivityConcurrency", mediaActivityConcurrency));
                parms.Add(new SqlParameter("@policyUpdateConcurrency", policyUpdateConcurrency));

                parms.Add(new SqlParameter("@beReportGenConcurrency", beReportGenConcurrency));

                parms.Add(new SqlParameter("@storageConcurrency", storageConcurrency));

                parms.Add(new SqlParameter("@xdmUpdateConcurrency", xdmUpdateConcurrency));
                #endregion

                using (SqlConnection connection = DbHelper.GetConnection())
                {
                    // All settings for the host, paths, status, process limit and every
                    // concurrency value, go to the procedure in a single call.
                    DbHelper.ExecuteProcedure(connection, "UmpUpdateDataCollectorHostConcurrency", parms);
                }
            }
        }

        #endregion

        #region other for 3807 - FP3 config
        /// <summary>
        /// Returns a list of strings whose form depends on the request: product ids for the product
        /// checks and for "singleProduct", or "true"/"false" for the configuration counts.
        /// </summary>
        public static List<string> QueryValue(string request, string parms)
        {
            List<string> results = new List<string>();
            List<SqlParameter> sqlParms = new List<SqlParameter>();
            sqlParms.Add(new SqlParameter("@request", request));
            // @parms is sent only when given, so a null leaves the procedure to handle it missing.
            if (parms != null)
            {
                sqlParms.Add(new SqlParameter("@parms", parms));
            }

            using (SqlConnection connection = DbHelper.GetConnection())
            using (DataReaderAdapter reader = DbHelper.ExecuteReaderEx(connection, "UmpQueryValue", sqlParms))
            {
            while (reader.Read())
            {
                // A request not named below adds nothing for any row, so the result is an empty
                // list even when rows come back.
                switch (request)
                {
                    case "hasDataDomain":
                    case "hasDPM":
                    case "hasAvamar":
                    case "hasNBU":
                    case "hasTSM":
                    case "hasZerto":
                    case "hasVeeam":
                    case "hasvCenter":
                    case "hasCohesity":
                    case "hasVAST":
                    case "hasStoreOnce":
                        // Each row adds its product id as text, for example a row with product_id
                        // 4 adds "4"; no rows give an empty list.
                        results.Add(reader.GetInt32("product_id").ToString());
                        break;
                    case "singleProduct":
                        results.Add(reader.GetInt32("product_id").ToString());
                        break;
                    case "slaConfigured":
                    case "snowIncidentsConfigured":
                        //count and decide if 1 or more means true or false
                        if (reader.GetInt32("configured_count") > 0)
                        {
                            results.Add("true");
                        }
                        else
                        { 
                            results.Add("false");
                        }

                        break;
                }
            }
            }
            return results;
        }
        #endregion

        #region Migration APIs
        /// <summary>
        /// Cache key pairing a parameter name with an optional host node id; equality falls back to
        /// the default struct comparison of both fields.
        /// </summary>
        private struct ConfigKey
        {
            internal readonly string Name;
            internal readonly int? HostNodeId;

            internal ConfigKey(string name, int? hostNodeId)
            {
                Name = name;
                HostNodeId = hostNodeId;
            }

            public override int GetHashCode()
            {
                // Hashes the joined text when a host node is set, so ("X", 7) hashes as "X7" and
                // ("X", null) as "X"; a null Name would throw here.
                return HostNodeId != null ? $"{Name}{HostNodeId}".GetHashCode() : Name.GetHashCode();
            }
        }

        /// <summary>
        /// Shared by all callers of GetConfigParam, loaded on demand through
        /// GetConfigParamForCache, and built with a 60-second timeout.
        /// </summary>
        private static IDataCache<ConfigKey, string> ConfigCache { get; }
            = DataCache.Instance<ConfigKey, string>(
                key => GetConfigParamForCache(key.Name, key.HostNodeId),
                timeoutSeconds: 60);

        /// <summary>
        /// Reads zparams directly and does not touch ConfigCache.
        /// </summary>
        public static Dictionary<string, string> GetAllEncryptedParams()
        {
            var list = new Dictionary<string, string>();

            // NOLOCK reads without shared locks, so rows not yet committed may be returned. The
            // pattern needs "AES" at the start and a period at the end, and the length check drops
            // the bare "AES.": "AES." has length 4 and is excluded, while a five-character match
            // is kept.
            String sql = "SELECT paramname, paramvalue FROM dbo.zparams WITH (NOLOCK) WHERE paramvalue LIKE 'AES%.' AND LEN(paramvalue) > 4";

            using (var connection = DbHelper.GetConnection())
            {
                DataReaderAdapter reader = DbHelper.ExecuteReaderEx(connection, sql);
                while (reader.Read())
                {
                    // Dictionary.Add throws ArgumentException if the same paramname comes back
                    // twice.
                    list.Add(reader.GetString("paramname"), reader.GetString("paramvalue"));
                }
            }

            return list;
        }

        public static string GetRdcPackageRepositoryDir()
        {
            // The empty string is returned when the procedure yields no row.
            string rdcPackageRepositoryDir = "";

            using (SqlConnection connection = DbHelper.GetConnection())
            using (DataReaderAdapter reader = DbHelper.ExecuteReaderEx(connection, "GetRdcPackagesRepositoryPath"))
            {
                if (reader.Read())
                {
                    rdcPackageRepositoryDir = reader.GetString("paramvalue");
                }
            }

            return rdcPackageRepositoryDir;
        }

        /// <summary>
        /// Refreshes only the exact (name, host node id) key; callers must pass the same host node
        /// id used for reads, since null and a number are different keys.
        /// </summary>
        public static void RefreshConfigParam(string name, int? hostnodeId)
        {
            ConfigCache.Refresh(new ConfigKey(name, hostnodeId));
        }

        #endregion
    }
}
