/*
 * Reads and writes saved reports by calling stored procedures: each method builds a SqlParameter
 * list and passes it to the inherited Execute_Get, Execute_GetList or Execute_StoredProcedure,
 * with rows mapped through SavedReportRawMaterializator. Write methods read their outputs back by
 * position or by name from the same list after the call, so the order in which parameters are
 * added matters. Deletion and change logging instead drive a SqlCommand on their own connection
 * and transaction. Successful deletes, report saves and renames each record a change-log entry
 * through LogSavedReportChange, whose failures are logged and not thrown.
 */
using Common;
using Common.Enums;
using Entities.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


namespace DAL.ReportDAL
{
    public class SavedReportDAL : ItemDAO<SavedReportRaw, SavedReportRawMaterializator>
    {
        /// <summary>
        /// Protected so that outside code gets the object through Instance, while subclasses can
        /// still construct it.
        /// </summary>
        protected SavedReportDAL()
        {
        }

        /// <summary>
        /// Builds the object on first access and stores it in the inherited _instance field; the
        /// cast restores the derived type for callers.
        /// </summary>
        public static SavedReportDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SavedReportDAL();
                }
                return (SavedReportDAL)_instance;
            }
        }

        /// <summary>
        /// Returns the raw DataSet of the procedure's results instead of materialized
        /// SavedReportRaw objects, for callers that need the table form.
        /// </summary>
        public DataSet GetSavedReportByIdAsDataSet(int savedReportId)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedReportId", SqlDbType.Int, savedReportId);
            return DbHelper.ExecuteDataSet("SelectSavedReportById", parameters);
        }

        /// <summary>
        /// Passes role, user sid and the admin flag through to the procedure; which reports come
        /// back is decided there, not in this method.
        /// </summary>
        public List<SavedReportRaw> GetAllSavedReports(string userSid, bool isAdmin, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            parameters.AddInputParameter("@is_admin", SqlDbType.Bit, isAdmin);
            return Execute_GetList("UmpGetAllSavedReports", parameters);
        }

        public List<SavedReportRaw> GetAllCustomTabularSavedReports(string userSid, bool isAdmin, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            parameters.AddInputParameter("@is_admin", SqlDbType.Bit, isAdmin);
            return Execute_GetList("UmpGetAllCustomTabularSavedReports", parameters);
        }

        /// <summary>
        /// Adds a user id to the role, sid and admin flag of GetAllSavedReports and calls the
        /// per-user procedure.
        /// </summary>
        public List<SavedReportRaw> GetAllSavedReportsForZUser(int user_id, string userSid, bool isAdmin, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@user_id", SqlDbType.Int, user_id);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            parameters.AddInputParameter("@is_admin", SqlDbType.Bit, isAdmin);
            return Execute_GetList("UmpGetAllSavedReportsForUser", parameters);
        }

        /// <summary>
        /// Lists the reports of one report set, sending role and sid but no admin flag.
        /// </summary>
        public List<SavedReportRaw> GetAllSavedReportsByReportSetId(int reportset_id, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportset_id", SqlDbType.Int, reportset_id);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_GetList("UmpGetAllSavedReportsByReportSetId", parameters);
        }

        /// <summary>
        /// Single-row lookup by id that also sends role and user sid; compare
        /// GetSavedReportJustById, which sends the id alone.
        /// </summary>
        public SavedReportRaw GetSavedReportById(int savedreport_id, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedreport_id", SqlDbType.Int, savedreport_id);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_Get("UmpGetSavedReportById", parameters);
        }

        /// <summary>
        /// Looks up by id only, with no role or sid sent to the procedure.
        /// </summary>
        public SavedReportRaw GetSavedReportJustById(int savedreport_id)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedreport_id", SqlDbType.Int, savedreport_id);
            return Execute_Get("UmpGetSavedReportJustById", parameters);
        }

        /// <summary>
        /// Deletes every listed id inside one transaction, so either all rows go or none do: the
        /// first id whose procedure reports anything but Success throws, the transaction is rolled
        /// back and the caller gets an exception rather than a result. Example: for ids {3, 7}, if
        /// 3 succeeds and 7 returns an error code, the delete of 3 is rolled back too.
        /// </summary>
        public EDBResult DeleteSavedReports(string userSid, string role, params int[] savedreport_ids)
        {
            // Calling with no ids, or with a null array, returns Error without opening a
            // connection.
            if (savedreport_ids == null || savedreport_ids.Length == 0)
            {
                return EDBResult.Error;
            }

            var result = EDBResult.Error;
            // One command is reused for every id; the connection opened here is closed in the
            // finally block whatever happens.
            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "DeleteSavedReports"), "UmpDeleteSavedReportById", null);
            command.Connection.Open();
            try
            {
                // The transaction spans the whole loop, which is what makes the batch
                // all-or-nothing.
                command.Transaction = command.Connection.BeginTransaction();
                for (int i = 0; i < savedreport_ids.Length; i++)
                {
                    // Parameters are added fresh on each pass and cleared at the end of it, so
                    // each execution carries only the current id.
                    command.Parameters.AddWithValue("@savedreport_id", savedreport_ids[i]);
                    command.Parameters.AddWithValue("@role", role).SqlDbType = SqlDbType.VarChar;
                    command.Parameters.AddWithValue("@user_sid", userSid).SqlDbType = SqlDbType.VarChar;
                    command.Parameters.AddWithValue("@error_code", 0).Direction = ParameterDirection.Output;
                    command.ExecuteNonQuery();
                    // @error_code is the last parameter added, so index Count - 1 reads its output
                    // value, cast to EDBResult.
                    result = (EDBResult)command.Parameters[command.Parameters.Count - 1].Value;
                    if (result != EDBResult.Success)
                    {
                        // Throwing jumps to the catch block, which rolls back every delete done so
                        // far in this call.
                        throw new Exception();
                    }
                    command.Parameters.Clear();
                }
                // Every failure throws, so reaching this point means each id returned Success.
                if (result == EDBResult.Success)
                {
                    command.Transaction.Commit();
                    // Logging runs after the commit on its own connection and transaction and
                    // swallows its errors, so a logging failure never undoes the deletes.
                    LogSavedReportChange(savedreport_ids, userSid, "Delete");
                }
            }
            catch
            {
                result = EDBResult.Error;
                try
                {
                    // A failing rollback is ignored so that the exception below is still thrown.
                    command.Transaction.Rollback();
                }
                catch
                {
                }
                // Callers see this fixed message, not the database error that caused it.
                throw new Exception("Could not delete saved report(s).");
            }
            finally
            {
                command.Connection.Close();
            }
            // Reached only after the commit, so the value here is Success.
            return result;
        }

        /// <summary>
        /// Writes one change-log row per id, tagged with the user sid and an action name such as
        /// Delete, Create, Update or Rename, all in one transaction.
        /// </summary>
        private void LogSavedReportChange(int[] savedreport_ids, string userSid, string actionType)
        {
            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "LogSavedReportChange"), "UmpAddSavedReportChangeLogEntry", null);
            command.Connection.Open();
            try
            {
                // Entries for all ids commit together at the end of the loop.
                command.Transaction = command.Connection.BeginTransaction();
                for (int i = 0; i < savedreport_ids.Length; i++)
                {
                    command.Parameters.AddWithValue("@savedreport_id", savedreport_ids[i]);
                    command.Parameters.AddWithValue("@user_sid", userSid).SqlDbType = SqlDbType.VarChar;
                    command.Parameters.AddWithValue("@action_type", actionType).SqlDbType = SqlDbType.VarChar;
                    // Each pass adds the four parameters again and clears them after the call, so
                    // the command carries only the current id's parameters.
                    command.Parameters.Add(new SqlParameter("@error_code", SqlDbType.Int) { Direction = ParameterDirection.Output });
                    command.ExecuteNonQuery();
                    command.Parameters.Clear();
                }
                command.Transaction.Commit();
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the save, rename or delete that called
                // this method still reports its own result.
                Log.Error("Could not log saved report change.", ex);
            }
            finally
            {
                command.Connection.Close();
            }
        }

        /// <summary>
        /// Looks up the report tied to a command object id, sending the user sid but no role.
        /// </summary>
        public SavedReportRaw GetSavedReportByCommandObjectId(int commandobject_id, string userSid)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@commandobject_id", SqlDbType.Int, commandobject_id);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_Get("UmpGetSavedReportByCommandObjectId", parameters);
        }

        /// <summary>
        /// A name is looked up within one derived report id, together with role and sid.
        /// </summary>
        public SavedReportRaw GetSavedReportByName(string savedreport_name, int derivedreport_id, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedreport_name", SqlDbType.VarChar, savedreport_name);
            parameters.AddInputParameter("@derivedreport_id", SqlDbType.Int, derivedreport_id);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_Get("UmpGetSavedReportByName", parameters);
        }

        public SavedReportRaw GetSavedReportByGuid(Guid savedreport_guid, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedreport_guid", SqlDbType.UniqueIdentifier, savedreport_guid);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_Get("UmpGetSavedReportByGuid", parameters);
        }

        public SavedReportRaw GetDefaultSavedReportByTypeGUID(Guid reportderivedtype_guid, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportderivedtype_guid", SqlDbType.UniqueIdentifier, reportderivedtype_guid);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_Get("UmpGetDefaultSavedReportByTypeGUID", parameters);
        }

        /// <summary>
        /// Unlike the saved-report lookups by type GUID, this one sends no role.
        /// </summary>
        public SavedReportRaw GetDefaultTemplateByTypeGUID(Guid reportderivedtype_guid, string userSid)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportderivedtype_guid", SqlDbType.UniqueIdentifier, reportderivedtype_guid);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_Get("UmpGetDefaultTemplateByTypeGUID", parameters);
        }

        public SavedReportRaw GetLastSavedReportByTypeGUID(Guid reportderivedtype_guid, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportderivedtype_guid", SqlDbType.UniqueIdentifier, reportderivedtype_guid);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_Get("UmpGetLastSavedReportByTypeGUID", parameters);
        }

        /// <summary>
        /// Takes the integer type id; GetSavedReportsByTypeGUID below does the same by the type's
        /// GUID.
        /// </summary>
        public List<SavedReportRaw> GetSavedReportsByType(int reportderivedtype_id, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportderivedtype_id", SqlDbType.Int, reportderivedtype_id);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_GetList("UmpGetSavedReportsByType", parameters);
        }

        public List<SavedReportRaw> GetSavedReportsByTypeGUID(Guid reportGUID, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportderivedtype_guid", SqlDbType.UniqueIdentifier, reportGUID);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_GetList("UmpGetSavedReportsByTypeGUID", parameters);
        }

        public KeyValuePair<int, EDBResult> SaveReport(SavedReportRaw newReport, string userSid, string role, bool overwrite)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportderivedtype_id", SqlDbType.Int, newReport.reportderivedtype_id);
            parameters.AddInputParameter("@savedreport_name", SqlDbType.VarChar, newReport.savedreport_name);
            parameters.AddInputParameter("@savedreport_xml", SqlDbType.VarChar, newReport.savedreport_xml);
            parameters.AddInputParameter("@savedreport_guid", SqlDbType.UniqueIdentifier, newReport.savedreport_guid);
            parameters.AddInputParameter("@is_hidden", SqlDbType.Bit, newReport.is_hidden);
            parameters.AddInputParameter("@access_settings", SqlDbType.Int, newReport.access_settings);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            // 0 marks an ordinary report; SaveTemplateReport sends 1 to its own procedure.
            parameters.AddInputParameter("@is_newtemplate", SqlDbType.Bit, 0);
            parameters.AddInputParameter("@savedreport_description", SqlDbType.VarChar, newReport.savedreport_description);
            parameters.AddInputParameter("@overwrite", SqlDbType.Bit, overwrite);
            // A null autosave flag is sent as false.
            parameters.AddInputParameter("@isAutosavedReport", SqlDbType.Bit, newReport.isAutosavedReport ?? false);
            // Input-output: carries the report's current id in and the stored id back.
            parameters.AddInputOutputParameter("@savedreport_id", SqlDbType.Int, newReport.savedreport_id);
            parameters.AddOutputParameter("@commandobject_id", SqlDbType.Int, 0);
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            Execute_StoredProcedure("UmpSaveReport", parameters);

            // Stays 0 when the procedure reports anything but Success, so the returned pair is (0,
            // error code).
            int savedReportId = 0;
            if ((EDBResult)parameters[parameters.Count - 1].Value == EDBResult.Success)
            {
                savedReportId = (int)parameters[parameters.Count - 3].Value;
                // The caller's newReport is updated in place with the stored id and command object
                // id.
                newReport.savedreport_id = savedReportId;
                newReport.commandobject_id = (int)parameters[parameters.Count - 2].Value;
                // The log action follows the overwrite flag: true records Update, false records
                // Create.
                LogSavedReportChange(new[] { savedReportId }, userSid, overwrite ? "Update" : "Create");
            }
            return new KeyValuePair<int, EDBResult>(savedReportId, (EDBResult)parameters[parameters.Count - 1].Value);
        }

        /// <summary>
        /// Renames a report and replaces its description; on Success a Rename entry is written to
        /// the change log, and the error code, the last parameter, is returned.
        /// </summary>
        public EDBResult RenameSavedReport(int savedReportId, string newReportName, string newDescription, string userSid)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedreport_id", SqlDbType.Int, savedReportId);
            parameters.AddInputParameter("@savedreport_name", SqlDbType.VarChar, newReportName);
            parameters.AddInputParameter("@savedreport_description", SqlDbType.VarChar, newDescription);
            // This procedure takes the sid under the name @user_sid_save, not @user_sid.
            parameters.AddInputParameter("@user_sid_save", SqlDbType.VarChar, userSid);
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            Execute_StoredProcedure("UmpRenameReport", parameters);

            if ((EDBResult)parameters[parameters.Count - 1].Value == EDBResult.Success)
            {
                LogSavedReportChange(new[] { savedReportId }, userSid, "Rename");
            }
            return (EDBResult)parameters[parameters.Count - 1].Value;
        }

        /// <summary>
        /// Saves a template through UmpSaveTemplate with the same parameter layout as SaveReport,
        /// minus description, overwrite and autosave flag, so the outputs sit at the same Count -
        /// 3, Count - 2 and Count - 1 positions. Unlike SaveReport, no change-log entry is written.
        /// </summary>
        public KeyValuePair<int, EDBResult> SaveTemplateReport(SavedReportRaw newReport, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportderivedtype_id", SqlDbType.Int, newReport.reportderivedtype_id);
            parameters.AddInputParameter("@savedreport_name", SqlDbType.VarChar, newReport.savedreport_name);
            parameters.AddInputParameter("@savedreport_xml", SqlDbType.VarChar, newReport.savedreport_xml);
            parameters.AddInputParameter("@savedreport_guid", SqlDbType.UniqueIdentifier, newReport.savedreport_guid);
            parameters.AddInputParameter("@is_hidden", SqlDbType.Bit, newReport.is_hidden);
            parameters.AddInputParameter("@access_settings", SqlDbType.Int, newReport.access_settings);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            parameters.AddInputParameter("@is_newtemplate", SqlDbType.Bit, 1);
            parameters.AddInputOutputParameter("@savedreport_id", SqlDbType.Int, newReport.savedreport_id);
            parameters.AddOutputParameter("@commandobject_id", SqlDbType.Int, 0);
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            Execute_StoredProcedure("UmpSaveTemplate", parameters);

            int savedReportId = 0;
            if ((EDBResult)parameters[parameters.Count - 1].Value == EDBResult.Success)
            {
                savedReportId = (int)parameters[parameters.Count - 3].Value;
                newReport.savedreport_id = savedReportId;
                newReport.commandobject_id = (int)parameters[parameters.Count - 2].Value;
            }
            return new KeyValuePair<int, EDBResult>(savedReportId, (EDBResult)parameters[parameters.Count - 1].Value);
        }

        /// <summary>
        /// Sends the id, sid and global-default flag; nothing is read back, so the caller gets no
        /// result code.
        /// </summary>
        public void SetReportAsDefault(int savedReportId, string userSid, bool setGlobalDefault)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedreport_id", SqlDbType.Int, savedReportId);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            parameters.AddInputParameter("@global_default", SqlDbType.Bit, setGlobalDefault);
            Execute_StoredProcedure("UmpSetSavedReportAsDefault", parameters);
        }

        /// <summary>
        /// Moves the listed reports to a new owner in one call and returns the procedure's error
        /// code, or 0 when the output comes back null.
        /// </summary>
        public int ReAssignSaveReportsOwner(int[] saveReportIds, int webUserId, int? accessSettings = null)
        {
            int errorCode = 0;
            // The ids become a DataTable so they can go to the procedure as one table-valued
            // parameter.
            DataTable idTable = Utils.ToIdTable(saveReportIds);
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedReportIds", SqlDbType.Structured, idTable);
            parameters.AddInputParameter("@access_settings", SqlDbType.Int, accessSettings);
            parameters.AddInputParameter("@webUserId", SqlDbType.Int, webUserId);
            parameters.AddOutputParameter("@errorCode", SqlDbType.Int, errorCode);
            Execute_StoredProcedure("UmpReAssignSavedReportsOwner", parameters);

            // Read by name rather than by position, so the parameter order here doesn't matter.
            object value = parameters.First(p => p.ParameterName == "@errorCode").Value;
            if (value != null)
            {
                errorCode = (int)value;
            }
            return errorCode;
        }

        /// <summary>
        /// Fetches a range of report update dates through two output parameters and returns 0, or
        /// -1 after any failure. The outs start as one day before and one day after now; for a call
        /// at noon that is noon yesterday to noon tomorrow, and a default stays when its output
        /// value is null.
        /// </summary>
        public int GetReportUpdatedDateRangeForSavedReports(out DateTime fromDate, out DateTime toDate)
        {
            int result = 0;
            fromDate = DateTime.Now.AddDays(-1);
            toDate = DateTime.Now.AddDays(1);
            try
            {
                var parameters = new List<SqlParameter>();
                parameters.AddOutputParameter("@fromDate", SqlDbType.DateTime, fromDate);
                parameters.AddOutputParameter("@toDate", SqlDbType.DateTime, toDate);
                Execute_StoredProcedure("UmpGetReportUpdatedDateRangeForSavedReports", parameters);

                object value = parameters.First(p => p.ParameterName == "@fromDate").Value;
                // A failed TryParse sets fromDate to DateTime.MinValue, not back to the default,
                // and marks the result -1; the to date is still read.
                if (value != null && !DateTime.TryParse(value.ToString(), out fromDate))
                {
                    Log.Warn(string.Format("UmpGetReportUpdatedDateRangeForSavedReports failed to get valid from date({0})", value.ToString()));
                    result = -1;
                }

                value = parameters.First(p => p.ParameterName == "@toDate").Value;
                if (value != null && !DateTime.TryParse(value.ToString(), out toDate))
                {
                    Log.Warn(string.Format("UmpGetReportUpdatedDateRangeForSavedReports failed to get valid to date({0})", value.ToString()));
                    result = -1;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into -1; the out values keep whatever they
                // held when it was thrown.
                Log.Error(string.Format("GetReportUpdatedDateRangeForSavedReports with message:({0})", ex.Message));
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Wraps each raw row in a SavedReport, lets GetReportsUpdateInfo build the structured
        /// value, and sends all reports in one procedure call; nothing is logged or read back.
        /// </summary>
        public void UpdateSavedReports(List<SavedReportRaw> savedReportsRaw, string userSid, string role)
        {
            var parameters = new List<SqlParameter>();
            var reportsUpdateInfo = SavedReport.GetReportsUpdateInfo(savedReportsRaw.Select(x => new SavedReport(x)).ToList());
            parameters.AddInputParameter("@reportsUpdateInfo", SqlDbType.Structured, reportsUpdateInfo);
            Execute_StoredProcedure("UmpUpdateSavedReports", parameters);
        }
    }
}
