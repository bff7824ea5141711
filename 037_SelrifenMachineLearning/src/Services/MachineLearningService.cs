/*
 * Creates the folders that hold one named model's files and finds model descriptors in an
 * in-memory list. The constructor builds the folder chain (root model folder, a subfolder named
 * after the model, and its training-data subfolder) and keeps the model subfolder's path. GetModel
 * returns the first list entry matching client, target, level, policy and model type, or else a
 * new unsaved descriptor built from those keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Selrifen.MachineLearning.DTO;

namespace Selrifen.MachineLearning.Services
{
    public class MachineLearningService
    {

        private readonly string _modelPath;
        private readonly string _modelName;
        private readonly List<AIModel> _models;

        private readonly Microsoft.ML.MLContext _mlContext = new Microsoft.ML.MLContext();
        public MachineLearningService(string modelName, List<AIModel> models)
        {
            // A null list becomes an empty one, so GetModels never returns null.
            _models = models ?? new List<AIModel>();
            _modelName = modelName;
            // Folders are created here, so constructing the service already touches the file
            // system.
            _modelPath = CreateModelFilesDirectory(modelName);
                        
        }

        private string GetFolderPath() => Utilities.GetModelFolderPath();

        private string CreateModelFilesDirectory(string modelName)
        {            
            string folderPath = GetFolderPath();
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            folderPath = Path.Combine(folderPath, modelName);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            var trainingDataFolderPath = Path.Combine(folderPath, Constants.TrainingDataPath);
            if(!Directory.Exists(trainingDataFolderPath))
            {
                Directory.CreateDirectory(trainingDataFolderPath);
            }
            return folderPath;
        }

        public List<AIModel> GetModels() => _models;

        public AIModel GetModel(int ClientId, int TargetId, int LevelId, int PolicyId, string ModelType)
        {
            AIModel model = new AIModel();
            // ModelType is compared with string.Equals, which is case-sensitive and ordinal.
            if (_models != null && _models.Exists(x => x.ClientId == ClientId && x.TargetId == TargetId 
                && x.LevelId == LevelId && x.BackupPolicyId == PolicyId && x.ModelType.Equals(ModelType)))
            {
                model =  _models.Where(x => x.ClientId == ClientId && x.TargetId == TargetId
                && x.LevelId == LevelId && x.BackupPolicyId == PolicyId && x.ModelType.Equals(ModelType)).FirstOrDefault();
            }
            else
            {
                // ModelId 0 marks a descriptor that was not found in the list; e.g. TargetId 5,
                // LevelId 2, PolicyId 9, ModelType "Size" gives ModelFile "5-2-9-Size".
                model.ModelId = 0;
                model.ClientId = ClientId;
                model.TargetId = TargetId;
                model.LevelId = LevelId;
                model.BackupPolicyId = PolicyId;
                model.ModelType = ModelType;
                model.ModelStatus = string.Empty;
                model.ModelFile = string.Format("{0}-{1}-{2}-{3}", TargetId, LevelId, PolicyId, ModelType);
            }
            
            return model;
        }


        public string GetJobModelPath(BackupJob job, bool concatenateModelType)
        {
            // Without the model type the trailing dash stays, e.g. "5-2-9-", so this name never
            // equals one built with a type.
            string jobType = concatenateModelType ? job.ModelType : string.Empty;            
            return string.Format("{0}-{1}-{2}-{3}", job.TargetId, job.LevelId, job.BackupPolicyId, jobType);
        }
    }
}
