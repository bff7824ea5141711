/*
 * Wraps three stored procedures for a saved report's cached copies: pruning stale entries,
 * recording a new cache file location for a saved report, and listing one saved report's cached
 * instances as CachedReport objects. Each method builds its own SqlParameter list and passes it to
 * the inherited execute helpers. Callers reach the class only through the lazily created Instance.
 */
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;

using Entities.Reports;

using Common;
using DbHelper = DAL.DBAdapter.DBAdapter;

namespace DAL.ReportDAL
{   
    public class CachedReportDAL : ItemDAO<CachedReport, CachedReportMaterializator>
    {
        #region ctor
        /// <summary>
        /// Protected so outside code goes through Instance rather than creating its own copies.
        /// </summary>
        protected CachedReportDAL()
        { }
        #endregion //ctor

        #region properties
        public static CachedReportDAL Instance
        {
            get {
                // Created on first access and reused afterwards; the cast is needed because
                // _instance is inherited rather than declared in this class.
                if (_instance == null)
                    _instance = new CachedReportDAL();
                return (CachedReportDAL)_instance;
            }
        }

        #endregion //properties

        #region Stored procedure calls

        /// <summary>
        /// Removes old or unneeded cache entries.
        /// </summary>
        public void PruneSavedReportCacheEntries()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // An empty list is sent, so no arguments are passed to the procedure.
            Execute_StoredProcedure("UmpPruneSavedReportCacheEntries", parameters);
        }

        /// <summary>
        /// Adds an individual cached report.
        /// </summary>
        public void AddSavedReportCacheEntry(int savedreport_id, string cacheFileName)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedreport_id", SqlDbType.Int, savedreport_id);
            parameters.AddInputParameter("@cachelocation", SqlDbType.VarChar, cacheFileName);
            Execute_StoredProcedure("UmpAddSavedReportCacheEntry", parameters);
        }

        /// <summary>
        /// Returns the valid cache of the savedReport
        /// </summary>
        public List<CachedReport> GetCachedReportInstances(int savedreport_id)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedreport_id", SqlDbType.Int, savedreport_id);
            return Execute_GetList("UmpGetCachedReportInstances", parameters);
        }

        #endregion //Stored procedure calls
    } //CachedReportDAL

}
