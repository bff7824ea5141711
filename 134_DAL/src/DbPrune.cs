/*
 * Runs the database maintenance stored procedure for one request and records its start and end in
 * both the log and the activity log under code "PU00". The maintenance window in hours is passed
 * to the procedure and also sets the command timeout.
 */
using Common;
using Common.Enums;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class DbPrune
    {
        /// <summary>
        /// Created the first time Instance is read. Later reads return the same object.
        /// </summary>
        static DbPrune singleton;
        public static DbPrune Instance
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new DbPrune();
                }
                return singleton;
            }
        }
        private DbPrune() { }

        public int LaunchDbPrune(int requestId, int dbMaintenaceWindowHours)
        {
            Log.Info($"Launching DB Pruning with reqest id:{requestId}");
            ActivityLog.AddActivityLog("Launching DB Pruning", requestId, ActivityLog.LevelCode.informational, "PU00");
            List<SqlParameter> SqlParameters = new List<SqlParameter>();
            SqlParameters.AddInputParameter("@requestId", SqlDbType.Int, requestId);
            SqlParameters.AddInputParameter("@maintenanceWindowHours", SqlDbType.Int, dbMaintenaceWindowHours);

            
            int? commandTimeout = null;
            // The timeout is in seconds and equals the window plus one hour. For example, 2 hours
            // gives (2 + 1) * 60 * 60 = 10800. A window of zero or less leaves it null, so no
            // explicit timeout is passed.
            if(dbMaintenaceWindowHours > 0)
            {
                commandTimeout = (int)((dbMaintenaceWindowHours + 1) * 60 * 60);
            }
            {
                // The connection is disposed as soon as the procedure returns. Completion is
                // logged only if the call does not throw, and the method returns 0 whenever it
                // gets that far.
                using (var connection = DbHelper.GetConnection(null, "LaunchDbPrune"))
                    DbHelper.ExecuteProcedure(connection, "dbMaintenance", SqlParameters, commandTimeout);
            }
            Log.Info($"DB Pruning completed with reqest id:{requestId}");
            ActivityLog.AddActivityLog("DB Pruning completed", requestId, ActivityLog.LevelCode.informational, "PU00");
            return 0;
        }
    }
}
