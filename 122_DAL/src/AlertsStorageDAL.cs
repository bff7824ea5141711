/*
 * Reads and records storage alerts. The two reads build SQL text with the integer config id
 * formatted in, use the NOLOCK hint, and pass the text to the base helpers. The two adds send
 * caller-built XML to a procedure on their own connection. They return the first row's item_id, or
 * -1 when no row comes back.
 */
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class AlertsStorageDAL : ItemDAO<AlertStorage, AlertStorageMaterializator>
    {
        protected AlertsStorageDAL() : base()
        {
        }

        public static AlertsStorageDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlertsStorageDAL();
                }

                return _instance as AlertsStorageDAL;
            }
        }

        /// <summary>
        /// Returns every storage alert of one configuration, in no set order, since the query has
        /// no ORDER BY.
        /// </summary>
        public List<AlertStorage> GetStorageAlertList(int alertconfigId)
        {
            string sqlQuery = @"SELECT a.[alerts_storage_id],a.[alertconfig_id] ,a.[insertiontime_utc]  FROM [dbo].[alerts_storage] a WITH (NOLOCK) WHERE a.alertconfig_id = {0}";
            return Execute_GetList(string.Format(sqlQuery, alertconfigId));
        }

        public AlertStorage GetLatestStorageAlert(int alertconfigId)
        {
            // TOP 1 with descending insertion time picks the newest entry for the configuration.
            string sqlQuery = @"SELECT TOP 1 a.alerts_storage_id,a.alertconfig_id ,a.insertiontime_utc  FROM [dbo].[alerts_storage] a WITH (NOLOCK) WHERE alertconfig_id = {0} ORDER BY a.insertiontime_utc desc";
            return Execute_Get(string.Format(sqlQuery, alertconfigId));
        }

        public int AddStorageAlert(string xmlPresentation)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // The XML is passed through as given; its layout is set by the caller.
            parameters.AddInputParameter("@FiredAlerts", SqlDbType.Xml, xmlPresentation);

            int insertedAlertId = -1;
            System.Data.SqlClient.SqlConnection con = DbHelper.GetConnection(null, "AddStorageAlert");
            try
            {
                using (DataReaderAdapter dataReader = new DataReaderAdapter(DbHelper.ExecuteReader(con, "UmpSetStorageFiredAlerts", parameters)))
                {
                    if (dataReader.Read())
                    {
                        insertedAlertId = dataReader.GetInt32("item_id");
                    }
                }
            }
            finally
            {
                con.Close();
            }
            return insertedAlertId;
        }

        public int AddStorageUsedAlert(string xmlPresentation)
        {

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@FiredAlert", SqlDbType.Xml, xmlPresentation);

            int insertedAlertId = -1;
            System.Data.SqlClient.SqlConnection con = DbHelper.GetConnection(null, "AddStorageUsedAlert");
            try
            {
                using (DataReaderAdapter dataReader = new DataReaderAdapter(DbHelper.ExecuteReader(con, "UmpSetStorageFiredAlert", parameters)))
                {
                    if (dataReader.Read())
                    {
                        insertedAlertId = dataReader.GetInt32("item_id");
                    }
                }

                
            }
            finally
            {
                // Closing in finally releases the connection even when the procedure or the read
                // throws.
                con.Close();
            }
            return insertedAlertId;
        }
    }
}
