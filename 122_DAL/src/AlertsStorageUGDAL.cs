using System;
using System.Data;
using System.Data.SqlClient;
using Common.NLogLogger;
using Common;

namespace DAL
{
    /// <summary>
    /// Represents class for the DB data manipulation related to the alerts
    /// </summary>
    public class AlertsStorageUGDAL : ItemDAO<Entities.AlertStorageUG, AlertStorageUGMaterializator>
    {
        #region Constructors
        /// <summary>
        /// Default constructor for stateless AlertsStorageUGDAL instances
        /// </summary>
        protected AlertsStorageUGDAL() { }
        #endregion

        #region Singleton
        /// <summary>
        /// Instance creation for the this class (should be singleton, although DAO itself can potentially support multiple instances)
        /// </summary>
        public static AlertsStorageUGDAL Instance
        {
            get 
            {
                // Created on first access; every later call returns that same object.
                if (_instance == null)
                    _instance = new AlertsStorageUGDAL();

                // The cast narrows the stored instance back to this type.
                return (AlertsStorageUGDAL)_instance;
            }
        }
        #endregion

        #region Alerts Data Manipulation
        /// <summary>
        /// Executes stored procedure InsertStorageUtilizationFiredAlerts
        /// - inserts alert data into db's tables related to alerts
        /// </summary>
        /// <param name="alertConfigId">configId associated with stored alert</param>
        /// <param name="insertionTimeUtc">UTC time when event was fired</param>
        /// <param name="xmlPresentation">original xml data for fired alert</param>
        /// <param name="states">storage utilization critical data</param>
        /// <param name="outAlertId">returned new alert id created</param>
        /// <param name="outRowsInserted">rows inserted util util table</param>
        public void InsertFiredAlerts(int alertConfigId, DateTime insertionTimeUtc, string xmlPresentation, DataTable states, out int outAlertId, out int outRowsInserted)
        {
            // These defaults are returned when the procedure leaves an output NULL: -1 means no
            // alert id and 0 means no rows.
            outAlertId = -1;
            outRowsInserted = 0;

            // The states table goes as a table-valued parameter, so its columns must match
            // dbo.alert_sug_statefListType in order and type. A null xmlPresentation is sent as
            // DBNull.
            var parameters = new SqlParameter[] {
                new SqlParameter("@alert_config_id", SqlDbType.Int) { Value = alertConfigId },
                new SqlParameter("@insertion_time_utc", SqlDbType.DateTime2) { Value = insertionTimeUtc },
                new SqlParameter("@xml_presentation", SqlDbType.NVarChar) { Value = xmlPresentation ?? (object)DBNull.Value },
                new SqlParameter("@states", SqlDbType.Structured) { TypeName = "dbo.alert_sug_statefListType", Value = states },
                new SqlParameter("@out_alert_id", SqlDbType.Int) { Direction = ParameterDirection.Output },
                new SqlParameter("@out_rows_inserted", SqlDbType.Int) { Direction = ParameterDirection.Output }
            };

            using (SqlConnection sqlConnection = DbHelper.GetConnection(null, "InsertFiredAlerts"))
            using (SqlCommand command = new SqlCommand("[dbo].[InsertStorageUtilizationFiredAlerts]", sqlConnection) { CommandType = CommandType.StoredProcedure })
            {
                // Outputs are read back later by index 4 and 5, so the array order must stay as
                // declared.
                command.Parameters.Add(parameters[0]);
                command.Parameters.Add(parameters[1]);
                command.Parameters.Add(parameters[2]);
                command.Parameters.Add(parameters[3]);
                command.Parameters.Add(parameters[4]); // out_alert_id
                command.Parameters.Add(parameters[5]); // out_rows_inserted

                try
                {
                    sqlConnection.Open();
                    command.ExecuteNonQuery();

                    // Output values are only filled after execution. The DBNull checks keep the
                    // defaults set above.
                    if (parameters[4].Value != DBNull.Value)
                        outAlertId = (int)parameters[4].Value;

                    if (parameters[5].Value != DBNull.Value)
                        outRowsInserted = (int)parameters[5].Value;
                }
                finally
                {
                    // Runs even when execution throws; the exception still reaches the caller.
                    sqlConnection.Close();
                }
            }
        }

        #endregion
    }
}
