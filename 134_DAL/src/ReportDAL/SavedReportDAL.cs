/*
 * Reads, saves, renames, deletes, reassigns and bulk-updates saved reports by calling named stored
 * procedures with parameter lists built per call. Single-row and list reads go through the
 * inherited Execute_Get and Execute_GetList, which turn rows into SavedReportRaw objects using
 * SavedReportRawMaterializator. Writes that report back through output parameters depend on the
 * order in which those parameters are added. Delete, save-with-overwrite and rename each write a
 * change-log entry through LogSavedReportChange. That entry is written on its own connection, and
 * only after the main change succeeded.
 */
namespace DAL.ReportDAL
{
    using Common;
    using Common.Enums;
    using Entities.Reports;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    public class SavedReportDAL : ItemDAO<SavedReportRaw, SavedReportRawMaterializator>
    {
        protected SavedReportDAL() { }

        /// <summary>
        /// Creates the shared instance on first access and stores it in the inherited _instance
        /// field, so every later access returns that same object; the cast relies on _instance
        /// holding a SavedReportDAL.
        /// </summary>
        public static SavedReportDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SavedReportDAL();

                return (SavedReportDAL)_instance;
            }
        }
        
        /// <summary>
        /// Returns the raw DataSet from DbHelper instead of going through the materializer, so
        /// callers get the tables and columns exactly as the procedure returns them.
        /// </summary>
        public DataSet GetSavedReportByIdAsDataSet(int savedReportId)
        {
            List<SqlParameter> aspParams = new List<SqlParameter> { };
            aspParams.AddInputParameter("@savedReportId", SqlDbType.Int, savedReportId);
            return DbHelper.ExecuteDataSet("SelectSavedReportById", aspParams);
        }

		/// <summary>
		/// role, user_sid and is_admin are passed straight to the procedure; this method does no
		/// filtering of its own.
		/// </summary>
		public List<SavedReportRaw> GetAllSavedReports(string userSid, bool isAdmin, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			sqlParams.AddInputParameter("@is_admin", SqlDbType.Bit, isAdmin);
			return Execute_GetList("UmpGetAllSavedReports", sqlParams);
		}

		public List<SavedReportRaw> GetAllCustomTabularSavedReports(string userSid, bool isAdmin, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			sqlParams.AddInputParameter("@is_admin", SqlDbType.Bit, isAdmin);
			return Execute_GetList("UmpGetAllCustomTabularSavedReports", sqlParams);
		}

		public List<SavedReportRaw> GetAllSavedReportsForZUser(int user_id, string userSid, bool isAdmin, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@user_id", SqlDbType.Int, user_id);
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			sqlParams.AddInputParameter("@is_admin", SqlDbType.Bit, isAdmin);
			return Execute_GetList("UmpGetAllSavedReportsForUser", sqlParams);
		}

		public List<SavedReportRaw> GetAllSavedReportsByReportSetId(int reportset_id, string userSid, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@reportset_id", SqlDbType.Int, reportset_id);
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			return Execute_GetList("UmpGetAllSavedReportsByReportSetId", sqlParams);
		}

		public SavedReportRaw GetSavedReportById(int savedreport_id, string userSid, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@savedreport_id", SqlDbType.Int, savedreport_id);
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			return Execute_Get("UmpGetSavedReportById", sqlParams);
		}

        /// <summary>
        /// Unlike GetSavedReportById, sends only the id, with no role or user SID.
        /// </summary>
        public SavedReportRaw GetSavedReportJustById(int savedreport_id)
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@savedreport_id", SqlDbType.Int, savedreport_id);
            return Execute_Get("UmpGetSavedReportJustById", sqlParams);
        }

		/// <summary>
		/// Deletes every id inside one transaction, so either all of them are removed or none are.
		/// It returns Success or throws; the Failure value is returned only for null or empty
		/// input, which is rejected before any connection is opened.
		/// </summary>
		public EDBResult DeleteSavedReports(string userSid, string role, params int[] savedreport_ids)
		{
			if (savedreport_ids == null || savedreport_ids.Length == 0)
			{
				return EDBResult.Failure;
			}

			var result = EDBResult.Failure;
			// The connection and command are created here rather than through the base helpers
			// because the transaction must span one execution per id.
			var connection = DbHelper.GetConnection();
			var insertCommand = DbHelper.CreateSqlCommand(connection, "UmpDeleteSavedReportById");
			connection.Open();

			try
			{
				insertCommand.Transaction = insertCommand.Connection.BeginTransaction();
				for (var i = 0; i < savedreport_ids.Length; i++)
				{
					// The same command is reused for each id, so its parameters are added fresh on
					// each pass and cleared at the end; without the Clear call, the second pass
					// would add a duplicate @savedreport_id.
					insertCommand.Parameters.AddWithValue("@savedreport_id", savedreport_ids[i]);
					insertCommand.Parameters.AddWithValue("@role", role).SqlDbType = SqlDbType.VarChar;
					insertCommand.Parameters.AddWithValue("@user_sid", userSid).SqlDbType = SqlDbType.VarChar;
					// @error_code is added last on purpose, because the result is read from the
					// final parameter slot below.
					insertCommand.Parameters.AddWithValue("@error_code", 0).Direction = ParameterDirection.Output;
					insertCommand.ExecuteNonQuery();

					// With four parameters, Count - 1 is index 3, which is @error_code; a
					// non-success code on any id aborts the whole batch through the catch block.
					result = (EDBResult)insertCommand.Parameters[insertCommand.Parameters.Count - 1].Value;
					if (result != EDBResult.Success)
					{
						throw new Exception();
					}

					insertCommand.Parameters.Clear();
				}

				// The result is always Success when this point is reached, because any other code
				// has already thrown inside the loop.
				if (result == EDBResult.Success)
				{
					insertCommand.Transaction.Commit();
					// Logging runs only after the commit. It uses its own connection and catches
					// its own errors, so a logging failure cannot undo or fail the delete.
					LogSavedReportChange(savedreport_ids, userSid, "Delete");
				}
			}
			catch
			{
				result = EDBResult.Failure;
				// Rollback errors are swallowed so that the caller always sees the same wrapped
				// exception, whatever caused the failure.
				try { insertCommand.Transaction.Rollback(); }
				catch { }
				throw new Exception("Could not delete saved report(s).");
			}
			finally
			{
				connection.Close();
			}

			return result;
		}

		private void LogSavedReportChange(int[] savedreport_ids, string userSid, string actionType)
		{
			var connection = DbHelper.GetConnection();
			var insertCommand = DbHelper.CreateSqlCommand(connection, "UmpAddSavedReportChangeLogEntry");
			connection.Open();

			try
			{
				insertCommand.Transaction = insertCommand.Connection.BeginTransaction();
				for (var i = 0; i < savedreport_ids.Length; i++)
				{
					insertCommand.Parameters.AddWithValue("@savedreport_id", savedreport_ids[i]);
					insertCommand.Parameters.AddWithValue("@user_sid", userSid).SqlDbType = SqlDbType.VarChar;
					insertCommand.Parameters.AddWithValue("@action_type", actionType).SqlDbType = SqlDbType.VarChar;
					// The output parameter is built explicitly with an Int type, unlike the
					// AddWithValue parameters, so the procedure has a typed slot to write into.
					insertCommand.Parameters.Add(new SqlParameter("@error_code", SqlDbType.Int) { Direction = ParameterDirection.Output });
					insertCommand.ExecuteNonQuery();
					insertCommand.Parameters.Clear();
				}
				insertCommand.Transaction.Commit();
			}
			catch (Exception ex)
			{
				Log.Error("Could not log saved report change.", ex);
			}
			finally
			{
				connection.Close();
			}
		}
		
		public SavedReportRaw GetSavedReportByCommandObjectId(int commandobject_id, string userSid)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@commandobject_id", SqlDbType.Int, commandobject_id);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			return Execute_Get("UmpGetSavedReportByCommandObjectId", sqlParams);
		}

		/// <summary>
		/// A lookup by name also takes derivedreport_id, so the same name can resolve to different
		/// reports under different derived report ids.
		/// </summary>
		public SavedReportRaw GetSavedReportByName(string savedreport_name, int derivedreport_id, string userSid, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@savedreport_name", SqlDbType.VarChar, savedreport_name);
			sqlParams.AddInputParameter("@derivedreport_id", SqlDbType.Int, derivedreport_id);
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			return Execute_Get("UmpGetSavedReportByName", sqlParams);
		}

		public SavedReportRaw GetSavedReportByGuid(Guid savedreport_guid, string userSid, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@savedreport_guid", SqlDbType.UniqueIdentifier, savedreport_guid);
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			return Execute_Get("UmpGetSavedReportByGuid", sqlParams);
		}         
		
		public SavedReportRaw GetDefaultSavedReportByTypeGUID(Guid reportderivedtype_guid, string userSid, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@reportderivedtype_guid", SqlDbType.UniqueIdentifier, reportderivedtype_guid);
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			return Execute_Get("UmpGetDefaultSavedReportByTypeGUID", sqlParams);
		}

		/// <summary>
		/// Unlike the other type-GUID lookups, no role is sent.
		/// </summary>
		public SavedReportRaw GetDefaultTemplateByTypeGUID(Guid reportderivedtype_guid, string userSid)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@reportderivedtype_guid", SqlDbType.UniqueIdentifier, reportderivedtype_guid);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			return Execute_Get("UmpGetDefaultTemplateByTypeGUID", sqlParams);
		}

        public SavedReportRaw GetLastSavedReportByTypeGUID(Guid reportderivedtype_guid, string userSid, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@reportderivedtype_guid", SqlDbType.UniqueIdentifier, reportderivedtype_guid);
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_Get("UmpGetLastSavedReportByTypeGUID", sqlParams);
		}

		public List<SavedReportRaw> GetSavedReportsByType(int reportderivedtype_id, string userSid, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@reportderivedtype_id", SqlDbType.Int, reportderivedtype_id);
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			return Execute_GetList("UmpGetSavedReportsByType", sqlParams);
		}

        public List<SavedReportRaw> GetSavedReportsByTypeGUID(Guid reportGUID, string userSid, string role)
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@reportderivedtype_guid", SqlDbType.UniqueIdentifier, reportGUID);
            sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
            sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_GetList("UmpGetSavedReportsByTypeGUID", sqlParams);
        }

		/// <summary>
        /// Inserts or Updates 
		/// </summary>
		/// <param name="newReport">An object which contains new SavedReport. The savedreport_id field is set by parameter after executed SP</param>
		/// <returns>The saved report ID is out parameter of stored procedure. 
		/// <para>If the return value is not 0, the saved report hasnt been saved and the id equals 0.</para>
		/// <para>In other case the function returns an ID of the saved report.</para>
		/// <para>Also the savedreport_id fields is set, it contains the same value.</para>
		/// </returns>
		public KeyValuePair<int, EDBResult> SaveReport(SavedReportRaw newReport, string userSid, string role, bool overwrite)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@reportderivedtype_id", SqlDbType.Int, newReport.reportderivedtype_id);
			sqlParams.AddInputParameter("@savedreport_name", SqlDbType.VarChar, newReport.savedreport_name);
			sqlParams.AddInputParameter("@savedreport_xml", SqlDbType.VarChar, newReport.savedreport_xml);
			sqlParams.AddInputParameter("@savedreport_guid", SqlDbType.UniqueIdentifier, newReport.savedreport_guid);
			sqlParams.AddInputParameter("@is_hidden", SqlDbType.Bit, newReport.is_hidden);
			sqlParams.AddInputParameter("@access_settings", SqlDbType.Int, newReport.access_settings);
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			// Hard-coded to 0, which separates a normal save from SaveTemplateReport, which sends
			// 1.
			sqlParams.AddInputParameter("@is_newtemplate", SqlDbType.Bit, 0);
			sqlParams.AddInputParameter("@savedreport_description", SqlDbType.VarChar, newReport.savedreport_description);
			sqlParams.AddInputParameter("@overwrite", SqlDbType.Bit, overwrite);
            // A null isAutosavedReport is sent as false.
            sqlParams.AddInputParameter("@isAutosavedReport", SqlDbType.Bit, newReport.isAutosavedReport.HasValue ? newReport.isAutosavedReport.Value : false);

			// Sent as input/output so that the procedure receives the current id, which is 0 for a
			// new report if the caller left it unset, and returns the stored id.
			sqlParams.AddInputOutputParameter("@savedreport_id", SqlDbType.Int, newReport.savedreport_id);
			sqlParams.AddOutputParameter("@commandobject_id", SqlDbType.Int, 0);
			sqlParams.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
			Execute_StoredProcedure("UmpSaveReport", sqlParams);
			int output = 0;
			// On success, the new id and command object id are copied back into newReport. The log
			// action is "Update" when overwrite was requested and "Create" otherwise, and it
			// depends only on that flag, not on whether a row already existed.
			if ((EDBResult)sqlParams[sqlParams.Count - 1].Value == EDBResult.Success)
			{
				output = (int)sqlParams[sqlParams.Count - 3].Value;
				newReport.savedreport_id = output;
				newReport.commandobject_id = (int)sqlParams[sqlParams.Count - 2].Value;
				LogSavedReportChange(new int[] { output }, userSid, overwrite ? "Update" : "Create");
			}

			// The error code is read again from the output slot. On failure the pair is (0, code),
			// and newReport is left unchanged.
			return new KeyValuePair<int, EDBResult>(output, (EDBResult)sqlParams[sqlParams.Count - 1].Value);
		}

		public EDBResult RenameSavedReport(int savedReportId, string newReportName, string newDescription, string userSid)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@savedreport_id", SqlDbType.Int, savedReportId);
			sqlParams.AddInputParameter("@savedreport_name", SqlDbType.VarChar, newReportName);
			sqlParams.AddInputParameter("@savedreport_description", SqlDbType.VarChar, newDescription);
			sqlParams.AddInputParameter("@user_sid_save", SqlDbType.VarChar, userSid);
			sqlParams.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
			Execute_StoredProcedure("UmpRenameReport", sqlParams);

			if ((EDBResult)sqlParams[sqlParams.Count - 1].Value == EDBResult.Success)
			{
				LogSavedReportChange(new int[] { savedReportId }, userSid, "Rename");
			}

			return (EDBResult)sqlParams[sqlParams.Count - 1].Value;
		}

		public KeyValuePair<int, EDBResult> SaveTemplateReport(SavedReportRaw newReport, string userSid, string role)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@reportderivedtype_id", SqlDbType.Int, newReport.reportderivedtype_id);
			sqlParams.AddInputParameter("@savedreport_name", SqlDbType.VarChar, newReport.savedreport_name);
			sqlParams.AddInputParameter("@savedreport_xml", SqlDbType.VarChar, newReport.savedreport_xml);
			sqlParams.AddInputParameter("@savedreport_guid", SqlDbType.UniqueIdentifier, newReport.savedreport_guid);
			sqlParams.AddInputParameter("@is_hidden", SqlDbType.Bit, newReport.is_hidden);
			sqlParams.AddInputParameter("@access_settings", SqlDbType.Int, newReport.access_settings);
			sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			sqlParams.AddInputParameter("@is_newtemplate", SqlDbType.Bit, 1);
			sqlParams.AddInputOutputParameter("@savedreport_id", SqlDbType.Int, newReport.savedreport_id);
			sqlParams.AddOutputParameter("@commandobject_id", SqlDbType.Int, 0);
			sqlParams.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
			Execute_StoredProcedure("UmpSaveTemplate", sqlParams);
			int output = 0;
			if ((EDBResult)sqlParams[sqlParams.Count - 1].Value == EDBResult.Success)
			{
				output = (int)sqlParams[sqlParams.Count - 3].Value;
				newReport.savedreport_id = output;
				newReport.commandobject_id = (int)sqlParams[sqlParams.Count - 2].Value;
			}

			return new KeyValuePair<int, EDBResult>(output, (EDBResult)sqlParams[sqlParams.Count - 1].Value);
		}

		/// <summary>
		/// The result is not read back, so callers cannot tell whether the default was set.
		/// </summary>
		public void SetReportAsDefault(int savedReportId, string userSid, bool setGlobalDefault)
		{
			var sqlParams = new List<SqlParameter>();
			sqlParams.AddInputParameter("@savedreport_id", SqlDbType.Int, savedReportId);
			sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
			sqlParams.AddInputParameter("@global_default", SqlDbType.Bit, setGlobalDefault);
			Execute_StoredProcedure("UmpSetSavedReportAsDefault", sqlParams);
		}

        /// <summary>
        /// Sends all ids as one table-valued parameter built by Utils.ToIdTable, so the
        /// reassignment happens in a single procedure call. A null accessSettings is passed through
        /// as given.
        /// </summary>
        public int ReAssignSaveReportsOwner(int[] saveReportIds, int webUserId, int? accessSettings)
        {
            int errorCode = 0;

            var savedReports = Utils.ToIdTable(saveReportIds);
            var sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@savedReportIds", SqlDbType.Structured, savedReports);
            sqlParams.AddInputParameter("@access_settings", SqlDbType.Int, accessSettings);
            sqlParams.AddInputParameter("@webUserId", SqlDbType.Int, webUserId);
            sqlParams.AddOutputParameter("@errorCode", SqlDbType.Int, errorCode);

            Execute_StoredProcedure("UmpReAssignSavedReportsOwner", sqlParams);

            // Looks up the error code by name rather than by position. If the value comes back
            // null, the initial 0 is returned.
            var output = sqlParams.First(p => p.ParameterName == "@errorCode").Value;
            if (output != null)
            {
                errorCode = (int)output;
            }
            
            return errorCode;
        }

        /// <summary>
        /// Returns 0 when both dates were read and parsed, or -1 otherwise. Before the call,
        /// fromDate is set to one day before now and toDate to one day after now; these values also
        /// seed the output parameters and remain in place if an exception occurs before parsing.
        /// </summary>
        public int GetReportUpdatedDateRangeForSavedReports(out DateTime fromDate, out DateTime toDate)
        {
            int result = 0;
            fromDate = DateTime.Now.AddDays(-1);
            toDate = DateTime.Now.AddDays(1);
            try
            {
                List<SqlParameter> sqlParams = new List<SqlParameter>();
                sqlParams.AddOutputParameter("@fromDate", SqlDbType.DateTime, fromDate);
                sqlParams.AddOutputParameter("@toDate", SqlDbType.DateTime, toDate);
                Execute_StoredProcedure("UmpGetReportUpdatedDateRangeForSavedReports", sqlParams);
                object output = sqlParams.First(p => p.ParameterName == "@fromDate").Value;
                // A null output leaves the default date in place. A value that does not parse
                // makes TryParse set fromDate to DateTime.MinValue, so callers must check the -1
                // result before using the dates.
                if (output != null && !DateTime.TryParse(output.ToString(), out fromDate))
                {
                    Log.Warn($"UmpGetReportUpdatedDateRangeForSavedReports failed to get valid from date({output})");
                    result = -1;
                }
                output = sqlParams.First(p => p.ParameterName == "@toDate").Value;
                if (output != null && !DateTime.TryParse(output.ToString(), out toDate))
                {
                    Log.Warn($"UmpGetReportUpdatedDateRangeForSavedReports failed to get valid to date({output})");
                    result = -1;
                }
            }
            catch(Exception ex)
            {
                Log.Error($"GetReportUpdatedDateRangeForSavedReports with message:({ex.Message})");
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Wraps each raw row in a SavedReport so that SavedReport.GetReportsUpdateInfo can build
        /// one table-valued parameter. All reports are then updated in a single procedure call.
        /// </summary>
        public void UpdateSavedReports(List<SavedReportRaw> savedReportsRaw, string userSid, string role)
        {
            var sqlParams = new List<SqlParameter>();
            var reportsUpdateInfo = SavedReport.GetReportsUpdateInfo(savedReportsRaw.Select(x => new SavedReport(x)).ToList());
            sqlParams.AddInputParameter("@reportsUpdateInfo", SqlDbType.Structured, reportsUpdateInfo);
            Execute_StoredProcedure("UmpUpdateSavedReports", sqlParams);
        }
    }
}
