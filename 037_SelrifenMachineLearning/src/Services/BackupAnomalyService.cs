/*
 * Trains and runs anomaly models over backup job history for two measures, job duration and byte
 * count. The constructor loads settings, the model catalogue and the user feedback rows once, and
 * the two public entry points reuse them. RunTrainingModelsAsync fetches the clients due for
 * training and runs TrainClientModel for each in parallel, with a semaphore capping concurrency.
 * TrainClientModel groups each client's jobs by model path and anomaly type, trains, saves the
 * models, and records the client with an expiry when an active model results. RunPredictionsAsync
 * groups pending jobs by model path, builds calendar features, predicts and saves confidence
 * scores.
 */
using Selrifen.MachineLearning.DataAccess;
using Selrifen.MachineLearning.DTO;
using Selrifen.MachineLearning.Models;
using Selrifen.MachineLearning.Settings;
using Common;
using DAL;
using DAL.MachineLearning;
using Entities.MachineLearning;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.MachineLearning.Services
{
    public class BackupAnomalyService : IAIService
    {
        // Instance Variables
        private readonly MachineLearningService _machineLearningService;
        /// <summary>
        /// Passed to every activity log entry so the entries are tied to the request that started
        /// this run.
        /// </summary>
        private readonly int _requestId;

        /// <summary>
        /// Loaded once in the constructor and only read afterwards, so the concurrent training
        /// tasks can share it.
        /// </summary>
        private readonly List<AIBackupAnomalyJobFromUserFeedback> _aIBackupJobsFromUserFeedback;
        /// <summary>
        /// Fixed once at construction: with IntervalDaysToRetryTraining of 7, every client recorded
        /// in this run expires 7 days after the service was created, not after its own training
        /// finished.
        /// </summary>
        private readonly DateTime _expirationTime;

        private readonly BackupAnomalySettings _settings;

        private readonly BackupAnomalyDAL _backupAnomalyDAL;

        /// <summary>
        /// Each job group is trained once per entry, duration first and then byte count; these
        /// strings must match the filter in GetBackupJobsFromUserFeedback and the duration check in
        /// TrainClientModel.
        /// </summary>
        private readonly IEnumerable<string> _anomalyTypes = new List<string>()
        {
            "Anomaly_jobduration",
            "Anomaly_bytecount"
        };

        /// <summary>
        /// Settings must be built first, because the model service, the expiration time and the
        /// data access object all read from them, and the data access object must exist before the
        /// feedback is loaded.
        /// </summary>
        public BackupAnomalyService(int requestId)
        {
            _requestId = requestId;

            _settings = new BackupAnomalySettings();

            _machineLearningService = new MachineLearningService(_settings.ModelName, _settings.GetModels(_settings.ServiceId));

            _expirationTime = DateTime.UtcNow.AddDays(_settings.IntervalDaysToRetryTraining);

            _backupAnomalyDAL = new BackupAnomalyDAL(_settings.SqlTimeOut);
            _aIBackupJobsFromUserFeedback = GetBackupJobsFromUserFeedback();
        }

        private List<AIBackupAnomalyJobFromUserFeedback> GetBackupJobsFromUserFeedback()
        {
            var userFeedbackJobs = _backupAnomalyDAL.GetBackupJobsFromUserFeedback(0);
            // A null or empty result becomes an empty list, so the lookups built in
            // TrainClientModel never start from null.
            if (userFeedbackJobs == null || !userFeedbackJobs.Any())
                return new List<AIBackupAnomalyJobFromUserFeedback>();

            // Keeps only feedback whose Type is one of the two trained anomaly types; the
            // comparison is exact and case sensitive.
            return userFeedbackJobs
                .Where(x => x.Type.Equals("Anomaly_jobduration") || x.Type.Equals("Anomaly_bytecount"))
                .ToList();
        }

        /// <summary>
        /// Trains one client's models for every model path and anomaly type; errors in one pair are
        /// logged and the loop moves on, while any other error abandons the rest of the client's
        /// training.
        /// </summary>
        private async Task TrainClientModel(AIClient client, List<AIBackupAnomalyJobDto> backupJobs)
        {
            try
            {
                // An empty list returns at once, so no models are saved and the client is not
                // recorded.
                if (backupJobs?.Any() == false)
                    return;

                // Let's eliminate all jobs we won't be teaching.
                backupJobs = backupJobs.Where(job => job.JobDurationSeconds > 0 || job.ByteCountInMB > 0).ToList();

                // Groups the client's jobs under the model path that GetJobModelPath gives each
                // job with false, so each group feeds one model per anomaly type.
                var backupJobsPerTargetPerLevel = backupJobs
                    .Where(x => x.ClientId == client.ClientId)
                    .ToList()
                    .ToLookup(job => _machineLearningService.GetJobModelPath(job, false), job => job);

                // Uses the same path function as the job grouping so that its keys match; an
                // ILookup indexer returns an empty sequence for a missing key, so a path with no
                // feedback does not throw.
                var backupJobsPerTartgetPerLevelFromUserFeedback = _aIBackupJobsFromUserFeedback
                    .Where(f => f.ClientId == client.ClientId)
                    .ToLookup(job => _machineLearningService.GetJobModelPath(job, false), job => job);

                // Trained models are collected and saved together after the loops, so one bad pair
                // does not stop the others from being saved.
                var trainedModels = new List<ModelEntity>();

                foreach (var key in backupJobsPerTargetPerLevel)
                {
                    foreach (var anomalyType in _anomalyTypes)
                    {
                        // A per-type try lets a failure in the duration model still leave the byte
                        // count model to be trained.
                        try
                        {
                            // A fresh copy for each anomaly type, so removing zero-duration jobs
                            // for the duration model does not shrink the byte count set.
                            var backups = key?.ToList();
                            // A job with 0 seconds and 50 MB passed the earlier filter, and from
                            // here on it is used only for the byte count model.
                            if (anomalyType.Equals("Anomaly_jobduration"))
                                backups.RemoveAll(x => x.JobDurationSeconds == 0);

                            if (backups?.Any() == false)
                                continue;

                            var backupsFromUserFeedback = backupJobsPerTartgetPerLevelFromUserFeedback[key.Key]
                                .Where(x=> x.Type.Equals(anomalyType))
                                .ToList();

                            // The first job's target, level and policy IDs select the model for
                            // the whole group.
                            var bkp = backups?.FirstOrDefault();

                            AIModel aiModel = _machineLearningService.GetModel(client.ClientId, bkp.TargetId, bkp.LevelId, bkp.BackupPolicyId, anomalyType);
                            MachineLearningModel model = new(
                                _settings.ModelName,
                                aiModel,
                                _settings.IntervalDaysToTryABetterActiveModel,
                                _settings.MinimumBackupJobsToGenerateModel);

                            // The newest feedback date, or null when the group has no feedback of
                            // this type, decides through AllowToBeTrained whether the model may be
                            // retrained.
                            var lastfeedback = backupsFromUserFeedback.OrderByDescending(x=> x.FeedbackDate).FirstOrDefault();

                            if (model.AllowToBeTrained(lastfeedback?.FeedbackDate))
                            {
                                //No need to teach jobs that have feedback on the table
                                if (backupsFromUserFeedback.Any())
                                    backups.RemoveAll(x => backupsFromUserFeedback.Select(r => r.BackupId).ToList().Contains(x.BackupId));

                                BackupAnomalyModel modelGenerator = new(model, _settings);
                                // Jobs with feedback are passed on their own as the second
                                // argument; a null result means no model was produced and nothing
                                // is stored.
                                ModelEntity modelEntity = await modelGenerator.Train(backups, backupsFromUserFeedback);
                                if (modelEntity != null)
                                {
                                    trainedModels.Add(modelEntity);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error($"BackupAnomalyService.RunTrainingModels> TrainTargets> Error on training the {key.Key}{anomalyType}", ex);
                        }
                    }
                }

                if (trainedModels?.Count > 0)
                {
                    Utilities.CreateOrUpdateModels(trainedModels);
                    // The client is recorded only when at least one saved model has the exact
                    // status "active".
                    if (trainedModels.Exists(x => x.ModelStatus.Equals("active")))
                        CompactClientDAL.Instance.InsertTMPClient(_settings.ServiceId, client.ClientId, _expirationTime);
                }
            }
            catch (Exception ex)
            {
                // Reached for errors outside the per-pair handler; the rest of this client's
                // training is skipped, and the request gets an error entry.
                ActivityLog.AddActivityLog("<BackupAnomalyService.RunTrainingModels> Error, see logs for details", _requestId, ActivityLog.LevelCode.Error, "AI04");
                Log.Error($"<BackupAnomalyService.RunTrainingModels> Error", ex);
            }
        }

        /// <summary>
        /// Trains models for every client due for training, running at most MaxConcurrentTasks
        /// clients at a time.
        /// </summary>
        public async Task RunTrainingModelsAsync()
        {
            ActivityLog.AddActivityLog($"Getting Clients ...", _requestId, ActivityLog.LevelCode.Information, "");
            Log.Info("Getting Clients ...");
            var clients = _backupAnomalyDAL.GetClientsForTraining(_settings.ServiceId, _settings.IntervalDaysToRetryTraining, _settings.ActiveClientsDaysBackup);
            ActivityLog.AddActivityLog($"Processing {clients?.Count() ?? 0} Clients ...", _requestId, ActivityLog.LevelCode.Information, "");
            Log.Info($"Processing {clients?.Count() ?? 0} Clients ...");

            // Shared by every task and passed by ref to the data access call; it is only ever set
            // to true, so concurrent writes cannot lose an error.
            bool gotError = false;
            // Disposed only when the method ends, which is after WhenAll, so no task still holds
            // or waits on it.
            using var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks);
            try
            {
                var tasks = new List<Task>();
                foreach (var client in clients)
                {
                    // Every task is queued at once, but each waits on the semaphore before loading
                    // jobs, so only MaxConcurrentTasks clients are fetched and trained at the same
                    // time.
                    tasks.Add(Task.Run(async () =>
                    {
                        await semaphore.WaitAsync();
                        try
                        {
                            var backupJobs = _backupAnomalyDAL.GetBackupJobsByClient(
                            1,
                            _settings.BackupAnomalyDetectionDefaultDays,
                            _settings.ActiveClientsDaysBackup,
                            _settings.SfAlwaysGreenDefaultMask,
                            _settings.SfAlwaysRedDefaultMask,
                            client.ServerId,
                            client.ClientId,
                            ref gotError);

                            // Clients with no jobs are skipped without training.
                            if (backupJobs?.Any() == true)
                            {
                                await TrainClientModel(client, backupJobs);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure for one client sets the flag and does not cancel the other
                            // tasks.
                            Log.Error($"--------------- BackupAnomalyService.TrainingClientModel > ERROR > ", ex);
                            gotError = true;
                        }
                        finally
                        {
                            // Releasing in finally frees the slot even when loading or training
                            // throws, so waiting tasks are never blocked for good.
                            _ = semaphore.Release();
                        }
                    }));
                }
                await Task.WhenAll(tasks);
            }
            catch (Exception ex)
            {
                Log.Error($"--------------- BackupAnomalyService.Training > ERROR > ", ex);
                gotError = true;
            }

            // Errors for any number of clients give one warning entry for the request.
            if (gotError)
            {
                ActivityLog.AddActivityLog("Error getting jobs for some clients. Review the logs for more details.", _requestId, ActivityLog.LevelCode.Warning, "");
            }
        }

        /// <summary>
        /// Predicts anomalies for pending backup jobs and saves a confidence for each job the model
        /// scores.
        /// </summary>
        public async Task RunPredictionsAsync()
        {
            try
            {
                var backupJobs = _backupAnomalyDAL.GetBackupJobsForPredict(
                    _settings.ServiceId,
                    1,
                    _settings.DaysToGetBackupJobsToBePredicted,
                    _settings.SfAlwaysGreenDefaultMask,
                    _settings.SfAlwaysRedDefaultMask);

                ActivityLog.AddActivityLog($"Number of Backup Jobs For predict {backupJobs?.Count}", _requestId, ActivityLog.LevelCode.Information, "");
                Log.Info($"Number of Backup Jobs For predict {backupJobs?.Count}");

                // GetJobModelPath is called with true here, unlike training, and each group is
                // predicted by one model in its own task.
                var backupJobsPerTartgetPerLevel = backupJobs?.ToLookup(job => _machineLearningService.GetJobModelPath(job, true), job => job);
                using var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks);
                var tasks = new List<Task>();

                foreach (var key in backupJobsPerTartgetPerLevel)
                {
                    tasks.Add(Task.Run(async () =>
                    {
                        await semaphore.WaitAsync();
                        try
                        {
                            // Calendar features come from the job's local time; a Saturday job
                            // gives DayOfWeek 6 and IsWeekend 1, and weeks start on Monday, with
                            // week 1 being the first week that has at least four days in the new
                            // year.
                            List<BackupAnomalyPredictionInput> backups = key.Select(d => new BackupAnomalyPredictionInput()
                            {
                                BackupId = d.BackupId,
                                HourOfDay = d.JobDatetimelocal.Hour,
                                DayOfWeek = (int)d.JobDatetimelocal.DayOfWeek,
                                DayOfMonth = d.JobDatetimelocal.Day,
                                WeekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d.JobDatetimelocal, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                                MonthOfYear = d.JobDatetimelocal.Month,
                                IsWeekend = d.JobDatetimelocal.DayOfWeek == DayOfWeek.Saturday || d.JobDatetimelocal.DayOfWeek == DayOfWeek.Sunday ? 1 : 0,
                                DayOfYear = d.JobDatetimelocal.DayOfYear,
                                Value = d.GetValueBasedOnAnomalyType(d.ModelType)
                            }).ToList();

                            // The first job supplies the IDs and the model type for the whole
                            // group, and its type is also used when the predictions are saved.
                            var bkp = key.First();
                            AIModel aiModel = _machineLearningService.GetModel(bkp.ClientId, bkp.TargetId, bkp.LevelId, bkp.BackupPolicyId, bkp.ModelType);

                            MachineLearningModel model = new(_settings.ModelName, aiModel, _settings.IntervalDaysToTryABetterActiveModel, _settings.MinimumBackupJobsToGenerateModel);
                            // When CreateModel returns false the group is skipped and no
                            // predictions are saved for it.
                            if (model.CreateModel())
                            {
                                BackupAnomalyModel modelGenerator = new(model, _settings);
                                List<BackupAnomalyPredictionOutput> outputs = modelGenerator.Predict(backups);
                                if (outputs != null)
                                {
                                    // The probability is scaled to a percentage, so 0.87 is saved
                                    // as a confidence of 87.
                                    List<BackupAnomalyPredicted> anomalies = outputs.Select(x => new BackupAnomalyPredicted()
                                    {
                                        BackupId = x.BackupId,
                                        confidence = x.Probability * 100,
                                    }).ToList();

                                    _backupAnomalyDAL.SavePredictions(anomalies, bkp.ModelType);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            string msgLog = $"BackupAnomalyService>RunPredictions> Error on training the {key.Key}, all anomalies types";
                            // A failed group is logged and reported as a warning, and the other
                            // groups go on.
                            Log.Error(msgLog + " - " + ex.Message, ex);
                            ActivityLog.AddActivityLog($"{msgLog}", _requestId, ActivityLog.LevelCode.Warning, "");
                        }
                        finally
                        {
                            // Released in finally so that a failed group still frees its slot for
                            // the waiting groups.
                            _ = semaphore.Release();
                        }
                    }));

                }
                await Task.WhenAll(tasks);
            }
            catch (Exception ex)
            {
                // Errors outside the per-group tasks end the run with an error entry for the
                // request.
                Log.Error($"BackupAnomalyService>RunPredictions> Error", ex);
                ActivityLog.AddActivityLog($"BackupAnomalyService>RunPredictions> Finished with Errors. See logs for details.", _requestId, ActivityLog.LevelCode.Error, "");
            }
            // Logged on every path, whether or not errors occurred.
            Log.Info($"<BackupAnomalyService.RunPredictions> Finished...");
        }
    }
}
