/*
 * Reads and changes report sets through named stored procedures, mapping each procedure's
 * @error_code output to an EDBResult. Every write method validates its input, builds a parameter
 * list whose last entry is @error_code, runs the procedure, then reads that last entry; id arrays
 * travel as single-column DataTables passed as structured parameters. On an exception from the
 * call, the catch path logs the current code and returns that method's failure value, while codes
 * returned normally go through GetDBResult. GetZReportSets and GetZReportSetsAssignedToRole return
 * lists through Execute_GetList from the base class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Common.Enums;
using DAL.DBAdapter;
using Entities.Group;

namespace DAL.Obladex.ReportSet
{
    /// <summary>
    /// ReportSet class, this class is used to access obladexADO Report Set database.
    /// </summary>
    public class ZReportSetDAL : ItemDAO<ZReportSetEntity, ZReportSetMaterializator>
    {
        /// <summary>
        /// Protected, so instances come only through Instance or a subclass.
        /// </summary>
        protected ZReportSetDAL() { }

        /// <summary>
        /// Hides the base Instance with a typed one; the first access creates the object into the
        /// shared _instance field and later accesses return that same object.
        /// </summary>
        public static new ZReportSetDAL Instance
        {
            get
            {
                if (_instance == null) _instance = new ZReportSetDAL();
                return _instance as ZReportSetDAL;
            }
        }

        /// <summary>
        /// Get all report sets
        /// </summary>
        /// <returns>list of report sets</returns>
        public List<ZReportSetEntity> GetZReportSets()
        {
            Log.Info("Getting all report sets");
            // Takes no parameters and returns the list built by Execute_GetList.
            return Execute_GetList("UmpGetAllReportSets");
        }

        /// <summary>
        /// Add new report set
        /// </summary>
        /// <param name="zReportSet">New report set details</param>
        /// <returns>Add status result</returns>
        public EDBResult AddZReportSet(ZReportSetEntity zReportSet)
        {
            // A null entity is rejected before any database call, with the generic FAILURE result.
            if (zReportSet == null)
            {
                Log.Error("Cannot add empty report set");
                return EDBResult.FAILURE;
            }

            // Order matters in this list: results are read from parameters[Count - 1], so
            // @error_code has to be the last entry.
            var parameters = new List<SqlParameter>();
            parameters.AddOutputParameter("@reportSetId", SqlDbType.Int, 0);
            parameters.AddInputParameter("@reportSetName", SqlDbType.VarChar, zReportSet.Name);
            parameters.AddInputParameter("@description", SqlDbType.VarChar, zReportSet.Description);
            // The tag is left out entirely when null or empty, rather than sent as an empty
            // string.
            if (!string.IsNullOrEmpty(zReportSet.Tag))
            {
                parameters.AddInputParameter("@reportSetTag", SqlDbType.VarChar, zReportSet.Tag);
            }

            // Both the catch block and the success path locate this parameter by index Count - 1,
            // so any new parameter must be added before this line.
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, null);

            Log.Info("Adding report set, name is: " + zReportSet.Name);
            int dbRes;
            try
            {
                // The method relies on the call writing output values back into these same
                // parameter objects, which is why it reads the list afterwards.
                Execute_StoredProcedure("UmpAddReportSet", parameters);
            }
            catch (Exception exp)
            {
                // If the procedure threw before setting @error_code, Value may still be null or
                // DBNull, so a generic failure code is logged instead.
                dbRes = parameters[parameters.Count - 1].Value as int? ?? (int)EDBResult.FAILURE;
                Log.Error(string.Format("Add report set:{0}, with error code:{1}, message:{2}",
                    zReportSet.Name, dbRes.ToString(), exp.Message));
                return EDBResult.FAILURE;
            }

            // The code is read after the try and mapped for the result.
            dbRes = (int)parameters[parameters.Count - 1].Value;
            // Example: a code equal to (int)EDBResult.SUCCESS returns SUCCESS, one equal to
            // ITEM_ALREADY_EXISTS is passed through, and any other code becomes FAILURE.
            return GetDBResult(dbRes, EDBResult.FAILURE);
        }

        /// <summary>
        /// Update report set
        /// </summary>
        /// <param name="zReportSet">Report set to update</param>
        /// <returns>Update status result</returns>
        public EDBResult UpdateZReportSet(ZReportSetEntity zReportSet)
        {
            // Null input returns DOES_NOT_EXIST_FAILURE here, unlike Add, which returns FAILURE.
            if (zReportSet == null)
            {
                Log.Error("Cannot update empty role");
                return EDBResult.DOES_NOT_EXIST_FAILURE;
            }

            var parameters = new List<SqlParameter>();
            // Here the id is an input that selects the row to change, whereas Add declares
            // @reportSetId as an output.
            parameters.AddInputParameter("@reportSetId", SqlDbType.Int, zReportSet.Id);
            parameters.AddInputParameter("@reportSetName", SqlDbType.VarChar, zReportSet.Name);
            parameters.AddInputParameter("@description", SqlDbType.VarChar, zReportSet.Description);
            if (!string.IsNullOrEmpty(zReportSet.Tag))
            {
                parameters.AddInputParameter("@reportSetTag", SqlDbType.VarChar, zReportSet.Tag);
            }
            // Added last again, so index Count - 1 points at @error_code whether or not the tag
            // was added.
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, null);

            Log.Info("Updating report set, name is: " + zReportSet.Name);
            int dbRes;
            try
            {
                Execute_StoredProcedure("UmpUpdateReportSet", parameters);
            }
            catch (Exception exp)
            {
                // Same fallback as in Add: a missing or non-int value is logged as
                // DOES_NOT_EXIST_FAILURE's code.
                dbRes = parameters[parameters.Count - 1].Value as int? ?? (int)EDBResult.DOES_NOT_EXIST_FAILURE;
                Log.Error(string.Format("Update role:{0}, with error code:{1}, message:{2}",
                    zReportSet.Name, dbRes.ToString(), exp.Message));
                return EDBResult.DOES_NOT_EXIST_FAILURE;
            }

            dbRes = (int)parameters[parameters.Count - 1].Value;
            // A code of -1 only adds a log entry naming the id; the returned value still comes
            // from GetDBResult.
            if (dbRes == -1)
            {
                Log.Error(string.Format("Report set id:{0} not found while updating:{1}",
                    zReportSet.Id.ToString(), zReportSet.Name));
            }

            return GetDBResult(dbRes, EDBResult.DOES_NOT_EXIST_FAILURE);
        }

        /// <summary>
        /// Delete report sets
        /// </summary>
        /// <param name="reportSetIds">List of report set ids to delete</param>
        /// <returns>Delete status result</returns>
        public EDBResult DeleteZReportSet(int[] reportSetIds)
        {
            // Null or empty id arrays are rejected before any DataTable is built or the database
            // is called.
            if (!IsValidIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids in delete report set");
                return EDBResult.INVALID_CALL_FAILURE;
            }

            var parameters = new List<SqlParameter>();
            // Example: ids {4, 9} become a table with one int column named Id and two rows, 4 and
            // 9, sent as a table-valued parameter.
            var dbIds = GetDBIds(reportSetIds);

            parameters.AddInputParameter("@reportSetIds", SqlDbType.Structured, dbIds);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            Log.Info("Deleting report sets");
            int dbRes;
            try
            {
                Execute_StoredProcedure("UmpDeleteReportSet", parameters);
            }
            catch (Exception exp)
            {
                dbRes = (int)parameters[parameters.Count - 1].Value;
                Log.Error(string.Format("Delete report sets, with error code:{0}, message:{1}",
                    dbRes.ToString(), exp.Message));
                return EDBResult.INVALID_CALL_FAILURE;
            }

            dbRes = (int)parameters[parameters.Count - 1].Value;
            // As in Update, -1 only adds a log entry; the result is decided by GetDBResult.
            if (dbRes == -1)
            {
                Log.Error("Report sets not found in delete");
            }

            return GetDBResult(dbRes, EDBResult.INVALID_CALL_FAILURE);
        }

        /// <summary>
        /// Assign v20 saved reports to report sets
        /// </summary>
        /// <param name="reportSetIds">List of report sets</param>
        /// <param name="savedReportIds">List of saved reports</param>
        /// <returns>Status result</returns>
        public EDBResult AssignSavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            // Both arrays must be non-null and non-empty; either check failing returns FAILURE
            // without touching the database.
            if (!IsValidIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids while assigning saved reports to report set");
                return EDBResult.FAILURE;
            }

            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while assigning saved repors to report set");
                return EDBResult.FAILURE;
            }

            var parameters = new List<SqlParameter>();
            var reportSetParam = GetDBIds(reportSetIds);
            var reportsParam = GetDBIds(savedReportIds);

            // Each id list travels as its own structured parameter, so one call can link many
            // reports to many report sets.
            parameters.AddInputParameter("@savedReportIds", SqlDbType.Structured, reportsParam);
            parameters.AddInputParameter("@reportSetIds", SqlDbType.Structured, reportSetParam);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbRes;
            try
            {
                // Any exception from the procedure call lands in the catch below and is answered
                // with FAILURE.
                Execute_StoredProcedure("UmpAssignSavedReportsToReportSets", parameters);
            }
            catch (Exception exp)
            {
                dbRes = (int)parameters[parameters.Count - 1].Value;
                Log.Error(string.Format("Assigning report set to roles, with error code:{0}, message:{1}",
                    dbRes.ToString(), exp.Message));
                return EDBResult.FAILURE;
            }

            dbRes = (int)parameters[parameters.Count - 1].Value;
            // FAILURE thus covers both a thrown call and any code other than success or
            // already-exists.
            return GetDBResult(dbRes, EDBResult.FAILURE);
        }

        /// <summary>
        /// Assign v54 saved reports to report sets
        /// </summary>
        /// <param name="reportSetIds">List of report sets</param>
        /// <param name="savedReportIds">List of saved reports</param>
        /// <returns>Status result</returns>
        public EDBResult AssignV54SavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            // Same shape as AssignSavedReportsToReportSets; only the procedure name differs.
            if (!IsValidIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids while assigning saved reports to report set");
                return EDBResult.FAILURE;
            }

            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while assigning saved repors to report set");
                return EDBResult.FAILURE;
            }

            var parameters = new List<SqlParameter>();
            var reportSetParam = GetDBIds(reportSetIds);
            var reportsParam = GetDBIds(savedReportIds);

            parameters.AddInputParameter("@savedReportIds", SqlDbType.Structured, reportsParam);
            parameters.AddInputParameter("@reportSetIds", SqlDbType.Structured, reportSetParam);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbRes;
            try
            {
                Execute_StoredProcedure("UmpAssignV54SavedReportsToReportSets", parameters);
            }
            catch (Exception exp)
            {
                dbRes = (int)parameters[parameters.Count - 1].Value;
                Log.Error(string.Format("Assigning report set to roles, with error code:{0}, message:{1}",
                    dbRes.ToString(), exp.Message));
                return EDBResult.FAILURE;
            }

            dbRes = (int)parameters[parameters.Count - 1].Value;
            return GetDBResult(dbRes, EDBResult.FAILURE);
        }

        /// <summary>
        /// Unassign v20 saved reports from report sets
        /// </summary>
        /// <param name="reportSetIds">List of report sets</param>
        /// <param name="savedReportIds">List of saved reports</param>
        /// <returns>Status result</returns>
        public EDBResult UnassignSavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            // Invalid input here returns INVALID_CALL_FAILURE rather than the FAILURE used by the
            // assign methods.
            if (!IsValidIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids while unassigning saved reports from report sets");
                return EDBResult.INVALID_CALL_FAILURE;
            }

            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while unassigning saved reports from report sets");
                return EDBResult.INVALID_CALL_FAILURE;
            }

            var parameters = new List<SqlParameter>();
            var reportSetParam = GetDBIds(reportSetIds);
            var reportsParam = GetDBIds(savedReportIds);

            parameters.AddInputParameter("@savedReportIds", SqlDbType.Structured, reportsParam);
            parameters.AddInputParameter("@reportSetIds", SqlDbType.Structured, reportSetParam);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbRes;
            try
            {
                Execute_StoredProcedure("UmpUnassignSavedReportsFromReportSets", parameters);
            }
            catch (Exception exp)
            {
                dbRes = (int)parameters[parameters.Count - 1].Value;
                Log.Error(string.Format("Unassign report set from roleId, with error code:{0}, message:{1}",
                    dbRes.ToString(), exp.Message));
                return EDBResult.INVALID_CALL_FAILURE;
            }

            dbRes = (int)parameters[parameters.Count - 1].Value;
            // INVALID_CALL_FAILURE covers a thrown call and any code other than success or
            // already-exists.
            return GetDBResult(dbRes, EDBResult.INVALID_CALL_FAILURE);
        }

        /// <summary>
        /// Unassign v54 saved reports from report sets
        /// </summary>
        /// <param name="reportSetIds">List of report sets</param>
        /// <param name="savedReportIds">List of saved reports</param>
        /// <returns>Status result</returns>
        public EDBResult UnassignV54SavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            // Mirrors UnassignSavedReportsFromReportSets with a different procedure name.
            if (!IsValidIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids while unassigning saved reports from report sets");
                return EDBResult.INVALID_CALL_FAILURE;
            }

            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while unassigning saved reports from report sets");
                return EDBResult.INVALID_CALL_FAILURE;
            }

            var parameters = new List<SqlParameter>();
            var reportSetParam = GetDBIds(reportSetIds);
            var reportsParam = GetDBIds(savedReportIds);

            parameters.AddInputParameter("@savedReportIds", SqlDbType.Structured, reportsParam);
            parameters.AddInputParameter("@reportSetIds", SqlDbType.Structured, reportSetParam);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbRes;
            try
            {
                Execute_StoredProcedure("UmpUnassignV54SavedReportsFromReportSets", parameters);
            }
            catch (Exception exp)
            {
                dbRes = (int)parameters[parameters.Count - 1].Value;
                Log.Error(string.Format("Unassign report set from roleId, with error code:{0}, message:{1}",
                    dbRes.ToString(), exp.Message));
                return EDBResult.INVALID_CALL_FAILURE;
            }

            dbRes = (int)parameters[parameters.Count - 1].Value;
            return GetDBResult(dbRes, EDBResult.INVALID_CALL_FAILURE);
        }

        /// <summary>
        /// Assign v54 saved report to qualifiers
        /// </summary>
        /// <param name="qualifierId">Qualifier id</param>
        /// <param name="savedReportIds">List of v54 saved reports</param>
        /// <returns>Status</returns>
        public EDBResult AssignV54SavedReportToQualifier(int qualifierId, int[] savedReportIds)
        {
            // Only the saved report ids are validated; qualifierId is passed on as given.
            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while assigning saved reports to qualifier");
                return EDBResult.INVALID_CALL_FAILURE;
            }

            var parameters = new List<SqlParameter>();
            var reportsParam = GetDBIds(savedReportIds);

            parameters.AddInputParameter("@savedReportIds", SqlDbType.Structured, reportsParam);
            // The single qualifier id goes as a plain Int while the reports go as a table, so one
            // call links many reports to one qualifier.
            parameters.AddInputParameter("@qualifierId", SqlDbType.Int, qualifierId);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbRes;
            try
            {
                Execute_StoredProcedure("UmpAssignV54SavedReportToQualifiers", parameters);
            }
            catch (Exception exp)
            {
                dbRes = (int)parameters[parameters.Count - 1].Value;
                Log.Error(string.Format("Assign Qualifiers to saved reports, with error code:{0}, message:{1}",
                    dbRes.ToString(), exp.Message));
                return EDBResult.INVALID_CALL_FAILURE;
            }

            dbRes = (int)parameters[parameters.Count - 1].Value;
            return GetDBResult(dbRes, EDBResult.INVALID_CALL_FAILURE);
        }

        /// <summary>
        /// Assign v20 saved report to qualifier
        /// </summary>
        /// <param name="qualifierId">Qualifier id</param>
        /// <param name="savedReportIds">List of v20 saved reports</param>
        /// <returns>Status</returns>
        public EDBResult AssignV20SavedReportToQualifier(int qualifierId, int[] savedReportIds)
        {
            // Same as the V54 variant apart from the procedure name.
            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while assigning saved reports to qualifiers");
                return EDBResult.INVALID_CALL_FAILURE;
            }

            var parameters = new List<SqlParameter>();
            var reportsParam = GetDBIds(savedReportIds);

            parameters.AddInputParameter("@savedReportIds", SqlDbType.Structured, reportsParam);
            parameters.AddInputParameter("@qualifierId", SqlDbType.Int, qualifierId);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbRes;
            try
            {
                Execute_StoredProcedure("UmpAssignV20SavedReportToQualifiers", parameters);
            }
            catch (Exception exp)
            {
                dbRes = (int)parameters[parameters.Count - 1].Value;
                Log.Error(string.Format("Assign Qualifiers to saved reports, with error code:{0}, message:{1}",
                    dbRes.ToString(), exp.Message));
                return EDBResult.INVALID_CALL_FAILURE;
            }

            dbRes = (int)parameters[parameters.Count - 1].Value;
            return GetDBResult(dbRes, EDBResult.INVALID_CALL_FAILURE);
        }

        /// <summary>
        /// Get report sets assigned to role
        /// </summary>
        /// <param name="roleId">Role id</param>
        /// <returns>List of report sets assigned to role</returns>
        public List<ZReportSetEntity> GetZReportSetsAssignedToRole(int roleId)
        {
            // No @error_code here; this read returns the list directly and leaves failure handling
            // to Execute_GetList.
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@role_id", SqlDbType.Int, roleId);

            return Execute_GetList("UmpGetReportsetsAssignedToRole", parameters);
        }

        /// <summary>
        /// True only for a non-null array with at least one element; duplicates and the values of
        /// the ids are not checked.
        /// </summary>
        private bool IsValidIds(int[] ids)
        {
            return ids != null && ids.Length > 0;
        }

        /// <summary>
        /// Builds the table-valued parameter; a null or empty array still yields a table with the
        /// Id column and no rows.
        /// </summary>
        private DataTable GetDBIds(int[] ids)
        {
            var paramInternalExIds = new DataTable();
            paramInternalExIds.Columns.Add("Id", typeof(int));

            if (IsValidIds(ids))
            {
                foreach(int id in ids)
                {
                    paramInternalExIds.Rows.Add(id);
                }
            }

            return paramInternalExIds;
        }

        /// <summary>
        /// Keeps only two database codes as they are and collapses every other code into the
        /// caller's failure value, so distinct procedure error codes are not passed on to callers.
        /// </summary>
        private EDBResult GetDBResult(int dbCode, EDBResult failedCode)
        {
            if (dbCode == (int)EDBResult.SUCCESS)
            {
                return EDBResult.SUCCESS;
            }

            if ((int)EDBResult.ITEM_ALREADY_EXISTS == dbCode)
            {
                return EDBResult.ITEM_ALREADY_EXISTS;
            }

            return failedCode;
        }
    }
}
