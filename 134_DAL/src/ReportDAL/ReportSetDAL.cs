/*
 * Reads report sets through two stored procedures. One lists report sets for a user, passing their
 * id, SID, role and admin flag, and the other fetches a single set by id; rows become ReportSet
 * objects through ReportSetMaterializator.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Entities.Reports;
namespace DAL.ReportDAL
{
    public class ReportSetDAL : ItemDAO<ReportSet, ReportSetMaterializator>
    {
        protected ReportSetDAL() : base() { }

        /// <summary>
        /// Creates the DAL on first access and returns that same instance afterwards.
        /// </summary>
        public static ReportSetDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ReportSetDAL();
                return _instance as ReportSetDAL;
            }
        }
        public List<ReportSet> GetAllReportSetsForZUser(int user_id, string userSid, bool isAdmin, string role)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@user_id", SqlDbType.Int, user_id);
            // The bool flag is sent as a SQL bit.
            sqlParams.AddInputParameter("@is_admin", SqlDbType.Bit, isAdmin);
            sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
            sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_GetList("UmpGetAllReportSetsForUser", sqlParams);
        }

        public ReportSet GetReportSetById(int reportset_id)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@reportset_id", SqlDbType.Int, reportset_id);

            // Returns whatever Execute_Get materializes for this id.
            return Execute_Get("UmpGetReportSetById", sqlParams);
        }

    }
    public class ReportSetMaterializator : MaterializatorBase<ReportSet>
    {
        #region IMaterializator Members
        /// <summary>
        /// Maps the current row to a ReportSet through the reader's generic ReadObject.
        /// </summary>
        override protected ReportSet ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ReportSet>();
        }
        #endregion
    }
}
