/*
 * Wraps one stored procedure that returns JobsByIncident rows for an instance and an hour count,
 * mapping each row through the generic Materializator. The single instance is created lazily
 * through Instance.
 */
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.TicketingAPIDAL
{
    /// <summary>
    /// Declares generic methods to retrieve information from database, generally a collection of entities.
    /// </summary>
    public class JobsByIncidentDAL : ItemDAO<JobsByIncident,
        Materializator<JobsByIncident>>
    {
        protected JobsByIncidentDAL()
        {
        }

        public static JobsByIncidentDAL Instance
        {
            get
            {
                if (_instance is null)
                {
                    _instance = new JobsByIncidentDAL();
                }
                return (JobsByIncidentDAL)_instance;
            }
        }

        public List<JobsByIncident> GetTotalJobsByIncident(int instance_id, int hours)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            _params.AddInputParameter("@instance_id", SqlDbType.Int, instance_id);
            // The hours argument goes out as an Int named @nextHours. BackupJobIncidentDAL sends
            // its hours argument under the same name and type.
            _params.AddInputParameter("@nextHours", SqlDbType.Int, hours);
            return Execute_GetList("GetTotalJobByIncident", _params);
        }


    }

}
