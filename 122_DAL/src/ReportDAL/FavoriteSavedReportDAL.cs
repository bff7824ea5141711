/*
 * Manages a user's favourite saved reports through stored procedures keyed by saved report id and
 * user SID: adding, removing, checking a single report, and listing all of a user's favourites.
 * Add, remove and list go through the inherited execute helpers with typed input parameters. The
 * check instead opens its own connection and data reader and reads a single flag.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using DbHelper = DAL.DBAdapter.DBAdapter;
using Entities.Reports;

namespace DAL.ReportDAL
{
    public class FavoriteSavedReportDAL : ItemDAO<FavoriteSavedReportDto, FavoriteSavedReportDtoMaterializator>
    {
        protected FavoriteSavedReportDAL()
        { }

        public static FavoriteSavedReportDAL Instance
        {
            get
            {
                // Lazily created on first access; later calls return the same object held in the
                // inherited _instance field.
                if (_instance == null)
                    _instance = new FavoriteSavedReportDAL();
                return (FavoriteSavedReportDAL)_instance;
            }
        }

        public void AddSavedReportToFavorites(int savedReportId, string userSid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedReportId", SqlDbType.Int, savedReportId);
            parameters.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            Execute_StoredProcedure("UmpAddSavedReportToFavorites", parameters);
        }

        public void RemoveSavedReportFromFavorites(int savedReportId, string userSid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@savedReportId", SqlDbType.Int, savedReportId);
            parameters.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);
            Execute_StoredProcedure("UmpRemoveSavedReportFromFavorites", parameters);
        }

        public bool IsSavedReportFavorite(int savedReportId, string userSid)
        {
            var isSavedReportFavorite = false;
            // These SqlParameter objects are built without an explicit SqlDbType, so their SQL
            // types are inferred from the values. The same collection is also rendered to a
            // single-line string and passed to GetConnection together with the method name.
            var parameters = new DBAdapter.SqlParams();
            parameters.Add(new SqlParameter("@savedReportId", savedReportId));
            parameters.Add(new SqlParameter("@userSid", userSid));
            using (var connection = DbHelper.GetConnection(DBAdapter.SqlDataReaderExtensions.ToStringSingleLine(parameters), "IsSavedReportFavorite" ))
            using (var dataReader = DbHelper.ExecuteReaderEx(connection, "UmpIsSavedReportFavorite", parameters))
            {
                // Only the first row is read; when the procedure returns no row, the method
                // returns false, so a missing record counts as not a favourite.
                if (dataReader.Read())
                {
                    isSavedReportFavorite = dataReader.GetBoolean("is_favorite");
                }
            }

            return isSavedReportFavorite;
        }

        public List<Entities.Reports.FavoriteSavedReportDto> GetAllFavoritesSavedReports(string userSid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@userSid", SqlDbType.VarChar, userSid);

            return Execute_GetList("UmpGetAllFavoritesSavedReports", parameters);
        }   
    }
}
