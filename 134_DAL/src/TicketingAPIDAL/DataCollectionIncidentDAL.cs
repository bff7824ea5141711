/*
 * Wraps one stored procedure that returns the active data-collection incidents for an instance and
 * maps each row to DataCollectionIncident. Callers reach it through Instance, since its
 * constructor is protected.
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
    public class DataCollectionIncidentDAL : ItemDAO<DataCollectionIncident,
        Materializator<DataCollectionIncident>>
    {
        protected DataCollectionIncidentDAL()
        {
        }

        public static DataCollectionIncidentDAL Instance
        {
            get
            {
                if (_instance is null)
                {
                    _instance = new DataCollectionIncidentDAL();
                }
                return (DataCollectionIncidentDAL)_instance;
            }
        }

        public List<DataCollectionIncident> GetActiveDataCollectionIncidents(int instance_id)
        {
            List<SqlParameter> _params = new List<SqlParameter>();
            // The instance id is the only value sent. Any choice of which incidents count as
            // active is made by the procedure, since this method filters nothing.
            _params.AddInputParameter("@instance_id", SqlDbType.Int, instance_id);
            return Execute_GetList("GetActiveDataCollectionIncidents", _params);
        }
    }

}
