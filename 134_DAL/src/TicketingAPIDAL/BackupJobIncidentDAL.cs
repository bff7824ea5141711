/*
 * Reads the backup jobs tied to one incident from a stored procedure and maps each row to
 * BackupJobIncident through the generic Materializator. Callers reach it through the lazily
 * created Instance.
 */
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.TicketingAPIDAL
{
    public class BackupJobIncidentDAL : ItemDAO<BackupJobIncident,
        Materializator<BackupJobIncident>>
    {
        protected BackupJobIncidentDAL()
        {
        }

        public static BackupJobIncidentDAL Instance
        {
            get
            {
                // The instance is created on the first read and kept in the inherited static
                // _instance field. The cast back to this type relies on that field having been set
                // here.
                if (_instance is null)
                {
                    _instance = new BackupJobIncidentDAL();
                }
                return (BackupJobIncidentDAL)_instance;
            }
        }

        public List<BackupJobIncident> GetBackupJobsByIncidentId(int instance_id, int incidentId, int hours)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            _params.AddInputParameter("@instance_id", SqlDbType.Int, instance_id);
            _params.AddInputParameter("@incident_id", SqlDbType.Int, incidentId);
            _params.AddInputParameter("@nextHours", SqlDbType.Int, hours);
            return Execute_GetList("UmpGetBackupJobsToCloseIncidentById", _params);
        }


    }

}
