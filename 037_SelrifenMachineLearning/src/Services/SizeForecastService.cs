/*
 * Trains and runs size forecast models, one per storage unit, and stores the forecasts.
 * RunTrainingModelsAsync reads the size history of each storage unit from SizeForecastDAL and
 * finds its most common reading interval. It cuts the history at the latest sharp fall, fills the
 * gaps, and trains a model when the interval stays within 10% of the stored model's interval.
 * RunPredictionsAsync takes each active model and cleans and fills its newer readings in the same
 * way. It then predicts sizes dated one model interval apart, works out how many steps remain
 * until capacity is reached, and saves the result. Both runs start one task per unit, allow at
 * most MaxConcurrentTasks of them at a time, and log a failing unit without stopping the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.MachineLearning.DataAccess;
using Selrifen.MachineLearning.DTO;
using Selrifen.MachineLearning.Models;
using Selrifen.MachineLearning.Settings;
using Common;
using DAL;

namespace Selrifen.MachineLearning.Services
{
    public class SizeForecastService : IAIService
    {

        #region Atributes
        /// <summary>
        /// Minimum number of readings, counted after noise removal and gap filling, needed before a
        /// unit is trained.
        /// </summary>
        private const int RequiredDataPoints = 3;
        private readonly StorageUnitMachineLearningService _machineLearningService;
        /// <summary>
        /// Passed to every ActivityLog entry so the log lines can be matched to the request that
        /// started the run.
        /// </summary>
        private readonly int _requestId;
        private readonly DateTime _expirationTime;
        private readonly SizeForecastSettings _settings;
        private readonly SizeForecastDAL _sizeForecastDal;
        #endregion

        #region Constructor
        /// <summary>
        /// Settings are created first because the model name, service id and SQL timeout used by
        /// the other fields all come from them.
        /// </summary>
        public SizeForecastService(int requestId)
        {
            _requestId = requestId;
            _settings = new SizeForecastSettings();
            // Loaded once with the stored models for ServiceId; GetModel later looks up each
            // unit's record by path, model name and server.
            _machineLearningService = new StorageUnitMachineLearningService(_settings.ModelName, _settings.GetModels(_settings.ServiceId));
            _expirationTime = DateTime.UtcNow.AddDays(_settings.IntervalDaysToRetryTraining);
            _sizeForecastDal = new SizeForecastDAL(_settings.SqlTimeOut);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Each storage unit is handled in its own task, and each task runs: fetch sizes, find
        /// interval, remove noise, fill gaps, train. A failure in one unit is logged, marks
        /// gotError, and leaves the other units running.
        /// </summary>
        public async Task RunTrainingModelsAsync()
        {
            ActivityLog.AddActivityLog("Getting Storage Units ...", _requestId);
            Log.Info($"Getting Storage Units ...");

            var storageUnits = _sizeForecastDal.GetStorageUnits(_settings.ActiveStorageUnitDaysBackup);

            ActivityLog.AddActivityLog($"Processing {storageUnits?.Count ?? 0} Storage Units ...", _requestId);
            Log.Info($"Processing {storageUnits?.Count ?? 0} Storage Units ...");

            // Shared by all tasks and also passed by ref into the DAL read; it is checked once,
            // after every task has finished.
            var gotError = false;
            // Caps how many units are processed at once; all tasks are created at once and wait
            // here, and the using disposes it only after WhenAll has completed.
            using var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks);

            try
            {
                var tasks = new List<Task>();

                foreach (var storageUnit in storageUnits)
                {
                    tasks.Add(Task.Run(async () =>
                                {
                                    // Acquired before the try so that the Release in finally is
                                    // only reached by a task that holds a slot.
                                    await semaphore.WaitAsync();
                                    try
                                    {
                                        var storageUnitSizes = _sizeForecastDal.GetStorageUnitSizesByStorageUnit(_settings.ServiceId, storageUnit.Path, storageUnit.ServerId, ref gotError);

                                        // A false result means too little data or no stable
                                        // interval, and the unit is skipped; mode is the spacing
                                        // used to fill gaps and later stored as the model's
                                        // interval.
                                        bool canFill = _settings.TryGetMostCommonInterval(storageUnitSizes, out TimeSpan mode);

                                        if (canFill)
                                        {
                                            // Runs before filling so that gaps are only filled
                                            // across the readings that survive the cut.
                                            RemoveNoises(ref storageUnitSizes);

                                            _settings.FillMissingStorageUnitSizes(ref storageUnitSizes, mode);

                                            await TrainStorageUnitModel(storageUnit, storageUnitSizes, mode);
                                        }
                                        else 
                                        {
                                            Console.WriteLine($"SizeForecastService.RunTrainingModelsAsync > Not enough data or no stable interval for StorageUnit " + storageUnit.Path);
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Error("--------------- SizeForecastService.RunTrainingModelsAsync > ERROR > ", ex);
                                        gotError = true;
                                    }
                                    finally
                                    {
                                        semaphore.Release();
                                    }
                                }));
                }//Foreach Instance

                // Exceptions from single units are caught inside their tasks, so this await mainly
                // surfaces failures outside that per-unit try.
                await Task.WhenAll(tasks);
            }
            catch (Exception ex)
            {
                Log.Error("--------------- SizeForecastService.RunTrainingModelsAsync > ERROR > ", ex);
                gotError = true;
            }

            // A single warning covers the whole run; the details for each unit are only in Log.
            if (gotError)
            {
                ActivityLog.AddActivityLog("Error getting jobs for some clients. Review the logs for more details.", _requestId, ActivityLog.LevelCode.WARN);
            }

        }

        /// <summary>
        /// Each active model gets its newest readings and, when they are recent enough, a set of
        /// forecasts saved through SavePredictions. Errors for one unit are written to both logs,
        /// and the other units keep running.
        /// </summary>
        public async Task RunPredictionsAsync()
        {
            try
            {

                IEnumerable<AIStorageUnitModel> storageUnitModels = _settings.GetActiveModels(_settings.ServiceId);

                using var semaphore = new SemaphoreSlim(_settings.MaxConcurrentTasks);
                var tasks = new List<Task>();
                foreach (var storageUnitModel in storageUnitModels)
                {
                    tasks.Add(Task.Run(async () =>
                    {
                        await semaphore.WaitAsync();
                        try
                        {
                            var path = storageUnitModel.StorageUnitPath;
                            var storageUnitSizesToUpdate = _sizeForecastDal.GetStorageSizesToUpdateModel(_settings.ServiceId, path, storageUnitModel.ServerId);
                            // Sorted from oldest to newest so that Last() below is the newest
                            // reading.
                            storageUnitSizesToUpdate = storageUnitSizesToUpdate.OrderBy(s => s.SizeDate).ToList();

                            // Here mode only feeds the deviation check; a zero mode always passes
                            // that check.
                            bool canFill = _settings.TryGetMostCommonInterval(storageUnitSizesToUpdate, out TimeSpan mode);

                            AIStorageUnitModel aiModel = _machineLearningService.GetModel(path, _settings.ModelName, storageUnitModel.ServerId);
                            // The stored model interval, not the freshly measured mode, drives gap
                            // filling and the dates of the predictions.
                            TimeSpan aiModelMode = TimeSpan.FromHours(aiModel.IntervalInHours);

                            // Example: a model interval of 24h allows 2.4h of drift, so a measured
                            // mode of 26h passes and 27h fails, and a failing unit is skipped
                            // without a log entry.
                            if (IsNewModeWithinAllowedDeviation(aiModel, interval: mode))
                            {
                                // With no new readings, the last date the model was trained on
                                // serves as the newest date.
                                var lastStorageUnitSizeDate = aiModel.LastTrainedStorageUnitSizeDate;

                                if (storageUnitSizesToUpdate.Any())
                                    lastStorageUnitSizeDate = storageUnitSizesToUpdate.Last().SizeDate;

                                // Predicts only when the newest reading is no older than one model
                                // interval; with 24h, a reading 30h old is skipped.
                                if(lastStorageUnitSizeDate.Add(aiModelMode) >= DateTime.UtcNow)
                                {
                                    RemoveNoises(ref storageUnitSizesToUpdate);

                                    _settings.FillMissingStorageUnitSizes(ref storageUnitSizesToUpdate, aiModelMode);

                                    var model = new StorageUnitMachineLearningModel(_settings.ModelName, aiModel
                                                                , _settings.IntervalDaysToTryABetterActiveModel, _settings.MinimumStorageUnitSizesToGenerateModel
                                                                , aiModel.ServerId, aiModel.Capacity, aiModelMode
                                                                , aiModel.LastTrainedStorageUnitSizeDate);

                                    // Units whose model is not in memory and on disk get no
                                    // predictions, only a console line.
                                    if (model.ModelExistsInMemoryAndInDisk())
                                    {
                                        SizeForecastModel modelGenerator = new SizeForecastModel(model, _settings);

                                        var outputs = modelGenerator.Predict(storageUnitSizesToUpdate);

                                        if (outputs != null)
                                        {

                                            var sizeForecastPredictions = new List<Entities.MachineLearning.SizeForecastPredicted>();

                                            if (outputs.ForecastedSizes != null)
                                            {
                                                // Each forecast is dated one model interval after
                                                // the one before, starting from the newest reading;
                                                // with 24h and three outputs the dates are +24h,
                                                // +48h and +72h.
                                                for (int i = 0; i < outputs.ForecastedSizes.Length; i++)
                                                {
                                                    var predictedSize = outputs.ForecastedSizes[i];
                                                    lastStorageUnitSizeDate = lastStorageUnitSizeDate.Add(aiModelMode);
                                                    sizeForecastPredictions.Add(new Entities.MachineLearning.SizeForecastPredicted()
                                                    {
                                                        Path = path,
                                                        Size = predictedSize,
                                                        SizeDate = lastStorageUnitSizeDate
                                                    });
                                                }
                                            }
                                            // With no new readings, the first forecast stands in
                                            // for the last mined size.
                                            float lastMinedSize = storageUnitSizesToUpdate.LastOrDefault()?.Size ?? sizeForecastPredictions.First().Size;

                                            int expectedCapacityReachedInDays = CalculateExpectedCapacityReachedInDays(aiModel.Capacity, lastMinedSize, sizeForecastPredictions);

                                            // Predictions, the capacity estimate and the model id
                                            // are saved together in one call.
                                            _sizeForecastDal.SavePredictions(sizeForecastPredictions, aiModel.ServerId, aiModel.ModelType, expectedCapacityReachedInDays, aiModel.ModelId);
                                        }
                                    }
                                    else
                                    {
                                        Console.WriteLine($"SizeForecastService.RunPredictionsAsync > Model does not exist for " + path);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            string msgLog = $"SizeForecastService>RunPredictions> Error on predicting SizeForecast for the {storageUnitModel.StorageUnitPath}";
                            Log.Error(msgLog + " - " + ex.Message, ex);
                            ActivityLog.AddActivityLog(msgLog, _requestId, ActivityLog.LevelCode.WARN);
                        }
                        finally
                        {
                            semaphore.Release();
                        }
                    }));
                }// foreach (var storageUnitModel)

                await Task.WhenAll(tasks);
            }
            catch (Exception ex)
            {
                Log.Error("SizeForecastService>RunPredictions> Error", ex);
                ActivityLog.AddActivityLog("SizeForecastService>RunPredictions> Finished with Errors. See logs for details.", _requestId, ActivityLog.LevelCode.ERR);
            }

            Log.Info($"<SizeForecastService.RunPredictions> Finished...");
        }
        #endregion

        /// <summary>
        /// Walks the readings from newest to oldest and looks for the first one that is below 30%
        /// of the older reading next to it. Example: readings oldest to newest of 100, 110, 20 and
        /// 25 MB are ordered 25, 20, 110, 100. At index 0, 25 is not below 30% of 20, which is 6.
        /// At index 1, 20 is below 30% of 110, which is 33, so 20, 110 and 100 are removed and only
        /// 25 is kept. Lists with fewer than two items are left as they are.
        /// </summary>
        private void RemoveNoises(ref List<AIStorageUnitSizeDto> storageUnitSizes)
        {
            if (storageUnitSizes == null || storageUnitSizes.Count < 2) return;

            var ordered = storageUnitSizes.OrderByDescending(s => s.SizeDate).ToList();

            for (int i = 0; i < ordered.Count - 1; i++)
            {
                // Dividing both sizes by the same factor does not change the comparison, so the MB
                // conversion only affects the logged values.
                float currentMB = ordered[i].Size / 1024f / 1024f;
                float previousMB = ordered[i + 1].Size / 1024f / 1024f;
                float threshold = previousMB * 0.3f;

                Console.WriteLine($"  Index {i}: Current={currentMB:F2}, Previous={previousMB:F2}, Threshold={threshold:F2}");

                if (currentMB < threshold)
                {
                    Console.WriteLine($"RemoveNoises: drop at index {i}! Removing index {i} onwards ({ordered.Count - i} items)");

                    // The fall and every older reading are dropped, so only the readings after the
                    // last fall (the first one counting from the newest end) are kept. Matching is
                    // done by SizeDate, so any other reading that shares one of those dates is
                    // removed as well.
                    var datesToRemove = ordered.Skip(i).Select(x => x.SizeDate).ToList();

                    storageUnitSizes.RemoveAll(s => datesToRemove.Contains(s.SizeDate));
                    return;
                }
            }
        }

        /// <summary>
        /// Takes the forecast growth per entry as (last − first) / count, rounded to a long. It
        /// then adds that step to lastSize until Capacity is reached and counts the steps. Example:
        /// a first forecast of 1000, a last of 1400 and 5 entries give a step of 80. Starting from
        /// 1500 with a capacity of 2000, it takes 7 steps to reach 2060. The list must not be
        /// empty, because First() throws on an empty list.
        /// </summary>
        private int CalculateExpectedCapacityReachedInDays(long Capacity, float lastSize, List<Entities.MachineLearning.SizeForecastPredicted> sizeForecastPredictions)
        {
            var firstSizeForecastPredicted = sizeForecastPredictions.First();
            var lastSizeForecastPredicted = sizeForecastPredictions.Last();
            var totalForecast = lastSizeForecastPredicted.Size - firstSizeForecastPredicted.Size;

            var totalForecastForEachPeriodToDaily = Convert.ToInt64(totalForecast / sizeForecastPredictions.Count);

            // If lastSize already meets Capacity and growth is positive, the loop never runs and
            // the result is 0.
            var lastSizeLong = Convert.ToInt64(lastSize);

            int expectedCapacityReachedInDays = 0;
            // The loop only runs for a positive step; with a step of zero or less it would never
            // reach Capacity.
            if (totalForecastForEachPeriodToDaily > 0)
            {
                while (lastSizeLong < Capacity)
                {
                    lastSizeLong += totalForecastForEachPeriodToDaily;
                    expectedCapacityReachedInDays++;
                }
            }
            else
            {
                // If the capacity will not be reached, we return -1 to indicate that
                expectedCapacityReachedInDays = -1;
            }
            return expectedCapacityReachedInDays;
        }

        /// <summary>
        /// Accepts the new interval when either side is zero; otherwise the difference must be at
        /// most 10% of the stored model interval, measured in seconds.
        /// </summary>
        private static bool IsNewModeWithinAllowedDeviation(AIStorageUnitModel aiModel, TimeSpan interval)
        {
            if (aiModel.IntervalInHours == 0 || interval.TotalHours == 0)
                return true;

            var modelInterval = TimeSpan.FromHours(aiModel.IntervalInHours);
            var difference = Math.Abs((modelInterval - interval).TotalSeconds);
            var allowedDeviation = modelInterval.TotalSeconds * 0.1; // 10% margin

            return difference <= allowedDeviation;
        }

        /// <summary>
        /// Trains one unit when it has at least RequiredDataPoints readings, the interval is within
        /// the allowed deviation of the stored model, and the model allows training. A trained
        /// entity is written through StorageUnitModelDAL as a DataTable. Errors while training are
        /// logged without saving, and any other error also adds an ActivityLog entry with code
        /// AI09.
        /// </summary>
        private async Task TrainStorageUnitModel(AIStorageUnit AIStorageUnit, List<AIStorageUnitSizeDto> storageUnitSizes, TimeSpan interval)
        {
            try
            {
                if (storageUnitSizes != null && storageUnitSizes.Count >= RequiredDataPoints)
                {
                    List<Entities.MachineLearning.StorageUnitModelEntity> trainedModels = new();
                    try
                    {
                        var aiModel = _machineLearningService.GetModel(AIStorageUnit.Path, _settings.ModelName, AIStorageUnit.ServerId);

                        if (IsNewModeWithinAllowedDeviation(aiModel, interval))
                        {
                            var model = new StorageUnitMachineLearningModel(_settings.ModelName, aiModel
                                                        , _settings.IntervalDaysToTryABetterActiveModel, _settings.MinimumStorageUnitSizesToGenerateModel
                                                        , AIStorageUnit.ServerId, AIStorageUnit.Capacity, interval
                                                        , storageUnitSizes.Last().SizeDate);

                            if (model.AllowToBeTrained())
                            {
                                SizeForecastModel modelGenerator = new SizeForecastModel(model, _settings);

                                Entities.MachineLearning.StorageUnitModelEntity storageUnitModelEntity = await modelGenerator.Train(storageUnitSizes);

                                if (storageUnitModelEntity != null)
                                {
                                    trainedModels.Add(storageUnitModelEntity);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error($"SizeForecastService.TrainStorageUnitModel> TrainTargets> Error on training the StorageUnit {AIStorageUnit.Path}", ex);
                    }

                    // The list holds at most one entity here, so there is at most one save per
                    // unit, and none when training failed or was not allowed.
                    if (trainedModels?.Count > 0)
                    {
                        DAL.MachineLearning.StorageUnitModelDAL.Instance.CreateOrUpdateModels(trainedModels.ToDataTable());
                    }
                }
            }
            catch (Exception ex)
            {
                ActivityLog.AddActivityLog($"<SizeForecastService.TrainStorageUnitModel> Error, see logs for details", _requestId, ActivityLog.LevelCode.ERR, "AI09");
                Log.Error($"<SizeForecastService.TrainStorageUnitModel> Error", ex);
            }
        }
}//class
}//namespace
