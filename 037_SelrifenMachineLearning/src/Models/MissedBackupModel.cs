/*
 * Trains and applies a binary classifier that predicts whether a backup happens on a day from
 * calendar features alone. Successful jobs become positive examples, and missed days and user
 * feedback become negative ones. GetDatasets shuffles these and splits them 80/20. Train fits an
 * SDCA logistic-regression pipeline, evaluates it, and passes the model and metrics to the
 * injected MachineLearningModel. Predict later loads the model file named by that same object and
 * scores each requested day. The MLContext is static and seeded, so every instance shares it.
 */
using Selrifen.MachineLearning.DTO;
using Selrifen.MachineLearning.Settings;
using Common;
using Entities.MachineLearning;
using Microsoft.ML;
using Microsoft.ML.Calibrators;
using Microsoft.ML.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using static Microsoft.ML.DataOperationsCatalog;

namespace Selrifen.MachineLearning.Models
{
    public class MissedBackupModel
    {
        /// <summary>
        /// Seed 42 makes ML.NET's internal randomness repeat between runs. The train/test shuffle
        /// in GetDatasets uses its own unseeded Random, so the split still varies.
        /// </summary>
        private static readonly MLContext _mlContext = new MLContext(seed: 42);

        /// <summary>
        /// Provides the model file path, status, stored datasets and the calls that build the
        /// returned ModelEntity, so Train and Predict both go through it.
        /// </summary>
        private readonly MachineLearningModel _model;
        private readonly MissedBackupSettings _settings;

