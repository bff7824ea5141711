/*
 * Uses the same singleton pattern for the summary tag-management report. GetAdminTags runs a
 * stored procedure with no parameters, and AdminTagReportMaterializator maps each row to an
 * AdminTagKeyEntity.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Entities.Tag;

namespace DAL.Tag
{
    public sealed class AdminTagReportDAL : ItemDAO<AdminTagKeyEntity, AdminTagReportMaterializator>
    {
        /// <summary>
        /// The constructor is private, so the nested creator's static field holds the only
        /// instance.
        /// </summary>
        private AdminTagReportDAL() { }

        public static AdminTagReportDAL Instance
        {
            get
            {
                return AdminTagReportDALCreator.instance;
            }
        }

        public List<AdminTagKeyEntity> GetAdminTags()
        {
            return Execute_GetList("UmpGetReportDataForTagManagment");
        }

        /// <summary>
        /// The nested holder delays creating the instance until Instance is first read.
        /// </summary>
        private class AdminTagReportDALCreator
        {
            static AdminTagReportDALCreator() { }

            internal static readonly AdminTagReportDAL instance = new AdminTagReportDAL();
        }
        
    }

    public class AdminTagReportMaterializator : MaterializatorBase<AdminTagKeyEntity>
    {
        protected override AdminTagKeyEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AdminTagKeyEntity>();
        }
    }
}
