/*
 * Fetches the active data-collection incidents for one instance through a stored procedure.
 * Callers use the shared Instance property, which creates the object the first time it is read.
 */
using Entities;
using System.Collections.Generic;

using Common.Enums;
using System.Data.SqlClient;
using System.Data;

namespace DAL.TicketingAPIDAL
{
    public class DataCollectionIncidentDAL :ItemDAO<DataCollectionIncident, Materializator<DataCollectionIncident>>
    {
        protected DataCollectionIncidentDAL() { }

        public static DataCollectionIncidentDAL Instance
        {
            get
            {
                // This is the first access to Instance. Every later read returns the same stored
                // object.
                if (_instance == null)
                {
                    _instance = new DataCollectionIncidentDAL();
                }
                return (DataCollectionIncidentDAL)_instance;
            }
        }

        /// <summary>
        /// Only the instance id filters the query. What counts as active is decided inside the
        /// procedure, not in this method.
        /// </summary>
        public List<DataCollectionIncident> GetActiveDataCollectionIncidents(int instance_id)
        {
            var param = new List<SqlParameter>();
            param.AddInputParameter("@instance_id", SqlDbType.Int, instance_id);
            return this.Execute_GetList("GetActiveDataCollectionIncidents", param);

        }
    }
}