        public MissedBackupModel(MachineLearningModel model, MissedBackupSettings settings)
        {
            _model = model;
            _settings = settings;
        }
        #region Predict
        /// <summary>
        /// Maps each successful job to a positive example weighted by SuccessJobsWeight. DayOfWeek
        /// is the enum number, Sunday 0 to Saturday 6, and IsWeekend is 1 only for Saturday and
        /// Sunday. WeekOfYear uses the first-four-day-week rule with weeks starting Monday, so
        /// early January days can get week 52 or 53. The Select is deferred and runs when the
        /// caller calls ToList.
        /// </summary>
        private async Task<IEnumerable<MissedBackupDataPoint>> GetBackupJobsDataPoints(List<MissedBackupJob> backupJobs)
        {
          
            // The DateTimeOffset cast applies the machine's local offset unless the DateTime is of
            // UTC kind, and the result is stored as Unix seconds.
            var data =  backupJobs.Select(job => new MissedBackupDataPoint
            {
                BackupDay = ((DateTimeOffset)(DateTime)job.BackupDay).ToUnixTimeSeconds() ,
                DayOfWeek = (int)job.BackupDay.DayOfWeek,
                DayOfMonth = job.BackupDay.Day,
                WeekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(job.BackupDay, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                MonthOfYear = job.BackupDay.Month,
                IsWeekend = (job.BackupDay.DayOfWeek == DayOfWeek.Saturday || job.BackupDay.DayOfWeek == DayOfWeek.Sunday) ? 1 : 0,
                DayOfYear = job.BackupDay.DayOfYear,
                BackupHappened = true,
                Level = job.LevelId,
                Weight = _settings.SuccessJobsWeight
            });

            return await Task.FromResult(data);
        }
        /// <summary>
        /// Builds negative examples from missed target days, taking the same calendar features from
        /// MissedDate.
        /// </summary>
        private async Task<IEnumerable<MissedBackupDataPoint>> GetMissedTargetsDaysDataPoints(List<MissedTargetDay> missedTargetDtos)
        {

            var data = missedTargetDtos.Select(job => new MissedBackupDataPoint
            {
                BackupDay = ((DateTimeOffset)job.MissedDate).ToUnixTimeSeconds(),
                DayOfWeek = (int)job.MissedDate.DayOfWeek,
                DayOfMonth = job.MissedDate.Day,
                WeekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(job.MissedDate, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                MonthOfYear = job.MissedDate.Month,
                IsWeekend = (job.MissedDate.DayOfWeek == DayOfWeek.Saturday || job.MissedDate.DayOfWeek == DayOfWeek.Sunday) ? 1 : 0,
                DayOfYear = job.MissedDate.DayOfYear,
                BackupHappened = false,
                Level = job.LevelId,
                Weight = _settings.SuccessJobsWeight
            });

            return await Task.FromResult(data);
        }
        /// <summary>
        /// Uses the same mapping as the missed-day method, but weights each item with
        /// UserFeedbackWeight, so the settings control how much feedback counts in the weighted
        /// training loss.
        /// </summary>
        private async Task<IEnumerable<MissedBackupDataPoint>> GetMissedUserFeedbackDataPoints(List<MissedTargetDay> userFeedback)
        {

            var data = userFeedback.Select(job => new MissedBackupDataPoint
            {
                BackupDay = ((DateTimeOffset)job.MissedDate).ToUnixTimeSeconds(),
                DayOfWeek = (int)job.MissedDate.DayOfWeek,
                DayOfMonth = job.MissedDate.Day,
                WeekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(job.MissedDate, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                MonthOfYear = job.MissedDate.Month,
                IsWeekend = (job.MissedDate.DayOfWeek == DayOfWeek.Saturday || job.MissedDate.DayOfWeek == DayOfWeek.Sunday) ? 1 : 0,
                DayOfYear = job.MissedDate.DayOfYear,
                BackupHappened = false,
                Level = job.LevelId,
                Weight = _settings.UserFeedbackWeight
            });

            return await Task.FromResult(data);
        }
        /// <summary>
        /// Fills the caller's trainData and testData lists and reports whether training should go
        /// ahead. When it returns false, nothing has been added and both lists stay empty.
        /// </summary>
        private async Task<bool> GetDatasets(List<MissedBackupJob> backupJobs, List<MissedTargetDay> missedTargetDtos, List<MissedTargetDay> userFeedback, List<MissedBackupDataPoint> trainData, List<MissedBackupDataPoint> testData)
        {
         
            var backupJobsDataPoints = (await GetBackupJobsDataPoints(backupJobs)).ToList();
            var missedJobsDataPoints = (await GetMissedTargetsDaysDataPoints(missedTargetDtos)).ToList();
            var userFeedbackDataPoints = (await GetMissedUserFeedbackDataPoints(userFeedback)).ToList();

            var sizeTrainData = backupJobsDataPoints?.Count() ?? 0;
            var sizeMissedData = missedJobsDataPoints?.Count() ?? 0;

            //80% training and 20% testing
            var trainSuccessSize = 4 * sizeTrainData / 5;
            // Integer division floors each share. With 103 successful jobs and 12 missed days, 82
            // and 9 go to training and 21 and 3 to testing. A single missed day gives 4/5 = 0
            // training negatives.
            var trainFailedSize = 4 * sizeMissedData / 5;
            var trainUserFeedback = userFeedbackDataPoints?.Count() ?? 0;

            // Without training negatives from missed days or feedback, the classifier would see
            // only one label. One missed day and no feedback already lands here.
            if ((trainFailedSize + trainUserFeedback) == 0) return false; //this is not an error. ie maybe we didnt have new failures since the last training

            // The count uses all successful jobs plus the training share of missed days plus
            // feedback, and it must exceed the minimum. For example, 103 + 9 + 0 = 112 passes only
            // when MinJobsToGenerateModel is below 112.
            if ((sizeTrainData + trainFailedSize + trainUserFeedback) <= _settings.MinJobsToGenerateModel) return false;

            // Giving each element a random sort key shuffles the list. Because the Random is
            // unseeded, each call splits the data differently.
            var r = new Random();
            backupJobsDataPoints = backupJobsDataPoints.OrderBy(x => r.Next()).ToList();
            missedJobsDataPoints = missedJobsDataPoints.OrderBy(x => r.Next()).ToList();

            trainData.AddRange(backupJobsDataPoints.Take(trainSuccessSize));
            trainData.AddRange(missedJobsDataPoints.Take(trainFailedSize));
            // All feedback goes to training and none to testing, so evaluation never scores
            // feedback points.
            if (userFeedbackDataPoints?.Any() ?? false) trainData.AddRange(userFeedbackDataPoints);

            // Skip uses the same counts as Take, so testing gets exactly the remainder and no
            // point lands in both sets.
            testData.AddRange(backupJobsDataPoints.Skip(trainSuccessSize));
            testData.AddRange(missedJobsDataPoints.Skip(trainFailedSize));

            // When stored data is enabled, train and test data fetched from the model are appended
            // to this run's sets.
            if (_settings.SaveTrainingData)
            {
                List<MissedBackupDataPoint> previousTrainingData = new List<MissedBackupDataPoint>();
                _model.GetTrainingData(previousTrainingData);
                if (previousTrainingData?.Any() ?? false) trainData.AddRange(previousTrainingData);
                _model.GetTestData(previousTrainingData);
                if (previousTrainingData?.Any() ?? false) testData.AddRange(previousTrainingData);
            }
            return true;
        }
        /// <summary>
        /// Concatenates the six calendar columns into one Features vector and trains SDCA logistic
        /// regression on BackupHappened, weighting each example by Weight. The cache checkpoint
        /// keeps the transformed rows in memory, so the trainer's repeated passes do not rerun the
        /// concatenation. The output has the Score, Probability and PredictedLabel columns that
        /// Train evaluates.
        /// </summary>
        private IEstimator<ITransformer> BuildTrainingBinarySdcaPipeline()
        {
            var dataProcessPipeline = _mlContext.Transforms
               .Concatenate("Features",
                    "DayOfWeek",
                    "DayOfMonth",
                    "WeekOfYear",
                    "MonthOfYear",
                    "IsWeekend",
                    "DayOfYear"
                    )
                .AppendCacheCheckpoint(_mlContext)
                .Append(
                _mlContext.BinaryClassification.Trainers.SdcaLogisticRegression(
                    labelColumnName: "BackupHappened",
                    featureColumnName: "Features",
                    exampleWeightColumnName: "Weight"
                )
            );

            return dataProcessPipeline;
        }
        /// <summary>
        /// Feeds the same features, label and weights to a boosted-tree classifier: 100 trees of up
        /// to 20 leaves, at least 10 examples per leaf, learning rate 0.2.
        /// </summary>
        private IEstimator<ITransformer> BuildTrainingBinaryFastTreePipeline()
        {
            var dataProcessPipeline = _mlContext.Transforms
               .Concatenate("Features",
                    "DayOfWeek",
                    "DayOfMonth",
                    "WeekOfYear",
                    "MonthOfYear",
                    "IsWeekend",
                    "DayOfYear"
                    )
               .AppendCacheCheckpoint(_mlContext)
                .Append(
                _mlContext.BinaryClassification.Trainers.FastTree(
                    labelColumnName: "BackupHappened",
                    featureColumnName: "Features",
                    exampleWeightColumnName: "Weight",
                    numberOfLeaves: 20,
                    numberOfTrees: 100,
                    minimumExampleCountPerLeaf: 10,
                    learningRate: 0.20
                )
                );

            return dataProcessPipeline;
        }
        /// <summary>
        /// Uses the same features and tree settings as the FastTree classifier, but fits a
        /// regression on the BackupHappened column.
        /// </summary>
        private IEstimator<ITransformer> BuildTrainingRegressionFastTree()
        {
            var dataProcessPipeline = _mlContext.Transforms
               .Concatenate("Features",
                    "DayOfWeek",
                    "DayOfMonth",
                    "WeekOfYear",
                    "MonthOfYear",
                    "IsWeekend",
                    "DayOfYear"
                    )
                .AppendCacheCheckpoint(_mlContext)
                .Append(
                _mlContext.Regression.Trainers.FastTree(
                    labelColumnName: "BackupHappened",
                    featureColumnName: "Features",
                    exampleWeightColumnName: "Weight",
                    numberOfLeaves: 20,
                    numberOfTrees: 100,
                    minimumExampleCountPerLeaf: 10,
                    learningRate: 0.20
                )
                );

            return dataProcessPipeline;
        }
        /// <summary>
        /// Returns the ModelEntity built by the MachineLearningModel for this run. Any exception,
        /// including one from a null input list inside GetDatasets, is logged and turns into a null
        /// result. The counts of jobs, missed days and feedback go into whichever record is
        /// returned.
        /// </summary>
        public async Task<ModelEntity> Train(List<MissedBackupJob> backupJobs, List<MissedTargetDay> missedTargetDays, List<MissedTargetDay> userFeedback)
        {
            try
            {
                var stp = new Stopwatch();
                stp.Start();

                // The end time is computed as this start plus the stopwatch's elapsed milliseconds
                // rather than read from the clock again.
                var TrainingStartedAt = DateTime.UtcNow;

                List<MissedBackupDataPoint> trainData = new List<MissedBackupDataPoint>();
                List<MissedBackupDataPoint> testData = new List<MissedBackupDataPoint>();

                bool trainModel = await GetDatasets(backupJobs, missedTargetDays, userFeedback, trainData, testData);
                // With insufficient data an active model keeps its file and metrics, and only its
                // check time moves; any other model gets a "training requested" record.
                if (trainModel == false)//maybe we didnt have new data since last training
                {
                    stp.Stop();

                    if (_model.Status().Equals("active"))
                        return _model.GetLastTrainingCheckModel();

                    return _model.GetNewTrainingRequestedModel(TrainingStartedAt, TrainingStartedAt.AddMilliseconds(stp.ElapsedMilliseconds), 
                        backupJobs.Count(), missedTargetDays.Count(), userFeedback?.Count() ?? 0);
                }

                var trainDataView = _mlContext.Data.LoadFromEnumerable(trainData);
                var testDataView = _mlContext.Data.LoadFromEnumerable(testData);

                var pipeline = BuildTrainingBinarySdcaPipeline();
                // Fit runs the concatenation and SDCA training over the training rows and returns
                // the transformer that is evaluated and handed on.
                var modelGenerator = pipeline.Fit(trainDataView);
                // Binary metrics such as AUC need both labels present. The test set is used only
                // when it holds a missed day; otherwise the training set is scored, and the
                // earlier check guarantees it has a negative.
                var predictions = modelGenerator.Transform(testData.Any(d => !d.BackupHappened) ? testDataView : trainDataView);
                // These column names match the SDCA output: a raw Score, a calibrated Probability
                // and a thresholded PredictedLabel.
                var metrics = _mlContext.BinaryClassification.Evaluate(predictions, "BackupHappened", "Score", "Probability", "PredictedLabel");

                stp.Stop();
                var TrainingEndedAt = TrainingStartedAt.AddMilliseconds(stp.ElapsedMilliseconds);

                _model.PrintBinaryMetrics(metrics);

                if (_settings.SaveTrainingData)
                {
                    _model.SaveTrainData(trainData);
                    _model.SaveTestData(testData);
                }

                // Passes the fitted transformer, training view, metrics, settings and timings
                // together. The entity returned is whatever EvaluteAndSaveModel builds from them.
                return _model.EvaluteAndSaveModel(_mlContext, modelGenerator, trainDataView, metrics, _settings, TrainingStartedAt, TrainingEndedAt, 
                    backupJobs.Count(), missedTargetDays.Count(), userFeedback?.Count() ?? 0);
            }
            catch (Exception e)
            {
                // Only the message is logged, with no stack trace. Returning null tells the caller
                // that training failed.
                Log.Error(_settings.ServiceName + " Train: " + e.Message);
                return null;
            }
        }
        /// <summary>
        /// Returns an empty list when the model file is missing. Otherwise it loads the model and
        /// builds a prediction engine on every call, then scores the days in input order. A day
        /// whose prediction throws is logged with its client, target and level and left out, so the
        /// result can be shorter than the input and positions need not line up.
        /// </summary>
        public List<MissedBackupPredictionOutput> Predict(List<MissedTargetDay> backups)
        {
            List<MissedBackupPredictionOutput> results = new List<MissedBackupPredictionOutput>();

            if (File.Exists(_model.GetModelFilePath()) == false) return results;

            var mlModel = _mlContext.Model.Load(_model.GetModelFilePath(), out var _);
            var predictionEngine = _mlContext.Model.CreatePredictionEngine<MissedBackupPredictionInput, MissedBackupPredictionOutput>(mlModel);

            foreach (var log in backups)
            {
                try
                {
                    // Features come from JobDatetimelocal using the same week, weekday and weekend
                    // rules as training, and MissedDate is copied into the input as is.
                    var backupJobPredictionInput = new MissedBackupPredictionInput
                    {
                        MissedDate = log.MissedDate,
                        HourOfDay = log.JobDatetimelocal.Hour,
                        DayOfWeek = (int)log.JobDatetimelocal.DayOfWeek,
                        DayOfMonth = log.JobDatetimelocal.Day,
                        WeekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(log.JobDatetimelocal, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                        MonthOfYear = log.JobDatetimelocal.Month,
                        IsWeekend = (log.JobDatetimelocal.DayOfWeek == DayOfWeek.Saturday || log.JobDatetimelocal.DayOfWeek == DayOfWeek.Sunday) ? 1 : 0,
                        DayOfYear = log.JobDatetimelocal.DayOfYear,
                    };
                    MissedBackupPredictionOutput backupJobPrediction = predictionEngine.Predict(backupJobPredictionInput);

                    results.Add(backupJobPrediction);
                }
                catch (Exception e)
                {
                    Log.Error($"{_settings.ServiceName}->Predict: Error predicting for client:{log.ClientId} - target:{log.TargetId} - Level:{log.LevelId}. Error {e.Message}", e);
                }
            }

            return results;
        }
        #endregion
    }
}
