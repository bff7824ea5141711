/*
 * Trains and serves a binary classifier that flags unusual storage-unit sizes. Train labels each
 * size record by its z-score against a mean and standard deviation that are recomputed without
 * outliers. It shuffles each class into an 80/20 train/test split and adds user-feedback records
 * to training only. It then fits an SDCA logistic regression on calendar features plus the size
 * and evaluates it on the held-out split. Predict loads the saved model file and scores each
 * input. The statistics and counter fields are filled during Train, so all calls on one instance
 * share them.
 */
using Selrifen.MachineLearning.DTO;
using Selrifen.MachineLearning.Settings;
using Entities.MachineLearning;
using Microsoft.ML;
using Microsoft.ML.TimeSeries;
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.ML.Data;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Common;

namespace Selrifen.MachineLearning.Models
{
    /// <summary>
    /// Wraps a StorageUnitMachineLearningModel, which supplies the model file path and builds the
    /// returned entities, together with the thresholds and weights taken from
    /// StorageAnomalySettings.
    /// </summary>
    public class StorageAnomalyModel
    {
        //----------------------------------------------------------------------------------------
        // Private Variables
        //----------------------------------------------------------------------------------------
        private readonly StorageUnitMachineLearningModel _model;
        /// <summary>
        /// One ML.NET context per instance, used both to train and to load the model for
        /// prediction.
        /// </summary>
        private readonly MLContext _mlContext = new MLContext();
        /// <summary>
        /// Class sizes and the feedback count are set by GetDatasets and passed into the returned
        /// entity, including when training is skipped.
        /// </summary>
        private int numberOfRegularData = 0;
        private int numberOfAnomalies = 0;
        private int numberOfUserFeedback = 0;
        private readonly StorageAnomalySettings _settings;

        /// <summary>
        /// Mean, standard deviation and limits are shared state: RefineValues writes them and
        /// GetIsAnomalyBasedOnStandardDeviation reads them, so labelling depends on the last
        /// statistics computed.
        /// </summary>
        private double average;
        private double standardDeviation;
        private double lowerLimit;
        private double upperLimit;        
        /// <summary>
        /// Earliest SizeDate among the storage records of the last training run.
        /// </summary>
        private DateTime minDate;


        //----------------------------------------------------------------------------------------
        // Public Functions
        //----------------------------------------------------------------------------------------
        public StorageAnomalyModel(StorageUnitMachineLearningModel model, StorageAnomalySettings settings)
        {
            this._model = model;
            this._settings = settings;

        }

        /// <summary>
        /// Train model
        /// </summary>
        /// <param name="storageUnits"></param>
        /// <param name="StorageUnitsFromUserFeedback"></param>
        /// <returns></returns>
        public async Task<StorageUnitModelEntity> Train(IEnumerable<AIStorageAnomalyDto> storageUnits, IEnumerable<AIStorageAnomalyFromUserFeedback> StorageUnitsFromUserFeedback)
        {
            // Any exception while training is logged and turns the result into null rather than
            // propagating.
            try
            {
                // Create instance of the Stopwatch class
                System.Diagnostics.Stopwatch stp = new System.Diagnostics.Stopwatch();

                // Start stopwatch
                stp.Start();
                // Only the start time is read from the wall clock; the end time is this value plus
                // the stopwatch's elapsed time.
                DateTime TrainingStartedAt = DateTime.UtcNow;

                // Get Datasets
                var trainData = new List<AnomalyDataPoint>();
                var testData = new List<AnomalyDataPoint>();
                // GetDatasets fills trainData and testData in place and returns false when there
                // are too few records or anomalies to split.
                bool trainModel = await GetDatasets(storageUnits, StorageUnitsFromUserFeedback, trainData, testData);
                if (!trainModel)
                {
                    Log.Debug($"StorageAnomalyModel->Train -> It was not possible to train a model because we don't have enough data for : {_model.GetModelFilePath()}");
                    stp.Stop();
                    // Even without a trained model, an entity is returned that records the timing
                    // and the data counts gathered so far.
                    return _model.GetNewTrainingRequestedModel(TrainingStartedAt, TrainingStartedAt.AddMilliseconds(stp.ElapsedMilliseconds), numberOfRegularData, numberOfAnomalies, numberOfUserFeedback);                    
                }

                // Load data for the training 
                IDataView trainDataView = _mlContext.Data.LoadFromEnumerable(trainData);

                // Load data for the test 
                IDataView testDataView = _mlContext.Data.LoadFromEnumerable(testData);

                // Define StandardTrainersCatalog binary trainers
                var pipeline = BuildTrainingPipeline();

                // Get the model
                var modelGenerator = pipeline.Fit(trainDataView);

                // Prediction
                var predictions = modelGenerator.Transform(testDataView);

                // Metrics
                var metrics = _mlContext.BinaryClassification.Evaluate(predictions, "isAnomaly");

                // The measured time covers dataset preparation, fitting and evaluation, but not
                // saving.
                stp.Stop();
                DateTime TrainingEndedAt = TrainingStartedAt.AddMilliseconds(stp.ElapsedMilliseconds);

                _model.PrintBinaryMetrics(metrics);
               // Hands the fitted transformer, its metrics and the counts to the wrapped model
               // object, whose returned entity becomes the result of Train.
               return _model.EvaluteAndSaveModel(_mlContext, modelGenerator, trainDataView, metrics, _settings, TrainingStartedAt, TrainingEndedAt, numberOfRegularData, numberOfAnomalies, numberOfUserFeedback);

            }
            catch (Exception e)
            {
                Log.Error($"StorageAnomalyModel->Train: {e.Message}");
            }

            return null;
        }

