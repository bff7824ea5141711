/*
 * Trains and applies a binary classifier that flags backup jobs whose byte count or duration is
 * unusual. Training first computes the mean and population standard deviation of the metric chosen
 * by the model type, recomputes them once without outliers, and labels each job an anomaly when
 * its z-score reaches the configured threshold. The labeled points carry calendar features and
 * per-status weights; they are shuffled and split about 80/20 within each class, user feedback
 * goes into the training part only, and an ML.NET SDCA logistic regression pipeline is fitted,
 * evaluated and handed to the model wrapper for saving. Prediction loads the saved model file and
 * scores each input on its own. The statistics fields are shared instance state, so they must be
 * set before points are labeled.
 */
using Selrifen.MachineLearning.DTO;
using Selrifen.MachineLearning.Settings;
using Common;
using Entities.MachineLearning;
using Microsoft.ML;
using Microsoft.ML.Calibrators;
using Microsoft.ML.Data;
using Microsoft.ML.Trainers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Selrifen.MachineLearning.Models
{
    public class BackupAnomalyModel
    {
        /// <summary>
        /// One context serves both training and loading the saved model for prediction.
        /// </summary>
        private MLContext _mlContext = new MLContext();
        private MachineLearningModel _model;
        private BackupAnomalySettings _settings;
        /// <summary>
        /// Mean and population standard deviation of the chosen metric; when an empty sequence is
        /// passed they keep their earlier values, so later calls reuse the last statistics.
        /// </summary>
        private double average;
        private double standardDeviation;
        private double lowerLimit;
        private double upperLimit;
        /// <summary>
        /// Earliest job timestamp, set while building data points and read when picking random
        /// dates.
        /// </summary>
        private DateTime minDate;
        /// <summary>
        /// Set by GetDatasets before its early return, so Train can report them even when no model
        /// is fitted.
        /// </summary>
        private int numberOfRegularData = 0;
        private int numberOfAnomalies = 0;
        private int numberOfUserFeedback = 0;

        public BackupAnomalyModel(
            MachineLearningModel model,
            BackupAnomalySettings settings)
        {
            _model = model;
            _settings = settings;
        }

        #region Datanpoint

        /// <summary>
        /// Compares the confidence of the matching metric against the configured threshold; a null
        /// confidence or an unrecognised type gives false. With threshold 80, a byte-count
        /// confidence of 85 gives true.
        /// </summary>
        private bool GetIsAnomalyBasedOnAnomalyType(
            string anomalyType,
            double? byteCountConfidenceLevel,
            double? jobDurationConfideceLevel)
        {
            if (anomalyType.Equals("Anomaly_bytecount"))
            {
                return byteCountConfidenceLevel != null && byteCountConfidenceLevel >= _settings.ConfidenceLevelToClassifyAsAnomaly;
            }
            else if (anomalyType.Equals("Anomaly_jobduration"))
            {
                return jobDurationConfideceLevel != null && jobDurationConfideceLevel >= _settings.ConfidenceLevelToClassifyAsAnomaly;
            }

            return false;
        }

        /// <summary>
        /// Matches the status exactly: 0.5 gives the partial weight, 1 the success weight, and any
        /// other value, such as 0, gives weight 0.
        /// </summary>
        private int JobStatusWeight(double jobStatus)
        {
            switch (jobStatus)
            {
                case 0.5:
                    return _settings.PartialJobsWeight;
                case 1:
                    return _settings.SuccessJobsWeight;
                default:
                    return 0;
            }
        }

        #endregion Datanpoint

        #region statistics

        /// <summary>
        /// Population deviation, dividing by n rather than n-1, and it also overwrites the shared
        /// average. For 2,4,4,4,5,5,7,9 the mean is 5, the squared deviations sum to 32, 32/8 = 4,
        /// so the result is 2. Empty input returns the previous deviation unchanged.
        /// </summary>
        private double CalculateStandardDeviation(IEnumerable<double> values)
        {
            if (values.Any())
            {
                average = values.Average();
                standardDeviation = Math.Sqrt((values.Sum(value => (value - average) * (value - average)) / values.Count()));
            }

            return standardDeviation;
        }

        private void SetStandardDeviation(IEnumerable<double> values)
        {
            if (values.Any())
            {
                standardDeviation = CalculateStandardDeviation(values);
            }

            // With mean 5, deviation 2 and threshold 3 the band is -1 to 11; the limits are
            // recomputed even when the statistics were not.
            lowerLimit = average - (_settings.BackupAnomalyDetectionThreshold * standardDeviation);
            upperLimit = average + (_settings.BackupAnomalyDetectionThreshold * standardDeviation);
        }

        /// <summary>
        /// Computes statistics over all values, then, if any value lies strictly beyond the
        /// threshold, recomputes them from only the values inside it, so extreme jobs do not widen
        /// the band. This happens once, not repeatedly. With mean 10, deviation 2 and threshold 2,
        /// a value of 15 (z = 2.5) is left out of the second pass.
        /// </summary>
        public void RefineValues(IEnumerable<double> values)
        {
            SetStandardDeviation(values);

            // Uses a strict comparison while labeling uses >=, so a value exactly at the threshold
            // stays in the refined set yet is still labeled an anomaly.
            var outliers = values.Where(x => Math.Abs((x - average) / standardDeviation) > (_settings.BackupAnomalyDetectionThreshold));
            if (outliers?.Any() ?? false)
            {
                var ranges = values.Where(x => Math.Abs((x - average) / standardDeviation) <= (_settings.BackupAnomalyDetectionThreshold));
                SetStandardDeviation(ranges);
            }
        }

        /// <summary>
        /// A zero deviation returns false so no division takes place. With mean 100, deviation 10
        /// and threshold 3, a value of 130 gives z = 3 and is labeled an anomaly.
        /// </summary>
        public bool GetIsAnomalyBasedOnStandardDeviation(double value)
        {
            if (standardDeviation == 0)
                return false;
            var zScore = Math.Abs((value - average) / standardDeviation);

            return zScore >= (_settings.BackupAnomalyDetectionThreshold);
        }

        /// <summary>
        /// Returns the stored confidence of the selected metric, with null or an unrecognised type
        /// mapped to 0.
        /// </summary>
        private float GetConfidenceLevelBasedOnAnomalyType(
            string anomalyType,
            double? byteCountConfidenceLevel,
            double? jobDurationConfideceLevel)
        {
            if (anomalyType.Equals("Anomaly_bytecount"))
                return (float)(byteCountConfidenceLevel ?? 0);
            else if (anomalyType.Equals("Anomaly_jobduration"))
                return (float)(jobDurationConfideceLevel ?? 0);
            return 0;
        }

        #endregion statistics

        #region datapoint creation

        /// <summary>
        /// Seeds from a fresh Guid hash so quick successive calls differ, then adds a whole number
        /// of days from 0 up to one less than the days between minDate and now; when that span is
        /// 0, Next returns 0 and minDate itself is returned.
        /// </summary>
        private DateTime RandomDateTime()
        {
            Random rgen = new Random(Guid.NewGuid().GetHashCode());
            int range = (DateTime.UtcNow - minDate).Days;
            return minDate.AddDays(rgen.Next(range));
        }

        /// <summary>
        /// Synthetic points are stamped with the current UTC time, get confidence 85 when
        /// anomalous, and take the success weight for anomalies and the partial weight otherwise.
        /// </summary>
        private AnomalyDataPoint GetNewDataPoint(double value, bool isAnomaly)
        {
            DateTime date = DateTime.UtcNow;
            return new AnomalyDataPoint
            {
                Date = date,
                HourOfDay = date.Hour,
                DayOfWeek = (int)date.DayOfWeek,
                DayOfMonth = date.Day,
                WeekOfYear =
                CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(
                    date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                MonthOfYear = date.Month,
                IsWeekend = date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday ? 1 : 0,
                DayOfYear = date.DayOfYear,
                ConfidenceLevel = isAnomaly ? 85 : 0,
                Value = (float)value,
                isAnomaly = isAnomaly,
                Weight = isAnomaly ? _settings.SuccessJobsWeight : _settings.PartialJobsWeight
            };
        }

        #endregion datapoint creation

        #region datasets

        private async Task<List<AnomalyDataPoint>> GetDataPointFromBackupJob(IEnumerable<AIBackupAnomalyJobDto> backupJobs)
        {
            // The statistics must be computed before the projection below, because each point's
            // label reads them. The model type selects byte count in MB or duration in seconds.
            // Min throws on an empty sequence, so at least one job is required.
            RefineValues(backupJobs.Select(x => _model.GetModelType().Equals("Anomaly_bytecount") ? x.ByteCountInMB : x.JobDurationSeconds));
            minDate = backupJobs.Min(x => x.JobDatetimelocal); ;

            // The label comes from the z-score of the value, not from the stored confidence, which
            // is only copied through.
            var dataPoints = backupJobs?.Select(d => new AnomalyDataPoint
            {
                Date = d.JobDatetimelocal,
                HourOfDay = d.JobDatetimelocal.Hour,
                DayOfWeek = (int)d.JobDatetimelocal.DayOfWeek,
                DayOfMonth = d.JobDatetimelocal.Day,
                WeekOfYear =
                CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(
                    d.JobDatetimelocal, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                MonthOfYear = d.JobDatetimelocal.Month,
                IsWeekend = d.JobDatetimelocal.DayOfWeek == DayOfWeek.Saturday || d.JobDatetimelocal.DayOfWeek == DayOfWeek.Sunday ? 1 : 0,
                DayOfYear = d.JobDatetimelocal.DayOfYear,
                ConfidenceLevel = GetConfidenceLevelBasedOnAnomalyType(_model.GetModelType(), d.ByteCountConfidenceLevel, d.JobDurationConfidenceLevel),
                Value = d.GetValueBasedOnAnomalyType(_model.GetModelType()),
                isAnomaly = GetIsAnomalyBasedOnStandardDeviation(d.GetValueBasedOnAnomalyType(_model.GetModelType())),
                Weight = JobStatusWeight(d.JobStatus)
            }).ToList();

            return await Task.FromResult(dataPoints);
        }

        /// <summary>
        /// Does nothing for an empty list or a zero mean. Otherwise it adds pairs of anomalies at
        /// mean minus and plus k deviations, where k runs from 5.0 to 9.9 because Next(50, 100)
        /// returns 50 to 99, until the minimum anomaly count is reached. With 1 anomaly and a
        /// minimum of 4, two passes add four points, ending at 5.
        /// </summary>
        private void GenerateSyntheticData(List<AnomalyDataPoint> dataPoints)
        {
            int size = dataPoints?.Count ?? 0;

            if (size == 0 || average == 0)
                return;

            int regularCount = dataPoints.Count(x => !x.isAnomaly);
            int possibleAnomaliesCount = dataPoints.Count(x => x.isAnomaly);

            int twentyPercentOfSize = (size * 20) / 100;

            if (possibleAnomaliesCount < _settings.MinAnomalyCases)
            {
                Random r = new Random();
                while (possibleAnomaliesCount < _settings.MinAnomalyCases)
                {
                    DateTime date = DateTime.UtcNow;

                    double newAnomalyValue = r.Next(50, 100) / 10d;
                    dataPoints.Add(GetNewDataPoint(average - (standardDeviation * newAnomalyValue), true));
                    dataPoints.Add(GetNewDataPoint(average + (standardDeviation * newAnomalyValue), true));
                    possibleAnomaliesCount = possibleAnomaliesCount + 2;
                }
            }
        }

        /// <summary>
        /// The feedback flag is both the label and the source of the confidence (100 or 0), and
        /// every feedback point gets the user-feedback weight.
        /// </summary>
        private async Task<List<AnomalyDataPoint>> GetDataPointFromFeedBack(IEnumerable<AIBackupAnomalyJobFromUserFeedback> backupJobsFromUserFeedback)
        {
            var task = backupJobsFromUserFeedback?.Select(d => new AnomalyDataPoint
            {
                Date = d.JobDatetimelocal,
                HourOfDay = d.JobDatetimelocal.Hour,
                DayOfWeek = (int)d.JobDatetimelocal.DayOfWeek,
                DayOfMonth = d.JobDatetimelocal.Day,
                WeekOfYear =
                CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(
                    d.JobDatetimelocal, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday),
                MonthOfYear = d.JobDatetimelocal.Month,
                IsWeekend =
                d.JobDatetimelocal.DayOfWeek == DayOfWeek.Saturday
                || d.JobDatetimelocal.DayOfWeek == DayOfWeek.Sunday ? 1 : 0,
                DayOfYear = d.JobDatetimelocal.DayOfYear,
                ConfidenceLevel = d.ConfidenceLevel ? 100 : 0,
                Value = d.GetValueBasedOnAnomalyType(_model.GetModelType()),
                isAnomaly = d.ConfidenceLevel,
                Weight = _settings.UserFeedbackWeight
            }).ToList();

            return await Task.FromResult(task);
        }

        private async Task<bool> GetDatasets(
            IEnumerable<AIBackupAnomalyJobDto> backupJobs,
            IEnumerable<AIBackupAnomalyJobFromUserFeedback> backupJobsFromUserFeedback,
            List<AnomalyDataPoint> trainData,
            List<AnomalyDataPoint> testData)
        {
            var datapoints = await GetDataPointFromBackupJob(backupJobs);

            var possibleAnomaliesData = datapoints?.Where(x => x.isAnomaly).ToList();
            var regularData = datapoints?.Where(x => !x.isAnomaly).ToList();

            // Integer arithmetic floors 4/5 of each class: 7 anomalies give 5 for training and 2
            // for testing, while a single anomaly gives 0 and ends the split.
            var trainPossibleAnomaliesSize = (4 * possibleAnomaliesData.Count()) / 5;
            var trainRegularSize = (4 * regularData.Count()) / 5;

            // Recorded before the check below so the caller still sees them when the data are too
            // few.
            numberOfRegularData = regularData.Count();
            numberOfAnomalies = possibleAnomaliesData.Count();

            // Training needs at least two labeled anomalies, since 4*2/5 = 1, and strictly more
            // points than the configured minimum.
            if ((trainPossibleAnomaliesSize == 0) || ((datapoints?.Count ?? 0) <= _settings.MinimumBackupJobsToGenerateModel))
                return false;

            Random r = new Random();
            // Ordering by random keys shuffles each class, so the split differs between runs.
            regularData = regularData.OrderBy(x => r.Next()).ToList();
            possibleAnomaliesData = possibleAnomaliesData.OrderBy(x => r.Next()).ToList();

            trainData.AddRange(regularData.Take(trainRegularSize));
            trainData.AddRange(possibleAnomaliesData.Take(trainPossibleAnomaliesSize));

            // Feedback is added to training only, so the test metrics reflect the labeled job data
            // alone.
            var datapointsFromUserFeedback = await GetDataPointFromFeedBack(backupJobsFromUserFeedback);

            numberOfUserFeedback = datapointsFromUserFeedback.Count();

            if (numberOfUserFeedback > 0)
                trainData.AddRange(datapointsFromUserFeedback);

            // The remaining fifth of each class, rounded up, becomes the test set.
            testData.AddRange(regularData.Skip(trainRegularSize));
            testData.AddRange(possibleAnomaliesData.Skip(trainPossibleAnomaliesSize));

            return true;
        }

        #endregion datasets

        #region training and prediction

        /// <summary>
        /// Joins the seven calendar columns and the value into Features, caches the data for the
        /// trainer's passes, and fits weighted logistic regression on the isAnomaly label. These
        /// column names come from the data point properties, and prediction input must supply the
        /// same columns.
        /// </summary>
        private IEstimator<ITransformer> BuildTrainingPipeline()
        {
            var trainingPipeline =
          _mlContext.Transforms.Concatenate("Features", new[] { "HourOfDay", "DayOfWeek", "DayOfMonth", "WeekOfYear", "MonthOfYear", "IsWeekend", "DayOfYear", "Value" })
          .AppendCacheCheckpoint(_mlContext)
          .Append(_mlContext.BinaryClassification.Trainers.SdcaLogisticRegression(
                 labelColumnName: "isAnomaly",
                 featureColumnName: "Features",
                 exampleWeightColumnName: "Weight"
                 ));

            return trainingPipeline;
        }

        public async Task<ModelEntity> Train(
            IEnumerable<AIBackupAnomalyJobDto> backupJobs,
            IEnumerable<AIBackupAnomalyJobFromUserFeedback> backupJobsFromUserFeedback)
        {
            try
            {
                Stopwatch stp = new Stopwatch();
                stp.Start();
                DateTime TrainingStartedAt = DateTime.UtcNow;

                List<AnomalyDataPoint> trainData = new List<AnomalyDataPoint>();
                List<AnomalyDataPoint> testData = new List<AnomalyDataPoint>();

                bool trainModel = await GetDatasets(backupJobs, backupJobsFromUserFeedback, trainData, testData);

                // Too little data yields a training-requested record carrying the counts instead
                // of null.
                if (!trainModel)
                {
                    Log.Debug($"BackupAnomalyModel->Train -> It was not possible to train a model because we don't have enough data for : {_model.GetModelFilePath()}");
                    stp.Stop();
                    return
                        _model.GetNewTrainingRequestedModel(
                        TrainingStartedAt, TrainingStartedAt.AddMilliseconds(stp.ElapsedMilliseconds),
                        numberOfRegularData, numberOfAnomalies, numberOfUserFeedback);
                }

                IDataView trainDataView = _mlContext.Data.LoadFromEnumerable(trainData);
                IDataView testDataView = _mlContext.Data.LoadFromEnumerable(testData);

                var pipeline = BuildTrainingPipeline();
                var modelGenerator = pipeline.Fit(trainDataView);
                var predictions = modelGenerator.Transform(testDataView);
                // Scores the held-out set and evaluates it using the Score, Probability and
                // PredictedLabel columns produced by the calibrated trainer.
                var metrics = _mlContext.BinaryClassification.Evaluate(predictions, "isAnomaly", "Score", "Probability", "PredictedLabel");

                stp.Stop();
                DateTime TrainingEndedAt = TrainingStartedAt.AddMilliseconds(stp.ElapsedMilliseconds);
                _model.PrintBinaryMetrics(metrics);

                return _model.EvaluteAndSaveModel(
                    _mlContext, modelGenerator, trainDataView, metrics, _settings,
                    TrainingStartedAt, TrainingEndedAt, numberOfRegularData, numberOfAnomalies,
                    numberOfUserFeedback);
            }
            catch (Exception ex)
            {
                // Any failure during data preparation, fitting or saving is logged and turned into
                // null, which callers must tell apart from the not-enough-data record.
                Log.Error($"BackupAnomalyModel->Train: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Returns null when no saved model file exists. Inputs whose prediction throws are logged
        /// and skipped, so the output can be shorter than the input and its positions need not line
        /// up with it.
        /// </summary>
        public List<BackupAnomalyPredictionOutput> Predict(List<BackupAnomalyPredictionInput> backupAnomalyPredictionInputList)
        {
            List<BackupAnomalyPredictionOutput> backupAnomalyPredictionOutputList = new List<BackupAnomalyPredictionOutput>();

            if (File.Exists(_model.GetModelFilePath()))
            {
                ITransformer predictionPipe = _mlContext.Model.Load(_model.GetModelFilePath(), out DataViewSchema inputSchema);

                var predictionEngine = _mlContext.Model.CreatePredictionEngine<BackupAnomalyPredictionInput, BackupAnomalyPredictionOutput>(predictionPipe);

                foreach (BackupAnomalyPredictionInput backupAnomalyPredictionInput in backupAnomalyPredictionInputList)
                {
                    try
                    {
                        BackupAnomalyPredictionOutput prediction = predictionEngine.Predict(backupAnomalyPredictionInput);
                        backupAnomalyPredictionOutputList.Add(prediction);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(string.Format("BackupAnomalyModel->Train: Error predicting for backupid: {0}, error: {1}", backupAnomalyPredictionInput.BackupId, ex.Message));
                    }
                }

                return backupAnomalyPredictionOutputList;
            }

            return null;
        }

        #endregion training and prediction
    }
}
