/*
 * Exposes one shared instance that runs a parameterless stored procedure for the detailed
 * tag-management report. It turns each result row into an AdminTagDetailEntity through
 * AdminTagDetailReportMaterializator.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Entities.Tag;

namespace DAL.Tag
{
    public sealed class AdminTagDetailReportDAL : ItemDAO<AdminTagDetailEntity, AdminTagDetailReportMaterializator>
    {
        private AdminTagDetailReportDAL() { }

        public static AdminTagDetailReportDAL Instance
        {
            get
            {
                return AdminTagDetailReportDALCreator.instance;
            }
        }

        public List<AdminTagDetailEntity> GetAdminTagDetails()
        {
            return Execute_GetList("UmpGetReportDataForTagManagment_Det");
        }

        private class AdminTagDetailReportDALCreator
        {
            /// <summary>
            /// The empty static constructor stops the type from being marked beforefieldinit. As a
            /// result, the runtime creates the instance once, on the first use of Instance, under
            /// its own type-initialization lock.
            /// </summary>
            static AdminTagDetailReportDALCreator() { }

            internal static readonly AdminTagDetailReportDAL instance = new AdminTagDetailReportDAL();
        }

    }

    public class AdminTagDetailReportMaterializator : MaterializatorBase<AdminTagDetailEntity>
    {
        protected override AdminTagDetailEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<AdminTagDetailEntity>();
        }
    }
}
