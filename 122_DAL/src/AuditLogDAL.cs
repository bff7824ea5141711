using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Common.Enums;
using DAL.DBAdapter;
using Entities;

namespace DAL
{
    /// <summary>
    /// Writes one audit entry per call, together with the column changes it records.
    /// </summary>
    public static class AuditLogDAL
    {
        #region Public Methods
        /// <summary>
        /// Adds an audit log entry.
        /// </summary>
        /// <param name="userSid">User SID of the user making the change</param>
        /// <param name="actionType">Action type: ADD, DELETE or UPDATE</param>
        /// <param name="entityType">Type of the entity being changed: 
        /// USER, PROFILE, ORGANIZATION, CLIENT, SERVER</param>
        /// <param name="entityId">Id of the entity being changed</param>
        /// <param name="auditLogChanges">List of changes (columns changed)</param>
        public static void AddAuditLogEntry(string userSid, EAuditLogActionType actionType, EAuditLogEntityType entityType, int? entityId, List<AuditLogChange> auditLogChanges)
        {
            List<SqlParameter> param = new List<SqlParameter>();
            // Enums are cast to byte, so the parameters are inferred as tinyint.
            param.Add(new SqlParameter("@entityType", (byte)entityType));
            param.Add(new SqlParameter("@entityId", entityId));
            param.Add(new SqlParameter("@actionType", (byte)actionType));
            param.Add(new SqlParameter("@userSid", userSid));
            // Passed as a DataTable, so it is sent as a structured parameter whose column order
            // must match the procedure's table type.
            param.Add(new SqlParameter("@changes", GetAuditLogChangesTable(auditLogChanges)));

            // The first argument carries the call name and its parameter values on a single line.
            using (SqlConnection con = DbHelper.GetConnection("AddAuditLogEntry " + param.ToStringSingleLine(), Constants.PROC_ADD_AUDIT_LOG_ENTRY))
                DbHelper.ExecuteProcedure(con, Constants.PROC_ADD_AUDIT_LOG_ENTRY, param);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Get an instance of the DataTable with audit log changes.
        /// </summary>
        /// <param name="changes">Audit log changes collection</param>
        /// <returns>Data table with audit log changes</returns>
        private static DataTable GetAuditLogChangesTable(List<AuditLogChange> changes)
        {
            // Columns are added without a type, so they default to string. Their order is the
            // order the table type sees.
            DataTable dt = new DataTable();
            dt.Columns.Add("dbColumnName");
            dt.Columns.Add("friendlyColumnName");
            dt.Columns.Add("value");
            dt.Columns.Add("oldValue");

            // changes must not be null. An empty list gives a table with no rows.
            foreach (AuditLogChange change in changes)
            {
                DataRow dr = dt.NewRow();
                dr["dbColumnName"] = change.DbColumnName;
                dr["friendlyColumnName"] = change.FriendlyName;
                dr["value"] = change.Value;
                dr["oldValue"] = change.OldValue;
                dt.Rows.Add(dr);
            }

            return dt;
        }
        #endregion
    }
}
