using System;
using System.Linq;
using Microsoft.ML;
using Microsoft.ML.Transforms.TimeSeries;
using Selrifen.MachineLearning.Settings;
using Selrifen.MachineLearning.DTO;
using System.Collections.Generic;
using Newtonsoft.Json;
using Selrifen.MachineLearning.Commands;
using System.Threading.Tasks;
using System.Data;

namespace Selrifen.MachineLearning.Models
{
    /// <summary>
    /// Trains, evaluates and updates an SSA forecasting model for one storage unit, using its
    /// settings for window sizes, horizon and confidence.
    /// </summary>
    public class SizeForecastModel
    {       
        private readonly StorageUnitMachineLearningModel _model;

        private readonly SizeForecastSettings _settings;
        private readonly MLContext _mlContext = new MLContext();

        public SizeForecastModel(StorageUnitMachineLearningModel model, SizeForecastSettings settings)
        {
            _model = model;
            _settings = settings;
        }

        List<SizeForecastDataPoint> GetDataPointFromStorageUnit(IEnumerable<AIStorageUnitSizeDto> storageUnitSizes)
        {
            var result = storageUnitSizes?.Select(sus => new SizeForecastDataPoint { SizeDate = sus.SizeDate, Size = sus.Size }).ToList();
            return result;
        }

        private async Task<bool> GetDatasets(List<AIStorageUnitSizeDto> storageUnitSizes, List<SizeForecastDataPoint> trainData, List<SizeForecastDataPoint> testData)
        {
            var datapoints = GetDataPointFromStorageUnit(storageUnitSizes);

            // An 80/20 split by integer division; for example 23 readings give 18 for training and
            // 5 for testing.
            var trainSize = 4 * datapoints.Count() / 5;

            // Fewer than 2 readings give a training size of 0; the settings minimum can raise that
            // floor.
            if (trainSize == 0 || datapoints.Count < _settings.MinimumStorageUnitSizesToGenerateModel)
                return false;

            //TimeSeries models require the data set to be ordered by Date, so this is required.
            datapoints = datapoints.OrderBy(x => x.SizeDate).ToList();

            // Training takes the oldest 80% after the date sort, so the test set is always the
            // most recent readings.
            trainData.AddRange(datapoints.Take(trainSize));
            testData.AddRange(datapoints.Skip(trainSize));
            return true;
        }

        /// <summary>
        /// For more information about this Pipeline configuration check the documentation https://docs.microsoft.com/en-us/dotnet/api/microsoft.ml.trainextensions.forecastbyssa?view=ml-dotnet
        /// This technique is called Singular Spectrum Analysis (SSA) that works well for predicting values in the short-term.
        /// </summary>
        private IEstimator<ITransformer> BuildTrainingPipeline(int trainSize)
        {
            // With 18 training points and a horizon of 5, this gives min(8, max(7, 5)) = 7. With
            // very few points, trainSize / 2 - 1 can reach zero or below, which the SSA trainer
            // will not accept.
            var seriesLength = Math.Min(trainSize / 2 - 1, Math.Max(7, _settings.Horizon));
            // Continuing the example, min(18, max(21, MaxSeriesLength)) gives 18, so the series
            // length never goes past the training size.
            var slidingWindowSize = Math.Min(trainSize, Math.Max(seriesLength * 3, _settings.MaxSeriesLength));
            var forecastingPipeline = _mlContext.Transforms.CopyColumns("Size", "Size")
                .AppendCacheCheckpoint(_mlContext)
                .Append(_mlContext.Forecasting.ForecastBySsa(outputColumnName: nameof(SizeForecastPredictionOutput.ForecastedSizes), inputColumnName: nameof(SizeForecastDataPoint.Size)
                , windowSize: seriesLength, seriesLength: slidingWindowSize, trainSize: trainSize, horizon: _settings.Horizon, isAdaptive: _settings.IsAdaptive
                , discountFactor: _settings.DiscountFactor, rankSelectionMethod: Microsoft.ML.Transforms.TimeSeries.RankSelectionMethod.Exact, rank: _settings.Rank
                , shouldStabilize: _settings.ShouldStabilize, confidenceLowerBoundColumn: "LowerBoundSizes", confidenceUpperBoundColumn: "UpperBoundSizes", confidenceLevel : _settings.ConfidenceLevel));
            return forecastingPipeline;
        }

