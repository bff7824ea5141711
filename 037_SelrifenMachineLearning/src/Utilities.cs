/*
 * Gathers static helpers for the machine-learning services. They give the model folder path,
 * random sample indexes, DataTables for the DAL, batches of a sequence, and the clients to train.
 * Entities move between lists and DataTables by a JSON round trip through Newtonsoft, so column
 * names follow the serialized property names.
 */
using Selrifen.MachineLearning.DTO;
using DAL.MachineLearning;
using Entities.MachineLearning;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.ML;

namespace Selrifen.MachineLearning
{
    public static class Utilities
    {
        /// <summary>
        /// The folder of the model files: the appSettings value MachineLearningModelsFolder (a relative
        /// one under the program's folder), or DalneNo/MachineLearningModels under the local application
        /// data folder when it is not set.
        /// </summary>
        public static string GetModelFolderPath()
        {
            string folder = System.Configuration.ConfigurationManager.AppSettings["MachineLearningModelsFolder"];
            // Path.Combine returns the setting itself when it is an absolute path, so the base
            // folder applies only to relative values.
            return string.IsNullOrEmpty(folder)
                ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DalneNo", "MachineLearningModels")
                : System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
        }

        /// <summary>
        /// Returns distinct values from 0 to maxNumber - 1. The loop runs while i &lt; count, so a
        /// fractional count rounds up: 2.5 gives three numbers. count must not exceed maxNumber, or
        /// the inner retry loop can never add a new value.
        /// </summary>
        public static IEnumerable<int> GetRandomNumbers(double count, int maxNumber)
        {
            HashSet<int> numbers = new HashSet<int>();
            Random random = new Random();
            for (int i = 0; i < count; i++)
            {
                while (!numbers.Add(random.Next(0, maxNumber)))
                {
                    /*do nothing */
                }
            }
            return numbers;
        }

        public static void CreateOrUpdateModels(List<ModelEntity> models)
        {
            var json = JsonConvert.SerializeObject(models, Formatting.Indented);
            var dt = JsonConvert.DeserializeObject<DataTable>(json);
            ModelDAL.Instance.CreateOrUpdateModels(dt);
        }
        
        public static DataTable ToDataTable(this List<StorageUnitModelEntity> models)
        {
            var json = JsonConvert.SerializeObject(models, Formatting.Indented);
            var dt = JsonConvert.DeserializeObject<DataTable>(json);
            return dt;
        }

        /// <summary>
        /// Each batch is a new list, so batches already yielded stay intact; 25 items with size 10
        /// give batches of 10, 10 and 5.
        /// </summary>
        public static IEnumerable<List<T>> Chunk<T>(this IEnumerable<T> source, int size)
        {
            var batch = new List<T>(size);
            foreach (var item in source)
            {
                batch.Add(item);
                if (batch.Count == size)
                {
                    yield return batch;
                    batch = new List<T>(size);
                }
            }
            if (batch.Count > 0) yield return batch;
        }

        public static IEnumerable<AIClient> GetClientsForTraining(int serviceId, int IntervalDaysToRetryTraining, int inactiveDaysBack, int sqlTimeOut)
        {
            // DeleteTMPClients runs only for a positive retry interval; 0 skips it.
            if (IntervalDaysToRetryTraining > 0)
                CompactClientDAL.Instance.DeleteTMPClients(serviceId, IntervalDaysToRetryTraining);

            var mtfClients = CompactClientDAL.Instance.GetCompactClients(serviceId, inactiveDaysBack, sqlTimeOut);
            // A null DataSet gives null here through ?., and so an empty sequence.
            if (mtfClients?.Tables[0] == null)
                return Enumerable.Empty<AIClient>();

            var json = JsonConvert.SerializeObject(mtfClients.Tables[0]);
            var serializedData = JsonConvert.DeserializeObject<List<AIClient>>(json);
            return serializedData;
        }
    }
}
