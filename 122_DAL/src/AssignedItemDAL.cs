/*
 * Loads and saves the assignment of zones, SLA profiles or price lists to clients. Both operations
 * pass the caller's criteria dictionary through CriteriaMetadataDAL, which runs a stored procedure
 * with those criteria. Loading maps each returned row to an AssignedItem through the inherited
 * Execute_GetList.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Common;
using Common.Enums;
using DAL.ReportDAL;
using Entities;

namespace DAL
{
    public class AssignedItemDAL : ItemDAO<Entities.AssignedItem, AssignedItemMaterializator>
    {
        #region Constructors
        /// <summary>
        /// Default constructor for stateless AssignedItemDAL instances
        /// </summary>
        protected AssignedItemDAL() { }
        #endregion

        #region Singleton
        /// <summary>
        /// Instance creation for the this class (should be singleton, although DAO itself can can potentially
        /// support multiple instances)
        /// </summary>
        public static AssignedItemDAL Instance
        {
            get 
            {
                // The instance is created on the first access and reused after that.
                if (_instance == null)
                    _instance = new AssignedItemDAL();

                return (AssignedItemDAL)_instance;
            }
        }
        #endregion

        #region Public Methods

        public List<AssignedItem> GetItemsAssignedToClients(EAssignItemType itemType, Dictionary<string, QueryCriteriaItem> criteria)
        {
            string storeProc = null;
            // Only these three item types choose a procedure name. Any other value leaves
            // storeProc null.
            switch (itemType)
            {
                case EAssignItemType.Zones:
                    storeProc = "UmpGetZonesAssignedToClients";
                    break;
                case EAssignItemType.SLAProfiles:
                    storeProc = "UmpGetSLAProfilesAssignedToClients";
                    break;
                case EAssignItemType.PriceLists:
                    storeProc = "UmpGetPriceListsAssignedToClients";
                    break;
            }
            List<AssignedItem> assignObjectList = new List<AssignedItem>();
            // Execute_GetList reads all rows into the list before the using blocks dispose the
            // reader and then the connection.
            using (SqlConnection con = DbHelper.GetConnection(null, "GetItemsAssignedToClients"))
            using (SqlDataReader reader = CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(con, storeProc, "", criteria))
                assignObjectList = Execute_GetList(reader);

            return assignObjectList;
        }

        public void SaveItemsAssignedToClients(Dictionary<string, QueryCriteriaItem> criteria)
        {
            // Saving sends the criteria to a single procedure, whatever the item type is.
            CriteriaMetadataDAL.Instance.ExecuteNonQueryWithCriteria("UmpSaveItemsAssignedToClients", criteria);
        }
        #endregion
    }
}
