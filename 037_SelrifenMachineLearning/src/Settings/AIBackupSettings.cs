/*
 * Adds a lookup of the backup models stored for a service to the shared AI settings. GetModels
 * calls GetBackupModels, which reads every model row through ModelDAL and maps the first table
 * onto AIModel objects. It keeps only the two anomaly types and the missed-backup type.
 */
using Selrifen.MachineLearning.DTO;
using DAL.MachineLearning;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.MachineLearning.Settings
{
    public class AIBackupSettings: AISettings
    {
        public AIBackupSettings() : base()
        {
        }

        private static List<AIModel> GetBackupModels(int serviceId)
        {
            var ds = ModelDAL.Instance.GetAllModels(serviceId);
            if (ds == null || ds?.Tables.Count == 0 || ds?.Tables[0] == null)
                return new List<AIModel>();

            var json = JsonConvert.SerializeObject(ds.Tables[0]);
            var serializedData = JsonConvert.DeserializeObject<List<AIModel>>(json);
            // string.Equals here is ordinal and case-sensitive, so a type spelled in another case
            // is dropped.
            serializedData = serializedData.Where(x => x.ModelType.Equals("Anomaly_bytecount") || x.ModelType.Equals("Anomaly_jobduration") || ((x.ModelType.Equals("MissedBackups")))).ToList();
            return serializedData;
        }

        public List<AIModel> GetModels(int serviceId)
        {
            var allModels = GetBackupModels(serviceId);
            if (allModels != null ? !allModels.Any() : false)
                return new List<AIModel>();
            return allModels;
        }

    }

}
