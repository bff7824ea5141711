/*
 * Wraps the missed-backup queries of BackupJobDAL and CompactClientDAL for one service run. The
 * service name, model type, earliest job date, request id and SQL timeout are fixed at
 * construction and passed into the queries. Each read takes the first table of the returned
 * DataSet, serializes it to JSON with Newtonsoft and deserializes it into typed lists, so column
 * names must match DTO property names. Error handling differs by method: the training read reports
 * through an out flag, the prediction job read rethrows, three other reads log and return an empty
 * list, and the client reads and the save have no handler of their own.
 */
using DAL.MachineLearning;
using System;
using DAL;
using Selrifen.MachineLearning.DTO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using Entities.MachineLearning;

namespace Selrifen.MachineLearning.DataAccess
{
    public class MissedBackupsDAL
    {
        private readonly int _requestId;
        private readonly string _serviceName;
        private readonly string _modelType;
        private readonly DateTime _minJobDates;
        private readonly int _sqlTimeOut;

        public MissedBackupsDAL(string serviceName, string modelType, DateTime minJobDates, int requestId, int sqlTimeOut)
        {
            _requestId = requestId;
            _serviceName = serviceName;
            _minJobDates = minJobDates;
            _modelType = modelType;
            _sqlTimeOut = sqlTimeOut;
        }

        /// <summary>
        /// Both a failed query and a client with no jobs return an empty list, so gotError is the
        /// only way a caller can tell them apart. The error log says such a client is trained on
        /// the next execution.
        /// </summary>
        public List<MissedBackupJob> GetMissedBackupJobsForTraining(DateTime startDate, DateTime endDate, int serverId, int clientId, out bool gotError)
        {
            gotError = false;
            try
            {
                DataSet dsJobs = BackupJobDAL.Instance.GetMissedBackupJobsForTraining(_minJobDates, startDate, endDate, serverId, clientId, _sqlTimeOut);
                // A null DataSet makes the null-conditional expression null and yields an empty
                // list. A DataSet with no tables throws on the indexer and lands in the catch,
                // setting gotError.
                if (dsJobs?.Tables[0] == null)
                    return new List<MissedBackupJob>();

                Log.Debug($"{_serviceName}: GettingMissedBackupJobsForTraining Jobs  Done for Server: {serverId} Client: {clientId}");
                var dataTable = dsJobs.Tables[0];
                // The JSON round-trip maps each row to a MissedBackupJob by column name. Columns
                // without a matching property are ignored, and properties without a column keep
                // their defaults.
                var json = JsonConvert.SerializeObject(dataTable);
                var ret = JsonConvert.DeserializeObject<List<MissedBackupJob>>(json);
                return ret;
            }
            catch (Exception ex)
            {
                gotError = true;
                Log.Error($"{_serviceName}: Error getting JobsByClient for Server:{serverId} Client:{clientId}. It will be trained the next execution.", ex);
                return new List<MissedBackupJob>();
            }
        }

        /// <summary>
        /// Failures are logged, written to the activity log against the request id, and then
        /// rethrown to the caller instead of being turned into an empty list.
        /// </summary>
        public List<MissedBackupJob> GetMissedBackupJobsForPrediction(DateTime startDate, DateTime endDate, List<int> clientIds)
        {
            try
            {
                DataSet dsJobs = BackupJobDAL.Instance.GetMissedBackupJobsForPrediction(_modelType, _minJobDates, startDate, endDate, clientIds, _sqlTimeOut);
                if (dsJobs?.Tables[0] == null)
                    return new List<MissedBackupJob>();

                var dataTable = dsJobs.Tables[0];
                var json = JsonConvert.SerializeObject(dataTable);
                var ret = JsonConvert.DeserializeObject<List<MissedBackupJob>>(json);
                return ret;
            }
            catch (Exception ex)
            {
                Log.Error($"{_serviceName}: Error GetMissedBackupJobsForPrediction", ex);
                ActivityLog.AddActivityLog($"{_serviceName}: Error Getting GetMissedBackupJobsForPrediction. Check Log for details.", _requestId, ActivityLog.LevelCode.Bad, "");
                throw;
            }
        }

        /// <summary>
        /// Delegates to the shared Utilities query, adding only this instance's SQL timeout.
        /// </summary>
        public IEnumerable<AIClient> GetClientsForTraining(int serviceId, int intervalDaysToRetryTraining, int inactiveDaysBack)
        {
            return Utilities.GetClientsForTraining(serviceId, intervalDaysToRetryTraining, inactiveDaysBack, _sqlTimeOut);
        }

