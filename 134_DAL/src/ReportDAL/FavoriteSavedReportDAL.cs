/*
 * Manages a user's favorite saved reports, with every call keyed by the user's SID. Adding,
 * removing and listing favorites go through the ItemDAO stored-procedure helpers, and the list
 * call materializes rows as FavoriteSavedReportDto. The favorite check instead opens its own
 * connection and reads a single flag.
 */
using Entities.Reports;
using Common;
using DAL.DBAdapter;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.ReportDAL
{
    /// <summary>
    /// Data access layer for favorite saved reports
    /// </summary>
    public class FavoriteSavedReportDAL : ItemDAO<FavoriteSavedReportDto, FavoriteSavedReportDtoMaterializator>
    {
        protected FavoriteSavedReportDAL() : base() { }

        /// <summary>
        /// Creates the DAL on first access and keeps returning it afterwards.
        /// </summary>
        public static FavoriteSavedReportDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new FavoriteSavedReportDAL();
                return _instance as FavoriteSavedReportDAL;
            }
        }

        public void AddSavedReportToFavorites(int savedReportId, string userSid)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@savedReportId", SqlDbType.Int, savedReportId);
            sqlParams.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);

            Execute_StoredProcedure("UmpAddSavedReportToFavorites", sqlParams);
        }

        public void RemoveSavedReportFromFavorites(int savedReportId, string userSid)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@savedReportId", SqlDbType.Int, savedReportId);
            sqlParams.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);

            Execute_StoredProcedure("UmpRemoveSavedReportFromFavorites", sqlParams);
        }

        public bool IsSavedReportFavorite(int savedReportId, string userSid)
        {
            bool ret = false;
            // These parameters use the SqlParameter constructor, so their SQL types are inferred
            // from the int and the string rather than set explicitly as in the other methods.
            var sqlParams = new SqlParams { new SqlParameter("@savedReportId", savedReportId), new SqlParameter("@userSid", userSid) };
            using (var conn = DbHelper.GetConnection(sqlParams.ToStringSingleLine(), "IsSavedReportFavorite"))
            {
                using (var reader = DbHelper.ExecuteReaderEx(conn, "UmpIsSavedReportFavorite", sqlParams))
                {
                    // Only the first row is read; with no rows the method returns false. The using
                    // blocks dispose the reader and connection either way.
                    if (reader.Read())
                    {
                        ret = reader.GetBoolean("is_favorite");
                    }
                }
            }
            return ret;
        }

        public List<FavoriteSavedReportDto> GetAllFavoritesSavedReports(string userSid)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);

            // Returns the list the base helper builds from the procedure's rows for this SID.
            return Execute_GetList("UmpGetAllFavoritesSavedReports", sqlParams);
        }
    }
}
