/*
 * Writes one timestamped message for a product-metrics request through a stored procedure, using a
 * lazily created shared instance. Each call opens its own connection, logs the message before the
 * write, and closes the connection whether the call succeeds or throws.
 */
using Common;
using Extensions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Common.LogHelpers;

namespace DAL.ProductMetricsDAL
{
    public class LogProductMetricsMessageDAL
    {

        static LogProductMetricsMessageDAL singleton;
        public static LogProductMetricsMessageDAL Instance
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new LogProductMetricsMessageDAL();
                }
                return singleton;
            }
        }

        private LogProductMetricsMessageDAL() { /* NOP */ }

        public int LogProductMetricsMessage(int requestId, string message)
        {
            Log.Info(string.Format("LogProductMetricsMessage with request id:{0} and message:{1}", requestId, message));

            SqlConnection cnn = DbHelper.GetConnection(null, "LogProductMetricsMessage");

            List<SqlParameter> paramsList = new List<SqlParameter>
            {
                new SqlParameter("@request_id", requestId),
                new SqlParameter("@timestamp", Date.UtcNow.ToDateTime()),
                new SqlParameter("@message", message)
            };

            int result = -1;
            try
            {
                result = DbHelper.ExecuteProcedure(cnn, "pmAddMetricLog", paramsList);

            }
            catch (Exception e)
            {

                // The error is logged with the request id and then rethrown unchanged, so callers
                // still see the original exception, while the finally block still closes the
                // connection.
                Log.Error("Error in LogProductMetricsMessage for request:" + requestId + " with error:" + e.Message);
                throw;
            }
            finally
            {
                cnn.Close();
            }
            return result;
        }
    }
}