        /// <summary>
        /// Returns an empty sequence only when the DataSet is null. There is no try block, so query
        /// or conversion errors reach the caller.
        /// </summary>
        public IEnumerable<AIClient> GetClientsForPrediction(int inactiveDaysBack)
        {
            DataSet dsCompactJob = CompactClientDAL.Instance.GetMissedClientsForPrediction(inactiveDaysBack, _modelType, _sqlTimeOut);
            if (dsCompactJob?.Tables[0] == null)
                return Enumerable.Empty<AIClient>();

            var dataTable = dsCompactJob.Tables[0];
            var json = JsonConvert.SerializeObject(dataTable);
            var ret = JsonConvert.DeserializeObject<List<AIClient>>(json);
            return ret;
        }

        /// <summary>
        /// Failures are logged and recorded with activity code AI04, then swallowed as an empty
        /// list, so the caller cannot tell an error from having no targets.
        /// </summary>
        public List<MissedBackupTarget> GetMissedTargetsForPrediction(List<int> clientIds)
        {
            try
            {
                DataSet dsTargets = CompactClientDAL.Instance.GetMissedTargetsForPrediction(_modelType, _minJobDates, clientIds, _sqlTimeOut);
                if (dsTargets?.Tables[0] == null)
                    return new List<MissedBackupTarget>();

                var dataTable = dsTargets.Tables[0];
                var json = JsonConvert.SerializeObject(dataTable);
                var ret = JsonConvert.DeserializeObject<List<MissedBackupTarget>>(json);
                return ret;
            }
            catch (Exception ex)
            {
                Log.Error($"{_serviceName}: GetClientsForPrediction Error", ex);
                ActivityLog.AddActivityLog($"{_serviceName}: GetMissedTargetsForPrediction Error, see logs for details", _requestId, ActivityLog.LevelCode.Bad, "AI04");
                return new List<MissedBackupTarget>();
            }
        }

        /// <summary>
        /// The JSON round-trip turns the prediction objects into a DataTable whose column names are
        /// the property names. Indented formatting only adds whitespace. Exceptions from the save
        /// are not caught here.
        /// </summary>
        public void SaveMissedBackupPredictions(List<MissedBackupPredicted> predictedEntities)
        {
            var json = JsonConvert.SerializeObject(predictedEntities, Formatting.Indented);
            var dataTable = JsonConvert.DeserializeObject<DataTable>(json);
            BackupJobDAL.Instance.SaveMissedBackupPredictions(dataTable, _sqlTimeOut);
        }

        /// <summary>
        /// Returns an empty list both when nothing matches and when the query fails; failures also
        /// go to the activity log with code AI04.
        /// </summary>
        public List<MissedBackupPredicted> GetMissedTargetDaysPredicted(DateTime startDate, DateTime endDate)
        {
            try
            {
                DataSet dsMissed = BackupJobDAL.Instance.GetMissedTargetDaysPredicted(_modelType, startDate, endDate, _sqlTimeOut);
                if (dsMissed?.Tables[0] == null)
                    return new List<MissedBackupPredicted>();

                var dataTable = dsMissed.Tables[0];
                var json = JsonConvert.SerializeObject(dataTable);
                var ret = JsonConvert.DeserializeObject<List<MissedBackupPredicted>>(json);
                return ret;
            }
            catch (Exception ex)
            {
                Log.Error($"{_serviceName}: GetMissedTargetDaysPredicted Error", ex);
                ActivityLog.AddActivityLog($"{_serviceName}: GetMissedTargetDaysPredicted Error, see logs for details", _requestId, ActivityLog.LevelCode.Bad, "AI04");
                return new List<MissedBackupPredicted>();
            }
        }


        /// <summary>
        /// On failure it logs, writes an activity entry with an empty code, and returns an empty
        /// list, as it does for no data.
        /// </summary>
        public List<MissedTargetDay> GetMissedBackupUserFeedback(DateTime startDate, DateTime endDate)
        {
            try
            {
                Log.Info($"{_serviceName}: Getting Data for GetMissedBackupUserFeedback...");
                DataSet dsMissed = BackupJobDAL.Instance.GetMissedBackupUserFeedback(_modelType, startDate, endDate, _sqlTimeOut);
                if (dsMissed?.Tables[0] == null)
                    return new List<MissedTargetDay>();

                var dataTable = dsMissed.Tables[0];
                var json = JsonConvert.SerializeObject(dataTable);
                var ret = JsonConvert.DeserializeObject<List<MissedTargetDay>>(json);
                return ret;
            }
            catch (Exception ex)
            {
                Log.Error($"{_serviceName}: Error GetMissedBackupUserFeedback.", ex);
                ActivityLog.AddActivityLog($"{_serviceName}: Error Getting GetMissedBackupUserFeedback. Check Log for details.", _requestId, ActivityLog.LevelCode.Bad, "");
                return new List<MissedTargetDay>();
            }
        }
    }
}
