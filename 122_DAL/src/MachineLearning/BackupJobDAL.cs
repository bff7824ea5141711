using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Entities.MachineLearning;
using Extensions;
using Common.Constants;
using Common.LogHelpers;

namespace DAL.MachineLearning
{
    /// <summary>
    /// Loads backup job data for anomaly detection and saves model predictions.
    /// </summary>
    public class BackupJobDAL : ItemDAO<BackupJobEntity, BackupJobMaterializator>
    {
        protected BackupJobDAL() : base() { }

        /// <summary>
        /// Instance field shared by every call on the singleton; the methods below build their own
        /// lists and never use this one.
        /// </summary>
        List<SqlParameter> parameters = new List<SqlParameter>();

        public static new BackupJobDAL Instance
        {
            get
            {
                // If the variable holding the instance is null, create one
                if (_instance == null)
                {
                    _instance = new BackupJobDAL();
                }

                // Return the instance
                return _instance as BackupJobDAL;
            }
        }

        /// <summary>
        /// Get the available backup jobs for a service for predicting job status
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="onlySuccessJobs"> 0 or 1 where 0 means all jobs irrespective of whether they failed or succeeded
        ///                                 where as 1 meand only success jobs. For this method given its intent it is better if the user specifies 1</param>        
        /// <param name="backupDaysForPredict"></param> the number of days to look back
        /// <param name="sfAlwaysGreenDefaultMask"></param> interpretted as warning
        /// <param name="sfAlwaysRedDefaultMask"></param> interpretted as failures
        /// <param name="sqlTimeOut"></param>
        /// <returns></returns>
        public DataSet GetBackupJobsForPredict(int serviceId, int onlySuccessJobs, int backupDaysForPredict, int sfAlwaysGreenDefaultMask, int sfAlwaysRedDefaultMask, int sqlTimeOut)
        {
            List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list
            // serviceId, onlySuccessJobs and the day count are sent as SmallInt, so values above
            // 32767 do not fit.
            paramsList.AddInputParameter("@serviceId", SqlDbType.SmallInt, serviceId);
            paramsList.AddInputParameter("@onlySuccessJobs", SqlDbType.SmallInt, onlySuccessJobs);
            paramsList.AddInputParameter("@DaysToGetBackupJobsToBePredicted", SqlDbType.SmallInt, backupDaysForPredict);
            paramsList.AddInputParameter("@SfAlwaysGreenDefaultMask", SqlDbType.Int, sfAlwaysGreenDefaultMask);
            paramsList.AddInputParameter("@SfAlwaysRedDefaultMask", SqlDbType.Int, sfAlwaysRedDefaultMask);
            // Uses the caller's timeout, not the connection default, since these queries can scan
            // many jobs.
            return DbHelper.ExecuteDataSet("MlGetBackupJobsForPredict", paramsList, sqlTimeOut);
        }



        /// <summary>
        /// Used for retrieving training and holdout data on a per client basis
        /// </summary>
        /// <param name="onlySuccessJobs"> 0 or 1 where 0 means all jobs irrespective of whether they failed or succeeded
        ///                                 where as 1 meand only success jobs. For this method given its intent it is better if the user specifies 1</param>        
        /// <param name="detectionDays"></param> the number of days to look back
        /// <param name="inactiveDaysBack"></param>
        /// <param name="sfAlwaysGreenDefaultMask"></param> interpretted as warning
        /// <param name="sfAlwaysRedDefaultMask"></param> interpretted as failures
        /// <param name="serverId"></param>
        /// <param name="clientId"></param>
        /// <param name="sqlTimeOut"></param>
        /// <returns></returns>
        public DataSet GetBackupJobsByClient(int onlySuccessJobs, int detectionDays, int inactiveDaysBack, int sfAlwaysGreenDefaultMask, int sfAlwaysRedDefaultMask, int serverId, int clientId, int sqlTimeOut)
        {
            List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list
            // The three day and flag values go as SmallInt; server and client ids go as Int.
            paramsList.AddInputParameter("@onlySuccessJobs", SqlDbType.SmallInt, onlySuccessJobs);
            paramsList.AddInputParameter("@detectionDays", SqlDbType.SmallInt, detectionDays);
            paramsList.AddInputParameter("@inactiveDaysBack", SqlDbType.SmallInt, inactiveDaysBack);
            paramsList.AddInputParameter("@SfAlwaysGreenDefaultMask", SqlDbType.Int, sfAlwaysGreenDefaultMask);
            paramsList.AddInputParameter("@SfAlwaysRedDefaultMask", SqlDbType.Int, sfAlwaysRedDefaultMask);            
            paramsList.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            paramsList.AddInputParameter("@client_id", SqlDbType.Int, clientId);
            return DbHelper.ExecuteDataSet("MlGetBackupJobsByClient", paramsList, sqlTimeOut);
        }

