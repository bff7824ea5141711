/*
 * Reads per-incident job totals for one instance within a given hour window, through a stored
 * procedure. Callers reach it through the lazily created Instance property.
 */
using Entities;
using System.Collections.Generic;

using Common.Enums;
using System.Data.SqlClient;
using System.Data;

namespace DAL.TicketingAPIDAL
{
    public class JobsByIncidentDAL : ItemDAO<JobsByIncident, Materializator<JobsByIncident>>
    {
        protected JobsByIncidentDAL() { }

        public static JobsByIncidentDAL Instance
        {
            get
            {
                // The object is created on first access to Instance. The same stored object is
                // returned after that.
                if (_instance == null)
                {
                    _instance = new JobsByIncidentDAL();
                }
                return (JobsByIncidentDAL)_instance;
            }
        }

        public List<JobsByIncident> GetTotalJobsByIncident(int instance_id, int hours)
        {
            var param = new List<SqlParameter>();

            param.AddInputParameter("@instance_id", SqlDbType.Int, instance_id);
            param.AddInputParameter("@nextHours", SqlDbType.Int, hours);
            return this.Execute_GetList("GetTotalJobByIncident", param);
        }
    }
}
