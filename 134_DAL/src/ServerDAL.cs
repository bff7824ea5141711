/*
 * Reads and writes server rows for the data-access layer. Simple lookups build SQL text and turn
 * rows into Server entities through the base ItemDAO helpers and ServerMaterializator. Writes go
 * through stored procedures whose results come back in output parameters, most often read by
 * position at the end of the parameter list. AddServers and DeleteServers run many procedure calls
 * on one shared SqlCommand inside one transaction, clearing its parameters between calls. They
 * commit only when every call returns SUCCESS. Audit entries are written through
 * ServerPropertiesDAL only after that commit, and a failed audit is only logged as a warning.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using Common;
using Common.Enums;
using Entities;
using Extensions = DAL.Extensions;

namespace DAL
{
    /// <summary>
    /// Data-access object for Server entities, reached through the Instance property; the base type
    /// supplies Execute_Get, Execute_GetList and Execute_StoredProcedure, and ServerMaterializator
    /// turns rows into entities.
    /// </summary>
    public class ServerDAL : ItemDAO<Entities.Server, ServerMaterializator>
    {
        /// <summary>
        /// Protected so code outside the class hierarchy cannot create its own copy and must go
        /// through Instance.
        /// </summary>
        protected ServerDAL() { }

        /// <summary>
        /// Creates the object lazily on first access and keeps it in the inherited _instance field;
        /// later calls return the same object, cast back to ServerDAL.
        /// </summary>
        public static ServerDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ServerDAL();
                }
                return (ServerDAL)_instance;
            }
        }
        /// <summary>
        /// Retrieves the server id for the product id, and server name.
        /// </summary>
        /// <param name="productId">Product id</param>
        /// <param name="serverName">Server name</param>
        /// <returns>returns the server id, for the given productid and server name</returns>
        public Int32? GetServersByProductAndName(Int32 productId, String serverName)
        {
            // A null, empty or whitespace-only name returns null without touching the database.
            if (String.IsNullOrWhiteSpace(serverName))
            {
                return null;
            }
            // Both values are formatted straight into the SQL text: the product id as a number and
            // the name inside quotes.
            String query = "SELECT server_id, serverfqname, product_id, hostnode_id, servernotes, remediateurltemplate FROM dbo.servers WITH (NOLOCK) " +
                           "WHERE product_id = {0} AND serverfqname = '{1}'";
            // Single quotes in the name are doubled so they stay inside the SQL string literal;
            // for example db'01 becomes 'db''01'.
            Entities.Server server = Execute_Get(String.Format(query, productId, serverName.Replace("'", "''")));
            // Returns only the id of the matched row, or null when no row matches.
            return server != null ? server.Id : null;
        }

        /// <summary>
        /// Retrieves the list of Server entities for the given product id
        /// </summary>
        /// <param name="productId">product id</param>
        /// <returns>Returns servers list for the given product Id</returns>
        public List<Entities.Server> GetServersByProductId(Int32 productId)
        {
            // Only the id, name and product columns are selected here, so the other columns read
            // by the materializer are not part of this result.
            string query = "SELECT server_id, serverfqname, product_id " +
                           "FROM dbo.servers WITH (NOLOCK) " +
                           "WHERE product_id = {0}";
            return Execute_GetList(String.Format(query, productId));
        }
        
        public void RunUpdate(ref List<SqlParameter> parameters, Int32 serverId, String requestorName, String commandType, DateTime? fromDate, DateTime? toDate, String timeoutInSeconds)
        {
            parameters.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            parameters.AddInputParameter("@username", SqlDbType.VarChar, requestorName);
            parameters.AddInputParameter("@commandtype", SqlDbType.VarChar, commandType);

            // Optional inputs are left out of the list when null rather than sent as NULL, so the
            // procedure receives only the values the caller supplied.
            if (fromDate != null)
            {
                parameters.AddInputParameter("@fromDate", SqlDbType.DateTime, fromDate);
            }

            if (toDate != null)
            {
                parameters.AddInputParameter("@toDate", SqlDbType.DateTime, toDate);
            }

            if (timeoutInSeconds != null)
            {
                parameters.AddInputParameter("@timeout", SqlDbType.VarChar, timeoutInSeconds);
            }

            // The order of these two lines matters: both wrappers index from the end of the list,
            // so @errorcode must stay last and @request_id second to last.
            parameters.AddOutputParameter("@request_id", System.Data.SqlDbType.Int, null);
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, null);
            // Logs the call before running it, so the entry is written even if the procedure then
            // fails.
            Log.Info("UmpRunServerUpdate - server id: " + serverId + " username: " + requestorName + " commandtype: " + commandType);
            Execute_StoredProcedure("UmpRunServerUpdate", parameters, null);
        }

        /// <summary>
        /// Runs the update and returns the procedure's error code as an EDBResult instead of the
        /// request id.
        /// </summary>
        public EDBResult RunServerUpdate(Int32 serverId, String requestorName, String commandType, DateTime? fromDate, DateTime? toDate, String timeoutInSeconds)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            RunUpdate(ref parameters, serverId, requestorName, commandType, fromDate, toDate, timeoutInSeconds);

            // The last parameter is @errorcode. With all three optional inputs there are 8
            // parameters and this reads index 7; with none there are 5 and it reads index 4.
            EDBResult retVal = (EDBResult) parameters[parameters.Count - 1].Value;
            return retVal;
        }
        
        /// <summary>
        /// Runs the same update but returns the new request id. Any error code the procedure
        /// reports is ignored here.
        /// </summary>
        public int RunUpdate(Int32 serverId, String requestorName, String commandType, DateTime? fromDate, DateTime? toDate, String timeout)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            RunUpdate(ref parameters, serverId, requestorName, commandType, fromDate, toDate, timeout);

            // Second from the end is @request_id: index 6 of 8 with all optional inputs, or index
            // 3 of 5 without them.
            int retVal = (int) parameters[parameters.Count - 2].Value;
            return retVal;
        }

        /// <summary>
        /// Returns a two-entry dictionary with the definition schema under "Schema" and the stored
        /// values under "Values", both read from the first row of
        /// UmpSelectXMLServerPropertiesByServerId.
        /// </summary>
        public Dictionary<string, string> GetXMLServerPropertiesByServerId(Int32 serverId)
        {
            Dictionary<string, string> dictRet = new Dictionary<string, string>(2);

            using (SqlConnection conn = DbHelper.GetConnection(null, "GetXMLServerPropertiesByServerId"))
            {
                // Both keys are added up front with null values, so callers always find "Schema"
                // and "Values" even when the procedure returns no row.
                dictRet.Add("Schema", null);
                dictRet.Add("Values", null);

                var parameters = new List<SqlParameter>();
                parameters.AddInputParameter("@serverId", SqlDbType.Int, serverId);

                DataReaderAdapter reader = DbHelper.ExecuteReaderEx(conn, "UmpSelectXMLServerPropertiesByServerId", parameters);
                // Only the first row is read; any further rows are ignored.
                if (reader.Read())
                {
                    dictRet["Schema"] = reader.GetString("properties_definition");
                    dictRet["Values"] = reader.GetString("pluginproperties");
                }
            }

            return dictRet;
        }

        /// <summary>
        /// Returns the raw pluginproperties text of one server as a scalar, with no schema; this is
        /// the "Values" half of the method above.
        /// </summary>
        public String GetXMLValuesByServerId(Int32 serverId)
        {
            String ret;

            using (SqlConnection conn = DbHelper.GetConnection(null, "GetXMLValuesByServerId"))
            {
                String query = "SELECT pluginproperties FROM dbo.servers WITH (NOLOCK) " +
                               "WHERE server_id = {0}";
                ret = DbHelper.ExecuteScalarCommand<string>(conn, String.Format(query, serverId));
            }

            return ret;
        }

        /// <summary>
        /// Deletes every given server inside one transaction, calling UmpDeleteServer once per id
        /// on one reused command. The first non-SUCCESS result rolls back and ends the loop, so
        /// either all listed servers are deleted or none are. Delete audit entries are written only
        /// after the commit.
        /// </summary>
        public Common.Enums.EDBResult DeleteServers(String requestorName, String user_sid, params Int32[] serverIds)
        {
            // A null or empty id list returns INVALID_PARAMETER without opening a connection.
            if (serverIds == null || serverIds.Length == 0)
            {
                return EDBResult.INVALID_PARAMETER;
            }

            // Starts as INVALID_PARAMETER and is overwritten by each call's error code, so after
            // the loop it holds the last code that was read.
            EDBResult result = EDBResult.INVALID_PARAMETER;

            using (SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "DeleteServers"), "UmpDeleteServer", null))
            {
                command.Connection.Open();
                try
                {
                    // The transaction is attached to the command, so every ExecuteNonQuery in the
                    // loop runs inside it.
                    command.Transaction = command.Connection.BeginTransaction();

                    for (int i = 0; i < serverIds.Length; ++i)
                    {
                        // The procedure's parameters are added again on each pass; @error_code is
                        // added last so it can be read by position below.
                        command.Parameters.AddWithValue("@server_id", serverIds[i]);
                        command.Parameters.AddWithValue("@user_name", requestorName);
                        command.Parameters.AddWithValue("@error_code", 0).Direction = ParameterDirection.Output;
                        command.ExecuteNonQuery();

                        // Reads the @error_code output, the last parameter, and converts it to
                        // EDBResult.
                        result = (EDBResult)command.Parameters[command.Parameters.Count - 1].Value;
                        if (result != EDBResult.SUCCESS)
                        {
                            command.Transaction.Rollback();
                            break;
                        }

                        // Clearing here lets the next pass add the same parameter names again
                        // without a duplicate-name clash.
                        command.Parameters.Clear();
                    }

                    // Commits only when every delete returned SUCCESS; on the failure path the
                    // transaction was already rolled back inside the loop.
                    if (result == EDBResult.SUCCESS)
                    {
                        command.Transaction.Commit();

                        foreach (Int32 deletedServerId in serverIds)
                        {
                            // The audit call takes a dictionary, so each deleted id is logged on
                            // its own as a one-entry map to a null value.
                            Dictionary<int, String> id = new Dictionary<int, String>()
                                                    { { deletedServerId, null } };
                            try
                            {
                                // Logging happens after the commit and its failure is only
                                // warned about, so one failed log entry never undoes the delete.
                                ServerPropertiesDAL.Instance.LogServerAddEditDelete(null, id, user_sid, "Delete", null);
                            }
                            catch (Exception ex)
                            {
                                Log.Warn(String.Format("Failed to log server delete with error: {0}.", ex.ToString()));
                            }
                        }
                    }
                }
                catch
                {
                    result = EDBResult.INVALID_PARAMETER;
                    try
                    {
                        // A failing rollback is swallowed so the method still returns a result
                        // instead of throwing.
                        command.Transaction.Rollback();
                    }
                    catch { }
                }
                finally
                {
                    // Closes the connection on every path, whether the batch committed, was rolled
                    // back or threw.
                    command.Connection.Close();
                }
            }

            return result;
        }

        
        /// <summary>
        /// Queues one connection test per server through UmpTestServerConnection and returns the
        /// request ids in the same order as the input. Each call uses its own parameter list and is
        /// not inside a transaction. A null or empty input returns null.
        /// </summary>
        public Int32 [] TestServerConnection(String requestorName, params Int32[] serverIds)
        {
            if (serverIds == null || serverIds.Length == 0)
            {
                return null;
            }

            Int32 [] requestIds = new Int32[serverIds.Length];
            for (int i = 0; i < serverIds.Length; ++i)
            {
                var parameters = new List<SqlParameter>();
                parameters.AddInputParameter("@server_id", SqlDbType.Int, serverIds[i]);
                parameters.AddInputParameter("@user_name", SqlDbType.VarChar, requestorName);
                parameters.AddOutputParameter("@request_id", System.Data.SqlDbType.Int, null);

                Execute_StoredProcedure("UmpTestServerConnection", parameters, null);

                // @request_id is the only output and the last parameter; the ids returned here can
                // be passed to CheckServerConnectionStatus.
                requestIds[i] = (int)parameters[parameters.Count-1].Value;
            }

            return requestIds;
        }
        
        //Dictionary<requestId, KeyValuePair<StatusText, ErrorText>>
        public Dictionary<Int32, KeyValuePair<String, String>> CheckServerConnectionStatus(params Int32[] requestIds)
        {
            if (requestIds == null || requestIds.Length == 0)
            {
                return null;
            }
            Dictionary<Int32, KeyValuePair<String, String>> dictRet = new Dictionary<Int32, KeyValuePair<String, String>>();

            using (SqlConnection conn = DbHelper.GetConnection(null, "CheckServerConnectionStatus"))
            {
                String query = "SELECT request_id, statuscode, errormessagetext FROM dbo.zrequests WITH(NOLOCK) WHERE request_id IN ({0})";
                // ArrayOfIntegersToString turns the ids into the text placed inside the IN (...)
                // clause.
                DataReaderAdapter dr = DbHelper.ExecuteReaderEx(conn, String.Format(query, requestIds.ArrayOfIntegersToString()));
                while (dr.Read())
                {
                    // statuscode is read as a byte and cast to EStatusCode.
                    EStatusCode statusCode = (EStatusCode)dr.GetByte("statuscode");
                    // Looks up the enum member by name and reads its Description attribute by
                    // reflection.
                    DescriptionAttribute[] attributes = (DescriptionAttribute[])typeof(EStatusCode).GetField(statusCode.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
                    // Uses the Description text when the member has one, and otherwise the
                    // member's name.
                    String strStatusText = attributes.Length > 0 ? attributes[0].Description : statusCode.ToString();

                    // The error text is HTML-encoded before it is returned, so a character such as
                    // < comes back as &lt;.
                    String error_message_text = HttpUtility.HtmlEncode(dr.GetString("errormessagetext"));

                    // Add throws if the same request_id comes back twice; the query keys on
                    // request_id, one entry per id.
                    dictRet.Add(dr.GetInt32("request_id"), new KeyValuePair<string, string>(strStatusText, error_message_text));
                }
            }

            return dictRet;
        }

        /// <summary>
        /// True only when the product's update types include "InProgressJobs"; a null set from
        /// BackupProductDAL gives false.
        /// </summary>
        public bool SupportInProgressJobs(Int32 productId)
        {
            HashSet<String> updatetypes = BackupProductDAL.Instance.GetServerUpdateTypesByProductId(productId, null);
            return updatetypes != null && updatetypes.Contains("InProgressJobs");
        }

        /// <summary>
        /// Inserts a batch of servers in one transaction. Each server runs UmpAddServer, then
        /// UmpSaveServerToServerGroup when it has a group, then UmpSaveServerSchedule once per
        /// schedule, all on one command whose CommandText is switched between them. Alongside the
        /// inserts it builds per-server dictionaries of names, root properties, schedules and
        /// plugin properties for the audit log. Returns the added Server objects with their new ids
        /// on SUCCESS, and null otherwise.
        /// </summary>
        public List<Entities.Server> AddServers(IEnumerable<ServerWithProperties> serverColl, String user_sid)
        {
            // Starts as ERROR, so an empty collection never runs the loop, never commits and
            // returns null.
            EDBResult result = EDBResult.ERROR;
            List<Entities.Server> servers = new List<Entities.Server>();

            //Key: ServerId, Value: ServerName
            Dictionary<Int32, String> dictServers = new Dictionary<Int32, String>();
            //Key: ServerId, Value: KeyValuePair <hostnode_id/updatedays/backup_collect_chunksize_hours/debuglevel/timezone_id/run_in_progress_with_backup/disable_all_collections, Value>
            Dictionary<Int32, Dictionary<String, String>> dictServerRootProperties = new Dictionary<int, Dictionary<string, string>>();
            //Key: ServerId, value:  Dictionary <commandtype, Dictionary <schedule_id/priority/scheduledyesno, Value>>
            Dictionary<Int32, Dictionary<String, Dictionary<String, String>>> dictsserverScheduleProperties = new Dictionary<int, Dictionary<string, Dictionary<string, string>>>();
            //Key: ServerId, Value: PluginProperties
            Dictionary<Int32, String> pluginPropertiesDic = new Dictionary<int, string>();
            
            using (SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "AddServers"), "UmpAddServer", null))
            {
                command.Connection.Open();

                try
                {
                    command.Transaction = command.Connection.BeginTransaction();

                    for (int i = 0; i < serverColl.Count(); ++i)
                    {
                        // @server_id is an output that receives the new id; @errorcode is added
                        // last so it can be read by position.
                        command.Parameters.AddWithValue("@server_id", 0).Direction = ParameterDirection.Output;
                        command.Parameters.AddWithValue("@serverfqname", serverColl.ElementAt(i).Server.FqName);
                        command.Parameters.AddWithValue("@product_id", serverColl.ElementAt(i).Server.ProductId);
                        command.Parameters.AddWithValue("@hostnode_id", serverColl.ElementAt(i).DusId);
                        command.Parameters.AddWithValue("@timezone_id", serverColl.ElementAt(i).TimeZoneId);
                        command.Parameters.AddWithValue("@pluginproperties", serverColl.ElementAt(i).PluginProperties);
                        command.Parameters.AddWithValue("@updatedays", serverColl.ElementAt(i).UpdateDays);
                        // The chunk size parameter is added only when it has a value, and is sent
                        // as its string form.
                        if (serverColl.ElementAt(i).ChunkSizeHours != null)
                        {
                            command.Parameters.AddWithValue("@backup_collect_chunksize_hours", serverColl.ElementAt(i).ChunkSizeHours.ToString());
                        }
                        // This is one more lookup against the database for each server in the
                        // batch.
                        bool isSupportInProgressJobs = SupportInProgressJobs(serverColl.ElementAt(i).Server.ProductId);

                        // When the product does not support in-progress jobs, the flag is always
                        // sent as true, whatever the caller set.
                        command.Parameters.AddWithValue("@run_in_progress_with_backup", isSupportInProgressJobs ? serverColl.ElementAt(i).RunInProgressWithBackupFlag : true);
                        command.Parameters.AddWithValue("@disable_all_collections", serverColl.ElementAt(i).DisableAllCollectionsFlag);
                        command.Parameters.AddWithValue("@debuglevel", serverColl.ElementAt(i).DebugLevel);
                        command.Parameters.AddWithValue("@servernotes", serverColl.ElementAt(i).ServerNotes);
                        command.Parameters.AddWithValue("@enable_inventory_mapping", serverColl.ElementAt(i).EnableInventoryMapping);
                        command.Parameters.AddWithValue("@remediateurltemplate", serverColl.ElementAt(i).RemediateUrlTemplate);
                        command.Parameters.AddWithValue("@errorcode", 0).Direction = ParameterDirection.Output;
                        command.ExecuteNonQuery();

                        // Reads @errorcode, the last parameter; the first failure rolls back the
                        // transaction and leaves the server loop.
                        result = (EDBResult)command.Parameters[command.Parameters.Count - 1].Value;
                        if (result != EDBResult.SUCCESS)
                        {
                            command.Transaction.Rollback();
                            break;
                        }

                        // The new id is read by parameter name, because @server_id is the first
                        // parameter and not the last.
                        Int32 serverId = (Int32)command.Parameters["@server_id"].Value;
                        // Writes the new id onto the Server object from the input and adds that
                        // same object to the result list.
                        serverColl.ElementAt(i).Server.Id = serverId;
                        servers.Add(serverColl.ElementAt(i).Server);

                        // Cleared before the group and schedule procedures reuse the command with
                        // their own parameters.
                        command.Parameters.Clear();
                        
                        // These audit dictionaries are keyed by the new server id; the
                        // root-properties entry records the values the caller supplied.
                        dictServers.Add(serverId, serverColl.ElementAt(i).Server.FqName);
                        dictServerRootProperties.Add(serverId, new Dictionary<string, string>());
                        dictServerRootProperties[serverId].Add("hostnode_id", serverColl.ElementAt(i).DusId.ToString());
                        dictServerRootProperties[serverId].Add("updatedays", serverColl.ElementAt(i).UpdateDays.ToString());
                        dictServerRootProperties[serverId].Add("backup_collect_chunksize_hours", serverColl.ElementAt(i).ChunkSizeHours.ToString());
                        dictServerRootProperties[serverId].Add("debuglevel", serverColl.ElementAt(i).DebugLevel.ToString());
                        dictServerRootProperties[serverId].Add("timezone_id", serverColl.ElementAt(i).TimeZoneId.ToString());
                        dictServerRootProperties[serverId].Add("run_in_progress_with_backup", serverColl.ElementAt(i).RunInProgressWithBackupFlag.ToString());
                        dictServerRootProperties[serverId].Add("disable_all_collections", serverColl.ElementAt(i).DisableAllCollectionsFlag.ToString());
                        pluginPropertiesDic.Add(serverId, serverColl.ElementAt(i).PluginProperties);

                        #region save server group id
                        // The group link is saved only when ServerGroupId is positive; zero or
                        // less skips that procedure entirely.
                        if (serverColl.ElementAt(i).ServerGroupId > 0)
                        {
                            command.CommandText = "UmpSaveServerToServerGroup";
                            command.Parameters.AddWithValue("@server_id", serverColl.ElementAt(i).Server.Id);
                            command.Parameters.AddWithValue("@servergroup_id", serverColl.ElementAt(i).ServerGroupId);
                            command.Parameters.AddWithValue("@errorcode", 0).Direction = ParameterDirection.Output;
                            command.ExecuteNonQuery();

                            result = (EDBResult)command.Parameters[command.Parameters.Count - 1].Value;
                            if (result != EDBResult.SUCCESS)
                            {
                                command.Transaction.Rollback();
                                break;
                            }
                            command.Parameters.Clear();
                        }
                        #endregion

                        // Switches the shared command to the schedule procedure; CommandText is
                        // set back to UmpAddServer after this loop, ready for the next server.
                        command.CommandText = "UmpSaveServerSchedule";
                        for (int j = 0; j < serverColl.ElementAt(i).ServerSchedules.Count; ++j)
                        {
                            command.Parameters.AddWithValue("@server_id", serverColl.ElementAt(i).Server.Id);
                            command.Parameters.AddWithValue("@schedule_id", serverColl.ElementAt(i).ServerSchedules[j].ScheduleGroupId);
                            command.Parameters.AddWithValue("@scheduledyesno", serverColl.ElementAt(i).ServerSchedules[j].IsScheduleEnabled);
                            // The priority goes through Int32 and then Int16, so the procedure
                            // receives a 16-bit value.
                            command.Parameters.AddWithValue("@priority", (Int16)(Int32)serverColl.ElementAt(i).ServerSchedules[j].SchedulePriority);
                            command.Parameters.AddWithValue("@command_type", serverColl.ElementAt(i).ServerSchedules[j].CommandType);
                            command.Parameters.AddWithValue("@errorcode", 0).Direction = ParameterDirection.Output;
                            command.ExecuteNonQuery();

                            // Reads @errorcode, the last parameter, and rolls back when this
                            // schedule save fails.
                            result = (EDBResult)command.Parameters[command.Parameters.Count - 1].Value;
                            if (result != EDBResult.SUCCESS)
                            {
                                command.Transaction.Rollback();
                                break;
                            }

                            command.Parameters.Clear();
                            
                            // The schedule dictionary for a server is created on its first
                            // schedule.
                            if (!dictsserverScheduleProperties.ContainsKey(serverId))
                            {
                                dictsserverScheduleProperties.Add(serverId, new Dictionary<String, Dictionary<string, string>>());
                            }
                            String commandType = serverColl.ElementAt(i).ServerSchedules[j].CommandType;
                            // Keyed by CommandType, so two schedules with the same command type on
                            // one server make Add throw. That exception lands in the catch below,
                            // which rolls back the whole batch.
                            dictsserverScheduleProperties[serverId].Add(commandType, new Dictionary<string, string>());
                            dictsserverScheduleProperties[serverId][commandType].Add("schedule_id", serverColl.ElementAt(i).ServerSchedules[j].ScheduleGroupId.ToString());
                            dictsserverScheduleProperties[serverId][commandType].Add("priority", serverColl.ElementAt(i).ServerSchedules[j].SchedulePriority.ToString());
                            dictsserverScheduleProperties[serverId][commandType].Add("scheduledyesno", serverColl.ElementAt(i).ServerSchedules[j].IsScheduleEnabled.ToString());
                        }

                        // Restores the insert procedure before moving on to the next server.
                        command.CommandText = "UmpAddServer";
                    }

                    // Commits only when the last code read was SUCCESS.
                    if (result == EDBResult.SUCCESS)
                    {
                        command.Transaction.Commit();
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("AddServers(IEnumerable<ServerWithProperties> serverColl, string user_sid) failed with exception.", ex);
                    result = EDBResult.ERROR;
                    try
                    {
                        command.Transaction.Rollback();
                    }
                    catch (Exception e)
                    {
                        Log.Error("AddServers(IEnumerable<ServerWithProperties> serverColl, string user_sid) rollback failed with exception.", e);
                    }
                }                
                finally
                {
                    command.Connection.Close();
                }
            }

            // Iterates over a ToList copy so entries can be removed from the dictionary during the
            // loop. Only servers present in the returned list keep their root properties.
            foreach (KeyValuePair<Int32, Dictionary<string, string>> kvp in dictServerRootProperties.ToList())
            {
                //If the server id is not in the current added list, remove it from the Server Root Properties Diciontary
                if (!servers.Any(a => a.Id == kvp.Key))
                {
                    dictServerRootProperties.Remove(kvp.Key);
                }
            }

            // Builds one XML string per server id from the root and schedule dictionaries, for use
            // in the audit entry.
            Dictionary<Int32, String> xmlServerProperties =
                                    ServerPropertiesDAL.Instance.PropertiesToXML(dictServerRootProperties, dictsserverScheduleProperties);
            try
            {
                // Audit logging runs after the connection is closed, only when the batch
                // succeeded; its errors are only warned about.
                if (result == EDBResult.SUCCESS)
                    ServerPropertiesDAL.Instance.LogServerAddEditDelete(pluginPropertiesDic, xmlServerProperties, user_sid, "Add", dictServers);
            }
            catch (Exception ex)
            {
                Log.Warn(String.Format("Failed to log server add with error: {0}.", ex.ToString()));
            }

            // Callers get null for any failure, including an empty input.
            return result != EDBResult.SUCCESS ? null : servers;
        }

        /// <summary>
        /// Calls UmpCheckIfServerNameExistsInDB once per name and returns the names whose bit flag
        /// came back true, in input order. A name repeated in the input appears once per repeat. A
        /// null or empty input returns null.
        /// </summary>
        public List<String> GetDuplicateServerNamesFromDB(Int32 productId, params String[] serverNames)
        {
            if (serverNames == null || serverNames.Length == 0)
            {
                return null;
            }

            List<String> duplicateServerNames = new List<String>();

            for (int i = 0; i < serverNames.Length; ++i)
            {
                var parameters = new List<SqlParameter>();
                parameters.AddInputParameter("@serverfqname", SqlDbType.VarChar, serverNames[i]);
                parameters.AddInputParameter("@product_id", SqlDbType.Int, productId);
                parameters.AddOutputParameter("@flag_code", System.Data.SqlDbType.Bit, null);

                Execute_StoredProcedure("UmpCheckIfServerNameExistsInDB", parameters, null);
                // @flag_code is the last parameter and is read as a Boolean.
                if ((Boolean)parameters[parameters.Count-1].Value)
                {
                    duplicateServerNames.Add(serverNames[i]);
                }
            }

            return duplicateServerNames;
        }

        /// <summary>
        /// Fetches the servers whose ids appear in the list in one IN query. Ids that do not exist
        /// are simply absent, and a null or empty input returns null.
        /// </summary>
        public List<Entities.Server> GetServersByIds(params Int32[] serverIds)
        {
            if (serverIds == null || serverIds.Length == 0)
            {
                return null;
            }

            String query = "SELECT server_id, serverfqname, product_id, hostnode_id, servernotes, remediateurltemplate FROM dbo.servers WITH (NOLOCK) WHERE server_id IN ({0})";
            return Execute_GetList(String.Format(query, serverIds.ArrayOfIntegersToString()));
        }

        /// <summary>
        /// Passes the single id as a one-element params array and returns the first match, or null
        /// when there is none.
        /// </summary>
        public Entities.Server GetServerById(Int32 serverId)
        {
            List<Entities.Server> serverList = GetServersByIds(serverId);
            return serverList.Count > 0 ? serverList[0] : null;
        }

        /// <summary>
        /// Turns off every scheduled command for the given servers by setting scheduledyesno to 'N'
        /// in zschedulecommand. The servers rows themselves are not changed. A null or empty list
        /// does nothing.
        /// </summary>
        public void DecommissionServers(params Int32[] serverIds)
        {
            if (serverIds == null || serverIds.Length == 0)
            {
                return;
            }

            using (SqlConnection conn = DbHelper.GetConnection(null, "DecommissionServers"))
            {
                String query = "UPDATE dbo.zschedulecommand SET scheduledyesno = 'N' WHERE server_id IN ({0})";
                SqlCommand sc = DbHelper.CreateSqlCommand(conn, String.Format(query, serverIds.ArrayOfIntegersToString()));
                // The command's connection is opened here; the using block disposes that
                // connection when the update finishes.
                sc.Connection.Open();
                sc.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Joins the server to its backup product on product_id and returns the product's
        /// plugin_descriptor, or null when the server id matches nothing.
        /// </summary>
        public String GetXMLUpdateTypesByServerId(Int32 serverId)
        {
            String ret = null;

            using (SqlConnection conn = DbHelper.GetConnection(null, "GetXMLUpdateTypesByServerId"))
            {
                String query = "SELECT plugin_descriptor FROM dbo.backupproducts b WITH (NOLOCK), servers s WITH (NOLOCK) " +
                               "WHERE s.server_id = {0} AND s.product_id = b.product_id";
                using (SqlDataReader dr = DbHelper.ExecuteReader(conn, String.Format(query, serverId), null))
                {
                    if (dr.Read())
                    {
                        ret = dr.GetString(0);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Lists servers with a positive id whose serverstatus is not 'delete'.
        /// </summary>
        public List<Entities.Server> GetServerList()
        {
            String query = "SELECT server_id, serverfqname, product_id " +
                           "FROM dbo.servers WITH (NOLOCK) " +
                           "WHERE server_id > 0 AND serverstatus <> 'delete'";
            return Execute_GetList(query);
        }

        public EDBResult SetEffectiveDDDate(List<serverPolicyPair> serverPolicyPairs, DateTime date)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Id", typeof( int));
            dt.Columns.Add("Name", typeof( string));
            
            foreach (serverPolicyPair serverPolicyPair in serverPolicyPairs)
            {
                DataRow dr = dt.NewRow();
                dr["Id"] = serverPolicyPair.serverID;
                dr["Name"] = serverPolicyPair.policyName;
                dt.Rows.Add(dr);
            }

            var parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@serverPolicyPairs", SqlDbType.Structured, dt);

            //(1970, 0, 0) is used to represent DateTime.MinValue
            if (date.Year < 1970)
            {
                parameters.AddInputParameter("@date", SqlDbType.DateTime, null);
            }
            else
            {
                parameters.AddInputParameter("@date", SqlDbType.DateTime, date);
            }

            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, null);
            
            try
            {
                Execute_StoredProcedure("UMPSetEffectiveDDDate", parameters, null);
                return EDBResult.SUCCESS;
                
            }
            //If error code is found
            catch (Exception ddDateEx)
            {
                // The procedure may have thrown before setting @errorcode, leaving no value.
                Int32? status = parameters[parameters.Count - 1].Value as Int32?;
                // When status is null, it shows as empty text in the log message.
                Log.Error("Set Effective Data Domain Date: failed with error code:" + status, ddDateEx);
                return EDBResult.EXCEPTION;
            }
        }

        /// <summary>
        /// Gets all the server properties
        /// </summary>
        /// <returns>Returns all the server properties </returns>
        public Dictionary<String, String> GetAllServerProperties()
        {
            Dictionary<string, string> dictRet = new Dictionary<string, string>();

            // server_id is converted to VARCHAR in SQL so the reader can return the key as a
            // string.
            string query = "SELECT CONVERT(VARCHAR, server_id) AS server_id, pluginproperties FROM dbo.servers WITH (NOLOCK) " +
                           "WHERE pluginproperties IS NOT NULL AND LEN(pluginproperties) > 0";
            using (SqlConnection conn = DbHelper.GetConnection(null, "GetAllServerProperties"))
            {
                DataReaderAdapter dr = DbHelper.ExecuteReaderEx(conn, query);
                while (dr.Read())
                {
                    dictRet.Add(dr.GetString("server_id"), dr.GetString("pluginproperties"));
                }
            }

            return dictRet;
        }

        /// <summary>
        /// Reads the hostname of the application server marked 'master' and trims surrounding
        /// whitespace. Returns null when there is no such row.
        /// </summary>
        public String GetMasterApplicationServerHostName()
        {
            String ret = null;

            String query = "SELECT hostname FROM dbo.zapplicationservers WITH (NOLOCK) WHERE dusstatus = 'master'";
            using (SqlConnection conn = DbHelper.GetConnection(null, "GetMasterApplicationServerHostName"))
            {
                ret = DbHelper.ExecuteScalarCommand<string>(conn, query);
            }

            return ret != null ? ret.Trim() : ret;
        }
    }

    /// <summary>
    /// Turns each reader row into a Server entity by calling the reader's ReadObject mapping.
    /// </summary>
    public class ServerMaterializator : MaterializatorBase<Entities.Server>
    {
        protected override Entities.Server ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.Server>();
        }

    }
}
