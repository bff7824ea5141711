/*
 * Wraps three stored procedures that track cached output files for saved reports. One records a
 * cache file name against a saved report id, one lists a report's cached instances as CachedReport
 * objects, and one prunes entries; all three go through the base ItemDAO helpers.
 */
using Entities.Reports;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
namespace DAL.ReportDAL
{
    public class CachedReportDAL : ItemDAO<CachedReport, CachedReportMaterializator>
    {
        protected CachedReportDAL() : base() { }

        /// <summary>
        /// Creates the DAL on first access and returns that same instance on later reads.
        /// </summary>
        public static CachedReportDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CachedReportDAL();
                return _instance as CachedReportDAL;
            }
        }

        /// <summary>
        /// Sends an empty parameter list, so the procedure alone decides which entries are pruned.
        /// </summary>
        public void PruneSavedReportCacheEntries()
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            Execute_StoredProcedure("UmpPruneSavedReportCacheEntries", sqlParams);
        }
        public void AddSavedReportCacheEntry(int savedreport_id, string cacheFileName)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@savedreport_id", SqlDbType.Int, savedreport_id);
            sqlParams.AddInputParameter("@cachelocation", SqlDbType.VarChar, cacheFileName);
            Execute_StoredProcedure("UmpAddSavedReportCacheEntry", sqlParams);
        }
        public List<CachedReport> GetCachedReportInstances(int savedreport_id)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@savedreport_id", SqlDbType.Int, savedreport_id);
            return Execute_GetList("UmpGetCachedReportInstances", sqlParams);
        }
    }
}
