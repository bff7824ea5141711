/*
 * Links incidents to backups and looks those links up, through three stored procedures reached via
 * a lazily created Instance. One method reads the row for an incident. One writes a new
 * incident-to-backup pair. One checks a batch of backup ids against an instance in a single call,
 * by sending them as a table-valued parameter.
 */
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


using Common.Enums;

namespace DAL.TicketingAPIDAL {
    public class IncidentBackupDAL : ItemDAO<TicketingIncidentBackup, Materializator<TicketingIncidentBackup>> {

        protected IncidentBackupDAL() { }

        public static IncidentBackupDAL Instance {
            get {
                // The object is built on first use, and that stored object is handed back on every
                // call after it.
                if (_instance == null) {
                    _instance = new IncidentBackupDAL();
                }
                return (IncidentBackupDAL)_instance;
            }
        }
        /// <summary>
        /// incidentId is nullable and is passed as given. The result comes from Execute_Get, so it
        /// is a single row rather than a list.
        /// </summary>
        public TicketingIncidentBackup GetBackupsByIncident(int? incidentId){

            var param = new List<SqlParameter>();

            param.AddInputParameter("@incident_id", SqlDbType.Int, incidentId);

            return this.Execute_Get("GetBackupsByIncident", param);
        }
        public void AddIncidentBackup( int instanceId, TicketingIncidentBackup incidentBackup){
            var param = new List<SqlParameter>();

            param.AddInputParameter("@instance_id", SqlDbType.Int, instanceId);
            param.AddInputParameter("@incident_id", System.Data.SqlDbType.Int, incidentBackup.IncidentId);
            param.AddInputParameter("@backup_id", System.Data.SqlDbType.BigInt, incidentBackup.BackupId);
            // @errorcode is an output parameter seeded with EDBResult.Success. This method never
            // reads it back, so failure codes from the procedure are not surfaced to the caller.
            param.AddOutputParameter("@errorcode", SqlDbType.Int, (int)EDBResult.Success);
            this.Execute_StoredProcedure("AddIncidentBackup", param);
        }
        public List<TicketingIncidentBackup> GetBackupIdsByInstance(int instanceId, List<long> backupIds){
            // The one-column table of longs is the shape passed as @backup_ids. Rows follow the
            // order of backupIds, and an empty list sends an empty table.
            DataTable dt = new DataTable();
            dt.Columns.Add("Id", typeof(long));
            backupIds.ForEach(x => {
                dt.Rows.Add(x);
            });

            var param = new List<SqlParameter>();
            param.AddInputParameter("@instance_id", SqlDbType.Int, instanceId);
            param.AddInputParameter("@backup_ids", System.Data.SqlDbType.Structured, dt);

            return this.Execute_GetList("GetBackupIdsByInstance",param);
        }
    }
}
