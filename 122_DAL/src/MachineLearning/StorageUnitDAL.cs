/*
 * Reads storage-unit data for forecasting models and writes back predictions and anomalies through
 * stored procedures. Reads return raw DataSets through DbHelper.ExecuteDataSet. Writes send a
 * table-valued @data parameter through the inherited Execute_StoredProcedure, and every call
 * carries a caller-supplied SQL timeout. The class is sealed and its constructor is private, so
 * Instance is the only way to get an object.
 */
using DAL.Core;
using Entities.MachineLearning;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.MachineLearning
{
    public sealed class StorageUnitDAL : ItemDAO<BackupJobEntity, StorageUnitMaterializator>
    {
        private StorageUnitDAL()
        {

        }

        public static StorageUnitDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new StorageUnitDAL();
                }
                return (StorageUnitDAL)_instance;
            }
        }

        public DataSet GetStorageSizesToUpdateModel(int serviceId, string storageUnitPath, int serverId, int sqlTimeOut)
        {

            List<SqlParameter> paramList = new List<SqlParameter>();
            // The service id is declared SmallInt even though the argument is an int, so values
            // must fit the range -32768 to 32767.
            paramList.AddInputParameter("@serviceId", SqlDbType.SmallInt, serviceId);
            paramList.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            // The unit is identified by its server id plus its path, not by a numeric key.
            paramList.AddInputParameter("@storageunit_path", SqlDbType.VarChar, storageUnitPath);

            return DbHelper.ExecuteDataSet("MlGetStorageUnitSizesToUpdateModel", paramList, sqlTimeOut);
        }

        public DataSet GetStorageUnits(int inactiveDaysBack, int sqlTimeOut) {

            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@inactiveDaysBack", SqlDbType.Int, inactiveDaysBack);

            return DbHelper.ExecuteDataSet("MlGetActiveStorageUnits", paramList, sqlTimeOut);
        }

        /// <summary>
        /// Saves one batch of forecast rows together with their server, model type, model id and
        /// the expected days until capacity is reached. It returns the inherited
        /// Execute_StoredProcedure's integer result unchanged.
        /// </summary>
        public int SavePredictions(DataTable data, int serverId, string modelType, int expectedCapacityReachedInDays, int modelId, int sqlTimeOut)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@data", SqlDbType.Structured, data);
            paramList.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            paramList.AddInputParameter("@model_type", SqlDbType.VarChar, modelType);
            paramList.AddInputParameter("@expected_capacity_reached_in_days", SqlDbType.Int, expectedCapacityReachedInDays);
            paramList.AddInputParameter("@model_id", SqlDbType.Int, modelId);

            return base.Execute_StoredProcedure("MlSaveSizeForecastPredictions", paramList, sqlTimeOut);
        }

        /// <summary>
        /// Anomalies for one server go in as a single table-valued parameter.
        /// </summary>
        public int SavePredictedAnomalies(int serverId, DataTable data, int sqlTimeOut)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@data", SqlDbType.Structured, data);
            paramList.AddInputParameter("@server_id", SqlDbType.Int, serverId);

            return base.Execute_StoredProcedure("MlSaveStorageAnomalies", paramList, sqlTimeOut);
        }

    }
}