        private ForecastBySsaMetrics Evaluate(IDataView testData, ITransformer model)
        {
            var result = new ForecastBySsaMetrics();
            //This model is predicting the quantity of sizes on all the TEST SET

            IDataView predictions = model.Transform(testData);

            // Actual values (truth)

            var actual = _mlContext.Data.CreateEnumerable<SizeForecastDataPoint>(testData, true)
                .Select(observed => (observed.Size, observed.SizeDate)).ToList();

            var actualValues = actual.Select(a => a.Size);

            // Predicted values
            var forecast = _mlContext.Data.CreateEnumerable<SizeForecastPredictionOutput>(predictions, reuseRowObject: true)
                .Select(prediction => prediction.ForecastedSizes[0]).ToList();

            //Providing an evaluation for the model is something really important since it allows us to understand more closely how our model is behaving.
            // Metric 1: Mean Absolute Error (MAE):
            // This measures the average absolute difference between the actual and 
            // predicted values. This metric provides an indication of how close the predicted values are to the actual values
            var errors = actual.Zip(forecast, (actualValue, forecastValue) => actualValue.Size - forecastValue).ToList();
            // Zip stops at the shorter sequence, so errors only cover test points that have both
            // an actual value and a forecast.
            float meanAbsoluteError = errors.Average(Math.Abs);

            // Metric 2: Root Mean Squared Error (RMSE):
            // This measures the square root of the average squared difference between
            // the actual and predicted values. It penalizes larger errors more heavily
            // than MAE

            double rootMeanSquaredError = Math.Sqrt(errors.Average(error => Math.Pow(error, 2)));

            // Metric 3: R-squared(Coefficient of Determination):
            // This metric represents the proportion of the variance in the dependent
            // variable that is explained by the independent variable(s). An R-squared
            // value close to 1 indicates a good fit.

            double mean = actualValues.Average();
            double totalSumOfSquares = actualValues.Sum(y => Math.Pow(y - mean, 2));
            // Only the first forecast step per test row is compared, matching forecast[0] used for
            // MAE and RMSE.
            double residualSumOfSquares = actualValues.Zip(forecast, (y, yPred) => Math.Pow(y - yPred, 2)).Sum();
            // A test set whose values are all equal has no variance, so R-squared is reported as 0
            // instead of dividing by zero.
            double rSquared = totalSumOfSquares == 0 ? 0 : 1 - (residualSumOfSquares / totalSumOfSquares);

            result.MeanAbsoluteError = meanAbsoluteError;
            result.RootMeanSquaredError = rootMeanSquaredError;
            result.RSquared = rSquared;
            return result;
        }
      
