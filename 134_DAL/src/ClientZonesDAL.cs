using System.Collections.Generic;
using System.Data.SqlClient;
using Entities;

namespace DAL
{
    public class ClientZonesDAL : ItemDAO<ClientZone, ClientZoneMaterializator>
    {
        protected ClientZonesDAL()
        {

        }

        public static ClientZonesDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ClientZonesDAL();
                }
                return (ClientZonesDAL)_instance;
            }
        }

        /// <summary>
        /// Returns the zones assigned to clients criteria set as a list
        /// </summary>
        /// <param name="criteria">List of key/value pairs based on user selections that are used 
        /// for the where clause in the sql statement.</param>
        /// <returns>List of zones</returns>
        public List<ClientZone> GetZonesAssignedToClients(Dictionary<string, QueryCriteriaItem> criteria)
        {
            // Stays empty if the procedure throws, but the exception still propagates because only
            // the finally block runs.
            List<ClientZone> zonesAssignedToClients = new List<ClientZone>();

            SqlConnection conn = DbHelper.GetConnection(null, "GetZonesAssignedToClients");
            try
            {
                // The criteria are turned into procedure parameters by the criteria metadata DAL;
                // the reader is tied to conn, which is closed below.
                using (SqlDataReader reader = DAL.ReportDAL.CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(conn,
                    "GetZonesAssignedToClients", "", criteria, null, null))
                {
                    // Materializes from the already open reader; the connection stays owned by
                    // this method.
                    zonesAssignedToClients = Execute_GetList(reader);
                }
            }
            finally
            {
                // Closed after the using block has disposed the reader, so the reader is never
                // left open on a closed connection.
                conn.Close();
            }

            return zonesAssignedToClients;
        }        
    }
}
