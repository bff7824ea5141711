using Common;
using Entities;
using System.Collections.Generic;

namespace DAL.AlertCalculationDAL
{
    ///<summary>
    ///DAL Class for AlertAssetState object.
    ///
    /// NOTES: 2015-09-09 It has been decided to not remove any more old AlertStates. They are occasionally looked at as reference alert
    ///i.e. to view / set custom settings in our AlertAssetStateTable (FreeForm backups deselect nonmatches).
    /// In the future we may need some form of maintenance on this though, for ProtectPoint, where we are creating new
    ///AlertStates slightly more frequently.
    ///</summary>
    public class AlertStateDAL : ItemDAO<AlertAssetState, AlertStateMaterializator>
    {
        /// <summary>
        /// Hidden constructor of the DataAccessLayer
        /// </summary>
        protected AlertStateDAL()
        {
        }

        /// <summary>
        /// Object for access to the single instance of this class.
        /// </summary>
        public new static AlertStateDAL Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new AlertStateDAL();
                }
                return _instance as AlertStateDAL;
            }
        }

        /// <summary>
        /// Get all AlertAssetState objects for a given Alert Config.
        /// </summary>
        /// <param name="alertconfig_id">Alert configuration ID</param>
        /// <returns>List of AlertAssetState objects</returns>
        public List<AlertAssetState> GetAlertAssetStatesForConfig(int alertconfig_id)
        {
            List<System.Data.SqlClient.SqlParameter> parameters = new List<System.Data.SqlClient.SqlParameter>();

            parameters.AddInputParameter("@alertconfig_id", System.Data.SqlDbType.Int, alertconfig_id);

            return Execute_GetList("UmpGetAlertAssetStates", parameters);
        }

        /// <summary>
        /// Denote that for an Alert Config, all AlertAssetStates for that config should be
        ///flushed in the next processing pass.
        ///This should only be used by Resend Alert.
        /// </summary>
        /// <param name="alertconfig_id">Alert config id to flush</param>
        public void SetFlushAlertAssetStatesForConfig(int alertconfig_id)
        {
            List<System.Data.SqlClient.SqlParameter> parameters = new List<System.Data.SqlClient.SqlParameter>();

            parameters.AddInputParameter("@alertconfig_id", System.Data.SqlDbType.Int, alertconfig_id);

            Execute_StoredProcedure("UmpSetFlushAssetStates", parameters);
        }

        /// <summary>
        /// Get all AlertAssetState objects for a given Alert Config where they are holding an incident in a queue.
        /// </summary>
        /// <param name="alertconfig_id">Alert configuration ID</param>
        /// <returns>List of AlertAssetState objects</returns>
        public List<AlertAssetState> GetAlertAssetStatesByIncidentQueue(int alertconfig_id)
        {
            List<System.Data.SqlClient.SqlParameter> parameters = new List<System.Data.SqlClient.SqlParameter>();

            parameters.AddInputParameter("@alertconfig_id", System.Data.SqlDbType.Int, alertconfig_id);

            return Execute_GetList("GetAlertAssetStatesByIncidentQueue", parameters);
        }
    }
}
