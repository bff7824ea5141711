namespace DAL
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    /// <summary>
    /// Singleton that launches the nightly log-summary procedure and records its start, failure and
    /// completion in the activity log.
    /// </summary>
    public class UpdateLogSummary
    {
        static UpdateLogSummary singleton = null;
        // set UpdateLogSummary default sql command timeout to one hour
        static int defaultLogUpdateCommandTimeoutInHours = 1;

        public static UpdateLogSummary Instance
        {
            get
            {
                // The check and assignment are not locked, so two threads hitting the first access
                // together can each construct an instance.
                if (singleton == null)
                {
                    singleton = new UpdateLogSummary();
                }
                return singleton;
            }
        }

        private UpdateLogSummary() { }

        /// <summary>
        /// Launch Update Log Summary
        /// It uses procedure "UpdateBackuplogSummary" if the value of the configuration item BackuplogUpdateSummaryRollup is not false
        /// else it uses procedure UpdateLogSummary_DelphiPort
        /// </summary>
        /// <param name="requestId">Request id used in logging</param>
        /// <returns>0 if everything worked, some error code otherwise</returns>
        public int LaunchUpdateLogSummary(int requestId)
        {
            Common.Log.Info(string.Format("Launching update log summary with reqest id:{0}", requestId));
            ActivityLog.AddActivityLog("Launching update log summary", requestId, ActivityLog.LevelCode.informational, "PU00");

            SqlConnection connection = DbHelper.GetConnection();

            // Configuration item BackuplogUpdateSummaryRollup use to configure if the update should be done with
            // UpdateBackuplogSummary (true) or with  UpdateLogSummary_DelphiPort (false)
            string configValue = ConfigParamDAL.GetConfigParam("BackuplogUpdateSummaryRollup");
            // Defaults to true, so a missing or blank BackuplogUpdateSummaryRollup selects
            // UpdateBackuplogSummary.
            bool useUpdateBackuplogSummary = true;
            // Any value that does not parse as a boolean, for example "yes", selects
            // UpdateLogSummary_DelphiPort.
            if(!string.IsNullOrWhiteSpace(configValue) && ! bool.TryParse(configValue, out useUpdateBackuplogSummary))
            {
                useUpdateBackuplogSummary = false;
            }

            // Config parameter LogUpdateSummaryCommandTimeout is optional. If it is not present default command timeout will be
            int? commandTimeout = UpdateLogSummary.defaultLogUpdateCommandTimeoutInHours * 60 * 60;

            // Get Custom Log Update Summary Command Timeout value from DB if present otherwise use the default value
            configValue = ConfigParamDAL.GetConfigParam("LogUpdateSummaryCommandTimeout");
            int intConfigValue;
            // A value that does not parse as an integer leaves the default of 1 * 60 * 60 = 3600
            // seconds in place.
            if (!string.IsNullOrWhiteSpace(configValue) && int.TryParse(configValue, out intConfigValue))
            {
                // The configured value is taken as seconds, and zero or negative values are passed
                // through unchanged.
                commandTimeout = intConfigValue;
            }

            int errorCode = 0;
            string errorMessage = String.Empty;
            try
            {
                if (useUpdateBackuplogSummary)
                {
                    List<SqlParameter> parameters = new List<SqlParameter>();
                    parameters.AddInputParameter("@requestId", System.Data.SqlDbType.Int, requestId);
                    // The argument is only the initial value; the procedure's output overwrites it
                    // after execution.
                    parameters.AddOutputParameter("@errorCode", System.Data.SqlDbType.Int, errorCode);
                    // Size 255 is required for a VarChar output parameter; the returned message is
                    // cut to that length.
                    parameters.Add(new SqlParameter { ParameterName = "@errorMessage", SqlDbType = System.Data.SqlDbType.VarChar, Direction = System.Data.ParameterDirection.Output, Value = errorMessage, Size=255 });

                    Common.Log.Info(string.Format("Running UpdateBackuplogSummary with reqest id:{0}", requestId));
                    DbHelper.ExecuteProcedure(connection, "UpdateBackuplogSummary", parameters, commandTimeout);
                    
                    // Index 1 and index 2 depend on the order the parameters were added above, so
                    // reordering the additions breaks these reads.
                    errorCode = (int)parameters[1].Value;
                    if (errorCode != 0)
                    {
                        errorMessage = (string)parameters[2].Value;
                        string logError = "UpdateBackuplogSummary error with code:" + errorCode.ToString() + ", message:" + errorMessage;
                        Common.Log.Error(logError);
                        ActivityLog.AddActivityLog(logError, requestId, ActivityLog.LevelCode.error, "ER00");
                        // A non-zero code is returned at once, so no completion entry is written
                        // for this request.
                        return errorCode;
                    }
                }
                else
                {
                    Common.Log.Info(string.Format("Running ported UpdateLogSummary with reqest id:{0}", requestId));
                    // The ported procedure gives back no error code, so only an exception can make
                    // this branch fail.
                    DbHelper.ExecuteProcedure(connection, "UpdateLogSummary_DelphiPort", null, commandTimeout);
                }
            }
            finally
            {
                // Runs on both the error return and the exception path, so the connection is
                // released in every case.
                connection.Close();
            }

            Common.Log.Info(string.Format("Update Log Summary completed with reqest id:{0}", requestId));
            ActivityLog.AddActivityLog("Update Log Summary completed", requestId, ActivityLog.LevelCode.informational, "PU00");
            return 0;
        }
    }
}
