using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    using Common;
    using Common.Enums;
    using DAL.Helpers;
    using Entities;
    using System.Data;

    /// <summary>
    /// Data access for dashboard tile metadata.
    /// </summary>
    public class DashboardMetadataDAL : DAL.Helpers.ItemDAO<Entities.DashboardMetadata, DashboardMetadataMaterializator>
    {
        /// <summary>
        /// Constructor de la clase. Se reporta a la clase base ItemDAO.
        /// </summary>
        protected DashboardMetadataDAL() : base() { }

        /// <summary>
        /// Setter y getter del singleton.
        /// </summary>
        public new static DashboardMetadataDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DashboardMetadataDAL();

                return (DashboardMetadataDAL)_instance;
            }
        }

        /// <summary>
        /// Gets dashboards metadata list
        /// </summary>
        /// <param name="dashboardSettingsId">Dashboard id to whom the reports belong</param>
        /// <param name="userSid">User sid</param>
        public List<DashboardMetadata> GetDashboardMetadataInfo(int dashboardSettingsId, string userSid)
        {
            List<SqlParameter> listParameters = new List<SqlParameter>();

            // The metadata is filtered both by the dashboard and by the user's sid.
            listParameters.AddInputParameter("@dashboard_settings_id", SqlDbType.Int, dashboardSettingsId);
            listParameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);

            return this.Execute_GetList("UmpGetDashboardMetadataInfo", listParameters);
        }

    }

    /// <summary>
    /// Maps each reader row to a DashboardMetadata entity by column name.
    /// </summary>
    public class DashboardMetadataMaterializator : DAL.Helpers.MaterializatorBase<Entities.DashboardMetadata>
    {
        protected override Entities.DashboardMetadata ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.DashboardMetadata>();
        }
    }
}