        /// <summary>
        /// Get missed backup jobs which are not identified in the model
        /// </summary>
        /// <param name="minJobDates"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="serverId"></param>
        /// <param name="clientId"></param>
        /// <param name="sqlTimeOut"></param>
        /// <returns></returns>
        public DataSet GetMissedBackupJobsForTraining(DateTime minJobDates, DateTime startDate, DateTime endDate, int serverId, int clientId, int sqlTimeOut)
        {
            List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list
            // Sent as SqlDbType.Date, so any time of day on these values is dropped.
            paramsList.AddInputParameter("@minJobDates", SqlDbType.Date, minJobDates);
            paramsList.AddInputParameter("@startDate", SqlDbType.Date, startDate);
            paramsList.AddInputParameter("@endDate", SqlDbType.Date, endDate);
            paramsList.AddInputParameter("@serverId", SqlDbType.Int, serverId);
            paramsList.AddInputParameter("@clientId", SqlDbType.Int, clientId);
            return DbHelper.ExecuteDataSet("MlGetMissedBackupJobsForTraining", paramsList, sqlTimeOut);
        }

        public DataSet GetMissedBackupJobsForPrediction(string modelType, DateTime minJobDates, DateTime startDate, DateTime endDate, List<int> clientIds, int sqlTimeOut)
        {
            // A null or empty client list returns an empty DataSet without calling the database.
            if((clientIds == null) || (clientIds.Count == 0))
            {
                return new DataSet();
            }

            // Single-column Id table passed as a table-valued parameter; its shape must match the
            // procedure's table type.
            DataTable dt = new DataTable();
            dt.Columns.Add("Id", typeof(int));
            // Duplicate ids are passed through as separate rows.
            clientIds.ForEach(x => dt.Rows.Add(x));

            List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list
            paramsList.AddInputParameter("@modelType", SqlDbType.VarChar, modelType);
            paramsList.AddInputParameter("@minJobDates", SqlDbType.Date, minJobDates);
            paramsList.AddInputParameter("@startDate", SqlDbType.Date, startDate);
            paramsList.AddInputParameter("@endDate", SqlDbType.Date, endDate);
            // Structured parameter: the procedure receives all client ids in one call instead of
            // one call per client.
            paramsList.AddInputParameter("@clientIds", SqlDbType.Structured, dt);
            return DbHelper.ExecuteDataSet("MlGetMissedBackupJobsForPrediction", paramsList, sqlTimeOut);
        }

        /// <summary>
        /// Save predicted result, for a future date to MLResultsBackupJob
        /// </summary>
        /// <param name="data"></param>
        /// <param name="anomalyType"></param>
        /// <param name="sqlTimeOut"></param>
        /// <returns></returns>
        public int SavePredictions(DataTable data, string anomalyType, int sqlTimeOut)
        {
            List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list
            // The DataTable columns must match the procedure's table type in order and type.
            paramsList.AddInputParameter("@data", SqlDbType.Structured, data);
            paramsList.AddInputParameter("@anomaly_type", SqlDbType.VarChar, anomalyType);
            // Returns the value from Execute_StoredProcedure.
            return Execute_StoredProcedure("MlSavePredictions", paramsList, sqlTimeOut);
        }

        /// <summary>
        /// the predictions are saved back to MLResultsMissedBackupJob
        /// </summary>
        /// <param name="data"></param>
        /// <param name="sqlTimeOut"></param>
        /// <returns></returns>
        public int SaveMissedBackupPredictions(DataTable data, int sqlTimeOut)
        {
            List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list
            // Same table-valued pattern as SavePredictions, with no anomaly type.
            paramsList.AddInputParameter("@data", SqlDbType.Structured, data);
            return Execute_StoredProcedure("MlSaveMissedBackupPredictions", paramsList, sqlTimeOut);
        }

        /// <summary>
        /// gets list of missed target days predicted for a given period against a model
        /// </summary>
        /// <param name="modelType"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="sqlTimeOut"></param>
        /// <returns></returns>
        public DataSet GetMissedTargetDaysPredicted(string modelType, DateTime startDate, DateTime endDate,int sqlTimeOut)
        {
            List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list
            paramsList.AddInputParameter("@modelType", SqlDbType.VarChar, modelType);
            paramsList.AddInputParameter("@startDate", SqlDbType.Date, startDate);
            paramsList.AddInputParameter("@endDate", SqlDbType.Date, endDate);
            return DbHelper.ExecuteDataSet("MlGetMissedTargetDaysPredicted", paramsList, sqlTimeOut);
        }

        /// <summary>
        /// Returns user feedback on missed backup predictions for a model type and date range.
        /// </summary>
        public DataSet GetMissedBackupUserFeedback(string modelType, DateTime startDate, DateTime endDate, int sqlTimeOut)
        {
            List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list
            paramsList.AddInputParameter("@modelType", SqlDbType.VarChar, modelType);
            paramsList.AddInputParameter("@startDate", SqlDbType.Date, startDate);
            paramsList.AddInputParameter("@endDate", SqlDbType.Date, endDate);
            return DbHelper.ExecuteDataSet("MlGetMissedBackupUserFeedback", paramsList, sqlTimeOut);
        }
    }

    /// <summary>
    /// Builds each BackupJobEntity from a data reader row.
    /// </summary>
    public class BackupJobMaterializator : MaterializatorBase<BackupJobEntity>
    {
        protected override BackupJobEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<BackupJobEntity>();
        }

    }
}