        /// <summary>
        /// Returns null when no model file exists, but an empty list when the file exists and no
        /// input could be scored.
        /// </summary>
        public List<StorageAnomalyPredictionOutput> Predict(List<StorageAnomalyPredictionInput> storageAnomalyPredictionInputList)
        {
            List<StorageAnomalyPredictionOutput> results = new List<StorageAnomalyPredictionOutput>();

            if (!File.Exists(_model.GetModelFilePath())) return null;

            // The model is reloaded from disk on every call, so a newly saved model is used on the
            // next prediction.
            var mlModel = _mlContext.Model.Load(_model.GetModelFilePath(), out var inputSchema);
            var predEngine = _mlContext.Model.CreatePredictionEngine<StorageAnomalyPredictionInput, StorageAnomalyPredictionOutput>(mlModel);

            foreach (StorageAnomalyPredictionInput input in storageAnomalyPredictionInputList)
            {
                // A failing input is logged and left out, so the output can be shorter than the
                // input and no longer matches it by position.
                try
                {
                    var result = predEngine.Predict(input);
                    result.size_in_mb = input.Value;
                    result.AutoGeneratedRecord = input.AutoGeneratedRecord;
                    results.Add(result);
                }
                catch (Exception error)
                {
                    Log.Error($"StorageAnomalyModel->Train: Error predicting for path: {input.path}, date: , error: {error.Message}");
                }

            }

            return results;
        }

        //----------------------------------------------------------------------------------------
        // Private Functions
        //----------------------------------------------------------------------------------------
        #region PRIVATE FUNCTIONS

        /// <summary>
        /// Calculates standard deviation of given array of double and stores value in the instance variable standardDeviation.
        /// Standard Deviation = SquareRoot of ( Variance( Sum(each value - average)square/Number of values)
        /// </summary>
        /// <param name="values"></param>
        private double CalculateStandardDeviation(IEnumerable<double> values)
        {
            // On an empty sequence the average is left unchanged and the previous standard
            // deviation is returned.
            if (values.Any())
            {
                // calculate average of array
                average = values.Average();

                // calculate standard deviation of array
                standardDeviation = Math.Sqrt(values.Sum(value => (value - average) * (value - average)) / values.Count());
            }

            return standardDeviation;
        }


        /// <summary>
        /// The limits are the mean plus and minus the threshold times the standard deviation; for
        /// mean 10, deviation 2 and threshold 1.5 they are 7 and 13.
        /// </summary>
        private void SetStandardDeviation(IEnumerable<double> values)
        {
            if (values.Any())
                standardDeviation = CalculateStandardDeviation(values);

            // define limits
            lowerLimit = average - (_settings.StorageAnomalyDetectionThreshold * standardDeviation);
            // Recomputed even when values is empty, in which case the earlier mean and deviation
            // are reused.
            upperLimit = average + (_settings.StorageAnomalyDetectionThreshold * standardDeviation);
        }

