/*
 * Reads and writes schedule groups and their server assignments, mostly through stored procedures,
 * and is reached through a singleton created on first use. Most methods fill a SqlParameter list,
 * pass it to the inherited Execute_Get or Execute_StoredProcedure, and then read output values
 * back from that same list by position. Because of this, the order in which parameters are added
 * matters: the error code always goes last and is read from the final index.
 * AssignScheduleGroupToMultipleServers and EnsureScheduleCommands take their own connection from
 * DbHelper and build batch SQL text instead. Rows are turned into objects by
 * ScheduleGroupMaterializator, and outcomes are reported as EDBResult values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Common;
using Common.Enums;
using Entities;

namespace DAL
{
    /// <summary>
    /// Retrieves ScheduleGroup Objects from the database and returns them as a list.
    /// </summary>
    public class ScheduleGroupDAL : ItemDAO<ScheduleGroup, ScheduleGroupMaterializator>
    {
        /// <summary>
        /// Protected, so callers obtain the object through Instance rather than constructing their
        /// own.
        /// </summary>
        protected ScheduleGroupDAL()
        {
        }

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static ScheduleGroupDAL Instance
        {
            get
            {
                // The first access creates the object and stores it in the inherited _instance
                // field; later accesses return that same object.
                if (_instance == null)
                {
                    _instance = new ScheduleGroupDAL();
                }

                // The cast is needed because _instance is declared in the base class, not as
                // ScheduleGroupDAL.
                return (ScheduleGroupDAL)_instance;
            }
        }

        /// <summary>
        /// Get a single schedulegroup from the database
        /// </summary>
        /// <param name="groupId">schedulegroup_id found in database</param>
        /// <returns>A SchedulesGroup object</returns>
        public ScheduleGroup GetScheduleGroupById(int groupId)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();            
            // Execute_Get returns one ScheduleGroup built by the materializer from the procedure's
            // result.
            sqlParams.AddInputParameter("@group_id", SqlDbType.Int, groupId);
            
            return Execute_Get("UmpSelectScheduleGroupById", sqlParams);            
        }

        /// <summary>
        /// Get a single schedule group from the database
        /// </summary>
        /// <param name="groupName">groupName found in database</param>
        /// <returns>A SchedulesGroup object</returns>
        public ScheduleGroup GetScheduleGroupByName(string groupName)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            // The name is sent as a VarChar parameter with no explicit size.
            sqlParams.AddInputParameter("@groupname", SqlDbType.VarChar, groupName);
            return Execute_Get("UmpSelectScheduleGroupByName", sqlParams);
        }

        /// <summary>
        /// Executes the stored procedure, saves ScheduleGroup into database
        /// </summary>
        /// <param name="sg">The ScheduleGroup being saved.</param>
        /// <param name="userSid">The SID string of the user creating the schedulegroup</param>
        /// <returns>0 if no error and schedulegroup has been inserted </returns>
        public EDBResult SaveScheduleGroup(ScheduleGroup sg, string userSid)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            // This is an input/output parameter: the current id goes in, and the id the procedure
            // reports comes back out. It is read from index 0 after the call, so it must stay the
            // first parameter added.
            sqlParams.AddInputOutputParameter("@schedule_id", SqlDbType.Int, sg.ScheduleGroupId);
            sqlParams.AddInputParameter("@groupname", SqlDbType.VarChar, sg.GroupName);
            sqlParams.AddInputParameter("@description", SqlDbType.VarChar, sg.Description);
            sqlParams.AddInputParameter("@scheduletype", SqlDbType.Int, (int)sg.ScheduleType);
            sqlParams.AddInputParameter("@enabledyesno", SqlDbType.Bit, sg.IsEnabled);
            // TimezoneId is read through .Value, so the group must have a timezone set. If it is
            // null, InvalidOperationException is thrown before the database is reached.
            sqlParams.AddInputParameter("@timezone_id", SqlDbType.Int, sg.TimezoneId.Value);
            sqlParams.AddInputParameter("@frequency", SqlDbType.Int, (int)sg.Frequency);
            sqlParams.AddInputParameter("@startminute", SqlDbType.Int, (int)sg.StartMinute);
            sqlParams.AddInputParameter("@hourly", SqlDbType.Int, (int)sg.Hourly);
            // The Weekly and week-day values are cast to match the declared SQL types: short for
            // SmallInt and byte for TinyInt.
            sqlParams.AddInputParameter("@weekly", SqlDbType.SmallInt, (short)sg.Weekly);
            sqlParams.AddInputParameter("@dayofmonth", SqlDbType.TinyInt, sg.DayOfMonth);
            sqlParams.AddInputParameter("@weekdayofmonth", SqlDbType.TinyInt, (byte)sg.WeekDayOfMonth);
            sqlParams.AddInputParameter("@weekdayweekofmonth", SqlDbType.TinyInt, (byte)sg.WeekDayWeekOfMonth);
            sqlParams.AddInputParameter("@startdatetime", SqlDbType.DateTime, sg.StartDateTime);
            sqlParams.AddInputParameter("@interval", SqlDbType.Int, (int)sg.Interval);
            sqlParams.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            // This parameter is added last because the error code is read back through
            // sqlParams[Count - 1]. Adding any parameter after it would make that read return the
            // wrong value.
            sqlParams.AddOutputParameter("@errorcode", SqlDbType.Int);

            // Logs the values about to be sent. Weekly and the week-day fields appear as their
            // cast numbers, while the other fields use their default string form.
            Log.Info(
                "Calling: UmpSaveScheduleGroup\n" +
                "   @schedule_id="+sg.ScheduleGroupId +
                " @groupname=" + sg.GroupName +
                " @description=" + sg.Description +
                " @scheduletype=" + sg.ScheduleType + "\n" +
                "   @enabledyesno=" + sg.IsEnabled +
                " @timezone_id=" + sg.TimezoneId +
                " @frequency=" + sg.Frequency +
                " @startminute=" + sg.StartMinute + "\n" +
                "   @hourly=" + sg.Hourly +
                " @weekly=" + ((short)sg.Weekly) +
                " @dayofmonth=" + sg.DayOfMonth +
                " @weekdayofmonth=" + ((byte)sg.WeekDayOfMonth) + "\n" +
                "   @weekdayweekofmonth=" + ((byte)sg.WeekDayWeekOfMonth) + "\n" + 
                "   @startdatetime=" + sg.StartDateTime +
                " @interval=" + sg.Interval);

            Execute_StoredProcedure("UmpSaveScheduleGroup", sqlParams);
            // Casts the procedure's integer error code to EDBResult.
            EDBResult error = (EDBResult)sqlParams[sqlParams.Count - 1].Value;

            if (error == EDBResult.Success)
            {
                // The new id is copied back into sg only on success, so after an insert the
                // caller's object carries its database id. On any other result, sg keeps the id it
                // had.
                sg.ScheduleGroupId = (int)sqlParams[0].Value;
            }

            return error;
        }

        /// <summary>
        /// Executes the stored procedure to delete a schedulegroup.
        /// </summary>
        /// <param name="groupId">The schedulegroup Id</param>
        /// <param name="userSid">The user's SID</param>
        /// <returns>
        /// Success - if delete was successful,
        /// InvalidScheduleGroup - if assigned to a server
        /// NotFound - if the schedulegroup does not exist
        /// </returns>
        public EDBResult DeleteScheduleGroup(int groupId, string userSid)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            
            sqlParams.AddInputParameter("@schedule_id", SqlDbType.Int, groupId);
            sqlParams.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            // Added last so that the read after the call can use the final index.
            sqlParams.AddOutputParameter("@errorcode", SqlDbType.Int);

            Execute_StoredProcedure("UmpDeleteScheduleGroup", sqlParams);

            // The possible results are Success, InvalidScheduleGroup or NotFound, as listed in the
            // summary above.
            return (EDBResult)sqlParams[sqlParams.Count - 1].Value;
        }

        /// <summary>
        /// Assigns a schedule group to multiple servers
        /// </summary>
        /// <param name="scheduleGroupId">The schedulegroup Id</param>
        /// <param name="servers">Dictionary that maps the type of schedule to an array of server IDs</param>
        /// <returns>Enums.EDBResult.Success if no error, Enums.EDBResult.SPError if error</returns>
        public EDBResult AssignScheduleGroupToMultipleServers(int scheduleGroupId, Dictionary<string, int[]> servers)
        {
            // This batch runs once per dictionary entry. {0} is filled with the group id, {1} with
            // the comma-separated server id list, and the command type name is sent as a real
            // parameter. The batch looks up the command type's id, repoints existing rows for the
            // listed servers, then inserts rows only for listed servers that have no row for that
            // command type.
            string sqlTempl = @"DECLARE @commandtype_id INT
SELECT @commandtype_id = commandtype_id FROM zcommandtypes WHERE commandtype = @commandtype
UPDATE zschedulecommand SET schedule_id = {0} WHERE server_id IN ({1}) AND commandtype_id = @commandtype_id
INSERT INTO dbo.zschedulecommand (commandtype_id,schedule_id,server_id)
SELECT @commandtype_id, {0}, s.server_id
FROM servers s WITH (NOLOCK) LEFT JOIN zschedulecommand sc ON sc.server_id = s.server_id
and sc.commandtype_id = @commandtype_id WHERE s.server_id in ({1}) AND sc.commandtype_id IS NULL";

            // The result starts as SPError and becomes Success only after Commit, so any exception
            // inside the try leaves SPError as the return value.
            var result = EDBResult.SPError;
            var dbConnection = DbHelper.GetConnection(null, @"AssignScheduleGroupToMultipleServers");
            var dbCommand = DbHelper.CreateSqlCommand(dbConnection, "");

            // The connection is opened before the try block, so a failure to open propagates to
            // the caller instead of producing SPError.
            dbCommand.Connection.Open();
            try
            {
                // A single transaction covers every dictionary entry, so either all command type
                // assignments are committed or none are.
                dbCommand.Transaction = dbCommand.Connection.BeginTransaction();
                // For example, a dictionary with two entries runs the batch twice on the same
                // command object, each time with its own type name and server list.
                for (int i = 0; i < servers.Count; i++)
                {
                    string scheduleCommand = servers.ElementAt(i).Key;
                    string serversIds = servers.ElementAt(i).Value.ArrayOfIntegersToString();
                    dbCommand.CommandText = string.Format(sqlTempl, scheduleGroupId, serversIds);
                    // The command object is reused across iterations, so its parameters are
                    // cleared first. Without this, @commandtype would be added a second time and
                    // the next execution would fail.
                    dbCommand.Parameters.Clear();
                    dbCommand.Parameters.Add("@commandtype", SqlDbType.VarChar).Value = (object)scheduleCommand ?? DBNull.Value;
                    dbCommand.ExecuteNonQuery();
                }

                dbCommand.Transaction.Commit();
                result = EDBResult.Success;
            }
            catch
            {
                // A failure during Rollback is swallowed too, so the method still returns SPError
                // rather than throwing.
                try
                {
                    dbCommand.Transaction.Rollback();
                }
                catch
                {
                }
            }
            finally
            {
                // Runs on success, on failure and after rollback alike.
                dbCommand.Connection.Close();
            }

            return result;
        }

        /// <summary>
        /// Executes the UmpGetDatabaseMaintenanceSchedule and returns the list of schedule ids.
        /// </summary>
        /// <returns>A list of schedule ids.</returns>
        public List<int> GetDatabaseMaintenanceScheduleIds()
        {
            Log.Debug("GetDatabaseMaintenanceScheduleIds: ");

            var dbConnection = DbHelper.GetConnection(null, @"GetDatabaseMaintenanceScheduleIds");
            var ids = new List<int>();
            try
            {
                // The reader is disposed by the using block, and the finally block closes the
                // connection.
                using (var reader = DbHelper.ExecuteReader(dbConnection, @"UmpGetDatabaseMaintenanceSchedule"))
                {
                    while (reader.Read())
                    {
                        // Reads the first column of each row as an int, keeping the order in which
                        // the rows were returned.
                        ids.Add(reader.GetInt32(0));
                    }
                }
            }
            finally
            {
                dbConnection.Close();
            }

            return ids;
        }

        /// <summary>
        /// Executes the UmpEnsureScheduleCommands stored procedure.
        /// </summary>
        public void EnsureScheduleCommands(List<Server> servers, List<BackupProduct> backupProducts)
        {
            // Collects the server ids as a comma-separated list for the IN clause built below.
            StringBuilder productCommandsSQLValues = new StringBuilder();
            // Maps each distinct product id to its allowed command types, so the lookup runs once
            // per product rather than once per server.
            var serversWithDifferentProducts = new Dictionary<int, List<string>>();

            // An empty list returns before any SQL is built, so the database is never called with
            // an empty IN list.
            if (servers.Count() <= 0)
            {
                return;
            }

            // The first flag places ", " only between ids. For example, servers 4, 9 and 12
            // produce "4, 9, 12".
            bool first = true;
            foreach (var backupServer in servers)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    productCommandsSQLValues.Append(", ");
                }

                productCommandsSQLValues.Append(backupServer.Id.ToString());

                if (!serversWithDifferentProducts.ContainsKey(backupServer.ProductId))
                {
                    // Finds the matching product in backupProducts and asks BackupProductDAL which
                    // command types it allows.
                    var backupProductCommands = BackupProductDAL.Instance.GetAllowedServerUpdateTypesByProductId(backupProducts.FirstOrDefault(x => x.ProductId == backupServer.ProductId)).ToList();
                    serversWithDifferentProducts.Add(backupServer.ProductId, backupProductCommands);
                }
            }

            var commandTypeParams = new List<SqlParameter>();
            var BackupProductCommandsSql = new StringBuilder();
            // COLLATE database_default gives the temp table's text column the current database's
            // collation instead of the collation of tempdb.
            BackupProductCommandsSql.Append("CREATE TABLE #productCommands \n( \n product_id  INT \n,commandtype VARCHAR(30) COLLATE database_default \n); \n");
            foreach (KeyValuePair<int, List<string>> pair in serversWithDifferentProducts)
            {
                var id = pair.Key;
                foreach (var commandType in pair.Value)
                {
                    // Names are numbered by the running parameter count, so every product and
                    // command pair gets a unique name across all products: @commandtype0,
                    // @commandtype1, and so on.
                    string paramName = "@commandtype" + commandTypeParams.Count;
                    BackupProductCommandsSql.AppendFormat("INSERT INTO #productCommands VALUES ({0}, {1});\n",id,paramName);
                    // Length 30 matches the commandtype column of the temp table.
                    commandTypeParams.Add(new SqlParameter(paramName, SqlDbType.VarChar, 30) { Value = (object)commandType ?? DBNull.Value });
                }
            }            
            var commandText = new StringBuilder();
            // The batch creates #serverIds first, then fills #productCommands, and only then runs
            // the procedure. All of this happens in one command, so the temp tables exist in the
            // same session when UmpEnsureScheduleCommands runs.
            commandText.AppendFormat("\nSELECT server_id \nINTO   #serverIds \nFROM   dbo.servers WITH(NOLOCK) \nWHERE  server_id IN ({0}); \n", productCommandsSQLValues.ToString());
            commandText.Append(BackupProductCommandsSql.ToString());
            commandText.AppendFormat("EXEC UmpEnsureScheduleCommands;\n");
            // The logged text shows the parameter names, not the command type values bound to
            // them.
            Log.Info(commandText.ToString());

            var dbConnection = DbHelper.GetConnection(null, @"EnsureScheduleCommands");

            var dbCommand = DbHelper.CreateSqlCommand(dbConnection, commandText.ToString());
            dbCommand.Parameters.AddRange(commandTypeParams.ToArray());

            dbCommand.Connection.Open();
            try
            {
                dbCommand.ExecuteNonQuery();
            }
            catch
            {
                // Rethrows the original exception with its stack trace; the finally block still
                // closes the connection.
                throw;
            }
            finally
            {
                dbCommand.Connection.Close();
            }
        }

        /// <summary>
        /// Executes the UmpPauseResumeSchedules stored procedure.
        /// </summary>
        /// <returns>PauseResumeScheduleResult</returns>
        public PauseResumeScheduleResult PauseResumeAllSchedules()
        {
            // These starting values are passed as the initial values of the output parameters.
            int error = -1;
            bool isPaused = false;

            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.AddOutputParameter("@pauseScheduleFlag", SqlDbType.Bit, isPaused);
            sqlParams.AddOutputParameter("@errorcode", SqlDbType.Int, error);

            // After the call, the flag is read from index 0 and the error from index 1, so the two
            // parameters must be added in this order.
            Execute_StoredProcedure("UmpPauseResumeSchedules", sqlParams);

            isPaused = (bool)sqlParams[0].Value;
            error = (int)(sqlParams[1].Value);
            // Packs the returned paused state and the error code into one result object.
            PauseResumeScheduleResult result = new PauseResumeScheduleResult();
            result.DbResult = (EDBResult)error;
            result.SchedulePaused = isPaused;
            return result;
        }

        /// <summary>
        /// Runs UmpEnsureSchedulesPaused and returns its error code, which is the only parameter,
        /// as an EDBResult.
        /// </summary>
        public EDBResult EnsureAllSchedulesPaused()
        {
            int success = -1;

            List<SqlParameter> sqlParams = new List<SqlParameter>();            
            sqlParams.AddOutputParameter("@errorcode", SqlDbType.Int, success);

            Execute_StoredProcedure("UmpEnsureSchedulesPaused", sqlParams);

            // The boxed output value is unboxed to int before the cast to EDBResult.
            return (EDBResult)((int)(sqlParams[0].Value));
        }

        /// <summary>
        /// Executes the DisableAwsMeterSchedule stored procedure.
        /// </summary>
        /// <returns>Enums.EDBResult.Success on no error </returns>
        public EDBResult DisableAwsMeterSchedule()
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            // This is the only parameter, so Count - 1 below refers to it.
            sqlParams.AddOutputParameter("@errorcode", SqlDbType.Int);

            Execute_StoredProcedure("DisableAwsMeterSchedule", sqlParams);

            // Returns the procedure's error code converted to EDBResult.
            return (EDBResult)sqlParams[sqlParams.Count - 1].Value;
        }
     
        /// <summary>
        /// Executes the DisableAzureMeterSchedule stored procedure.
        /// </summary>
        /// <returns>Enums.EDBResult.Success on no error </returns>
        public EDBResult DisableAzureMeterSchedule()
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            // Follows the same single-output pattern as DisableAwsMeterSchedule, with a different
            // procedure.
            sqlParams.AddOutputParameter("@errorcode", SqlDbType.Int);

            Execute_StoredProcedure("DisableAzureMeterSchedule", sqlParams);

            // Returns the procedure's error code converted to EDBResult.
            return (EDBResult)sqlParams[sqlParams.Count - 1].Value;
        }     
    }
}
