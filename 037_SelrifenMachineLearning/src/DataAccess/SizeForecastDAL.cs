/*
 * Extends StorageDAL with a save for storage size forecasts, using the inherited SQL timeout. The
 * prediction list is converted to a DataTable through a JSON round-trip and passed to
 * StorageUnitDAL with the server, model type, days until capacity is expected to be reached, and
 * model id. Errors are logged and thrown back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using DAL;
using DAL.MachineLearning;
using Entities.MachineLearning;
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DataAccess
{
    public class SizeForecastDAL : StorageDAL
    {
        public SizeForecastDAL(int sqlTimeOut) : base(sqlTimeOut)
        {
        }

        public void SavePredictions(List<SizeForecastPredicted> sizeForecastPredictions, int serverId, string modelType, int expectedCapacityReachedInDays, int modelId)
        {
            try
            {
                var json = JsonConvert.SerializeObject(sizeForecastPredictions, Formatting.Indented);
                var dataTable = JsonConvert.DeserializeObject<DataTable>(json);
                StorageUnitDAL.Instance.SavePredictions(dataTable, serverId, modelType, expectedCapacityReachedInDays, modelId, _sqlTimeOut);
            }
            catch (Exception e)
            {
                Log.Error("Error on SavePredictions: ", e);
                throw e;
            }
        }
    }
}
