/*
 * Builds and runs a single stored-procedure query for backup-job incident rows matching an
 * instance and an incident. It is reached through a lazily created shared Instance.
 */
using Entities;
using System.Collections.Generic;

using Common.Enums;
using System.Data.SqlClient;
using System.Data;

namespace DAL.TicketingAPIDAL
{
    public class BackupJobIncidentDAL : ItemDAO<BackupJobIncident, Materializator<BackupJobIncident>>
    {
        /// <summary>
        /// Being protected, this constructor leaves the Instance property as the way outside code
        /// obtains an object.
        /// </summary>
        protected BackupJobIncidentDAL() { }

        public static BackupJobIncidentDAL Instance
        {
            get
            {
                // The object is created on first access. Later calls return the stored object,
                // cast back to this type.
                if (_instance == null)
                {
                    _instance = new BackupJobIncidentDAL();
                }
                return (BackupJobIncidentDAL)_instance;
            }
        }

        public List<BackupJobIncident> GetBackupJobsByIncidentId(int instance_id, int incidentId, int hours)
        {
            var param = new List<SqlParameter>();

            param.AddInputParameter("@instance_id", SqlDbType.Int, instance_id);
            param.AddInputParameter("@incident_id", SqlDbType.Int, incidentId);
            // hours is sent as @nextHours. None of the three integers is checked here, so zero or
            // negative values reach the procedure unchanged.
            param.AddInputParameter("@nextHours", SqlDbType.Int, hours);
            return this.Execute_GetList("UmpGetBackupJobsToCloseIncidentById", param);
        }

    }
}
