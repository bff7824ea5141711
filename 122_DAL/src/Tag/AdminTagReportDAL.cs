using System.Collections.Generic;
using System.Data.SqlClient;
using Common;
using Entities;
using Extensions = Common.Extensions;
using AdminTagKeyEntity = Entities.Tag.AdminTagKeyEntity;

namespace DAL.Tag
{
    /// <summary>
    /// DAL for AdminTagReportInformation - can only get objects, nothing else
    /// </summary>
    public sealed class AdminTagReportDAL : ItemDAO<AdminTagKeyEntity, AdminTagReportMaterializator>
    {
        /// <summary>
        /// The private constructor keeps the nested creator as the only way to build this DAL.
        /// </summary>
        private AdminTagReportDAL() {  }

        public static AdminTagReportDAL Instance
        {
            get
            {
                //Implementation of singleton as internal nested class 
                return AdminTagReportDALCreator.instance;
            }
        }
        /// <summary>
        /// Nested class that handles instance creation
        /// </summary>
        private class AdminTagReportDALCreator
        {
            internal static readonly AdminTagReportDAL instance = new AdminTagReportDAL();
        }




        /// <summary>
        /// Get all AdminTagKeys
        /// </summary>
        public List<AdminTagKeyEntity> GetAdminTags()
        {
            // Report rows for tag management, one AdminTagKeyEntity per row.
            return this.Execute_GetList("UmpGetReportDataForTagManagment");
        }

    }
}
