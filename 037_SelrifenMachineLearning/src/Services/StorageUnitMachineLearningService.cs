/*
 * Holds the stored models for one model name and resolves the model record for a storage unit,
 * returning an unsaved placeholder when none matches. The constructor creates the models folder, a
 * subfolder for the model name and its training-data folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.MachineLearning.DTO;

namespace Selrifen.MachineLearning.Services
{
    public class StorageUnitMachineLearningService
    {
        private readonly string _modelPath;
        private readonly string _modelName;
        private readonly List<AIStorageUnitModel> _models;

        public StorageUnitMachineLearningService(string modelName, List<AIStorageUnitModel> models)
        {
            // A null list becomes an empty one, so GetModel can search it without a null check.
            _models = models ?? new List<AIStorageUnitModel>();
            _modelName = modelName;
            // The folders are created when the service is built, so an unwritable models folder
            // makes the constructor throw.
            _modelPath = CreateModelFilesDirectory(modelName);
        }

        private string GetFolderPath()
        {
            return Utilities.GetModelFolderPath();
        }

        /// <summary>
        /// Creates each level only when it is missing: the base models folder, then the model-name
        /// folder, then the training-data folder inside it. Returns the model-name folder.
        /// </summary>
        private string CreateModelFilesDirectory(string modelName)
        {
            var modelPath = GetFolderPath();
            if (!System.IO.Directory.Exists(modelPath))
            {
                System.IO.Directory.CreateDirectory(modelPath);
            }

            modelPath = System.IO.Path.Combine(modelPath, modelName);
            if (!System.IO.Directory.Exists(modelPath))
            {
                System.IO.Directory.CreateDirectory(modelPath);
            }

            var trainingDataPath = System.IO.Path.Combine(modelPath, Constants.TrainingDataPath);
            if (!System.IO.Directory.Exists(trainingDataPath))
            {
                System.IO.Directory.CreateDirectory(trainingDataPath);
            }

            return modelPath;
        }

        public List<AIStorageUnitModel> GetModels()
        {
            return _models;
        }

        public AIStorageUnitModel GetModel(string path, string modelType, int server_id)
        {
            // Matching uses only the path and model type; server_id affects only the placeholder's
            // file name.
            var model = _models.FirstOrDefault(sum => sum.StorageUnitPath == path && sum.ModelType == modelType);
            if (model != null) return model;
            // The placeholder uses ModelId 0 and an empty status, and its file name is built from
            // the server id and the path with slashes changed to dashes. For example, server 5 and
            // path "/data/a" give "5_-data-a".
            return new AIStorageUnitModel
            {
                ModelId = 0,
                ModelType = modelType,
                StorageUnitPath = path,
                ModelStatus = String.Empty,
                ModelFile = $"{server_id}_{path.Replace('/', '-')}"
            };
        }

        public string GetJobModelPath(AIStorageUnit storageUnit)
        {
            // Uses the same slash-to-dash conversion as the placeholder file name, but without the
            // server id prefix.
            return storageUnit.Path.Replace('/', '-');
        }
    }
}
