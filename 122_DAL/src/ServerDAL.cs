/*
 * Reads and writes server records. Lookups build inline SELECT statements run through the
 * inherited Execute_Get and Execute_GetList, which turn rows into Entities.Server objects with
 * ServerMaterializator; updates, adds, deletes and connection tests call stored procedures. Most
 * stored-procedure results come back through output parameters read by their position at the end
 * of the parameter list, so the order in which outputs are appended matters. AddServers and
 * DeleteServers reuse one SqlCommand inside one transaction for every item, clearing its
 * parameters between calls. They write their audit log through ServerPropertiesDAL only after the
 * commit. Every method that opens a connection closes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Common.Enums;
using System.Web;

namespace DAL
{
    /// <summary>
    /// Implements all data access functionality associated with <see cref="Entities.Server"/> instances.
    /// </summary>
    public class ServerDAL : ItemDAO<Entities.Server, ServerMaterializator>
    {
        /// <summary>
        /// Protected constructor for singleton pattern.
        /// </summary>
        protected ServerDAL()
        {
        }

        /// <summary>
        /// Implements singleton pattern accessor.
        /// </summary>
        public static ServerDAL Instance
        {
            get
            {
                // The instance is created lazily on the first read of this property, and the
                // stored _instance is cast back to ServerDAL on every read.
                if (_instance == null)
                {
                    _instance = new ServerDAL();
                }

                return (ServerDAL)_instance;
            }
        }

        /// <summary>
        /// Returns the server id for a specific server name and product.
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="serverName"></param>
        /// <returns></returns>
        public int? GetServersByProductAndName(int productId, string serverName)
        {
            // A null, empty or whitespace name returns null without touching the database.
            if (string.IsNullOrWhiteSpace(serverName))
            {
                return null;
            }

            // Single quotes in the name are doubled before the name is placed inside the quoted
            // literal, so a name like a'b becomes 'a''b' in the WHERE clause.
            string selectQuery = String.Format("SELECT server_id, serverfqname, product_id, hostnode_id, servernotes, remediateurltemplate FROM dbo.servers WITH (NOLOCK) WHERE product_id = {0} AND serverfqname = '{1}'", productId, serverName.Replace("'", "''"));
            // Execute_Get materializes the matching row; a null result means no server matched,
            // and the method then returns null instead of an id.
            Entities.Server server = Execute_Get(selectQuery);

            return server != null ? (int?)server.Id : null;
        }

        /// <summary>
        /// Returns a list of servers for a specified product id.
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public List<Entities.Server> GetServersByProductId(int productId)
        {
            string selectQuery = "SELECT server_id, serverfqname, product_id FROM dbo.servers WITH (NOLOCK) WHERE product_id = {0}";
            // The integer product id is formatted straight into the WHERE clause, and only the id,
            // name and product columns are selected.
            return Execute_GetList(string.Format(selectQuery, productId));
        }

        /// <summary>
        /// Run server update
        /// </summary>
        /// <param name="serverId">The server's id</param>
        /// <param name="parameters"></param>
        /// <param name="requestorName">User name</param>
        /// <param name="commandType">Command to execute</param>
        /// <param name="fromDate">The date from</param>
        /// <param name="toDate">date to</param>
        /// <param name="timeoutInSeconds">Timeout in seconds</param>
        public void RunUpdate(ref List<SqlParameter> parameters, int serverId, string requestorName, string commandType, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds)
        {
            // The caller's list gets the inputs first and the two outputs last, so after the call
            // @request_id sits at Count-2 and @errorcode at Count-1; the wrapper overloads below
            // rely on this order.
            parameters.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            parameters.AddInputParameter("@username", SqlDbType.VarChar, requestorName);
            parameters.AddInputParameter("@commandtype", SqlDbType.VarChar, commandType);
            // Each optional value is added only when it is present, so a call without dates or
            // timeout sends fewer parameters but keeps the outputs at the end.
            if (fromDate.HasValue)
                parameters.AddInputParameter("@fromDate", SqlDbType.DateTime, fromDate);

            if (toDate.HasValue)
                parameters.AddInputParameter("@toDate", SqlDbType.DateTime, toDate);

            if (timeoutInSeconds != null)
                parameters.AddInputParameter("@timeout", SqlDbType.VarChar, timeoutInSeconds);

            parameters.AddOutputParameter("@request_id", SqlDbType.Int);
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int);
            Common.Log.Info("UmpRunServerUpdate - server id: " + serverId + " username: " + requestorName + " commandtype: " + commandType);
            // The list is passed by ref, and the caller reads the output values from this same
            // list after the procedure returns.
            Execute_StoredProcedure("UmpRunServerUpdate", parameters);
        }
        /// <summary>
        ///  Run server update
        /// </summary>
        /// <param name="serverId">The server's id</param>
        /// <param name="requestorName">User name</param>
        /// <param name="commandType">Command to execute</param>
        /// <param name="fromDate">The date from</param>
        /// <param name="toDate">date to</param>
        /// <param name="timeoutInSeconds">Timeout in seconds</param>
        public Common.Enums.EDBResult RunServerUpdate(int serverId, string requestorName, string commandType, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            RunUpdate(ref parameters, serverId, requestorName, commandType, fromDate, toDate, timeoutInSeconds);
            // The last parameter is @errorcode, which is returned as the operation's EDBResult.
            return (EDBResult)parameters[parameters.Count - 1].Value;
        }

        public int RunUpdate(int serverId, string requestorName, string commandType, DateTime? fromDate, DateTime? toDate, string timeout)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            RunUpdate(ref parameters, serverId, requestorName, commandType, fromDate, toDate, timeout);
            // Count-2 is the @request_id output, so this overload returns the id of the queued
            // request rather than the status.
            return (int)parameters[parameters.Count - 2].Value;
        }

        /// <summary>
        /// Returns a dictionary of the server's properties (XML schema and values)
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        public Dictionary<string,string> GetXMLServerPropertiesByServerId(int serverId)
        {
            // Both keys are always added, so callers can index "Schema" and "Values" without
            // checking; both stay null when the procedure returns no row.
            Dictionary<string,string> xmls = new Dictionary<string,string>(2);
            SqlConnection conn = DbHelper.GetConnection(null, "GetXMLServerPropertiesByServerId");
            try
            {
                xmls.Add("Schema", null);
                xmls.Add("Values", null);
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.AddInputParameter("@serverId", SqlDbType.Int, serverId);
                DataReaderAdapter dataReader = DbHelper.ExecuteReaderEx(conn, "UmpSelectXMLServerPropertiesByServerId", parameters);

                // Only the first row is read; any further rows are ignored.
                if (dataReader.Read())
                {
                    xmls["Schema"] = dataReader.GetString("properties_definition");
                    xmls["Values"] = dataReader.GetString("pluginproperties");
                }
            }
            finally
            {
                conn.Close();
            }
            return xmls;
        }

        public string GetXMLValuesByServerId(int serverId)
        {
            SqlConnection conn = DbHelper.GetConnection(null, "GetXMLValuesByServerId");
            string selectQuery = "SELECT pluginproperties FROM dbo.servers WITH (NOLOCK) WHERE server_id = {0}";
            try
            {
                // The scalar result is the pluginproperties value of the server with this id.
                return DbHelper.ExecuteScalarCommand<string>(conn, string.Format(selectQuery, serverId));
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Delete servers from DB.
        /// </summary>
        /// <param name="requestorName">The user who requests the delete operation.</param>
        /// <param name="user_sid">The id of the user. It will be used for logging purpose.</param>
        /// <param name="serverIds">Variable number of server identifiers.</param>
        /// <returns>SUCCESS on success, otherwise the failure result.</returns>
        public EDBResult DeleteServers(string requestorName, string user_sid, params int[] serverIds)
        {
            // With no ids, ERROR is returned before any connection is opened.
            if (serverIds == null || serverIds.Length == 0)
            {
                return EDBResult.ERROR;
            }
            EDBResult result = EDBResult.ERROR;
            // One command and one connection serve every id, so all deletes belong to one
            // transaction.
            SqlCommand sqlCommand = DbHelper.CreateSqlCommand((DbHelper.GetConnection(null, "DeleteServers")), "UmpDeleteServer");
            sqlCommand.CommandType = CommandType.StoredProcedure;
            // The connection must be open before BeginTransaction can be called on it.
            sqlCommand.Connection.Open();
            try
            {
                sqlCommand.Transaction = sqlCommand.Connection.BeginTransaction();

                for (int i = 0; i < serverIds.Length; i++)
                {
                    sqlCommand.Parameters.AddWithValue("@server_id", serverIds[i]);
                    sqlCommand.Parameters.AddWithValue("@user_name", requestorName);
                    sqlCommand.Parameters.AddWithValue("@error_code", 0).Direction = ParameterDirection.Output;
                    sqlCommand.ExecuteNonQuery();
                    // The last parameter is the @error_code output, which becomes this server's
                    // result.
                    result = (EDBResult)sqlCommand.Parameters[sqlCommand.Parameters.Count - 1].Value;

                    // The first failing delete rolls back all earlier deletes in this call. For
                    // example, with ids 5, 7 and 9, if 7 fails then the delete of 5 is undone, 9
                    // is never tried, and 7's result is returned.
                    if (result != EDBResult.SUCCESS)
                    {
                        sqlCommand.Transaction.Rollback();
                        break;
                    }
                    // The parameters are cleared so the next server starts with a clean parameter
                    // set.
                    sqlCommand.Parameters.Clear();
                }
                if (result == EDBResult.SUCCESS)
                {
                    sqlCommand.Transaction.Commit();

                    // Logging happens per server, after the commit, and its failures
                    // only produce a warning, so a logging problem never rolls back a delete.
                    foreach (int deletedServerId in serverIds)
                    {
                        // Each server is logged on its own, with a null value against its id.
                        Dictionary<int, string> serverPropsOperation = new Dictionary<int, string>() { { deletedServerId, null } };
                        try
                        {
                            ServerPropertiesDAL.Instance.LogServerAddEditDelete(null, serverPropsOperation, user_sid, "Delete", null);
                        }
                        catch (Exception ex)
                        {
                            Common.Log.Warn(string.Format("Failed to log server delete with error: {0}.", ex.ToString()));
                        }
                    }
                }
            }
            catch
            {
                // Any exception turns the result into ERROR. The rollback is attempted inside its
                // own try block, and an error from that rollback is swallowed.
                result = EDBResult.ERROR;
                try
                {
                    sqlCommand.Transaction.Rollback();
                }
                catch { }
            }
            finally
            {
                // Closing the connection here also ends an uncommitted transaction.
                sqlCommand.Connection.Close();
            }

            return result;
        }
 
        /// <summary>
        /// Test server connection
        /// </summary>
        /// <param name="serverIds">Variable number of server identifiers</param>
        /// <param name="requestorName">Name of user requesting test connection</param>
        /// <returns></returns>
        public int[] TestServerConnection(string requestorName, params int[] serverIds)
        {
            // No ids gives null rather than an empty array.
            if (serverIds == null || serverIds.Length == 0)
            {
                return null;
            }
            // Results line up by index with serverIds: results[i] is the request id produced for
            // serverIds[i].
            int[] results = new int[serverIds.Length];

            for (int i = 0; i < serverIds.Length; i++)
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.AddInputParameter("@server_id", SqlDbType.Int, serverIds[i]);
                parameters.AddInputParameter("@user_name", SqlDbType.VarChar, requestorName);
                parameters.AddOutputParameter("@request_id", SqlDbType.Int);
                Execute_StoredProcedure("UmpTestServerConnection", parameters);
                // The only output parameter, @request_id, is last. It is the same kind of id that
                // CheckServerConnectionStatus looks up by request_id.
                results[i] = (int)parameters[parameters.Count - 1].Value;
            }

            return results;
        }

        /// <summary>
        /// Get server connection status
        /// </summary>
        /// <param name="requestIds">Variable number of server request Ids</param>
        /// <returns></returns>
        public Dictionary<int, KeyValuePair<string, string>> CheckServerConnectionStatus(params int[] requestIds)
        {
            if (requestIds == null || requestIds.Length == 0)
            {
                return null;
            }
            Dictionary<int, KeyValuePair<string, string>> results = new Dictionary<int, KeyValuePair<string, string>>();
            SqlConnection sqlConnection = DbHelper.GetConnection(null, "CheckServerConnectionStatus");
            try
            {
                // The ids are joined into the IN list with the ArrayOfIntegersToString extension;
                // ids with no matching row are simply missing from the result.
                string selectQuery = "SELECT request_id, statuscode, errormessagetext FROM dbo.zrequests WITH (NOLOCK) WHERE request_id IN ({0})";
                DataReaderAdapter dataReader = DbHelper.ExecuteReaderEx(sqlConnection, string.Format(selectQuery, requestIds.ArrayOfIntegersToString()));
                while (dataReader.Read())
                {
                    // Get status code definition
                    EStatusCode status = (EStatusCode)dataReader.GetByte("statuscode");
                    // The status code's DescriptionAttribute text is used when the enum member has
                    // one; otherwise the enum member's name is used.
                    DescriptionAttribute[] descAttributes = (DescriptionAttribute[])typeof(EStatusCode).GetField(status.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
                    string statusCode = descAttributes.Length > 0 ? descAttributes[0].Description : status.ToString();
                    // The error text is HTML-encoded before it is returned.
                    string errorMessage = HttpUtility.HtmlEncode(dataReader.GetString("errormessagetext"));

                    // Results are keyed by request_id and hold the pair (status text, encoded
                    // error message).
                    results.Add(dataReader.GetInt32("request_id"), new KeyValuePair<string, string>(statusCode, errorMessage));
                }
            }
            finally
            {
                sqlConnection.Close();
            }
            return results;
        }

        /// <summary>
        /// Checks whether a Product supports in-progress jobs.
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public bool SupportInProgressJobs(int productId)
        {
            HashSet<string> serverUpdateTypes = BackupProductDAL.Instance.GetServerUpdateTypesByProductId(productId, null);
            // A null set of update types counts as not supported.
            return serverUpdateTypes != null && serverUpdateTypes.Contains("InProgressJobs");
        }

        /// <summary>
        /// Adds one or more new servers.
        /// </summary>
        /// <param name="serverColl"></param>
        /// <returns></returns>
        public List<Entities.Server> AddServers(IEnumerable<Entities.ServerWithProperties> serverColl, string user_sid)
        {
            // The result starts as FAILURE, so an empty collection never commits and the method
            // returns null.
            EDBResult result = EDBResult.FAILURE;
            List<Entities.Server> addedServers = new List<Entities.Server>();
            // One command is reused for the add, group and schedule procedures, switching
            // CommandText between them inside one transaction.
            SqlCommand sqlCommand = DbHelper.CreateSqlCommand((DbHelper.GetConnection(null, "AddServers")), "UmpAddServer");
            sqlCommand.CommandType = CommandType.StoredProcedure;
            Dictionary<int, string> dict = new Dictionary<int, string>();
            //(key=serverId, value=(key=servercolumnName, value=servercolumnValue))
            Dictionary<int, Dictionary<string, string>> serverPropertiesLogDict = new Dictionary<int, Dictionary<string, string>>();
            //(key=serverId, value=(key=schedulegroup_commandtype, value=(key=serverschedulecolumnName, value=serverschedulecolumnValue))) 
            Dictionary<int, Dictionary<string, Dictionary<string, string>>> serverSchedulePropertiesLogDict = new Dictionary<int, Dictionary<string, Dictionary<string, string>>>();
            // These maps collect per-server data for the audit log written after the transaction:
            // names by new id, server column values, schedule values per command type, and the
            // plugin properties XML.
            Dictionary<int, string> transactionalAddedServersPluginProprties = new Dictionary<int, string>();

            sqlCommand.Connection.Open();
            try
            {
                sqlCommand.Transaction = sqlCommand.Connection.BeginTransaction();

                // Each pass adds one server, then links it to its server group if one was chosen,
                // then saves each of its schedules, all through the shared command.
                for (int i = 0; i < serverColl.Count(); i++)
                {
                    // @server_id is an output that returns the id assigned to the new server.
                    sqlCommand.Parameters.AddWithValue("@server_id", 0).Direction = ParameterDirection.Output;
                    sqlCommand.Parameters.AddWithValue("@serverfqname", serverColl.ElementAt(i).Server.FqName);
                    sqlCommand.Parameters.AddWithValue("@product_id", serverColl.ElementAt(i).Server.ProductId);
                    sqlCommand.Parameters.AddWithValue("@hostnode_id", serverColl.ElementAt(i).DusId);
                    sqlCommand.Parameters.AddWithValue("@timezone_id", serverColl.ElementAt(i).TimeZoneId);
                    sqlCommand.Parameters.AddWithValue("@pluginproperties", serverColl.ElementAt(i).PluginProperties);
                    sqlCommand.Parameters.AddWithValue("@updatedays", serverColl.ElementAt(i).UpdateDays);
                    // The chunk size is sent, as a string, only when it has a value.
                    if (serverColl.ElementAt(i).ChunkSizeHours.HasValue)
                    {
                        sqlCommand.Parameters.AddWithValue("@backup_collect_chunksize_hours", serverColl.ElementAt(i).ChunkSizeHours.ToString());
                    }
                    bool inProgressSupported = SupportInProgressJobs(serverColl.ElementAt(i).Server.ProductId);
                    // When the product does not support in-progress jobs, true is sent whatever
                    // flag the caller set.
                    sqlCommand.Parameters.AddWithValue("@run_in_progress_with_backup", inProgressSupported ? serverColl.ElementAt(i).RunInProgressWithBackupFlag : true);
                    sqlCommand.Parameters.AddWithValue("@disable_all_collections", serverColl.ElementAt(i).DisableAllCollectionsFlag);
                    sqlCommand.Parameters.AddWithValue("@debuglevel", serverColl.ElementAt(i).DebugLevel);
                    sqlCommand.Parameters.AddWithValue("@servernotes", serverColl.ElementAt(i).ServerNotes);
                    sqlCommand.Parameters.AddWithValue("@enable_inventory_mapping", serverColl.ElementAt(i).EnableInventoryMapping);
                    sqlCommand.Parameters.AddWithValue("@remediateurltemplate", serverColl.ElementAt(i).RemediateUrlTemplate);
                    sqlCommand.Parameters.AddWithValue("@errorcode", 0).Direction = ParameterDirection.Output;
                    sqlCommand.ExecuteNonQuery();
                    // The last parameter is @errorcode; any status other than SUCCESS rolls back
                    // every server added so far in this call.
                    result = (EDBResult)sqlCommand.Parameters[sqlCommand.Parameters.Count - 1].Value;

                    if (result != EDBResult.SUCCESS)
                    {
                        sqlCommand.Transaction.Rollback();
                        break;
                    }
                    // The new id is read by name because @server_id is the first parameter, not
                    // the last.
                    int newServerId = (int)sqlCommand.Parameters["@server_id"].Value;
                    // The id is written into the Server object taken from the input, and that same
                    // object is added to the returned list.
                    serverColl.ElementAt(i).Server.Id = newServerId;
                    addedServers.Add(serverColl.ElementAt(i).Server);
                    // Parameters are cleared before the next procedure is bound on the same
                    // command.
                    sqlCommand.Parameters.Clear();
                    dict.Add(newServerId, serverColl.ElementAt(i).Server.FqName);
                    serverPropertiesLogDict.Add(newServerId, new Dictionary<string, string>());
                    serverPropertiesLogDict[newServerId].Add("hostnode_id", serverColl.ElementAt(i).DusId.ToString());
                    serverPropertiesLogDict[newServerId].Add("updatedays", serverColl.ElementAt(i).UpdateDays.ToString());
                    // A missing chunk size logs as an empty string, because ToString on an empty
                    // nullable gives "".
                    serverPropertiesLogDict[newServerId].Add("backup_collect_chunksize_hours", serverColl.ElementAt(i).ChunkSizeHours.ToString());
                    serverPropertiesLogDict[newServerId].Add("debuglevel", serverColl.ElementAt(i).DebugLevel.ToString());
                    serverPropertiesLogDict[newServerId].Add("timezone_id", serverColl.ElementAt(i).TimeZoneId.ToString());
                    serverPropertiesLogDict[newServerId].Add("run_in_progress_with_backup", serverColl.ElementAt(i).RunInProgressWithBackupFlag.ToString());
                    serverPropertiesLogDict[newServerId].Add("disable_all_collections", serverColl.ElementAt(i).DisableAllCollectionsFlag.ToString());
                    transactionalAddedServersPluginProprties.Add(newServerId, serverColl.ElementAt(i).PluginProperties);

                    #region add server to its server group, if one was selected
                    // Only a group id above zero counts as a selected group.
                    if (serverColl.ElementAt(i).ServerGroupId > 0)
                    {
                        sqlCommand.CommandText = "UmpSaveServerToServerGroup";
                        sqlCommand.Parameters.AddWithValue("@server_id", serverColl.ElementAt(i).Server.Id);
                        sqlCommand.Parameters.AddWithValue("@servergroup_id", serverColl.ElementAt(i).ServerGroupId);
                        sqlCommand.Parameters.AddWithValue("@errorcode", 0).Direction = ParameterDirection.Output;
                        sqlCommand.ExecuteNonQuery();
                        result = (EDBResult)sqlCommand.Parameters[sqlCommand.Parameters.Count - 1].Value;
                        if (result != EDBResult.SUCCESS)
                        {
                            sqlCommand.Transaction.Rollback();
                            break;
                        }
                        sqlCommand.Parameters.Clear();
                    }
                    #endregion

                    // The command is switched to the schedule procedure here and switched back to
                    // UmpAddServer after the schedules, before the next server.
                    sqlCommand.CommandText = "UmpSaveServerSchedule";
                    for (int j = 0; j < serverColl.ElementAt(i).ServerSchedules.Count; j++)
                    {
                        sqlCommand.Parameters.AddWithValue("@server_id", serverColl.ElementAt(i).Server.Id);
                        sqlCommand.Parameters.AddWithValue("@schedule_id", serverColl.ElementAt(i).ServerSchedules[j].ScheduleGroupId);
                        sqlCommand.Parameters.AddWithValue("@scheduledyesno", serverColl.ElementAt(i).ServerSchedules[j].IsScheduleEnabled);
                        sqlCommand.Parameters.AddWithValue("@priority", (short)serverColl.ElementAt(i).ServerSchedules[j].SchedulePriority);
                        sqlCommand.Parameters.AddWithValue("@command_type", serverColl.ElementAt(i).ServerSchedules[j].CommandType);
                        sqlCommand.Parameters.AddWithValue("@errorcode", 0).Direction = ParameterDirection.Output;
                        sqlCommand.ExecuteNonQuery();
                        result = (EDBResult)sqlCommand.Parameters[sqlCommand.Parameters.Count - 1].Value;
                        if (result != EDBResult.SUCCESS)
                        {
                            sqlCommand.Transaction.Rollback();
                            break;
                        }
                        sqlCommand.Parameters.Clear();

                        if (!(serverSchedulePropertiesLogDict.ContainsKey(newServerId)))
                            serverSchedulePropertiesLogDict.Add(newServerId, new Dictionary<string, Dictionary<string, string>>());
                        string serverScheduleCommandType = serverColl.ElementAt(i).ServerSchedules[j].CommandType;
                        // Adding the same command type twice for one server throws an
                        // ArgumentException. That exception reaches the catch below, which rolls
                        // back the whole batch and returns null.
                        serverSchedulePropertiesLogDict[newServerId].Add(serverScheduleCommandType, new Dictionary<string, string>());
                        serverSchedulePropertiesLogDict[newServerId][serverScheduleCommandType].Add("schedule_id", serverColl.ElementAt(i).ServerSchedules[j].ScheduleGroupId.ToString());
                        serverSchedulePropertiesLogDict[newServerId][serverScheduleCommandType].Add("priority", serverColl.ElementAt(i).ServerSchedules[j].SchedulePriority.ToString());
                        serverSchedulePropertiesLogDict[newServerId][serverScheduleCommandType].Add("scheduledyesno", serverColl.ElementAt(i).ServerSchedules[j].IsScheduleEnabled.ToString());
                    }
                    // The command text is restored so the next outer iteration calls the add
                    // procedure again.
                    sqlCommand.CommandText = "UmpAddServer";
                }
                // The transaction is committed only when the last recorded result is SUCCESS.
                if (result == EDBResult.SUCCESS)
                {
                    sqlCommand.Transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                Common.Log.Error("AddServers(IEnumerable<ServerWithProperties> serverColl, string user_sid) failed with exception.", ex);
                // Any exception makes the method return null; a failure during the rollback is
                // only logged.
                result = EDBResult.FAILURE;
                try
                {
                    sqlCommand.Transaction.Rollback();
                }
                catch (Exception ex1)
                {
                    Common.Log.Error("AddServers(IEnumerable<ServerWithProperties> serverColl, string user_sid) rollback failed with exception.", ex1);
                }
            }
            finally
            {
                sqlCommand.Connection.Close();
            }

            //remove addedServers from serverPropertiesLogDict that weren't added.
            foreach (KeyValuePair<int, Dictionary<string, string>> kvp in serverPropertiesLogDict.ToList())
            {
                // Entries whose id is not among the added servers are removed.
                if (!addedServers.Any(a => a.Id == kvp.Key))
                {
                    serverPropertiesLogDict.Remove(kvp.Key);
                }
            }
            // The collected server and schedule values are turned into one XML log string per
            // server id.
            Dictionary<int, string> serverPluginpropertiesLog = ServerPropertiesDAL.Instance.PropertiesToXML(serverPropertiesLogDict, serverSchedulePropertiesLogDict);
            //log server properties
            try
            {
                // Logging runs after the transaction ends, only when the add succeeded; its errors
                // are only written as warnings.
                if (result == EDBResult.SUCCESS)
                    ServerPropertiesDAL.Instance.LogServerAddEditDelete(transactionalAddedServersPluginProprties, serverPluginpropertiesLog, user_sid, "Add", dict);
            }
            catch (Exception ex)
            {
                Common.Log.Warn(string.Format("Failed to log server add with error: {0}.", ex.ToString()));
            }
            // Callers get the added servers, with their new ids, only on success; otherwise they
            // get null.
            return result == EDBResult.SUCCESS ? addedServers : null;
        }

        /// <summary>
        /// Checks for duplicate names and returns a list of duplicate names if any found.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="serverNames">Server-names to check for duplicates in DB.</param>
        /// <returns>List of duplicate names if duplicates found other empty list.
        /// (NOTE: both return values, empty or non-empty, indicate success of the function execution) 
        /// null is returned only if no server names are given.</returns>
        public List<string> GetDuplicateServerNamesFromDB(int productId, params string[] serverNames)
        {
            // No names gives null; any other input gives a list, which may be empty.
            if (serverNames == null || serverNames.Length == 0)
            {
                return null;
            }

            List<string> duplicateNames = new List<string>();
            for (int i = 0; i < serverNames.Length; i++)
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.AddInputParameter("@serverfqname", SqlDbType.VarChar, serverNames[i]);
                parameters.AddInputParameter("@product_id", SqlDbType.Int, productId);
                parameters.AddOutputParameter("@flag_code", SqlDbType.Bit);
                Execute_StoredProcedure("UmpCheckIfServerNameExistsInDB", parameters);
                // The bit output, which is the last parameter, is true when the name already
                // exists for this product.
                if ((bool)parameters[parameters.Count - 1].Value)
                {
                    duplicateNames.Add(serverNames[i]);
                }
            }
            return duplicateNames;
        }

        /// <summary>
        /// Retrieves a list of Entities.Server objects from the specified server Ids
        /// </summary>
        /// <param name="serverIds">Variable number of server identifiers</param>
        /// <returns></returns>
        public List<Entities.Server> GetServersByIds(params int[] serverIds)
        {
            // No ids gives null without a query.
            if (serverIds == null || serverIds.Length == 0)
            {
                return null;
            }
            string selectQuery = "SELECT server_id, serverfqname, product_id, hostnode_id, servernotes, remediateurltemplate FROM dbo.servers WITH (NOLOCK) WHERE server_id IN ({0})";
            // Ids are joined into the IN list with ArrayOfIntegersToString; the result has one
            // entry per matching row.
            return Execute_GetList(string.Format(selectQuery, serverIds.ArrayOfIntegersToString()));
        }

        public Entities.Server GetServerById(int serverId)
        {
            // A single id is passed through the params array, so the null branch for empty input
            // is not reached.
            List<Entities.Server> servers = GetServersByIds(serverId);
            // The first match is returned, or null when no row matched.
            return servers.Count > 0 ? servers[0] : null;
        }

        /// <summary>
        /// Disables the schedules of the specified servers.
        /// </summary>
        /// <param name="serverIds">Variable number of server identifiers</param>
        public void DecommissionServers(params int[] serverIds)
        {
            // No ids is a no-op.
            if (serverIds == null || serverIds.Length == 0)
            {
                return;
            }
            SqlConnection sqlConnection = DbHelper.GetConnection(null, "DecommissionServers");

            try
            {
                // Despite the variable's name, this is an UPDATE: it sets scheduledyesno to 'N' on
                // every schedule row of the given servers, and no row is deleted.
                string deleteQuery = "UPDATE dbo.zschedulecommand SET scheduledyesno = 'N' WHERE server_id IN ({0})";
                SqlCommand sqlCommand = DbHelper.CreateSqlCommand(sqlConnection, string.Format(deleteQuery, serverIds.ArrayOfIntegersToString()));
                // The command uses the same connection that the finally block closes.
                sqlCommand.Connection.Open();
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        public string GetXMLUpdateTypesByServerId(int serverId)
        {
            // The server is joined to its backup product on product_id, and that product's
            // plugin_descriptor is selected.
            string selectQuery = "SELECT plugin_descriptor FROM dbo.backupproducts b WITH (NOLOCK), servers s WITH (NOLOCK) WHERE s.server_id = {0} AND s.product_id = b.product_id";
            SqlConnection conn = DbHelper.GetConnection(null, "GetXMLUpdateTypesByServerId");
            string pluginDescriptor = null;
            try
            {
                using (SqlDataReader reader = DbHelper.ExecuteReader(conn, string.Format(selectQuery, serverId)))
                {
                    // The first row's descriptor is returned; with no row the method returns null.
                    if (reader.Read())
                    {
                        pluginDescriptor = reader.GetString(0);
                    }
                }
            }
            finally
            {
                conn.Close();
            }

            return pluginDescriptor;
        }

        /// <summary>
        /// Returns a list of Non-decommissioned servers.
        /// Returns only server_id, serverfqname and product_id fields.
        /// </summary>
        /// <returns></returns>
        public List<Entities.Server> GetServerList()
        {
            // Rows with server_id of zero or below and rows whose serverstatus is 'delete' are
            // left out.
            string selectQuery = "SELECT server_id, serverfqname, product_id FROM dbo.servers WITH (NOLOCK) WHERE server_id > 0 AND serverstatus <> 'delete'";
            return Execute_GetList(selectQuery);
        }

        public EDBResult SetEffectiveDDDate(List<Entities.serverPolicyPair> serverPolicyPairs, DateTime date)
        {
            // The pairs are packed into a two-column table (Id, Name) and sent as one structured
            // parameter, so every pair goes in a single procedure call.
            DataTable dt = new DataTable();
            dt.Columns.Add("Id", typeof(System.Int32));
            dt.Columns.Add("Name", typeof(String));
            foreach (Entities.serverPolicyPair pair in serverPolicyPairs)
            {
                DataRow dr = dt.NewRow();
                dr["Id"] = pair.serverID;
                dr["Name"] = pair.policyName;
                dt.Rows.Add(dr);
            }


            List<SqlParameter> sqlParameters = new List<SqlParameter>();
            sqlParameters.AddInputParameter("@serverPolicyPairs", SqlDbType.Structured, dt);
            // Dates before 1970 are sent as NULL. For example, DateTime.MinValue (year 1) becomes
            // NULL, while a date in 2000 is sent unchanged.
            if (date.Year < 1970)
            {
                sqlParameters.AddInputParameter("@date", SqlDbType.DateTime, null);
            }
            else
            {
                sqlParameters.AddInputParameter("@date", SqlDbType.DateTime, date);
            }
            
            sqlParameters.AddOutputParameter("@errorcode", SqlDbType.Int);
            try
            {
                Execute_StoredProcedure("UMPSetEffectiveDDDate", sqlParameters);
                // SUCCESS is returned whenever the call does not throw; the @errorcode output is
                // read only in the catch block.
                return EDBResult.SUCCESS;
            }
            catch(Exception ex)
            {
                // "as int?" gives null when the output was never set, and the log line then shows
                // an empty code.
                int? sp_errorcode = sqlParameters[sqlParameters.Count - 1].Value as int?;
                Common.Log.Error("Set Effective Data Domain Date: failed with error code:" + sp_errorcode.ToString(), ex);
                return EDBResult.EXCEPTION;
            }
           
        }

        public Dictionary<string, string> GetAllServerProperties()
        {
            Dictionary<string, string> serverIdPluginPropertiesDict = new Dictionary<string, string>();
            // server_id is converted to VARCHAR in SQL, so the dictionary keys are strings; only
            // rows with non-empty pluginproperties are read.
            string selectQuery = "SELECT CONVERT(VARCHAR, server_id) AS server_id, pluginproperties FROM dbo.servers WITH (NOLOCK) WHERE pluginproperties IS NOT NULL AND LEN(pluginproperties) > 0";
            SqlConnection conn = DbHelper.GetConnection(null, "GetAllServerProperties");
            try
            {
                DataReaderAdapter dataReader = DbHelper.ExecuteReaderEx(conn, selectQuery);

                while (dataReader.Read())
                {
                    serverIdPluginPropertiesDict.Add(dataReader.GetString("server_id"),dataReader.GetString("pluginproperties"));
                }
            }
            finally
            {
                conn.Close();
            }
            return serverIdPluginPropertiesDict;
        }

        /// <summary>
        /// Returns the first master application server from dbo.zapplicationservers.
        /// There should only be one application server with a dusstatus of 'master' at a time.
        /// </summary>
        /// <returns></returns>
        public string GetMasterApplicationServerHostName()
        {
            SqlConnection conn = DbHelper.GetConnection(null, "GetMasterApplicationServerHostName");
            string hostName;
            try
            {
                // The scalar is the first column of the first row, so if several rows match, only
                // one hostname is returned.
                hostName = DbHelper.ExecuteScalarCommand<string>(conn, "SELECT hostname FROM dbo.zapplicationservers WITH (NOLOCK) WHERE dusstatus = 'master'");
            }
            finally
            {
                conn.Close();
            }
            // Surrounding whitespace is trimmed off the host name, and a null result stays null.
            return hostName != null ? hostName.Trim() : null;
        }
    }
}