        /// <summary>
        /// Two passes: statistics over all values, then, if any value lies strictly beyond the
        /// threshold, again over the remaining inliers only. For 8, 12, 8, 12, 100 at threshold
        /// 1.5, the first pass gives mean 28 and deviation about 36, so 100 (z about 2) is dropped;
        /// the second pass gives mean 10 and deviation 2.
        /// </summary>
        private void RefineValues(IEnumerable<double> values)
        {
            SetStandardDeviation(values);

            // Remove Outliers to redefine set 
            if (values.Where(x => Math.Abs((x - average) / standardDeviation) > _settings.StorageAnomalyDetectionThreshold)?.Any() == true)
            {
                // Get inliers to redefine the set 
                var valueMinusOutliers = values.Where(x => Math.Abs((x - average) / standardDeviation) <= _settings.StorageAnomalyDetectionThreshold);
                // The refined statistics come only from inliers, so a large value is judged
                // against the spread of regular data, which it cannot inflate.
                SetStandardDeviation(valueMinusOutliers);
            }
        }

        /// <summary>
        /// Uses the statistics from the last RefineValues call; with a zero deviation, for example
        /// when all inliers are equal, nothing is labelled an anomaly.
        /// </summary>
        private bool GetIsAnomalyBasedOnStandardDeviation(double value)
        {
            if (standardDeviation == 0) return false;

            double zScore = Math.Abs((value - average) / standardDeviation);

            // The boundary counts as anomalous here (>=), while RefineValues drops only values
            // strictly above it; with mean 10, deviation 2 and threshold 1.5, a value of 13 is
            // labelled an anomaly.
            return zScore >= this._settings.StorageAnomalyDetectionThreshold;
        }

