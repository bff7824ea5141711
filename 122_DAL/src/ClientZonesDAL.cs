using System.Collections.Generic;
using Common;
using Common.Enums;
using DAL.ReportDAL;
using System.Data.SqlClient;
using Common.NLogLogger;

namespace DAL
{
    /// <summary>
    /// Reads zone assignments for clients, filtered by query criteria.
    /// </summary>
    public class ClientZonesDAL : ItemDAO<Entities.ClientZone, ClientZoneMaterializator>
    {
        #region Constructors
        /// <summary>
        /// Default constructor for stateless ClientZonesDAL instances
        /// </summary>
        protected ClientZonesDAL() { }
        #endregion

        #region Singleton
        /// <summary>
        /// Instance creation for the this class (should be singleton, although DAO itself can 
        /// can potentially support multiple instances)
        /// </summary>
        public static ClientZonesDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ClientZonesDAL();

                return (ClientZonesDAL)_instance;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Get ClientZoneList object instance. 
        /// Method takes query criteria as a parameter and returns
        /// a list of the existing ClientZone objects or empty list.
        /// </summary>
        /// <returns>Collection of ClientZone instances</returns>
        public List<Entities.ClientZone> GetZonesAssignedToClients(Dictionary<string, Entities.QueryCriteriaItem> criteria)
        {
            // This empty list is replaced by the result read below.
            List<Entities.ClientZone> readList = new List<Entities.ClientZone>();
            // The procedure called here is GetZonesAssignedToClients, not the Ump-prefixed one
            // used in AssignedItemDAL. Rows must be read before the reader and connection are
            // disposed.
            using (SqlConnection con = DbHelper.GetConnection(null, "GetZonesAssignedToClients"))
            using (SqlDataReader reader = CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(con, "GetZonesAssignedToClients", "", criteria))
                readList = Execute_GetList(reader);

            return readList;
        }
        #endregion
    }
}
