/*
 * Reads, saves and deletes schedule groups, and links them to servers, through stored procedures
 * and generated SQL batches on SQL Server. Most methods build a SqlParameter list, pass it to the
 * base class's Execute_Get or Execute_StoredProcedure, and then cast the output parameter added
 * last to EDBResult. AssignScheduleGroupToMultipleServers and EnsureScheduleCommands instead open
 * their own connection and run generated SQL; the first of these runs inside a transaction.
 * Callers reach all of these methods through the single, lazily created Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Entities;
using Common;
using Common.Enums;

namespace DAL
{
    /// <summary>
    /// ScheduleGroupMaterializator, the second type argument, turns each result row into a
    /// ScheduleGroup.
    /// </summary>
    public class ScheduleGroupDAL : ItemDAO<ScheduleGroup, ScheduleGroupMaterializator>
    {
        /// <summary>
        /// Protected, so callers get the object through Instance rather than constructing their
        /// own.
        /// </summary>
        protected ScheduleGroupDAL() : base() { }

        /// <summary>
        /// Hides the base Instance with the derived type. The object is created on first access,
        /// stored in the inherited _instance, and cast back on every read.
        /// </summary>
        public static new ScheduleGroupDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ScheduleGroupDAL();

                return (ScheduleGroupDAL)_instance;
            }
        }

        public ScheduleGroup GetScheduleGroupById(int groupId)
        {
            List<SqlParameter> _parameters = new List<SqlParameter>();
            _parameters.AddInputParameter("@group_id", SqlDbType.Int, groupId);
            // Execute_Get returns a single materialized ScheduleGroup from the procedure's result.
            return Execute_Get("UmpSelectScheduleGroupById", _parameters);
        }

        public ScheduleGroup GetScheduleGroupByName(string groupName)
        {
            List<SqlParameter> _parameters = new List<SqlParameter>();
            _parameters.AddInputParameter("@groupname", SqlDbType.VarChar, groupName);
            return Execute_Get("UmpSelectScheduleGroupByName", _parameters);
        }

        public EDBResult SaveScheduleGroup(ScheduleGroup sg, string userSid)
        {
            List<SqlParameter> _parameters = new List<SqlParameter>();
            // Input-output, so the procedure can return the id of a newly inserted group. It must
            // stay first, because it is read back as _parameters[0].
            _parameters.AddInputOutputParameter("@schedule_id", SqlDbType.Int, sg.ScheduleGroupId);
            _parameters.AddInputParameter("@groupname", SqlDbType.VarChar, sg.GroupName);
            _parameters.AddInputParameter("@description", SqlDbType.VarChar, sg.Description);
            _parameters.AddInputParameter("@scheduletype", SqlDbType.Int, (int)sg.ScheduleType);
            _parameters.AddInputParameter("@enabledyesno", SqlDbType.Bit, sg.IsEnabled);
            // TimezoneId must have a value, because Value on an empty nullable throws before any
            // database call is made.
            _parameters.AddInputParameter("@timezone_id", SqlDbType.Int, sg.TimezoneId.Value);
            _parameters.AddInputParameter("@frequency", SqlDbType.Int, (int)sg.Frequency);
            _parameters.AddInputParameter("@startminute", SqlDbType.Int, sg.StartMinute);
            _parameters.AddInputParameter("@hourly", SqlDbType.Int, (int)sg.Hourly);
            // Enum-backed fields are cast to the width of each SQL type: Weekly to short for
            // SmallInt, and the week-of-month fields to byte for TinyInt.
            _parameters.AddInputParameter("@weekly", SqlDbType.SmallInt, (short)sg.Weekly);
            _parameters.AddInputParameter("@dayofmonth", SqlDbType.TinyInt, sg.DayOfMonth);
            _parameters.AddInputParameter("@weekdayofmonth", SqlDbType.TinyInt, (byte)sg.WeekDayOfMonth);
            _parameters.AddInputParameter("@weekdayweekofmonth", SqlDbType.TinyInt, (byte)sg.WeekDayWeekOfMonth);
            _parameters.AddInputParameter("@startdatetime", SqlDbType.DateTime, sg.StartDateTime);
            _parameters.AddInputParameter("@interval", SqlDbType.Int, sg.Interval);
            _parameters.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            // Added last on purpose: the result is read from the final list entry, so any new
            // parameter has to be added above this one.
            _parameters.AddOutputParameter("@errorcode", SqlDbType.Int, null);

            // Logs the same values that are sent to the procedure, with the same casts; userSid is
            // left out of the message.
            Log.Info("Calling: UmpSaveScheduleGroup\n   @schedule_id=" + sg.ScheduleGroupId.ToString()
                + " @groupname=" + sg.GroupName
                + " @description=" + sg.Description
                + " @scheduletype=" + ((int)sg.ScheduleType).ToString()
                + "\n   @enabledyesno=" + sg.IsEnabled.ToString()
                + " @timezone_id=" + sg.TimezoneId.Value.ToString()
                + " @frequency=" + ((int)sg.Frequency).ToString()
                + " @startminute=" + sg.StartMinute.ToString()
                + "\n   @hourly=" + ((int)sg.Hourly).ToString()
                + " @weekly=" + ((short)sg.Weekly).ToString()
                + " @dayofmonth=" + sg.DayOfMonth.ToString()
                + " @weekdayofmonth=" + ((byte)sg.WeekDayOfMonth).ToString()
                + "\n   @weekdayweekofmonth=" + ((byte)sg.WeekDayWeekOfMonth).ToString()
                + "\n   @startdatetime=" + sg.StartDateTime.ToString()
                + " @interval=" + sg.Interval.ToString());

            Execute_StoredProcedure("UmpSaveScheduleGroup", _parameters, null);

            // The output value is unboxed straight to EDBResult. The id is written back only on
            // Success, so a failed save leaves sg.ScheduleGroupId unchanged.
            EDBResult result = (EDBResult)_parameters[_parameters.Count - 1].Value;
            if (result == EDBResult.Success)
                sg.ScheduleGroupId = (int)_parameters[0].Value;

            return result;
        }

        public EDBResult DeleteScheduleGroup(int groupId, string userSid)
        {
            List<SqlParameter> _parameters = new List<SqlParameter>();
            _parameters.AddInputParameter("@schedule_id", SqlDbType.Int, groupId);
            _parameters.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            _parameters.AddOutputParameter("@errorcode", SqlDbType.Int, null);
            Execute_StoredProcedure("UmpDeleteScheduleGroup", _parameters, null);
            return (EDBResult)_parameters[_parameters.Count - 1].Value;
        }

        /// <summary>
        /// Each dictionary entry is keyed by a command type name. For each one, that command type's
        /// schedule row on each listed server is pointed at scheduleGroupId, and missing rows are
        /// created. All entries run in one transaction, so any exception rolls everything back and
        /// the method returns Error instead of throwing.
        /// </summary>
        public EDBResult AssignScheduleGroupToMultipleServers(int scheduleGroupId, Dictionary<string, int[]> servers)
        {
            // For each entry, string.Format fills {0} with the group id and {1} with the
            // comma-separated server ids. The UPDATE moves existing rows, then the INSERT adds a
            // row only for servers whose LEFT JOIN found no row for that command type. Example:
            // group 12, entry "X" with servers 3 and 4, where only server 3 has a row; server 3's
            // row is updated to 12 and a row (X's id, 12, 4) is inserted.
            string sql = "DECLARE @commandtype_id INT\nSELECT @commandtype_id = commandtype_id FROM zcommandtypes WHERE commandtype = @commandtype\n"
                + "UPDATE zschedulecommand SET schedule_id = {0} WHERE server_id IN ({1}) AND commandtype_id = @commandtype_id\n"
                + "INSERT INTO dbo.zschedulecommand (commandtype_id,schedule_id,server_id)\n"
                + "SELECT @commandtype_id, {0}, s.server_id\n"
                + "FROM servers s WITH (NOLOCK) LEFT JOIN zschedulecommand sc ON sc.server_id = s.server_id\n"
                + "and sc.commandtype_id = @commandtype_id WHERE s.server_id in ({1}) AND sc.commandtype_id IS NULL";

            // Stays Error unless the commit succeeds.
            EDBResult result = EDBResult.Error;
            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "AssignScheduleGroupToMultipleServers"), "");
            command.Connection.Open();
            try
            {
                command.Transaction = command.Connection.BeginTransaction();
                // One parameter object is reused across iterations; only its value and the command
                // text change for each entry.
                SqlParameter commandTypeParameter = command.Parameters.Add("@commandtype", SqlDbType.VarChar);
                foreach (KeyValuePair<string, int[]> server in servers)
                {
                    string serverIds = Extensions.ArrayOfIntegersToString(server.Value);
                    // A null key is sent as DBNull.
                    commandTypeParameter.Value = (object)server.Key ?? DBNull.Value;
                    command.CommandText = string.Format(sql, scheduleGroupId, serverIds);
                    command.ExecuteNonQuery();
                }
                // With an empty dictionary, nothing executes and an empty transaction is
                // committed, so the method returns Success.
                command.Transaction.Commit();
                result = EDBResult.Success;
            }
            catch
            {
                // A failed rollback is swallowed as well, so the caller only ever sees Error.
                try
                {
                    command.Transaction.Rollback();
                }
                catch
                {
                }
            }
            finally
            {
                // Runs on both success and failure, after the commit or rollback.
                command.Connection.Close();
            }

            return result;
        }

        /// <summary>
        /// Returns the first column of each row of UmpGetDatabaseMaintenanceSchedule as an int, in
        /// reader order; no rows gives an empty list.
        /// </summary>
        public List<int> GetDatabaseMaintenanceScheduleIds()
        {
            Log.Debug("GetDatabaseMaintenanceScheduleIds: ");
            SqlConnection connection = DbHelper.GetConnection(null, "GetDatabaseMaintenanceScheduleIds");
            List<int> scheduleIds = new List<int>();
            try
            {
                using (SqlDataReader reader = DbHelper.ExecuteReader(connection, "UmpGetDatabaseMaintenanceSchedule", null))
                {
                    while (reader.Read())
                    {
                        scheduleIds.Add(reader.GetInt32(0));
                    }
                }
            }
            finally
            {
                // Closes the connection even if reading throws.
                connection.Close();
            }

            return scheduleIds;
        }

        /// <summary>
        /// Builds one SQL batch that fills two temp tables, one with the requested server ids and
        /// one with each product's allowed command types, and then runs UmpEnsureScheduleCommands
        /// in the same batch so that the procedure can read those tables. An empty server list
        /// returns without touching the database.
        /// </summary>
        public void EnsureScheduleCommands(List<Server> servers, List<BackupProduct> backupProducts)
        {
            StringBuilder serverIds = new StringBuilder();
            Dictionary<int, List<string>> productCommands = new Dictionary<int, List<string>>();

            if (servers.Count() <= 0)
                return;

            bool first = true;
            // Joins the ids with ", " for the IN clause, and gathers the allowed command types
            // once per distinct ProductId.
            foreach (Server backupServer in servers)
            {
                if (first)
                    first = false;
                else
                    serverIds.Append(", ");

                serverIds.Append(backupServer.Id.ToString());

                if (!productCommands.ContainsKey(backupServer.ProductId))
                {
                    // Passes the first entry in backupProducts with a matching ProductId, or null
                    // if none matches.
                    List<string> commandTypes = BackupProductDAL.Instance.GetAllowedServerUpdateTypesByProductId(
                        backupProducts.FirstOrDefault(x => x.ProductId == backupServer.ProductId)).ToList();
                    productCommands.Add(backupServer.ProductId, commandTypes);
                }
            }

            List<SqlParameter> commandParameters = new List<SqlParameter>();
            StringBuilder productCommandsSql = new StringBuilder();
            // COLLATE database_default gives the temp column the current database's collation
            // instead of tempdb's, which avoids a collation conflict when it is compared with the
            // database's own tables.
            productCommandsSql.Append("CREATE TABLE #productCommands \n( \n product_id  INT \n,commandtype VARCHAR(30) COLLATE database_default \n); \n");
            foreach (KeyValuePair<int, List<string>> productCommand in productCommands)
            {
                int productId = productCommand.Key;
                foreach (string commandType in productCommand.Value)
                {
                    // Names are numbered by the running count, so they stay unique across
                    // products. For example, product 5 with two types and product 7 with one give
                    // @commandtype0 and @commandtype1 for product 5, and @commandtype2 for product
                    // 7.
                    string parameterName = "@commandtype" + commandParameters.Count;
                    productCommandsSql.AppendFormat("INSERT INTO #productCommands VALUES ({0}, {1});\n", productId, parameterName);
                    commandParameters.Add(new SqlParameter(parameterName, SqlDbType.VarChar) { Value = (object)commandType ?? DBNull.Value });
                }
            }

            StringBuilder sql = new StringBuilder();
            // Only ids that exist in dbo.servers end up in #serverIds.
            sql.AppendFormat("\nSELECT server_id \nINTO   #serverIds \nFROM   dbo.servers WITH(NOLOCK) \nWHERE  server_id IN ({0}); \n", serverIds.ToString());
            sql.Append(productCommandsSql.ToString());
            sql.Append("EXEC UmpEnsureScheduleCommands;\n");

            // The logged text shows the parameter names, not the command type values.
            Log.Info(sql.ToString());

            // The whole batch runs as one command on one connection, so the temp tables it creates
            // still exist when the EXEC runs.
            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "EnsureScheduleCommands"), sql.ToString());
            command.Parameters.AddRange(commandParameters.ToArray());
            command.Connection.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Connection.Close();
            }
        }

        /// <summary>
        /// Calls UmpPauseResumeSchedules and returns both its status and the pause flag it reports.
        /// The two outputs are read by position: the flag first, then the error code.
        /// </summary>
        public PauseResumeScheduleResult PauseResumeAllSchedules()
        {
            int errorCode = -1;
            bool schedulePaused = false;
            List<SqlParameter> _parameters = new List<SqlParameter>();
            _parameters.AddOutputParameter("@pauseScheduleFlag", SqlDbType.Bit, schedulePaused);
            _parameters.AddOutputParameter("@errorcode", SqlDbType.Int, errorCode);
            Execute_StoredProcedure("UmpPauseResumeSchedules", _parameters, null);
            // Both outputs are unboxed directly, so the procedure must set them.
            schedulePaused = (bool)_parameters[0].Value;
            errorCode = (int)_parameters[1].Value;
            return new PauseResumeScheduleResult
            {
                DbResult = (EDBResult)errorCode,
                SchedulePaused = schedulePaused
            };
        }

        /// <summary>
        /// Returns only the status, which is unboxed to int before the enum cast.
        /// </summary>
        public EDBResult EnsureAllSchedulesPaused()
        {
            int errorCode = -1;
            List<SqlParameter> _parameters = new List<SqlParameter>();
            _parameters.AddOutputParameter("@errorcode", SqlDbType.Int, errorCode);
            Execute_StoredProcedure("UmpEnsureSchedulesPaused", _parameters, null);
            return (EDBResult)(int)_parameters[0].Value;
        }

        /// <summary>
        /// The error code is the only parameter, so the last entry is also the first.
        /// </summary>
        public EDBResult DisableAwsMeterSchedule()
        {
            List<SqlParameter> _parameters = new List<SqlParameter>();
            _parameters.AddOutputParameter("@errorcode", SqlDbType.Int, null);
            Execute_StoredProcedure("DisableAwsMeterSchedule", _parameters, null);
            return (EDBResult)_parameters[_parameters.Count - 1].Value;
        }

        /// <summary>
        /// Has the same shape as DisableAwsMeterSchedule but calls DisableAzureMeterSchedule.
        /// </summary>
        public EDBResult DisableAzureMeterSchedule()
        {
            List<SqlParameter> _parameters = new List<SqlParameter>();
            _parameters.AddOutputParameter("@errorcode", SqlDbType.Int, null);
            Execute_StoredProcedure("DisableAzureMeterSchedule", _parameters, null);
            return (EDBResult)_parameters[_parameters.Count - 1].Value;
        }
    }
}
