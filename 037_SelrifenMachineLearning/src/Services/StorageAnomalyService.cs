/*
 * Trains and runs anomaly models for each storage unit from its history of recorded sizes.
 * RunTrainingModelsAsync fetches the storage units and loads each unit's size records. For each
 * unit it finds the most common interval between records, fills gaps, computes incremental sizes
 * and passes the result to TrainStorageUnitModel, which stores any trained model through
 * StorageUnitModelDAL. RunPredictionsAsync walks the active models and prepares size records the
 * same way, but with the model's stored interval; it drops records that already carry a
 * PredictionId, builds time features and saves the predicted rows. Both paths stop for a unit when
 * the newly measured interval differs from a stored model's interval by more than 10%. Work runs
 * in parallel, capped by a semaphore of MaxConcurrentTasks, and every task shares the settings,
 * DAL and model-lookup objects built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.MachineLearning.DataAccess;
using Selrifen.MachineLearning.Settings;
using DAL.MachineLearning;
using Entities.MachineLearning;
using Selrifen.MachineLearning.DTO;
using Selrifen.MachineLearning.Models;
using System.Globalization;

namespace Selrifen.MachineLearning.Services
{
    public class StorageAnomalyService : IAIService
    {
        /// <summary>
        /// Model lookups go through the list this service received at construction, so models
        /// written during this run are not part of it.
        /// </summary>
        private readonly StorageUnitMachineLearningService _machineLearningService;
        private readonly int _requestId;
        private readonly DateTime _expirationTime;
        private readonly StorageAnomalySettings _settings;
        private readonly StorageAnomalyDAL _storageAnomalyDAL;

        private readonly IEnumerable<string> _anomalyTypes = new List<string>
            { "Anomaly_jobduration", "Anomaly_bytecount" };

        /// <summary>
        /// Training is skipped when a unit has fewer than this many size records after gap filling.
        /// </summary>
        private const int RequiredDataPoints = 3;

        /// <summary>
        /// Settings are built first because the model service, its model list and the DAL timeout
        /// are all read from them.
        /// </summary>
        public StorageAnomalyService(int requestId)
        {
            _requestId = requestId;
            _settings = new StorageAnomalySettings();
            _machineLearningService =
                new StorageUnitMachineLearningService(_settings.ModelName, _settings.GetModels(_settings.ServiceId));
            _expirationTime = DateTime.UtcNow.AddDays(_settings.IntervalDaysToRetryTraining);
            _storageAnomalyDAL = new StorageAnomalyDAL(_settings.SqlTimeOut);
        }

        /// <summary>
        /// Returns whether the measured interval is within 10% of the model's stored interval. For
        /// example, a 24h model allows 8640 seconds (2.4h) of difference: 26h passes with a 2h
        /// difference, while 27h fails with 3h.
        /// </summary>
        private static bool IsNewModeWithinAllowedDeviation(AIStorageUnitModel aiModel, TimeSpan interval)
        {
            // A zero on either side leaves nothing to compare, as with a placeholder from GetModel
            // that has no stored interval, so the interval is accepted.
            if (aiModel.IntervalInHours == 0 || interval.TotalHours == 0)
                return true;
            TimeSpan aiModelMode = TimeSpan.FromHours(aiModel.IntervalInHours);
            double differenceSeconds = Math.Abs((aiModelMode - interval).TotalSeconds);
            double allowedSeconds = aiModelMode.TotalSeconds * 0.10;

            return differenceSeconds <= allowedSeconds;
        }

        /// <summary>
        /// The inner try logs failures in lookup or training together with the unit path. The outer
        /// try catches failures while saving and also writes an activity log entry with code
        /// "AI09". Nothing is returned; the only result is a saved model row.
        /// </summary>
        private async Task TrainStorageUnitModel(AIStorageUnit AIStorageUnit, List<AIStorageAnomalyDto> storageUnitSizes, TimeSpan interval)
        {
            try
            {
                // A null list or one with too few records returns silently, without any log.
                if (storageUnitSizes == null || storageUnitSizes.Count < RequiredDataPoints)
                {
                    return;
                }

                var trainedModels = new List<StorageUnitModelEntity>();

                try
                {
                    // Returns the stored model for this path and model name, or an unsaved
                    // placeholder with ModelId 0.
                    var aiModel = _machineLearningService.GetModel(AIStorageUnit.Path, _settings.ModelName,
                        AIStorageUnit.ServerId);

                    // If the new mode is too different from the current one, do not train the model
                    if (!IsNewModeWithinAllowedDeviation(aiModel, interval))
                    {
                        return;
                    }

                    // The SizeDate of the last list entry is passed as the latest date included in
                    // this training set.
                    var model = new StorageUnitMachineLearningModel(_settings.ModelName, aiModel, _settings.IntervalDaysToTryABetterActiveModel,
                        _settings.MinimumStorageUnitSizesToGenerateModel,
                        AIStorageUnit.ServerId, AIStorageUnit.Capacity, interval, storageUnitSizes.Last().SizeDate);

                    // Whether training happens is decided by the model object from its stored
                    // state and the given thresholds.
                    if (model.AllowToBeTrained())
                    {
                        var modelGenerator = new StorageAnomalyModel(model, _settings);
                        var trainedModel = await modelGenerator.Train(storageUnitSizes, null);

                        if (trainedModel != null)
                        {
                            trainedModels.Add(trainedModel);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.Log.Error(
                        "StorageAnomalyService.TrainStorageUnitModel> TrainTargets> Error on training the StorageUnit " +
                        AIStorageUnit.Path, ex);
                }

                // At most one model is collected here, and the list is written only when training
                // produced a model.
                if (trainedModels?.Count > 0)
                {
                    // The models are converted to a DataTable so the DAL can create or update them
                    // in one call.
                    var dataTable = Utilities.ToDataTable(trainedModels);
                    StorageUnitModelDAL.Instance.CreateOrUpdateModels(dataTable);
                }
            }
            catch (Exception ex)
            {
                DAL.ActivityLog.AddActivityLog("<StorageAnomalyService.TrainStorageUnitModel> Error, see logs for details",
                    _requestId, DAL.ActivityLog.LevelCode.ERROR, "AI09");
                Common.Log.Error("<StorageAnomalyService.TrainStorageUnitModel> Error", ex);
            }
        }

        /// <summary>
        /// FindAll returns a new list that keeps only records with no PredictionId, so rows that
        /// were already predicted are not scored again.
        /// </summary>
        private List<AIStorageAnomalyDto> RemovePredictedRecords(List<AIStorageAnomalyDto> data)
        {
            return data.FindAll(x => !x.PredictionId.HasValue);
        }

        /// <summary>
        /// The method itself does not throw: errors are logged, and a single warning is written at
        /// the end if any unit failed.
        /// </summary>
        public async Task RunTrainingModelsAsync()
        {
            DAL.ActivityLog.AddActivityLog($"Getting storage units ...", _requestId, DAL.ActivityLog.LevelCode.EVENT, "");
            Common.Log.Info("Getting Storage Units ...");

            // Only units active within the number of days in ActiveStorageUnitDaysBackup are
            // returned.
            var storageUnits = _storageAnomalyDAL.GetStorageUnits(_settings.ActiveStorageUnitDaysBackup);

            DAL.ActivityLog.AddActivityLog($"Processing {storageUnits?.Count ?? 0} Storage Units ...", _requestId, DAL.ActivityLog.LevelCode.EVENT, "");
            Common.Log.Info($"Processing {storageUnits?.Count ?? 0} Storage Units ...");

            // Set by any failing task or by the outer catch, and read once after all tasks finish.
            bool gotError = false;
            // The using block closes only after WhenAll is awaited, so no task is still waiting on
            // or releasing the semaphore when it is disposed.
            using (var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks))
            {
                try
                {   
                    var tasks = new List<Task>();

                    // Process each storage unit asynchronously and in parallel. Number of tasks is controlled by the semaphore
                    foreach (var storageUnit in storageUnits)
                    {
                        // A task is started for every unit at once, but each waits on the
                        // semaphore before doing any work, so at most MaxConcurrentTasks bodies
                        // run at the same time.
                        tasks.Add(Task.Run(async () =>
                        {
                            await semaphore.WaitAsync();
                            try
                            {
                                var storageUnitSizes = _storageAnomalyDAL.GetStorageSizesToUpdateModel(_settings.ServiceId, storageUnit.Path, storageUnit.ServerId)?
                                                                        .Select(dto => dto ?? new AIStorageAnomalyDto
                                                                        {
                                                                            Path = dto.Path,
                                                                            Size = dto.Size,
                                                                            SizeDate = dto.SizeDate
                                                                        })
                                                                        .ToList();
                                
                                // When no stable interval is found, the unit is skipped with only
                                // a console message and nothing goes to the log.
                                if (_settings.TryGetMostCommonInterval(storageUnitSizes, out TimeSpan mode))
                                {
                                    // Both helpers update the list through ref. Gaps are filled
                                    // using the measured interval before incremental sizes are
                                    // computed over the completed series.
                                    _settings.FillMissingStorageUnitSizes(ref storageUnitSizes, mode);
                                    _settings.CalculateIncrementalSize(ref storageUnitSizes);

                                    // Train model for the storage unit
                                    await TrainStorageUnitModel(storageUnit, storageUnitSizes, mode);
                                }
                                else
                                {
                                    Console.WriteLine($"StorageAnomalyService.RunTrainingModelsAsync > Not enough data or no stable interval for StorageUnit {storageUnit.Path}");
                                }
                            }
                            catch (Exception ex)
                            {
                                // An error in one unit is logged and flagged but does not cancel
                                // the other tasks.
                                Common.Log.Error(
                                        "--------------- StorageAnomalyService.TrainingClientModel > ERROR > ", ex);
                                gotError = true;
                            }
                            finally
                            {
                                // Releasing in finally frees the slot even when the unit fails, so
                                // waiting tasks are not blocked.
                                semaphore.Release();
                            }
                        })); 
                    }

                    // Wait for all tasks to complete before continuing
                    await Task.WhenAll(tasks);
                }
                catch (Exception ex)
                {
                    Common.Log.Error(
                            "--------------- StorageAnomalyService.Training > ERROR > ", ex);
                    gotError = true;
                }
            }

            if (gotError)
            {
                DAL.ActivityLog.AddActivityLog("Error getting jobs for some clients. Review the logs for more details.",
                    _requestId, DAL.ActivityLog.LevelCode.WARNING, "");
            }
        }

        /// <summary>
        /// Scores new size records for every active model with the same bounded parallelism as
        /// training. Failures in a single unit become activity log warnings and do not stop the
        /// run.
        /// </summary>
        public async Task RunPredictionsAsync()
        {
            try
            {
                // Active models come from settings, not from the list held by
                // _machineLearningService, which is still used for the per-unit GetModel call.
                var storageUnitModels = _settings.GetActiveModels(_settings.ServiceId);
                using (var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks))
                {
                    var tasks = new List<Task>();
                    foreach (var storageUnitModel in storageUnitModels)
                    {
                        tasks.Add(Task.Run(async () =>
                        {
                            await semaphore.WaitAsync();
                            try
                            {
                                string path = storageUnitModel.StorageUnitPath;
                                List<AIStorageAnomalyDto> storageUnitSizesToUpdate = _storageAnomalyDAL.GetStorageSizesToUpdateModel(_settings.ServiceId, path, storageUnitModel.ServerId)?.ToList();
                                // Records are sorted by date before the interval is measured and
                                // gaps are filled.
                                storageUnitSizesToUpdate = storageUnitSizesToUpdate.OrderBy(s => s.SizeDate).ToList();

                                // Calculate interval
                                if (!_settings.TryGetMostCommonInterval(storageUnitSizesToUpdate, out TimeSpan mode))
                                {
                                }

                                // Get model info
                                var aiModel = _machineLearningService.GetModel(path, _settings.ModelName, storageUnitModel.ServerId);
                                // The model's stored interval, not the one measured here, drives
                                // gap filling and the model object; the measured interval is used
                                // only for the deviation check.
                                TimeSpan aiModelMode = TimeSpan.FromHours(aiModel.IntervalInHours);

                                // If the interval is too different from the model one, do not predict
                                if (!IsNewModeWithinAllowedDeviation(aiModel, mode)) {
                                    // This return ends only this unit's task, and the finally
                                    // block still releases the semaphore.
                                    return;
                                }

                                // Fills in any missing sizes and calculates incremental size.
                                _settings.FillMissingStorageUnitSizes(ref storageUnitSizesToUpdate, aiModelMode);
                                _settings.CalculateIncrementalSize(ref storageUnitSizesToUpdate);

                                // The last date the model was trained on is passed here, unlike
                                // training, which passes the newest record date.
                                var model = new StorageUnitMachineLearningModel(_settings.ModelName, aiModel,
                                    _settings.IntervalDaysToTryABetterActiveModel, _settings.MinimumStorageUnitSizesToGenerateModel,
                                    aiModel.ServerId, aiModel.Capacity, aiModelMode, aiModel.LastTrainedStorageUnitSizeDate);

                                // Do not predict for already predicted records
                                storageUnitSizesToUpdate = RemovePredictedRecords(storageUnitSizesToUpdate);

                                // Prediction runs only when the model object reports the model as
                                // present both in memory and on disk; otherwise a console message
                                // is written.
                                if (model.ModelExistsInMemoryAndInDisk())
                                {
                                    var modelGenerator = new StorageAnomalyModel(model, _settings);
                                    List<StorageAnomalyPredictionOutput> outputs = new List<StorageAnomalyPredictionOutput>();
                                    // Each record becomes one input. Value is the incremental size
                                    // in MB, WeekOfYear uses weeks that start on Monday with the
                                    // first four-day week counted as week one, and IsWeekend is 1
                                    // for Saturday or Sunday and 0 otherwise.
                                    outputs = modelGenerator.Predict(storageUnitSizesToUpdate?.Select(s => new StorageAnomalyPredictionInput
                                    {
                                        date = s.SizeDate,
                                        path = s.Path,
                                        Value = s.IncrementalSizeInMB,
                                        HourOfDay = s.SizeDate.Hour,
                                        DayOfWeek = (int)s.SizeDate.DayOfWeek,
                                        DayOfMonth = s.SizeDate.Day,
                                        WeekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(s.SizeDate, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                                        MonthOfYear = s.SizeDate.Month,
                                        IsWeekend = s.SizeDate.DayOfWeek == DayOfWeek.Saturday || s.SizeDate.DayOfWeek == DayOfWeek.Sunday ? 1 : 0,
                                        DayOfYear = s.SizeDate.DayOfYear,
                                        AutoGeneratedRecord = s.AutoGeneratedRecord
                                    }).ToList());

                                    if (outputs != null && outputs?.Count() > 0)
                                    {
                                        // Confidence is the probability scaled to a percentage, so
                                        // a probability of 0.87 is stored as 87.
                                        List<StorageAnomalyPredicted> anomalies = outputs.Select(o => new StorageAnomalyPredicted
                                        {
                                            Path = o.path,
                                            Date = o.date,
                                            confidence = o.Probability * 100,
                                            SizeInMb = o.size_in_mb,
                                            AutoGeneratedRecord = o.AutoGeneratedRecord,
                                            PredictedLabel = o.PredictedLabel,
                                            Probability = o.Probability,
                                            Score = o.Score
                                        }).ToList();

                                        if (anomalies.Count() > 0)
                                        {
                                            // Predictions are saved under the model's server id.
                                            _storageAnomalyDAL.SavePredictions(storageUnitModel.ServerId, anomalies);
                                        }
                                    }
                                }
                                else
                                {
                                    Console.WriteLine($"StorageAnomalyService.RunPredictionsAsync > Model does not exist for {path}");
                                }
                            }
                            catch (Exception ex)
                            {
                                // The error message includes the unit path, and the activity log
                                // gets a warning rather than an error, so other units continue.
                                string msgLog = "StorageAnomalyService>RunPredictions> Error on predicting SizeForecast for the " + storageUnitModel.StorageUnitPath;
                                Common.Log.Error(msgLog + " - " + ex.Message, ex);
                                DAL.ActivityLog.AddActivityLog(msgLog, _requestId, DAL.ActivityLog.LevelCode.WARNING, "");
                            }
                            finally
                            {
                                semaphore.Release();
                            }
                        }));
                    }
                    // Wait for all tasks to complete before continuing
                    await Task.WhenAll(tasks);
                }
            }
            catch (Exception ex)
            {
                // This catch handles failures outside the per-unit tasks, such as loading the
                // active models or awaiting WhenAll.
                Common.Log.Error("StorageAnomalyService>RunPredictions> Error", ex);
                DAL.ActivityLog.AddActivityLog("StorageAnomalyService>RunPredictions> Finished with Errors. See logs for details.", _requestId, DAL.ActivityLog.LevelCode.ERROR, "");
            }
            // Logged whether or not errors occurred.
            Common.Log.Info("<StorageAnomalyService.RunPredictions> Finished...");
        }
    }
}
