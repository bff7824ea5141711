/*
 * Runs the database-side rebuild of the log summary for one request, choosing between two stored
 * procedures from configuration. The BackuplogUpdateSummaryRollup setting selects either the
 * rollup procedure, which returns an error code and message through output parameters, or the
 * parameterless port procedure. The LogUpdateSummaryCommandTimeout setting can replace the
 * one-hour command timeout. Start, failure and completion are written to both the log and the
 * activity log under the request id.
 */
using Common;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common.Enums;

namespace DAL
{
    /// <summary>
    /// Access for UpdateLogSummary classes
    /// </summary>
    public class UpdateLogSummary
    {
        #region Singleton-related

        private static UpdateLogSummary singleton = null;

        /// <summary>
        /// Read only UpdateLogSummary instance, lazily instantiated on null.
        /// </summary>
        public static UpdateLogSummary Instance
        {
            get
            {
                if (singleton is null)
                {
                    singleton = new UpdateLogSummary();
                }
                return singleton;
            }
        }

        /// <summary>
        /// Default singleton constructor that sets nothing.
        /// </summary>
        private UpdateLogSummary() { }

        #endregion Singleton-related

        #region Configuration
        /// <summary>
        /// Default timeout in hours, turned into 3600 seconds below when no valid override is
        /// configured.
        /// </summary>
        private static int defaultLogUpdateCommandTimeoutInHours = 1;
        #endregion Configuration

        #region Public methods

        /// <summary>
        /// This method calls the log summary update
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        public int LaunchUpdateLogSummary(int requestId)
        {
            Log.Info(string.Format("Launching update log summary with reqest id:{0}", requestId));
            ActivityLog.AddActivityLog("Launching update log summary", requestId, ActivityLog.LevelCode.informational, "PU00");

            var connection = DbHelper.GetConnection(null, nameof(LaunchUpdateLogSummary));

            var rollupConfigParam = ConfigParamDAL.GetConfigParam("BackuplogUpdateSummaryRollup");
            bool useRollupContinuation = true;
            // A missing or blank setting keeps the rollup procedure; any value bool.TryParse
            // rejects, such as "yes", switches to the port procedure.
            if (!string.IsNullOrWhiteSpace(rollupConfigParam) && !bool.TryParse(rollupConfigParam, out useRollupContinuation))
            {
                useRollupContinuation = false;
            }

            // We need a commandTimeout longer than default 30secs
            int? commandTimeoutSeconds = defaultLogUpdateCommandTimeoutInHours * 60 * 60;
            var commandTimeoutSecondsConfigParam = ConfigParamDAL.GetConfigParam("LogUpdateSummaryCommandTimeout");
            // A parsable integer replaces the default and is taken as seconds, so "7200" gives two
            // hours; the value is passed to ExecuteProcedure unchanged.
            if (!string.IsNullOrWhiteSpace(commandTimeoutSecondsConfigParam) && int.TryParse(commandTimeoutSecondsConfigParam, out var parsedSeconds))
            {
                commandTimeoutSeconds = parsedSeconds;
            }

            int errorCode = default;
            string errorMessage = string.Empty;
            try
            {
                if (useRollupContinuation)
                {
                    // @errorMessage gets a Size because a variable-length output parameter needs
                    // one to receive its text.
                    List<SqlParameter> parameters = new List<SqlParameter>
                    {
                        {
                            new SqlParameter("@requestId", SqlDbType.Int) { Value = requestId, Direction = ParameterDirection.Input }
                        },
                        {
                            new SqlParameter("@errorCode", SqlDbType.Int) { Value = errorCode, Direction = ParameterDirection.Output }
                        },
                        {
                            new SqlParameter("@errorMessage", SqlDbType.VarChar) { Value = errorMessage, Direction = ParameterDirection.Output, Size = 255 }
                        }
                    };

                    Log.Info(string.Format("Running UpdateBackuplogSummary with reqest id:{0}", requestId));
                    DbHelper.ExecuteProcedure(connection, "UpdateBackuplogSummary", parameters, commandTimeoutSeconds);

                    // Output values are only filled after the procedure has run, so they are read
                    // here. A non-zero code ends the method early with that code and skips the
                    // completion entries.
                    errorCode = (int)parameters[1].Value;
                    if (errorCode != 0)
                    {
                        errorMessage = (string)parameters[2].Value;
                        string errorMsg = $"UpdateBackuplogSummary error with code:{errorCode}, message:" + errorMessage;
                        Log.Error(errorMsg);
                        ActivityLog.AddActivityLog(errorMsg, requestId, ActivityLog.LevelCode.error, "ER00");
                        return errorCode;
                    }
                }
                else
                {
                    Log.Info(string.Format("Running ported UpdateLogSummary with reqest id:{0}", requestId));
                    // No parameters are passed, so the request id appears only in the log entries.
                    DbHelper.ExecuteProcedure(connection, "UpdateLogSummary_DelphiPort", null, commandTimeoutSeconds);
                }
            }
            finally
            {
                // Runs on every path, including the early error return and any exception from the
                // procedure call.
                connection.Close();
            }

            Log.Info(string.Format("Update Log Summary completed with reqest id:{0}", requestId));
            ActivityLog.AddActivityLog("Update Log Summary completed", requestId, ActivityLog.LevelCode.informational, "PU00");

            // Zero means success; the port branch reports no error code, so it returns zero unless
            // it throws.
            return 0;
        }
        #endregion
    }
}
