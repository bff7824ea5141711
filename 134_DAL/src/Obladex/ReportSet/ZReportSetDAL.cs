/*
 * Maps report-set operations onto stored procedures: listing sets, adding, updating and deleting
 * them, and linking saved reports and qualifiers to them. Each write method first rejects null or
 * empty input. It then builds a parameter list whose last entry is always the @error_code output,
 * runs the procedure through the inherited Execute_StoredProcedure, and passes that last entry
 * through GetDBResult. Id arrays travel as single-column DataTables built by GetDBIds and sent as
 * table-valued parameters. A thrown exception is logged and turned into the method's failure value
 * without consulting GetDBResult.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Common.Enums;
using DAL.DBAdapter;
using Entities.Group;

namespace DAL.Obladex.ReportSet
{
    public class ZReportSetDAL : ItemDAO<ZReportSetEntity, ZReportSetMaterializator>
    {
        #region Singleton implementation

        /// <summary>
        /// Protected so that instances come from Instance, while subclasses can still be created.
        /// </summary>
        protected ZReportSetDAL()
        {
        }

        public static ZReportSetDAL Instance
        {
            // Creates the DAL on first read and returns that same object afterwards; _instance is
            // inherited, hence the cast.
            get
            {
                if (_instance == null)
                {
                    _instance = new ZReportSetDAL();
                }

                return (ZReportSetDAL) _instance;
            }
        }

        #endregion

        /// <summary>
        /// Runs UmpGetAllReportSets without parameters and returns what the inherited
        /// Execute_GetList builds from its result.
        /// </summary>
        public List<ZReportSetEntity> GetZReportSets()
        {
            Log.Info("Getting all report sets");

            return Execute_GetList("UmpGetAllReportSets");
        }

        /// <summary>
        /// A null entity fails with Failed_Add before any parameter is built or the database is
        /// touched.
        /// </summary>
        public EDBResult AddZReportSet(ZReportSetEntity zReportSet)
        {
            if (zReportSet == null)
            {
                Log.Error("Cannot add empty report set");
                return EDBResult.Failed_Add;
            }

            // A plain List<SqlParameter> filled through the AddInputParameter and
            // AddOutputParameter extensions, not the SqlParams class.
            var paramList = new List<SqlParameter>();

            // dont add id. database should fill this column.
            paramList.AddOutputParameter("@reportSetId", SqlDbType.Int, 0);
            paramList.AddInputParameter("@reportSetName", SqlDbType.VarChar, zReportSet.Name);
            paramList.AddInputParameter("@description", SqlDbType.VarChar, zReportSet.Description);
            // A null Tag and an empty Tag are handled alike: @reportSetTag is simply left out.
            if (!string.IsNullOrEmpty(zReportSet.Tag))
            {
                paramList.AddInputParameter("@reportSetTag", SqlDbType.VarChar, zReportSet.Tag);
            }

            // @error_code must be added last, because every read of the procedure's code below
            // uses paramList[paramList.Count - 1].
            paramList.AddOutputParameter("@error_code", SqlDbType.Int);

            Log.Info("Adding report set, name is: " + zReportSet.Name);

            // dbErrorCode is assigned on both paths: from the output inside the catch for logging,
            // and after the try for the result.
            int dbErrorCode;
            try
            {
                // A thrown exception is logged and reported as a failed add.
                Execute_StoredProcedure("UmpAddReportSet", paramList);
            }
            catch (System.Exception ex)
            {
                // When the procedure did not set the output, Value is not an int and the ?? falls
                // back to (int)Failed_Add. That number only feeds the log line, since Failed_Add
                // is returned either way.
                dbErrorCode = paramList[paramList.Count - 1].Value as int? ?? (int) EDBResult.Failed_Add;
                Log.Error(string.Format("Add report set:{0}, with error code:{1}, message:{2}", zReportSet.Name, dbErrorCode.ToString(), ex.Message));
                return EDBResult.Failed_Add;
            }

            // The code is read after the try and mapped for the result.
            dbErrorCode = (int) paramList[paramList.Count - 1].Value;

            // Success passes through, Failed_Add_Relation_Changed passes through, and any other
            // code becomes Failed_Add.
            return GetDBResult(dbErrorCode, EDBResult.Failed_Add);
        }

        public EDBResult UpdateZReportSet(ZReportSetEntity zReportSet)
        {
            // Null is rejected with Failed_Update. Unlike the add path, the id is sent as an input
            // so the procedure knows which row to change.
            if (zReportSet == null)
            {
                Log.Error("Cannot update empty role");
                return EDBResult.Failed_Update;
            }

            var paramList = new List<SqlParameter>();

            paramList.AddInputParameter("@reportSetId", SqlDbType.Int, zReportSet.Id);
            paramList.AddInputParameter("@reportSetName", SqlDbType.VarChar, zReportSet.Name);
            paramList.AddInputParameter("@description", SqlDbType.VarChar, zReportSet.Description);
            if (!string.IsNullOrEmpty(zReportSet.Tag))
            {
                paramList.AddInputParameter("@reportSetTag", SqlDbType.VarChar, zReportSet.Tag);
            }
            paramList.AddOutputParameter("@error_code", SqlDbType.Int);

            Log.Info("Updating report set, name is: " + zReportSet.Name);

            int dbErrorCode;
            try
            {
                Execute_StoredProcedure("UmpUpdateReportSet", paramList);
            }
            catch (System.Exception ex)
            {
                dbErrorCode = paramList[paramList.Count - 1].Value as int? ?? (int) EDBResult.Failed_Update;
                Log.Error(string.Format("Update role:{0}, with error code:{1}, message:{2}", zReportSet.Name, dbErrorCode.ToString(), ex.Message));
                return EDBResult.Failed_Update;
            }

            dbErrorCode = (int) paramList[paramList.Count - 1].Value;

            // -1 gets a specific not-found log entry, but the returned value is still whatever
            // GetDBResult maps it to.
            if (dbErrorCode == -1)
            {
                Log.Error(string.Format("Report set id:{0} not found while updating:{1}", zReportSet.Id.ToString(), zReportSet.Name));
            }

            return GetDBResult(dbErrorCode, EDBResult.Failed_Update);
        }

        public EDBResult DeleteZReportSet(int[] reportSetIds)
        {
            // IsValidIds rejects a null or zero-length array, so an empty table is never sent for
            // deletion.
            if (!IsValidIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids in delete report set");
                return EDBResult.Failed_Delete;
            }

            var paramList = new List<SqlParameter>();

            // Each id becomes one row; for example, {4, 9} gives a two-row table with the column
            // Id.
            DataTable reportSets = GetDBIds(reportSetIds);

            // SqlDbType.Structured sends the DataTable as a table-valued parameter, so one call
            // covers every id.
            paramList.AddInputParameter("@reportSetIds", SqlDbType.Structured, reportSets);
            paramList.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            Log.Info("Deleting report sets");

            int dbErrorCode;
            try
            {
                Execute_StoredProcedure("UmpDeleteReportSet", paramList);
            }
            catch (System.Exception ex)
            {
                dbErrorCode = (int) paramList[paramList.Count - 1].Value;
                Log.Error(string.Format("Delete report sets, with error code:{0}, message:{1}", dbErrorCode.ToString(), ex.Message));
                return EDBResult.Failed_Delete;
            }

            dbErrorCode = (int) paramList[paramList.Count - 1].Value;

            if (dbErrorCode == -1)
            {
                Log.Error("Report sets not found in delete");
            }

            return GetDBResult(dbErrorCode, EDBResult.Failed_Delete);
        }

        /// <summary>
        /// Both arrays must be non-empty. Every failure path, including a thrown exception, returns
        /// Failed_Add.
        /// </summary>
        public EDBResult AssignSavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            if (!IsValidIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids while assigning saved reports to report set");
                return EDBResult.Failed_Add;
            }

            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while assigning saved repors to report set");
                return EDBResult.Failed_Add;
            }

            var paramList = new List<SqlParameter>();

            // The two tables are built separately, so the arrays may differ in length, e.g. two
            // report sets and five saved reports.
            DataTable reportSets = GetDBIds(reportSetIds);
            DataTable savedReports = GetDBIds(savedReportIds);

            paramList.AddInputParameter("@savedReportIds", SqlDbType.Structured, savedReports);
            paramList.AddInputParameter("@reportSetIds", SqlDbType.Structured, reportSets);
            paramList.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbErrorCode;
            try
            {
                Execute_StoredProcedure("UmpAssignSavedReportsToReportSets", paramList);
            }
            catch (System.Exception ex)
            {
                dbErrorCode = (int) paramList[paramList.Count - 1].Value;
                Log.Error(string.Format("Assigning report set to roles, with error code:{0}, message:{1}", dbErrorCode.ToString(), ex.Message));
                return EDBResult.Failed_Add;
            }

            // Read only after the procedure returned normally; the result then depends on
            // GetDBResult alone.
            dbErrorCode = (int) paramList[paramList.Count - 1].Value;

            return GetDBResult(dbErrorCode, EDBResult.Failed_Add);
        }

        /// <summary>
        /// Same flow as AssignSavedReportsToReportSets; only the stored procedure name differs.
        /// </summary>
        public EDBResult AssignV54SavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            if (!IsValidIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids while assigning saved reports to report set");
                return EDBResult.Failed_Add;
            }

            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while assigning saved repors to report set");
                return EDBResult.Failed_Add;
            }

            var paramList = new List<SqlParameter>();

            DataTable reportSets = GetDBIds(reportSetIds);
            DataTable savedReports = GetDBIds(savedReportIds);

            paramList.AddInputParameter("@savedReportIds", SqlDbType.Structured, savedReports);
            paramList.AddInputParameter("@reportSetIds", SqlDbType.Structured, reportSets);
            paramList.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbErrorCode;
            try
            {
                Execute_StoredProcedure("UmpAssignV54SavedReportsToReportSets", paramList);
            }
            catch (System.Exception ex)
            {
                dbErrorCode = (int)paramList[paramList.Count - 1].Value;
                Log.Error(string.Format("Assigning report set to roles, with error code:{0}, message:{1}", dbErrorCode.ToString(), ex.Message));
                return EDBResult.Failed_Add;
            }

            dbErrorCode = (int)paramList[paramList.Count - 1].Value;

            return GetDBResult(dbErrorCode, EDBResult.Failed_Add);
        }

        /// <summary>
        /// Mirrors the assign flow, but failures, including invalid ids and exceptions, return
        /// Failed_Delete.
        /// </summary>
        public EDBResult UnassignSavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            if (!IsValidIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids while unassigning saved reports from report sets");
                return EDBResult.Failed_Delete;
            }

            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while unassigning saved reports from report sets");
                return EDBResult.Failed_Delete;
            }

            var paramList = new List<SqlParameter>();

            DataTable reportSets = GetDBIds(reportSetIds);
            DataTable savedReports = GetDBIds(savedReportIds);

            paramList.AddInputParameter("@savedReportIds", SqlDbType.Structured, savedReports);
            paramList.AddInputParameter("@reportSetIds", SqlDbType.Structured, reportSets);
            paramList.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbErrorCode;
            try
            {
                Execute_StoredProcedure("UmpUnassignSavedReportsFromReportSets", paramList);
            }
            catch (System.Exception ex)
            {
                dbErrorCode = (int)paramList[paramList.Count - 1].Value;
                Log.Error(string.Format("Unassign report set from roleId, with error code:{0}, message:{1}", dbErrorCode.ToString(), ex.Message));
                return EDBResult.Failed_Delete;
            }

            dbErrorCode = (int) paramList[paramList.Count - 1].Value;

            return GetDBResult(dbErrorCode, EDBResult.Failed_Delete);
        }

        /// <summary>
        /// Same flow as UnassignSavedReportsFromReportSets, calling
        /// UmpUnassignV54SavedReportsFromReportSets instead.
        /// </summary>
        public EDBResult UnassignV54SavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            if (!IsValidIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids while unassigning saved reports from report sets");
                return EDBResult.Failed_Delete;
            }

            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while unassigning saved reports from report sets");
                return EDBResult.Failed_Delete;
            }

            var paramList = new List<SqlParameter>();

            DataTable reportSets = GetDBIds(reportSetIds);
            DataTable savedReports = GetDBIds(savedReportIds);

            paramList.AddInputParameter("@savedReportIds", SqlDbType.Structured, savedReports);
            paramList.AddInputParameter("@reportSetIds", SqlDbType.Structured, reportSets);
            paramList.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbErrorCode;
            try
            {
                Execute_StoredProcedure("UmpUnassignV54SavedReportsFromReportSets", paramList);
            }
            catch (System.Exception ex)
            {
                dbErrorCode = (int)paramList[paramList.Count - 1].Value;
                Log.Error(string.Format("Unassign report set from roleId, with error code:{0}, message:{1}", dbErrorCode.ToString(), ex.Message));
                return EDBResult.Failed_Delete;
            }

            dbErrorCode = (int)paramList[paramList.Count - 1].Value;

            return GetDBResult(dbErrorCode, EDBResult.Failed_Delete);
        }

        /// <summary>
        /// Assin a qualifier (operator group) to the specified saved reports
        /// </summary>
        /// <param name="qualifierId">Qualifier/Operator group Id</param>
        /// <param name="savedReportIds">Saved report Ids</param>
        public EDBResult AssignV54SavedReportToQualifier(int qualifierId, int[] savedReportIds)
        {
            // Only savedReportIds is checked, and qualifierId is sent as given. Invalid ids, a
            // thrown exception or any code GetDBResult does not map all return Failed_Delete.
            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while assigning saved reports to qualifier");
                return EDBResult.Failed_Delete;
            }

            var paramList = new List<SqlParameter>();

            DataTable savedReports = GetDBIds(savedReportIds);

            paramList.AddInputParameter("@savedReportIds", SqlDbType.Structured, savedReports);
            // Unlike the report-set methods, the qualifier goes in as a single Int rather than a
            // table.
            paramList.AddInputParameter("@qualifierId", SqlDbType.Int, qualifierId);
            paramList.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbErrorCode;
            try
            {
                Execute_StoredProcedure("UmpAssignV54SavedReportToQualifiers", paramList);
            }
            catch (System.Exception ex)
            {
                dbErrorCode = (int)paramList[paramList.Count - 1].Value;
                Log.Error(string.Format("Assign Qualifiers to saved reports, with error code:{0}, message:{1}", dbErrorCode.ToString(), ex.Message));
                return EDBResult.Failed_Delete;
            }

            dbErrorCode = (int)paramList[paramList.Count - 1].Value;

            return GetDBResult(dbErrorCode, EDBResult.Failed_Delete);
        }

        /// <summary>
        /// Same flow as AssignV54SavedReportToQualifier, calling
        /// UmpAssignV20SavedReportToQualifiers.
        /// </summary>
        public EDBResult AssignV20SavedReportToQualifier(int qualifierId, int[] savedReportIds)
        {
            if (!IsValidIds(savedReportIds))
            {
                Log.Error("Unexpected empty saved report ids while assigning saved reports to qualifiers");
                return EDBResult.Failed_Delete;
            }

            var paramList = new List<SqlParameter>();

            DataTable savedReports = GetDBIds(savedReportIds);

            paramList.AddInputParameter("@savedReportIds", SqlDbType.Structured, savedReports);
            paramList.AddInputParameter("@qualifierId", SqlDbType.Int, qualifierId);
            paramList.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            int dbErrorCode;
            try
            {
                Execute_StoredProcedure("UmpAssignV20SavedReportToQualifiers", paramList);
            }
            catch (System.Exception ex)
            {
                dbErrorCode = (int)paramList[paramList.Count - 1].Value;
                Log.Error(string.Format("Assign Qualifiers to saved reports, with error code:{0}, message:{1}", dbErrorCode.ToString(), ex.Message));
                return EDBResult.Failed_Delete;
            }

            dbErrorCode = (int)paramList[paramList.Count - 1].Value;

            return GetDBResult(dbErrorCode, EDBResult.Failed_Delete);
        }

        /// <summary>
        /// Gets all report sets those are assigned to given role group.
        /// </summary>
        /// <param name="roleId">Role group id</param>
        public List<ZReportSetEntity> GetZReportSetsAssignedToRole(int roleId)
        {
            var paramList = new List<SqlParameter>();
            // The role id is passed as a plain Int named @role_id without any check, so any int
            // reaches the procedure.
            paramList.AddInputParameter("@role_id", SqlDbType.Int, roleId);

            return Execute_GetList("UmpGetReportsetsAssignedToRole", paramList);
        }

        /// <summary>
        /// Returns false for null or zero-length arrays. The content is not checked, so duplicate
        /// or negative ids pass.
        /// </summary>
        private bool IsValidIds(int[] ids)
        {
            if ((ids == null) || (ids.Length == 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Always returns a table with one int column named Id; a null or empty array yields that
        /// column with no rows.
        /// </summary>
        private DataTable GetDBIds(int[] ids)
        {
            DataTable dbIds = new DataTable();

            dbIds.Columns.Add("Id", typeof(int));

            if (IsValidIds(ids))
            {
                foreach (int id in ids)
                {
                    // Each id goes in as a one-element object array, matching the single column.
                    dbIds.Rows.Add(new object[] {id});
                }
            }

            return dbIds;
        }

        /// <summary>
        /// Only two database codes come back as themselves: the one equal to Success and the one
        /// equal to Failed_Add_Relation_Changed. Every other code becomes the caller's failedCode.
        /// </summary>
        private EDBResult GetDBResult(int dbCode, EDBResult failedCode)
        {
            // Row Affected, return success
            if (dbCode == (int) EDBResult.Success)
            {
                return EDBResult.Success;
            }

            // There is a problem, report it back to caller so it can act on it.
            if ((int) EDBResult.Failed_Add_Relation_Changed == dbCode)
            {
                return EDBResult.Failed_Add_Relation_Changed;
            }

            // For example, with failedCode set to Failed_Delete, a code that matches neither enum
            // value returns Failed_Delete.
            return failedCode;
        }
    }
}
