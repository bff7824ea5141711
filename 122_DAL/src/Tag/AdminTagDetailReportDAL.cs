using System.Collections.Generic;
using System.Data.SqlClient;
using Common;
using Entities;
using Extensions = Common.Extensions;
using AdminTagDetailEntity = Entities.Tag.AdminTagDetailEntity;

namespace DAL.Tag
{
    /// <summary>
    /// DAL for AdminTagDetailReportInformation - can only get objects, nothing else
    /// </summary>
    public sealed class AdminTagDetailReportDAL : ItemDAO<AdminTagDetailEntity, AdminTagDetailReportMaterializator>
    {
        /// <summary>
        /// The private constructor forces callers to use Instance.
        /// </summary>
        private AdminTagDetailReportDAL() { }

        public static AdminTagDetailReportDAL Instance
        {
            get
            {
                //Implementation of singleton as internal nested class 
                return AdminTagDetailReportDAL.AdminTagDetailReportDALCreator.instance;
            }
        }
        /// <summary>
        /// Nested class that handles instance creation
        /// </summary>
        private class AdminTagDetailReportDALCreator
        {
            internal static readonly AdminTagDetailReportDAL instance = new AdminTagDetailReportDAL();
        }




        /// <summary>
        /// Get all AdminTags
        /// </summary>
        public List<AdminTagDetailEntity> GetAdminTagDetails()
        {
            // Detail rows that go with the tag management report.
            return this.Execute_GetList("UmpGetReportDataForTagManagment_Det");
        }

    }
}
