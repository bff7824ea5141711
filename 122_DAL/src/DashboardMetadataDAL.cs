/*
 * Fetches the metadata list for one dashboard settings id and one user SID through a single stored
 * procedure, behind a lazily created shared instance.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Entities;

namespace DAL
{
    public class DashboardMetadataDAL : ItemDAO<DashboardMetadata, DashboardMetadataMaterializator>
    {
        protected DashboardMetadataDAL() { }


        public static DashboardMetadataDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DashboardMetadataDAL();
                }
                return (DashboardMetadataDAL)_instance;
            }
        }

        /// <summary>
        /// Both values are sent as typed input parameters: the settings id as Int and the SID as
        /// VarChar. All rows that come back are returned as the list.
        /// </summary>
        public List<DashboardMetadata> GetDashboardMetadataInfo(int dashboardSettingsId, string userSid)
        {
            var parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@dashboard_settings_id", SqlDbType.Int, dashboardSettingsId);
            parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);

            return Execute_GetList("UmpGetDashboardMetadataInfo", parameters);
        }
    }
}
