/*
 * Reads and writes zoning assignments for backup servers through two stored procedures, using one
 * shared instance created on first use. Reads take a batch of server ids packed into a
 * table-valued parameter and return the materialized list. Writes send one assignment's fields and
 * return nothing.
 */
using Common;

namespace DAL
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using Entities;

    public class BackupServerZoningAssignmentDAL : ItemDAO<BackupServerZoningAssignment, BackupServerZoningAssignmentMaterializator>
    {

        protected BackupServerZoningAssignmentDAL() { }

        public static BackupServerZoningAssignmentDAL Instance
        {
            get
            {
                // Creates the instance on first read and reuses it afterwards through _instance.
                if (_instance == null) _instance = new BackupServerZoningAssignmentDAL();
                return (BackupServerZoningAssignmentDAL)_instance;
            }
        }

        public List<BackupServerZoningAssignment> GetBackupServerZoneAssignments(params int[] serverIds)
        {
            // Null or empty input returns an empty list without calling the database, so callers
            // never get null from this method.
            if (serverIds == null || serverIds.Length == 0)
                return new List<BackupServerZoningAssignment>();

            // Builds a one-column table with one row per id and sends it as a Structured
            // (table-valued) parameter. For example, ids 4 and 9 become two rows, and duplicate
            // ids stay as separate rows.
            var serverIdsTable = new DataTable();
            serverIdsTable.Columns.Add("Id", typeof(long));
            for (int i = 0; i < serverIds.Length; i++)
            {
                serverIdsTable.Rows.Add(new object[] { serverIds[i] });
            }

            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@server_ids", SqlDbType.Structured, serverIdsTable);

            return Execute_GetList("GetBackupServerZoneAssignments", parameters);
        }

        public void SetBackupServerZoneAssignment(BackupServerZoningAssignment zoningAssignment)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@server_id", SqlDbType.Int, zoningAssignment.ServerId);
            parameters.AddInputParameter("@zone_id", SqlDbType.Int, zoningAssignment.ZoneId);
            parameters.AddInputParameter("@zonetype_id", SqlDbType.Int, zoningAssignment.ZoneTypeId);
            parameters.AddInputParameter("@username", SqlDbType.NVarChar, zoningAssignment.UserName);
            parameters.AddInputParameter("@dateupdated", SqlDbType.DateTime, zoningAssignment.DateUpdated);

            Execute_StoredProcedure("SetBackupServerZoneAssignment", parameters);
        }

    }
}
