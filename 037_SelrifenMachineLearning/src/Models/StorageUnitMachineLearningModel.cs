/*
 * Manages one storage unit model record: decides whether it may be trained, stores and reloads its
 * training and test data, and after training writes the model file and fills the record with
 * metrics. The constructor builds every file path from the model name and ModelFile, so those
 * paths stay fixed for the life of the instance. Two training flows share this state: a time
 * series forecast (EvaluateAndSaveModel) and a binary classification (EvaluteAndSaveModel). Both
 * change ModelStatus in place on the shared _model among "active", "new_training_requested" and
 * "deleted" before building the returned entity, and those strings drive GetJsonFile,
 * AllowToBeTrained and both PopulateModel overloads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Selrifen.MachineLearning.DTO;
using Selrifen.MachineLearning.Settings;
using Entities.MachineLearning;
using Microsoft.ML;
using Microsoft.ML.Data;
using Microsoft.ML.Transforms.TimeSeries;
using Newtonsoft.Json;
using System.Reflection;

namespace Selrifen.MachineLearning.Models
{

    /// <summary>
    /// Only ModelExistsInMemoryAndInDisk writes the record to the database here; every other method
    /// changes _model in memory and returns an entity for the caller to store.
    /// </summary>
    public class StorageUnitMachineLearningModel
    {
        readonly string _modelName;
        readonly string _modelFilePath;
        readonly string _modelFileTrainDataPath;
        readonly string _modelFileTestDataPath;
        readonly AIStorageUnitModel _model;
        readonly int _serverId;
        readonly long _capacity;
        /// <summary>
        /// Stored on the record as whole hours, truncated, so 90 minutes is saved as 1.
        /// </summary>
        readonly TimeSpan _interval;
        readonly DateTime _lastTrainedStorageUnitSizeDate;
        /// <summary>
        /// Days that must pass after LastTrainingCheckAt before AllowToBeTrained lets an existing
        /// model be retrained.
        /// </summary>
        readonly int _intervalDaysToTryABetterModel;
        /// <summary>
        /// Compared with the sample count in PopulateModel; falling short only adds a comment and
        /// does not stop training.
        /// </summary>
        readonly int _minimumStorageUnitSizesToGenerateModel;

        public StorageUnitMachineLearningModel(string modelName, AIStorageUnitModel model, int intervalDaysToTryABetterModel, int minimumStorageUnitSizesToGenerateModel, int serverId, long capacity, TimeSpan interval, DateTime lastTrainedStorageUnitSizeDate)
        {
            _modelName = modelName;
            _model = model;
            _serverId = serverId;
            _capacity = capacity;
            _interval = interval;
            _lastTrainedStorageUnitSizeDate = lastTrainedStorageUnitSizeDate;
            _intervalDaysToTryABetterModel = intervalDaysToTryABetterModel;
            _minimumStorageUnitSizesToGenerateModel = minimumStorageUnitSizesToGenerateModel;

            // For example, modelName "A" and ModelFile "m" give <models folder>/A/m.zip.
            _modelFilePath = Path.Combine(Utilities.GetModelFolderPath(), modelName, _model.ModelFile + ".zip");
            // Training and test data sit in a Constants.TrainingDataPath subfolder beside the
            // model's zip file.
            _modelFileTrainDataPath = Path.Combine(Utilities.GetModelFolderPath(), modelName, Constants.TrainingDataPath, _model.ModelFile + "_trainingData.csv");
            _modelFileTestDataPath = Path.Combine(Utilities.GetModelFolderPath(), modelName, Constants.TrainingDataPath, _model.ModelFile + "_testData.csv");
        }

        /// <summary>
        /// Writes the whole collection as one line of JSON, leaving out null properties.
        /// </summary>
        private static void GenerateJsonFile<T>(IEnumerable<T> data, string filePath)
        {
            try
            {
                string modelDataSerialized = JsonConvert.SerializeObject(data,
                    Formatting.None,
                    new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });

                if (string.IsNullOrEmpty(modelDataSerialized))
                {
                    return;
                }


                // StreamWriter replaces any existing file, so each save overwrites the data from
                // the previous save.
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    sw.WriteLine(modelDataSerialized);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so SaveTrainData and SaveTestData give the
                // caller no sign of failure.
                Log.Error($"MachineLearningModel->GenerateJsonFile: Error saving the training file {filePath} {ex.Message}", ex);
            }
        }

        private static void GenerateCsvFile<T>(IEnumerable<T> data, string filePath)
        {
            if (data == null || !data.Any())
                throw new ArgumentException("The data cannot be null or empty.");

            // Obtain the properties of the type T
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // Create the stream of writing to the file
            using (StreamWriter sw = new StreamWriter(filePath))
            {
                // Write the CSV header with the name of the properties
                sw.WriteLine(string.Join(",", properties.Select(p => p.Name)));

                // Iterate over each element in the data collection
                foreach (var item in data)
                {
                    // Obtain the values of the properties of the item and convert them to a string
                    IEnumerable<string> values = properties.Select(p => p.GetValue(item, null)?.ToString() ?? string.Empty);
                    sw.WriteLine(string.Join(",", values));
                }
            }
        }

        public string Status()
        {
            return _model.ModelStatus;
        }

        public void SaveTestData<T>(IEnumerable<T> data)
        {
            GenerateJsonFile(data, _modelFileTestDataPath);
        }

        /// <summary>
        /// Fills the caller's list in place. Because the list is cleared first, the caller gets an
        /// empty list when the model is not active, the file is missing or the file is empty.
        /// </summary>
        private void GetJsonFile<T>(List<T> data, string filePath)
        {
            data?.Clear();

            // Data is only reloaded for an active model, so data saved for a model awaiting
            // training is not read back.
            if(!_model.ModelStatus.Equals("active") || !File.Exists(filePath))
                return;

            using (StreamReader reader = new StreamReader(filePath))
            {
                string jsonData = reader.ReadToEnd();

                if (string.IsNullOrEmpty(jsonData))
                    return;

                // The file must hold a JSON array of T, the shape GenerateJsonFile writes.
                List<T> loadedData = JsonConvert.DeserializeObject<List<T>>(jsonData);
                if (data != null && loadedData != null)
                    data.AddRange(loadedData);
            }

        }

        public void GetTrainingData<T>(List<T> data)
        {
            GetJsonFile<T>(data, _modelFileTrainDataPath);
        }

        public void GetTestData<T>(List<T> data)
        {
            GetJsonFile<T>(data, _modelFileTestDataPath);
        }

        public void SaveTrainData<T>(IEnumerable<T> data)
        {
            GenerateJsonFile(data, _modelFileTrainDataPath);
        }

        public string GetModelFilePath()
        {
            return this._modelFilePath;
        }

        public StorageUnitModelEntity GetModelEntity()
        {
            return _model.GetModelEntity();
        }

        public int GetModelId()
        {
            return _model.ModelId;
        }

        public string GetModelType()
        {
            return _model.ModelType;
        }

        public void SetNewTrainingRequestedModel()
        {
            _model.ModelStatus = "new_training_requested";
        }

        public void SetActiveModel()
        {
            _model.ModelStatus = "active";
        }

        /// <summary>
        /// Stamps the check time so the interval in AllowToBeTrained restarts, and leaves the
        /// metrics and status as they are.
        /// </summary>
        public StorageUnitModelEntity GetLastTrainingCheckModel()
        {
            _model.LastTrainingCheckAt = DateTime.UtcNow;
            return _model.GetModelEntity();
        }

        /// <summary>
        /// ModelId 0 means the record has never been stored. In that case a first record is stored
        /// with status new_training_requested and the method returns false. Otherwise it returns
        /// true only if the zip file exists. When the zip file is missing, the record is marked
        /// deleted and stored, and the method returns false.
        /// </summary>
        public bool ModelExistsInMemoryAndInDisk()
        {

            if (_model.ModelId == 0)
            {
                var comments = new SizeForecastModelAdditionalParamsEntity();
                // LastTrainingCheckComment holds a JSON object whose Comments text grows by one
                // timestamped line for each event.
                comments.Comments = $"{DateTime.UtcNow} - First Training was requested. \n";
                _model.ModelStatus = "new_training_requested";
                _model.LastTrainingCheckComment = Newtonsoft.Json.JsonConvert.SerializeObject(comments);
                _model.TrainingStartedAt = DateTime.UtcNow;
                _model.TrainingEndedAt = DateTime.UtcNow;
                _model.LastTrainingCheckAt = DateTime.UtcNow;
                CreateOrUpdateModel(_model.GetModelEntity());
                return false;
            }
            else
            {
                if (File.Exists(GetModelFilePath()))
                {
                    return true;
                }
                else
                {
                    // The stored comment is read back and extended, so earlier history is kept
                    // when the deletion note is added.
                    var comments = Newtonsoft.Json.JsonConvert.DeserializeObject<SizeForecastModelAdditionalParamsEntity>(_model.LastTrainingCheckComment);
                    comments.Comments += $"{DateTime.UtcNow} - The file was deleted. The system will try to generate a new one. \n";
                    _model.ModelStatus = "deleted";
                    _model.LastTrainingCheckComment = Newtonsoft.Json.JsonConvert.SerializeObject(comments);
                    CreateOrUpdateModel(_model.GetModelEntity());
                    return false;
                }
            }
        }

        /// <summary>
        /// Training is allowed in three cases: a new unstored record that has no status or is
        /// awaiting training, a stored record whose last check is older than the retry interval, or
        /// a record marked deleted.
        /// </summary>
        public bool AllowToBeTrained()
        {

            if (_model.ModelId == 0 &&
                (string.IsNullOrEmpty(_model.ModelStatus) || _model.ModelStatus.Equals("new_training_requested")))
                return true;

            // Example: with an interval of 7 days and a last check 10 days ago, the check date
            // plus 7 is before now, so training is allowed.
            if (_model.ModelId > 0 && _model.LastTrainingCheckAt.AddDays(_intervalDaysToTryABetterModel) < DateTime.UtcNow)
                return true;

            if (_model.ModelStatus.Equals("deleted"))
                return true;

            return false;
        }

        /// <summary>
        /// Method to populate the model with the size forecast metrics
        /// </summary>
        StorageUnitModelEntity PopulateModel(DateTime trainingStart, DateTime trainingEnd, int sizeData, float meanAbsoluteError, double rootMeanSquaredError, double rSquared)
        {

            // Builds the comment in steps. The comment then replaces LastTrainingCheckComment
            // instead of being added to it.
            var comment = string.Empty;
            if (sizeData < _minimumStorageUnitSizesToGenerateModel)
            {
                comment = $"{DateTime.UtcNow} - Training didn't achieve the minimum requirements. \n";
            }
            // When the status is active, this note is added after any minimum-requirements note.
            if (_model.ModelStatus.Equals("active"))
            {
                if (_model.ModelId == 0)
                    comment += $"{DateTime.UtcNow} - First Training realized. \n";
                else
                    comment += $"{DateTime.UtcNow} - Replacing this model for a better one. \n";
            }

            // For an active model, the overload below overwrites the comment with a single line.
            // Example: sizeData below the minimum, status active and ModelId 5 leave only the
            // "Replacing this model" line. For any other status the comment stays as built above.
            PopulateModel(trainingStart, trainingEnd, ref comment);


            SizeForecastModelAdditionalParamsEntity paramsEntity = new SizeForecastModelAdditionalParamsEntity
            {
                Comments = comment
            };

            _model.ServerId = _serverId;
            _model.Capacity = _capacity;
            // Fractional hours are dropped, so 36.5 hours becomes 36.
            _model.IntervalInHours = (int)_interval.TotalHours;
            _model.LastTrainedStorageUnitSizeDate = _lastTrainedStorageUnitSizeDate;
            _model.MeanAbsoluteError = meanAbsoluteError;
            _model.RootMeanSquaredError = rootMeanSquaredError;
            _model.RSquared = rSquared;
            _model.LastTrainingCheckComment = Newtonsoft.Json.JsonConvert.SerializeObject(paramsEntity);

            return _model.GetModelEntity();
        }

        /// <summary>
        /// Method to populate the model with common data
        /// </summary>
        void PopulateModel(DateTime trainingStart, DateTime trainingEnd, ref string comment)
        {
            if (_model.ModelStatus.Equals("active"))
            {
                if (_model.ModelId == 0)
                    comment = $"{DateTime.UtcNow} - First Training realized. \n";
                else
                    comment = $"{DateTime.UtcNow} - Replacing this model for a better one. \n";
            }

            _model.TrainingStartedAt = trainingStart;
            _model.TrainingEndedAt = trainingEnd;
            _model.LastTrainingCheckAt = DateTime.UtcNow;
        }

        public void PrintForecastBySsaMetrics(ForecastBySsaMetrics metrics)
        {
        }

        /// <summary>
        /// Marks the model as awaiting training and records zero error metrics, so the returned
        /// entity still carries the training times and any minimum-data note.
        /// </summary>
        public StorageUnitModelEntity GetNewTrainingRequestedModel(DateTime trainingStart, DateTime trainingEnd, int sizeData)
        {
            SetNewTrainingRequestedModel();
            return PopulateModel(trainingStart, trainingEnd, sizeData, 0, 0, 0);
        }


        /// <summary>
        /// Classification version: the five metrics are passed as zero and the three sample sizes
        /// are kept.
        /// </summary>
        public StorageUnitModelEntity GetNewTrainingRequestedModel(DateTime trainingStart, DateTime trainingEnd, int sizeRegularData, int sizePossibleNegativeData, int sizeUserFeedback)
        {
            SetNewTrainingRequestedModel();
            return PopulateModel(0, 0, 0, 0, 0, trainingStart, trainingEnd, sizeRegularData, sizePossibleNegativeData, sizeUserFeedback);
        }

        public StorageUnitModelEntity PopulateModel(double Accuracy, double Precision, double Recall, double F1Score, double AucRoc, DateTime TrainingStart, DateTime TrainingEnd, int SizeRegularData, int SizePossibleNegativeData, int SizeUserFeedback)
        {

            var comment = string.Empty;
            // Positive and negative samples are counted together against the minimum, and user
            // feedback is not counted.
            if (SizeRegularData + SizePossibleNegativeData < _minimumStorageUnitSizesToGenerateModel)
            {
                comment = $"{DateTime.UtcNow} - Training didn't achieve the minimum requirements. \n";
            }
            // For an active model the status note replaces the minimum-requirements note instead
            // of following it.
            if (_model.ModelStatus.Equals("active"))
            {
                if (_model.ModelId == 0)
                    comment = $"{DateTime.UtcNow} - First Training realized. \n";
                else
                    comment = $"{DateTime.UtcNow} - Replacing this model for a better one. \n";
            }


            ModelAdditionalParamsEntity paramsEntity = new ModelAdditionalParamsEntity
            {
                SampleSizePositiveCases = SizeRegularData,
                SampleSizeNegativeCases = SizePossibleNegativeData,
                CountOfUserFeedback = SizeUserFeedback,
                Comments = comment
            };

            // A NaN accuracy is stored as 0, while the other metrics are stored as they are.
            _model.Accuracy = Double.IsNaN(Accuracy) ? 0 : Accuracy;
            _model.Precision = Precision;
            _model.Recall = Recall;
            _model.F1Score = F1Score;
            _model.AucRoc = AucRoc;
            _model.ServerId = _serverId;
            _model.Capacity = _capacity;
            _model.IntervalInHours = (int)_interval.TotalHours;
            _model.TrainingStartedAt = TrainingStart;
            _model.TrainingEndedAt = TrainingEnd;
            _model.LastTrainedStorageUnitSizeDate = _lastTrainedStorageUnitSizeDate;
            _model.LastTrainingCheckAt = DateTime.UtcNow;
            _model.LastTrainingCheckComment = Newtonsoft.Json.JsonConvert.SerializeObject(paramsEntity);

            return _model.GetModelEntity();
        }

        /// <summary>
        /// Method to save the model if the generated metrics are better than the old one
        /// </summary>
        public StorageUnitModelEntity EvaluateAndSaveModel(MLContext mlContext, ITransformer modelGenerator, IDataView allDataView, ForecastBySsaMetrics metrics, SizeForecastSettings settings, DateTime trainingStart, DateTime trainingEnd, int sizeData)
        {

            // Any exception returns null. Because the status may already have changed on _model,
            // the in-memory record can differ from what was last stored.
            try
            {
                // Metrics below the thresholds set new_training_requested, but the record is still
                // filled with those metrics and returned.
                if (settings.MeetsMinimumRequirements(metrics))
                {
                    // The model is set active before the comparison, so it stays active even when
                    // the existing file is kept.
                    SetActiveModel();
                    // A file is written for a model that has never been stored, when the zip file
                    // is missing, or when the settings judge the new metrics better than the
                    // stored ones.
                    if (GetModelId() == 0 || !File.Exists(GetModelFilePath()) || (GetModelId() > 0 && settings.IsNewModelBetterThanOld(metrics, _model.GetModelEntity())))
                    {
                        using (TimeSeriesPredictionEngine<SizeForecastDataPoint, SizeForecastPredictionOutput> timeSeriesPredictionEngine = modelGenerator.CreateTimeSeriesEngine<SizeForecastDataPoint, SizeForecastPredictionOutput>(mlContext))
                        {
                            // reuseRowObject returns the same object for each row, so each row
                            // must be used before the next is read, as Predict does here.
                            IEnumerable<SizeForecastDataPoint> sizeDataList = mlContext.Data.CreateEnumerable<SizeForecastDataPoint>(allDataView, reuseRowObject: true);

                            // Feeding every historical point in order moves the time series
                            // engine's internal state up to the end of the data.
                            foreach (var SizeForecast in sizeDataList)
                            {
                                timeSeriesPredictionEngine.Predict(SizeForecast);
                            }

                            // A prediction with no input takes the engine one step past the last
                            // point before its state is saved.
                            timeSeriesPredictionEngine.Predict();

                            // CheckPoint saves the model together with the engine's updated state
                            // to the zip path, so later forecasts continue from the end of the
                            // data.
                            timeSeriesPredictionEngine.CheckPoint(mlContext, GetModelFilePath());

                            Log.Debug("Model generated for : " + GetModelFilePath());

                        }
                    }
                    else
                    {
                        // Keeps the existing model file and metrics and only stamps the check
                        // time.
                        return GetLastTrainingCheckModel();
                    }
                }
                else
                    SetNewTrainingRequestedModel();

                return PopulateModel(trainingStart, trainingEnd, sizeData, metrics.MeanAbsoluteError, metrics.RootMeanSquaredError, metrics.RSquared);
            }
            catch (Exception ex)
            {
                Log.Error("StorageUnitMachineLearningModel->SaveModel: Error on saving the generated model " + ex.Message);

                return null;
            }

        }

        /// <summary>
        /// Same decision flow as EvaluateAndSaveModel, but the classification model is saved
        /// directly with the data schema and no time series state.
        /// </summary>
        public StorageUnitModelEntity EvaluteAndSaveModel(MLContext mlContext, ITransformer modelGenerator, IDataView trainDataView, CalibratedBinaryClassificationMetrics metrics,
                AISettings settings, DateTime trainingStart, DateTime trainingEnd, int sizeRegularData, int sizePossibleNegativeData, int sizeUserFeedback)
        {

            try
            {

                if (settings.MeetsMinimumRequirements(metrics))
                {
                    SetActiveModel();
                    if (GetModelId() == 0 || !File.Exists(GetModelFilePath()) || (GetModelId() > 0 && settings.IsNewModelBetterThanOld(metrics, _model.GetModelEntity())))
                    {
                        // Save trained model in MLNET File format
                        mlContext.Model.Save(modelGenerator, trainDataView.Schema, GetModelFilePath());

                        Log.Debug("Model generated for : " + GetModelFilePath());
                    }
                    else
                    {
                        return GetLastTrainingCheckModel();
                    }
                }
                else
                    SetNewTrainingRequestedModel();

                // Positive-class precision and recall are used, so the stored scores describe the
                // positive label only.
                return PopulateModel(metrics.Accuracy,
                metrics.PositivePrecision,
                metrics.PositiveRecall,
                metrics.F1Score,
                metrics.AreaUnderRocCurve,
                trainingStart,
                trainingEnd,
                sizeRegularData,
                sizePossibleNegativeData,
                sizeUserFeedback);


            }
            catch (Exception ex)
            {
                Log.Error("MachineLearningModel->SaveModel: Error on saving the generated model " + ex.Message);

                return null;
            }

        }

        public void PrintBinaryMetrics(CalibratedBinaryClassificationMetrics metrics)
        {
        }

        /// <summary>
        /// Wraps the single entity in a list and converts it to a DataTable for the data access
        /// layer's batch create-or-update call.
        /// </summary>
        protected void CreateOrUpdateModel(StorageUnitModelEntity modelEntity)
        {
            DAL.MachineLearning.StorageUnitModelDAL.Instance.CreateOrUpdateModels(Utilities.ToDataTable(new List<StorageUnitModelEntity> { modelEntity }));
        }
    }
}
