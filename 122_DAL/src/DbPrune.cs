using System;
using System.Collections.Generic;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Singleton that runs the database-maintenance procedure and logs its start and end.
    /// </summary>
    public class DbPrune
    {
        /// <summary>
        /// Returns the global singleton instance.
        /// </summary>
        public static DbPrune Instance
        {
            get
            {
                // Lazy creation without locking.
                if (singleton == null)
                {
                    singleton = new DbPrune();
                }
                return singleton;
            }
        }

        /// <summary>
        /// Private constructor to ensure singleton implemenation.
        /// </summary>
        private DbPrune()
        {

        }

        /// <summary>
        /// Launches DB Prune with requestId
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns>Returns 0 once the stored procedure has completed</returns>
        public int LaunchDbPrune(int requestId, int dbMaintenaceWindowHours)
        {
            Common.Log.Info(string.Format("Launching DB Pruning with reqest id:{0}", requestId));
            ActivityLog.AddActivityLog("Launching DB Pruning", requestId, ActivityLog.LevelCode.informational, "PU00");

            // Add stored procedure to parameters
            List<System.Data.SqlClient.SqlParameter> parameters = new List<System.Data.SqlClient.SqlParameter>();
            parameters.AddInputParameter("@requestId", SqlDbType.Int, requestId);
            parameters.AddInputParameter("@maintenanceWindowHours", SqlDbType.Int, dbMaintenaceWindowHours);

            // A null timeout leaves the helper's default in place, which happens when the window
            // is zero or negative.
            System.Nullable<int> timeout = null;

            // Give specific timeout
            if (dbMaintenaceWindowHours > 0)
            {
                // For example, a 4-hour window gives (4+1)*3600 = 18000 seconds.
                timeout = (dbMaintenaceWindowHours + 1) * 60 * 60; //Give 1 hour extra to network latency and diskspace calcuation
            }

            // Execute DB Prune Stored procedure
            var cnn = DbHelper.GetConnection();

            try
            {
                DbHelper.ExecuteProcedure(cnn, "dbMaintenance", parameters, timeout);
            }
            finally
            {
                // The connection is closed even when the procedure throws. In that case the
                // completion log is not written and the exception propagates.
                cnn.Close();
            }

            Common.Log.Info(string.Format("DB Pruning completed with reqest id:{0}", requestId));
            ActivityLog.AddActivityLog("DB Pruning completed", requestId, ActivityLog.LevelCode.informational, "PU00");

            //Success
            return 0;
        }

        private static DbPrune singleton = null;

    }


}