        public async Task<Entities.MachineLearning.StorageUnitModelEntity> Train(List<AIStorageUnitSizeDto> storageUnitSizes)
        {
            try
            {
                System.Diagnostics.Stopwatch stp = new System.Diagnostics.Stopwatch();
                stp.Start();
                DateTime trainingStartedAt = DateTime.UtcNow;
                var trainData = new List<SizeForecastDataPoint>();
                var testData = new List<SizeForecastDataPoint>();
                // GetDatasets fills trainData and testData in place and returns false, leaving
                // them empty, when there is too little data.
                var trainModel = await GetDatasets(storageUnitSizes, trainData, testData);

                if (!trainModel)
                {
                    Common.Log.Debug("SizeForecastModel->Train -> It was not possible to train a model because we don't have enough data for : " + _model.GetModelFilePath());
                    stp.Stop();
                    // When there is too little data, a training-requested record is returned with
                    // a count of 0, since trainData was never filled.
                    return _model.GetNewTrainingRequestedModel(trainingStartedAt, trainingStartedAt.AddMilliseconds((double)stp.ElapsedMilliseconds), trainData.Count);
                }

                //Creating DataView for full datasets
                var allDataView = _mlContext.Data.LoadFromEnumerable(storageUnitSizes);
                //Creating the DataView For Train and Test Dataset (Creation of IDataView is required to run the Train extensions.)
                IDataView trainDataView = _mlContext.Data.LoadFromEnumerable(trainData);
                IDataView testDataView = _mlContext.Data.LoadFromEnumerable(testData);

                //Building the training pipeline
                var pipeline = BuildTrainingPipeline(trainData.Count);

                //Train the model given the pipeline
                var modelGenerator = pipeline.Fit(trainDataView);

                // Calculates the metrics of our model for evaluation purposes.
                var metrics = Evaluate(testDataView, modelGenerator);

                stp.Stop();
                // The end time comes from the stopwatch offset, not a second clock read, so the
                // duration always equals the measured elapsed time.
                DateTime trainingEndedAt = trainingStartedAt.AddMilliseconds((double)stp.ElapsedMilliseconds);                
                _model.PrintForecastBySsaMetrics(metrics);

                //Saving the best model
                var storageUnitModelEntity = _model.EvaluateAndSaveModel(_mlContext, modelGenerator, allDataView, metrics, _settings, trainingStartedAt, trainingEndedAt, trainData.Count);
                return storageUnitModelEntity;
            }
            catch (Exception ex)
            {
                // Any failure, including fit or save errors, is logged and turned into null, so
                // callers must check for null.
                Common.Log.Error("SizeForecastModel->Train: " + ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Predict function forecast the next natural value, in this context, a size of a storage unit.
        /// The storageUnitSizesToUpdate parameter holds newly available sizes used to update the model before forecasting.
        /// e.g.; Volume ABC123 has a size of 250GB, this method should forecast the next size
        /// </summary>
        /// <param name="storageUnitSizesToUpdate">Newly available sizes to update the saved model with.</param>
        /// <returns>The forecast, or null if no saved model exists.</returns>
        public SizeForecastPredictionOutput Predict(List<AIStorageUnitSizeDto> storageUnitSizesToUpdate)
        {
            // This throws when the list is null; only GetDataPointFromStorageUnit tolerates null.
            var updateModel = (storageUnitSizesToUpdate.Count > 0);
            //If there is no model for an specifc TargetId, SizeId, LevelId and JobTYpe just return.
            if (!System.IO.File.Exists(_model.GetModelFilePath()))
            {
                return null;
            }
            //We need to load the model that we've saved in the drive
            var model = _mlContext.Model.Load(_model.GetModelFilePath(), out DataViewSchema modelInputSchema);

            //We are loading the model and creating the time series engine
            //Ref:https://learn.microsoft.com/en-us/dotnet/api/microsoft.ml.transforms.timeseries.prediction#microsoft-ml-transforms-timeseries-prediction-createtimeseriesengine-1(microsoft-ml-datacatalog-datacontext-microsoft-ml-itransformer-microsoft-ml-dataviewschemadefinition-microsoft-ml-dataviewschemadefinition)

            var predictionEngine = model.CreateTimeSeriesEngine<SizeForecastDataPoint, SizeForecastPredictionOutput>(_mlContext);
            
            if (updateModel)
            {
                //Note -> Since we are working using some "memory" that is a pattern in SSA, this is how the model provides organic learning to update the forecasted values with newly available data.
                //Ref:https://github.com/dotnet/machinelearning/blob/main/src/Microsoft.ML.TimeSeries/TimeSeriesCatalog.cs#L770
                var dataPointList = GetDataPointFromStorageUnit(storageUnitSizesToUpdate);
                if (dataPointList != null)
                {                    
                    foreach (var sizeToUpdate in dataPointList)
                    {                        
                        // Each call feeds one reading into the engine's state. Readings go in list
                        // order, so callers must pass them oldest first.
                        predictionEngine.Predict(sizeToUpdate);
                    }
                }                

                // The updated state overwrites the saved model file before its record is stored,
                // so the next load resumes from these readings.
                predictionEngine.CheckPoint(_mlContext, _model.GetModelFilePath());
                var dt = Utilities.ToDataTable(new List<Entities.MachineLearning.StorageUnitModelEntity> { _model.GetLastTrainingCheckModel() });
                DAL.MachineLearning.StorageUnitModelDAL.Instance.CreateOrUpdateModels(dt);
            }        
            
            // With no input, this forecasts from the current state without changing it.
            var result = predictionEngine.Predict();
            return result;

        }
    }
}
