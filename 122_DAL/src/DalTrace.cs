using Common;
using Common.NLogLogger;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// DAL interface trace purpose 
    /// </summary>
    public sealed class DalTrace
    {
        /// <summary>
        /// Trace logging (info level) 
        /// </summary>
        /// <param name="logMessage">string log message</param>
        public static void TraceLog(string logMessage)
        {
            // The "DAL: " prefix marks the origin of the entry in the log.
            Log.Info("DAL: " + logMessage);
        }
    }

    /// <summary>
    /// DAL helper methods
    /// </summary>
    public static class ActivityLog
    {
        #region Public
        /// <summary>
        /// Sent as numeric 1 to 3; renumbering would change the stored level codes. The callers
        /// name each level in several ways, so each name is kept.
        /// </summary>
        public enum LevelCode
        {
            error = 1,
            Error = error, ERROR = error, ERR = error, SL_Error = error, ServerE = error,
            Serious = error, Critical = error, Bad = error,
            warning = 2,
            Warning = warning, WARNING = warning, Warn = warning, WARN = warning,
            informational = 3,
            Informational = informational, Information = informational, Info = informational,
            INFO = informational, SL_Informational = informational, Verbose = informational,
            NormalT = informational, EVENT = informational,
        }

        public static int AddActivityLog(string message_text, int? request_id, LevelCode level_code = LevelCode.informational, string message_code = "")
        {
            using (SqlConnection con = DbHelper.GetConnection(null, "AddActivityLog"))
            {
                // A missing request id is sent as -1.
                if (!request_id.HasValue)
                {
                    request_id = -1;
                }
                List<SqlParameter> param = new List<SqlParameter>();
                param.Add(new SqlParameter("@message_text", message_text));
                param.Add(new SqlParameter("@request_id", request_id));
                param.Add(new SqlParameter("@level_code", level_code));
                param.Add(new SqlParameter("@message_code", message_code));
                // Returns whatever ExecuteProcedure reports for LogActivity.
                return DbHelper.ExecuteProcedure(con, "LogActivity", param);
            }
        }
        #endregion
    }
}
