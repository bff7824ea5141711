/*
 * Wraps backup-anomaly database calls, passing the timeout given at construction to the data
 * layer. Three methods turn the first table of a returned DataSet into DTO lists by serializing it
 * to JSON and deserializing that JSON as the target type. SavePredictions runs the same round trip
 * the other way. Only GetBackupJobsByClient catches exceptions, reporting them through its ref
 * flag.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using DAL.MachineLearning;
using Selrifen.MachineLearning.DTO;
using Entities.MachineLearning;
using Newtonsoft.Json;


namespace Selrifen.MachineLearning.DataAccess
{
    public class BackupAnomalyDAL
    {
        /// <summary>
        /// Passed to the data-layer calls that take a timeout; GetBackupJobsFromUserFeedback calls
        /// its data layer without it.
        /// </summary>
        private readonly int _sqlTimeOut;

        public BackupAnomalyDAL(int sqlTimeOut)
        {
            _sqlTimeOut = sqlTimeOut;
        }

        /// <summary>
        /// Delegates straight to Utilities and adds only the stored timeout.
        /// </summary>
        public IEnumerable<AIClient> GetClientsForTraining(int serviceId, int intervalDaysToRetryTraining, int inactiveDaysBack)
        {
            return Utilities.GetClientsForTraining(serviceId, intervalDaysToRetryTraining, inactiveDaysBack, _sqlTimeOut);
        }

        /// <summary>
        /// A null DataSet or null first table gives an empty list rather than null.
        /// </summary>
        public List<AIBackupAnomalyJobDto> GetBackupJobsForPredict(int serviceId, int onlySuccessJobs,
            int backupDaysForPredict, int sfAlwaysGreenDefaultMask, int sfAlwaysRedDefaultMask)
        {
            var backupJobsForPredict = DAL.MachineLearning.BackupJobDAL.Instance.GetBackupJobsForPredict(
                serviceId, onlySuccessJobs,
                backupDaysForPredict,
                sfAlwaysGreenDefaultMask,
                sfAlwaysRedDefaultMask, _sqlTimeOut);

            if (backupJobsForPredict?.Tables[0] == null)
                return new List<AIBackupAnomalyJobDto>();

            // Each row becomes one JSON object keyed by column name, so columns bind to DTO
            // properties by name. Renaming a column in the query needs a matching DTO change.
            var json = JsonConvert.SerializeObject(backupJobsForPredict.Tables[0]);

            return JsonConvert.DeserializeObject<List<AIBackupAnomalyJobDto>>(json);
        }

        public List<AIBackupAnomalyJobFromUserFeedback> GetBackupJobsFromUserFeedback(int clientId)
        {
            // Starts as an empty list, so a null DataSet ends in an empty result.
            var backupJobsFromUserFeedback = new List<BackupJobsFromUserFeedbackEntity>();
            var backupJobsFromUserFeedbackEntity = BackupJobsFromUserFeedback_DAL.Instance.GetUserFeedbackBackupJobsByClient(clientId);

            if (backupJobsFromUserFeedbackEntity != null || backupJobsFromUserFeedbackEntity?.Tables[0] != null)
            {
                var json = JsonConvert.SerializeObject(backupJobsFromUserFeedbackEntity.Tables[0]);
                backupJobsFromUserFeedback = JsonConvert.DeserializeObject<List<BackupJobsFromUserFeedbackEntity>>(json);
            }

            // An empty entity list returns a fresh empty list; otherwise each row maps to one DTO,
            // with null byte counts and durations set to 0. For example, ByteCount null with
            // JobDurationSeconds 120 becomes 0 and 120.
            return backupJobsFromUserFeedback != null && !backupJobsFromUserFeedback.Any()
                ? new List<AIBackupAnomalyJobFromUserFeedback>()
                : backupJobsFromUserFeedback.Select(j => new AIBackupAnomalyJobFromUserFeedback
                {
                    BackupId = j.BackupId,
                    ClientId = j.ClientID,
                    TargetId = j.TargetID,
                    LevelId = j.LevelID,
                    BackupPolicyId = j.BackupPolicyID,
                    ModelType = j.ModelType,
                    JobDatetimelocal = j.JobDatetimelocal,
                    ByteCount = j.ByteCount ?? 0,
                    ByteCountConfidenceLevel = j.ByteCountConfidenceLevel,
                    JobDurationSeconds = j.JobDurationSeconds ?? 0,
                    JobDurationConfidenceLevel = j.JobDurationConfidenceLevel,
                    ErrorSet = j.ErrorSet,
                    ConfidenceLevel = j.ConfidenceLevel,
                    Type = j.Type,
                    FeedbackDate=j.FeedbackDate
                }).ToList();
        }

        /// <summary>
        /// An empty list comes back both when there are no rows and after an error, so callers must
        /// read gotError to tell these apart. This method only ever sets the flag to true, never
        /// back to false.
        /// </summary>
        public List<AIBackupAnomalyJobDto> GetBackupJobsByClient(int onlySuccessJobs, int detectionDays, int inactiveDaysBack,
            int sfAlwaysGreenDefaultMask, int sfAlwaysRedDefaultMask, int serverId, int clientId, ref bool gotError)
        {
            try
            {
                Common.Log.Debug($"Getting Jobs for Server: {serverId} Client: {clientId}");
                var backupJobs = DAL.MachineLearning.BackupJobDAL.Instance.GetBackupJobsByClient(onlySuccessJobs,
                    detectionDays, inactiveDaysBack, sfAlwaysGreenDefaultMask, sfAlwaysRedDefaultMask,
                    serverId, clientId, _sqlTimeOut);

                if (backupJobs?.Tables[0] == null)
                    return new List<AIBackupAnomalyJobDto>();

                Common.Log.Debug($"Getting Jobs  Done for Server: {serverId} Client: {clientId}");

                var json = JsonConvert.SerializeObject(backupJobs.Tables[0]);

                return JsonConvert.DeserializeObject<List<AIBackupAnomalyJobDto>>(json);
            }
            catch (System.Exception ex)
            {
                // Logs instead of rethrowing, so the exception never reaches the caller.
                gotError = true;
                Common.Log.Error($"Error getting JobsByClient for Server:{serverId} Client:{clientId}. It will be trained the next execution.", ex);
                return new List<AIBackupAnomalyJobDto>();
            }
        }

        /// <summary>
        /// The JSON round trip builds a DataTable whose columns come from the serialized property
        /// names, which is then passed with anomalyType to the data layer.
        /// </summary>
        public void SavePredictions(List<BackupAnomalyPredicted> predictedEntities, string anomalyType)
        {
            var json = JsonConvert.SerializeObject(predictedEntities, Formatting.Indented);
            var dataTable = JsonConvert.DeserializeObject<DataTable>(json);
            DAL.MachineLearning.BackupJobDAL.Instance.SavePredictions(dataTable, anomalyType, _sqlTimeOut);
        }
    }
}
