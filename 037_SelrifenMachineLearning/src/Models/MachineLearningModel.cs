/*
 * Manages one AIModel record through its training lifecycle: the path of the saved ML.NET model
 * file, the JSON files of training and test data, a status string that moves among
 * "new_training_requested", "active" and "deleted", and the metrics and sample counts written back
 * into the record. CreateModel checks whether the record exists and the model file is present, and
 * persists status changes through Utilities.CreateOrUpdateModels. AllowToBeTrained decides whether
 * a training run is due. After training, EvaluteAndSaveModel checks the metrics against the
 * settings, may save the model file, and fills the record through PopulateModel. Every status
 * setter changes the shared _model instance, so entities returned later reflect earlier calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Selrifen.MachineLearning.DTO;
using Selrifen.MachineLearning.Settings;
using Entities.MachineLearning;
using Microsoft.ML;
using Microsoft.ML.Data;
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.Models
{
    public class MachineLearningModel
    {
        private readonly string _modelName;
        private readonly string _modelFilePath;
        private readonly string _modelFileTrainDataPath;
        private readonly string _modelFileTestDataPath;
        private readonly AIModel _model;
        /// <summary>
        /// Number of days added to LastTrainingCheckAt in AllowToBeTrained before a saved model may
        /// be retrained.
        /// </summary>
        private readonly int _intervalDaysToTryABetterModel;
        /// <summary>
        /// Compared in PopulateModel with the sum of regular and possible-negative samples; falling
        /// short only sets a comment and does not stop the model being saved.
        /// </summary>
        private readonly int _minimumBackupJobsToGenerateModel;

        public MachineLearningModel(string modelName, AIModel model, int intervalDaysToTryABetterModel, int minimumBackupJobsToGenerateModel)
        {
            _modelName = modelName;
            _model = model;
            _intervalDaysToTryABetterModel = intervalDaysToTryABetterModel;
            // The result is the models folder, then "<modelName>/<ModelFile>.zip". For example,
            // with model "jobs" and ModelFile "m1", the path ends in "MachineLearningModels/jobs/m1.zip".
            _modelFilePath = Path.Combine(Utilities.GetModelFolderPath(), modelName, _model.ModelFile + ".zip");
            // The training and test data files sit in a subfolder of the model's folder and are
            // named after ModelFile with a fixed suffix.
            _modelFileTrainDataPath = Path.Combine(Utilities.GetModelFolderPath(), modelName, Constants.TrainingDataPath, _model.ModelFile + "_trainingData.csv");
            _modelFileTestDataPath = Path.Combine(Utilities.GetModelFolderPath(), modelName, Constants.TrainingDataPath, _model.ModelFile + "_testData.csv");
            _minimumBackupJobsToGenerateModel = minimumBackupJobsToGenerateModel;
        }

        /// <summary>
        /// Serializes the whole sequence as one JSON array on a single line, leaving out null
        /// properties, and overwrites any existing file; every exception is logged and swallowed,
        /// so callers get no sign of failure.
        /// </summary>
        private static void GenerateJsonFile<T>(IEnumerable<T> data, string filePath)
        {
            try
            {
                var jsonString = JsonConvert.SerializeObject(data, Formatting.None,
                        new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore
                        });

                if (string.IsNullOrEmpty(jsonString))
                    return;

                using (var writer = new StreamWriter(filePath))
                {
                    writer.WriteLine(jsonString);
                }
            }
            catch (Exception e)
            {
                Common.Log.Error("MachineLearningModel->GenerateJsonFile: Error saving the training file " + filePath + " " + e.Message, e);
            }
        }

        /// <summary>
        /// Header names come from the public instance properties of the static type T; each value
        /// is written with ToString, and a null value becomes an empty field; null or empty data
        /// throws before the file is opened.
        /// </summary>
        private static void GenerateCsvFile<T>(IEnumerable<T> data, string filePath)
        {
            if (data == null || !data.Any())
                throw new ArgumentException("The data cannot be null or empty.");

            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            using (var writer = new StreamWriter(filePath))
            {
                // Write CSV header
                writer.WriteLine(string.Join(",", properties.Select(p => p.Name)));

                // Write data rows
                foreach (var item in data)
                {
                    var values = properties.Select(p => p.GetValue(item, null)?.ToString() ?? string.Empty);
                    writer.WriteLine(string.Join(",", values));
                }
            }
        }

        public string Status()
        {
            return _model.ModelStatus;
        }

        /// <summary>
        /// Goes through GenerateJsonFile, so a write failure is only logged.
        /// </summary>
        public void SaveTestData<T>(IEnumerable<T> data)
        {         
            GenerateJsonFile(data, _modelFileTestDataPath);
        }

        /// <summary>
        /// The list is cleared first, so it ends up empty whenever the status is not "active", the
        /// file is absent, or the file holds no text.
        /// </summary>
        private void GetJsonFile<T>(List<T> data, string filePath)
        {
            data?.Clear();
            if (!_model.ModelStatus.Equals("active") || !File.Exists(filePath))
                return;
            
            using (var reader = new StreamReader(filePath))
            {
                var jsonString = reader.ReadToEnd();
                if (string.IsNullOrEmpty(jsonString))
                    return;


                // A JSON literal null deserializes to null, and the list then stays empty.
                var loaded = JsonConvert.DeserializeObject<List<T>>(jsonString);
                if (loaded != null)
                    data?.AddRange(loaded);
            }
        }

        /// <summary>
        /// Fills the caller's list in place rather than returning a new one.
        /// </summary>
        public void GetTrainingData<T>(List<T> data)
        {
            GetJsonFile(data, _modelFileTrainDataPath);
        }

        public void GetTestData<T>(List<T> data)
        {
            GetJsonFile(data, _modelFileTestDataPath);
        }

        public void SaveTrainData<T>(IEnumerable<T> data)
        {
            GenerateJsonFile(data, _modelFileTrainDataPath);
        }

        public string GetModelFilePath()
        {
            return _modelFilePath;
        }

        public ModelEntity GetModelEntity()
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
        /// Only stamps the check time, which restarts the interval in AllowToBeTrained, and returns
        /// the stored metrics unchanged.
        /// </summary>
        public ModelEntity GetLastTrainingCheckModel()
        {
            _model.LastTrainingCheckAt = DateTime.UtcNow;
            return _model.GetModelEntity();
        }

        /// <summary>
        /// Returns true only when the record already has an id and its model file exists on disk;
        /// both other branches persist a status change and return false.
        /// </summary>
        public bool CreateModel()
        {
            // An id of 0 means the record has never been stored, so a first record is written with
            // status new_training_requested and every timestamp set to now.
            if (_model.ModelId == 0)
            {
                var additionalParams = new ModelAdditionalParamsEntity
                {
                    Comments = string.Format("{0} - First Training was requested. \n", DateTime.UtcNow),                   
                };
                _model.ModelStatus = "new_training_requested";
                _model.LastTrainingCheckComment = JsonConvert.SerializeObject(additionalParams);
                _model.TrainingStartedAt = DateTime.UtcNow;
                _model.TrainingEndedAt = DateTime.UtcNow;
                _model.LastTrainingCheckAt = DateTime.UtcNow;
                Utilities.CreateOrUpdateModels(new List<ModelEntity> { _model.GetModelEntity() });
                return false;
            }else if(File.Exists(GetModelFilePath()))
            {
                return true;
            }
            else
            {
                // Reuses the existing parameters JSON so the comment history is kept, zeroes the
                // sample counts and appends a dated note before marking the record "deleted".
                var additionalParams = JsonConvert.DeserializeObject<ModelAdditionalParamsEntity>(_model.LastTrainingCheckComment);
                additionalParams.SampleSizePositiveCases = 0;
                additionalParams.SampleSizeNegativeCases = 0;
                additionalParams.CountOfUserFeedback = 0;
                additionalParams.Comments += string.Format("{0} - The file was deleted. The system will try to generate a new one. \n", DateTime.UtcNow);
                _model.ModelStatus = "deleted";
                _model.LastTrainingCheckComment = JsonConvert.SerializeObject(additionalParams);
                Utilities.CreateOrUpdateModels(new List<ModelEntity> { _model.GetModelEntity() });
                return false;
            }
        }

        /// <summary>
        /// True in four cases: an unsaved record whose status is empty or new_training_requested; a
        /// saved record whose last check is older than the interval (with an interval of 7 and a
        /// last check 10 days ago, this is true); an active model with feedback newer than the last
        /// check; or any "deleted" record.
        /// </summary>
        public bool AllowToBeTrained(DateTime? lastfeedbackDate = null)
        {
            return (_model.ModelId == 0 && (string.IsNullOrEmpty(_model.ModelStatus) || _model.ModelStatus.Equals("new_training_requested"))) ||
                        (_model.ModelId > 0 && _model.LastTrainingCheckAt.AddDays(_intervalDaysToTryABetterModel) < DateTime.UtcNow) ||
                        (_model.ModelStatus.Equals("active") && lastfeedbackDate != null && lastfeedbackDate > _model.LastTrainingCheckAt) || _model.ModelStatus.Equals("deleted");

        }

        /// <summary>
        /// Writes the metrics, sample sizes and a fresh comment into the record and returns its
        /// entity; the comment replaces the earlier history instead of adding to it, as CreateModel
        /// does.
        /// </summary>
        public ModelEntity PopulateModel(double Accuracy, double Precision, double Recall, double F1Score, double AucRoc, DateTime TrainingStart, DateTime TrainingEnd, int SizeRegularData, int SizePossibleNegativeData, int SizeUserFeedback)
        {
            var comments = string.Empty;
            // With a minimum of 100 and sizes 40 + 30 = 70, this message is set, but an "active"
            // status below overwrites it.
            if (SizeRegularData + SizePossibleNegativeData < _minimumBackupJobsToGenerateModel)
            {
                comments = string.Format("{0} - Training didn't achieve the minimum requirements. \n", DateTime.UtcNow);
            }

            if (_model.ModelStatus.Equals("active"))
            {
                if (_model.ModelId == 0)
                    comments = string.Format("{0} - First Training realized. \n", DateTime.UtcNow);
                else
                    comments = string.Format("{0} - Replacing this model for a better one. \n", DateTime.UtcNow);
            }


            var additionalParams = new ModelAdditionalParamsEntity
            {
                SampleSizePositiveCases = SizeRegularData,
                SampleSizeNegativeCases = SizePossibleNegativeData,
                CountOfUserFeedback = SizeUserFeedback,
                Comments = comments
            };

            // A NaN accuracy is stored as 0; the other metrics are stored as given.
            _model.Accuracy = Double.IsNaN(Accuracy) ? 0 : Accuracy;
            _model.Precision = Precision;
            _model.Recall = Recall;
            _model.F1Score = F1Score;
            _model.AucRoc = AucRoc;

            _model.TrainingStartedAt = TrainingStart;
            _model.TrainingEndedAt = TrainingEnd;
            // Resetting the check time here starts a new interval for AllowToBeTrained.
            _model.LastTrainingCheckAt = DateTime.UtcNow;
            _model.LastTrainingCheckComment = JsonConvert.SerializeObject(
                additionalParams
            );
            return _model.GetModelEntity();
        }

        public void PrintRegressionMetrics(RegressionMetrics metrics)
        {
        }

        public void PrintBinaryMetrics(CalibratedBinaryClassificationMetrics metrics)
        {
        }


        /// <summary>
        /// The status is set before PopulateModel runs, so the "active" comment branch is skipped
        /// and only the minimum-size message can appear.
        /// </summary>
        public ModelEntity GetNewTrainingRequestedModel(
            DateTime trainingStart, DateTime trainingEnd, int sizeRegularData,int sizePossibleNegativeData,int sizeUserFeedback)
        {
            SetNewTrainingRequestedModel();
            return PopulateModel(0, 0, 0, 0, 0, trainingStart, trainingEnd, sizeRegularData, sizePossibleNegativeData, sizeUserFeedback);
        }
       
        /// <summary>
        /// If the metrics meet the settings' minimums, the status becomes "active" and the model
        /// file is written when the record is new, the file is missing, or the settings judge the
        /// new metrics better than the stored ones; otherwise the stored metrics are kept. If the
        /// minimums are not met, the metrics are recorded with status new_training_requested and no
        /// file is saved.
        /// </summary>
        public ModelEntity EvaluteAndSaveModel(
            MLContext mlContext, ITransformer modelGenerator, IDataView trainDataView, CalibratedBinaryClassificationMetrics metrics, AISettings settings,
            DateTime trainingStart, DateTime trainingEnd, int sizeRegularData, int sizePossibleNegativeData, int sizeUserFeedback)
        {
            
            try
            {
                if (settings.MeetsMinimumRequirements(metrics))
                {
                    SetActiveModel();
                    // The comparison sees the record's old metrics, because PopulateModel has not
                    // yet overwritten them.
                    if (GetModelId() == 0 || !File.Exists(GetModelFilePath()) || (GetModelId() > 0 && settings.IsNewModelBetterThanOld(metrics, _model.GetModelEntity())))
                    {
                        mlContext.Model.Save(modelGenerator, trainDataView.Schema, GetModelFilePath());
                        Common.Log.Debug("Model generated for : " + GetModelFilePath());
                    }
                    else
                    {
                        // Returns without PopulateModel, so the record keeps its previous metrics
                        // and sample sizes.
                        return GetLastTrainingCheckModel();
                    }
                }
                else
                    SetNewTrainingRequestedModel();

                // Binary metrics map directly: positive precision and recall fill the Precision
                // and Recall fields.
                return PopulateModel(
                        metrics.Accuracy, metrics.PositivePrecision, metrics.PositiveRecall, metrics.F1Score, metrics.AreaUnderRocCurve, trainingStart, trainingEnd, sizeRegularData, sizePossibleNegativeData, sizeUserFeedback
                    );
                 
            }
            catch (Exception e)
            {
                // Any failure, including a failed save, yields null, so callers must handle a null
                // entity.
                Common.Log.Error("MachineLearningModel->SaveModel: Error on saving the generated model " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Follows the same flow as the binary overload but takes regression metrics.
        /// </summary>
        public ModelEntity EvaluteAndSaveModel(
            MLContext mlContext, ITransformer modelGenerator, IDataView trainDataView, RegressionMetrics metrics, AISettings settings,
            DateTime trainingStart, DateTime trainingEnd, int sizeRegularData, int sizePossibleNegativeData, int sizeUserFeedback)
        {

            try
            {
                if (settings.MeetsMinimumRequirements(metrics))
                {
                    SetActiveModel();
                    if (GetModelId() == 0 || !File.Exists(GetModelFilePath()) || (GetModelId() > 0 && settings.IsNewModelBetterThanOld(metrics, _model.GetModelEntity())))
                    {
                        mlContext.Model.Save(modelGenerator, trainDataView.Schema, GetModelFilePath());
                        Common.Log.Debug("Model generated for : " + GetModelFilePath());
                    }
                    else
                    {
                        return GetLastTrainingCheckModel();
                    }
                }
                else
                    SetNewTrainingRequestedModel();

                // Regression values fill the binary-named fields: R-squared (NaN becomes 0) goes
                // to Accuracy, mean absolute error to both Precision and F1Score, root mean
                // squared error to Recall, and the loss function to AucRoc.
                return PopulateModel(
                        Double.IsNaN(metrics.RSquared) ? 0 : metrics.RSquared, metrics.MeanAbsoluteError, metrics.RootMeanSquaredError, metrics.MeanAbsoluteError, metrics.LossFunction, trainingStart, trainingEnd, sizeRegularData, sizePossibleNegativeData, sizeUserFeedback
                    );

            }
            catch (Exception e)
            {
                // As in the binary overload, any exception is logged and null is returned.
                Common.Log.Error("MachineLearningModel->SaveModel: Error on saving the generated model " + e.Message);
                return null;
            }
        }
    }
}
