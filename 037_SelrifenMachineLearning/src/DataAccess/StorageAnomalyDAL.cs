/*
 * Reads storage units and their size history for the storage anomaly model, and saves its
 * predicted anomalies, all through StorageUnitDAL using the SQL timeout given at construction.
 * Reads convert the first DataSet table to typed lists through a JSON round-trip; on any exception
 * they log and return an empty list. The save logs and rethrows, so a failed write reaches the
 * caller. The class does not derive from StorageDAL: it repeats GetStorageUnits, and its size
 * query maps rows to AIStorageAnomalyDto instead of AIStorageUnitSizeDto.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Selrifen.MachineLearning.DTO;
using DAL;
using DAL.MachineLearning;
using Newtonsoft.Json;
using Common;

namespace Selrifen.MachineLearning.DataAccess
{
    public class StorageAnomalyDAL
    {
        public readonly int _sqlTimeOut;

        public StorageAnomalyDAL(int sqlTimeOut)
        {
            _sqlTimeOut = sqlTimeOut;
        }

        public List<AIStorageUnit> GetStorageUnits(int inactiveDaysBack)
        {
            try
            {
                DataSet dsStorageUnits = StorageUnitDAL.Instance.GetStorageUnits(inactiveDaysBack, _sqlTimeOut);
                if (dsStorageUnits?.Tables[0] == null)
                    return new List<AIStorageUnit>();

                var dataTable = dsStorageUnits.Tables[0];
                var json = JsonConvert.SerializeObject(dataTable);
                var ret = JsonConvert.DeserializeObject<List<AIStorageUnit>>(json);
                return ret;
            }
            catch (Exception ex)
            {
                Log.Error("Error on GetStorageUnits", ex);
                return new List<AIStorageUnit>();
            }
        }

        /// <summary>
        /// Makes the same StorageUnitDAL call as StorageDAL.GetStorageSizesToUpdateModel; only the
        /// target DTO differs, so the returned columns must fit AIStorageAnomalyDto properties.
        /// </summary>
        public List<AIStorageAnomalyDto> GetStorageSizesToUpdateModel(int serviceId, string storageUnitPath, int serverId)
        {
            try
            {
                DataSet dsSizes = StorageUnitDAL.Instance.GetStorageSizesToUpdateModel(serviceId, storageUnitPath, serverId, _sqlTimeOut);
                if (dsSizes?.Tables[0] == null)
                    return new List<AIStorageAnomalyDto>();

                var json = JsonConvert.SerializeObject(dsSizes.Tables[0]);
                var ret = JsonConvert.DeserializeObject<List<AIStorageAnomalyDto>>(json);
                return ret;
            }
            catch (Exception ex)
            {
                Log.Error("Error on GetStorageSizesToUpdateModel", ex);
                return new List<AIStorageAnomalyDto>();
            }
        }

        /// <summary>
        /// The plain throw keeps the original stack trace after logging.
        /// </summary>
        public void SavePredictions(int serverId, List<StorageAnomalyPredicted> predictedEntities)
        {
            try
            {
                var json = JsonConvert.SerializeObject(predictedEntities, Formatting.Indented);
                var dataTable = JsonConvert.DeserializeObject<DataTable>(json);
                StorageUnitDAL.Instance.SavePredictedAnomalies(serverId, dataTable, _sqlTimeOut);
            }
            catch (Exception ex)
            {
                Log.Error("Error on SavePredictions for StorageAnomaly: ", ex);
                throw;
            }
        }
    }
}
