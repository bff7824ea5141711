/*
 * Base class that gives exporters one way to record a failure as a row in zactivitylog, stamped
 * with the UTC time, the request id, level 1 and message code M000.
 */
using System.Data.SqlClient;
using DAL;

namespace BLL.ReportExp
{
    public abstract class ExportBase
    {
        /// <summary>
        ///     Log error.
        /// </summary>
        /// <param name="requestId">request identifier</param>
        /// <param name="message">error message</param>
        /// <returns>always false</returns>
        protected static bool LogError(int requestId, string message)
        {
            string sql = "INSERT INTO zactivitylog (activitydatetime, request_id, levelcode, messagecode, messagetext) " +
                         "VALUES (getutcdate(), @requestId, 1, 'M000', @message)";
            using (var connection = DbHelper.GetConnection(null))
            {
                SqlCommand cmd = DbHelper.CreateSqlCommand(connection, sql);
                cmd.Parameters.AddWithValue("@requestId", requestId);
                // A null message is stored as an empty string, not a database null.
                cmd.Parameters.AddWithValue("@message", message ?? "");
                connection.Open();
                cmd.ExecuteNonQuery();
            }
            // The constant false lets a bool method return this call's result directly; a failing
            // insert throws instead of returning.
            return false;
        }
    }
}
