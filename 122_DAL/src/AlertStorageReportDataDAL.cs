/*
 * Fetches report data for storage alerts in two ways. GetAlertStorageData filters by an optional
 * server, an optional client and a pulled date, passed as plain procedure parameters.
 * GetAlertStorageDataV2 takes whole id lists instead. It fills two session temp tables on one open
 * connection, runs UmpGetReportDataForAlertStorageV2 on that same connection, materializes the
 * rows, drops the tables and finally closes the connection.
 */
using Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System;
using System.Linq;

namespace DAL
{
    public class AlertStorageReportDataDAL : ItemDAO<AlertStorageReportData, AlertStorageReportDataMaterializator>
    {
        protected AlertStorageReportDataDAL() : base()
        {
        }

        public static AlertStorageReportDataDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlertStorageReportDataDAL();
                }

                return _instance as AlertStorageReportDataDAL;
            }
        }

        public List<AlertStorageReportData> GetAlertStorageData(int? serverId, int? clientId, DateTime pulledDate)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // A null id is sent as DBNull.Value, giving SQL NULL for that filter.
            parameters.AddInputParameter("@server_id", SqlDbType.Int, serverId == null ? (object)DBNull.Value : serverId);
            parameters.AddInputParameter("@client_id", SqlDbType.Int, clientId == null ? (object)DBNull.Value : clientId);
            parameters.AddInputParameter("@pulled_date", SqlDbType.DateTime, pulledDate);
            
            List<AlertStorageReportData> alertStorageData = Execute_GetList("UmpGetReportDataForAlertStorage", parameters);
            
            return alertStorageData;
        }

        public List<AlertStorageReportData> GetAlertStorageDataV2(List<int> serverIds, List<int> clientIds, DateTime lastCompleteDate)
        {
            // Duplicates are dropped first, so server ids [3, 3, 5] yield one INSERT for 3 and one
            // for 5; empty lists leave the tables empty.
            IEnumerable<int> clients = clientIds.Distinct();
            IEnumerable<int> servers = serverIds.Distinct();
            StringBuilder sql = new StringBuilder(@"CREATE TABLE #alertstorage_servers (server_id INT);
                              CREATE TABLE #alertstorage_clients (client_id INT);");
            foreach (int srv in servers)
            {
                sql.AppendLine($"INSERT INTO #alertstorage_servers (server_id) VALUES ({srv});");
            }

            foreach (int clnt in clients)
            {
                sql.AppendLine($"INSERT INTO #alertstorage_clients (client_id) VALUES ({clnt});");
            }

            // Local # temp tables exist only for the session that created them. Creation, the
            // procedure call and the drop therefore all run on mainCon, which stays open until the
            // finally block closes it.
            SqlConnection mainCon = DbHelper.GetConnection(null, "GetAlertStorageDataV2");
            List<AlertStorageReportData> alertStorageData = new List<AlertStorageReportData>();
            try
            {
                mainCon.Open();
                DbHelper.CreateSqlCommand(mainCon, sql.ToString()).ExecuteNonQuery();
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.AddInputParameter("@last_complete_date", SqlDbType.DateTime, lastCompleteDate);

                using (DataReaderAdapter dataReader = DbHelper.ExecuteReaderExKeepingConnectionOpened(mainCon, "UmpGetReportDataForAlertStorageV2", parameters))
                {
                    // Disposing the reader first frees the connection for the DROP command, since
                    // SqlClient does not allow a second command while a reader is open on it
                    // unless MARS is enabled.
                    alertStorageData = Materializer.Materialize_List(dataReader);
                }

                sql = new StringBuilder(@"DROP TABLE #alertstorage_servers;
                              DROP TABLE #alertstorage_clients;");
                DbHelper.CreateSqlCommand(mainCon, sql.ToString()).ExecuteNonQuery();
            }
            finally
            {
                mainCon.Close();
            }

            return alertStorageData;
        }
    }
}