        private AnomalyDataPoint GetNewDataPoint(double value, bool isAnomaly)
        {
            // The point is stamped with the current UTC time rather than a record date, so its
            // calendar features describe the moment of creation.
            DateTime Date = DateTime.UtcNow;

            return new AnomalyDataPoint
            {
                Date = Date,
                HourOfDay = Date.Hour,
                DayOfWeek = (int)Date.DayOfWeek,
                DayOfMonth = Date.Day,
                WeekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(Date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                MonthOfYear = Date.Month,
                IsWeekend = (Date.DayOfWeek == DayOfWeek.Saturday || Date.DayOfWeek == DayOfWeek.Sunday) ? 1 : 0,
                DayOfYear = Date.DayOfYear,
                ConfidenceLevel = isAnomaly ? 85 : 0,
                Value = (float)value,
                isAnomaly = isAnomaly,
                Weight = isAnomaly ? this._settings.SuccessJobsWeight : this._settings.PartialJobsWeight
            };
        }

        /// <summary>
        /// Null or empty input yields an empty list before any statistics are touched, so the
        /// earlier values of the shared fields stay as they were.
        /// </summary>
        private async Task<List<AnomalyDataPoint>> GetDataPointFromStorageUnits(IEnumerable<AIStorageAnomalyDto> storageUnitSizes)
        {
            if (storageUnitSizes == null || !storageUnitSizes.Any()) return new List<AnomalyDataPoint>();

            // Get Statistic information for the storage units            
            this.RefineValues(storageUnitSizes.Select(d => (double)d.IncrementalSizeInMB));

            // Min over a non-empty sequence, which the guard above ensures.
            minDate = storageUnitSizes.Select(x => x.SizeDate).Min();
            // ToList builds the list immediately, so every label is computed against the
            // statistics as they stand now.
            var dataPoints = storageUnitSizes?.Select(d => new AnomalyDataPoint
            {
                Date = d.SizeDate,
                HourOfDay = d.SizeDate.Hour,
                DayOfWeek = (int)d.SizeDate.DayOfWeek,
                DayOfMonth = d.SizeDate.Day,
                WeekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d.SizeDate, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                MonthOfYear = d.SizeDate.Month,
                IsWeekend = (d.SizeDate.DayOfWeek == DayOfWeek.Saturday || d.SizeDate.DayOfWeek == DayOfWeek.Sunday) ? 1 : 0,
                DayOfYear = d.SizeDate.DayOfYear,
                ConfidenceLevel = 0,
                Value = d.IncrementalSizeInMB,                
                isAnomaly = GetIsAnomalyBasedOnStandardDeviation(d.IncrementalSizeInMB),
                Weight = this._settings.Weight
            }).ToList();

            return dataPoints;
        }

        /// <summary>
        /// Null feedback gives null rather than an empty list; the feedback's ConfidenceLevel is
        /// used directly as the label, and each point carries UserFeedbackWeight.
        /// </summary>
        private async Task<List<AnomalyDataPoint>> GetDataPointFromFeedBack(IEnumerable<AIStorageAnomalyFromUserFeedback> storageUnitsFromUserFeedback)
        {
            var task = storageUnitsFromUserFeedback?.Select(d => new AnomalyDataPoint
            {
                Date = d.SizeDate,
                HourOfDay = d.SizeDate.Hour,
                DayOfWeek = (int)d.SizeDate.DayOfWeek,
                DayOfMonth = d.SizeDate.Day,
                WeekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d.SizeDate, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                MonthOfYear = d.SizeDate.Month,
                IsWeekend = (d.SizeDate.DayOfWeek == DayOfWeek.Saturday || d.SizeDate.DayOfWeek == DayOfWeek.Sunday) ? 1 : 0,
                DayOfYear = d.SizeDate.DayOfYear,
                ConfidenceLevel = 0,
                Value = d.Size,
                isAnomaly = d.ConfidenceLevel,
                Weight = this._settings.UserFeedbackWeight
            }).ToList();

            return await Task.FromResult(task);
        }

        /// <summary>
        /// Labels and splits the storage records into the caller's lists, appends feedback to
        /// training, and reports whether training should go ahead.
        /// </summary>
        private async Task<bool> GetDatasets(IEnumerable<AIStorageAnomalyDto> storage_units, IEnumerable<AIStorageAnomalyFromUserFeedback> StorageUnitsFromUserFeedback, List<AnomalyDataPoint> trainData, List<AnomalyDataPoint> testData)
        {
            var datapoints = await GetDataPointFromStorageUnits(storage_units);

            var possibleAnomaliesData = datapoints?.Where(x => x.isAnomaly)?.ToList();
            var regularData = datapoints?.Where(x => !x.isAnomaly)?.ToList();

            // Integer 80% of each class: 7 anomalies give 28/5 = 5 for training and 2 for testing;
            // a single anomaly gives 4/5 = 0.
            int trainPossibleAnomaliesSize = ((4 * possibleAnomaliesData.Count()) / 5);
            int trainRegularSize = ((4 * regularData.Count()) / 5);

            // Counts are stored before the check below so a skipped run still reports them.
            numberOfRegularData = regularData.Count();
            numberOfAnomalies = possibleAnomaliesData.Count();

            // Training needs at least two labelled anomalies and more storage records than the
            // configured minimum; feedback records do not count towards either.
            if ((trainPossibleAnomaliesSize == 0 || datapoints?.Count() <= _settings.MinimumStorageUnitSizesToGenerateModel)) return false;

            var r = new Random();
            // Random order per class, so each class's split differs between runs while keeping its
            // 80/20 ratio.
            regularData = regularData.OrderBy(x => r.Next()).ToList();
            possibleAnomaliesData = possibleAnomaliesData.OrderBy(x => r.Next()).ToList();

            trainData.AddRange(regularData.Take(trainRegularSize));
            trainData.AddRange(possibleAnomaliesData.Take(trainPossibleAnomaliesSize));

            // Feedback is read only after the split, so it never enters testData and the metrics
            // measure storage records alone.
            var datapointsFromUserFeedback = await GetDataPointFromFeedBack(StorageUnitsFromUserFeedback);
            numberOfUserFeedback = datapointsFromUserFeedback == null ? 0 : datapointsFromUserFeedback.Count();
            if (numberOfUserFeedback > 0)
                trainData.AddRange(datapointsFromUserFeedback);

            // Skip with the same sizes as Take puts the remaining 20% of each class into the test
            // set, so no record appears in both sets.
            testData.AddRange(regularData.Skip(trainRegularSize));
            testData.AddRange(possibleAnomaliesData.Skip(trainPossibleAnomaliesSize));

            return true;
        }

        /// <summary>
        /// Concatenates eight numeric columns into Features and trains an SDCA logistic regression
        /// with isAnomaly as the label and Weight as the example weight.
        /// </summary>
        private IEstimator<ITransformer> BuildTrainingPipeline()
        {
            // The cache checkpoint keeps the concatenated data in memory so the trainer's repeated
            // passes do not recompute the features.
            var pipeline = _mlContext.Transforms.Concatenate("Features", new[] { "HourOfDay", "DayOfWeek", "DayOfMonth", "WeekOfYear", "MonthOfYear", "IsWeekend", "DayOfYear", "Value" })
                                               .AppendCacheCheckpoint(_mlContext)
                                               .Append(_mlContext.BinaryClassification.Trainers.SdcaLogisticRegression("isAnomaly", "Features", exampleWeightColumnName: "Weight"));

            return pipeline;
        }
        #endregion
    }
}
