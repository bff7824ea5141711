/*
 * Looks up, lists and saves per-storage-unit models. Each lookup is keyed by storage-unit path and
 * model type. Single-model reads use the inherited Execute_Get, which builds a
 * StorageUnitModelEntity through StorageUnitModelMaterializator. The list reads return raw
 * DataSets, and saving sends a whole table in one call. Instance is created lazily on first
 * access.
 */
using DAL.Core;
using Entities.MachineLearning;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.MachineLearning
{
    public class StorageUnitModelDAL : ItemDAO<StorageUnitModelEntity, StorageUnitModelMaterializator>
    {
        protected StorageUnitModelDAL()
        {
        }

        public static StorageUnitModelDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new StorageUnitModelDAL();
                }
                return (StorageUnitModelDAL)_instance;
            }
        }

        /// <summary>
        /// The procedure decides which model is first for the given type.
        /// </summary>
        public StorageUnitModelEntity GetFirstModel(string modelType)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@model_type", SqlDbType.VarChar, modelType);
            return base.Execute_Get("MlGetFirstStorageUnitModel", paramList);
        }

        /// <summary>
        /// A model is found by the path string, not by a numeric id, so the path has to match
        /// exactly as the procedure compares it.
        /// </summary>
        public StorageUnitModelEntity GetModel(string storageUnitPath, string modelType)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@storageunit_path", SqlDbType.VarChar, storageUnitPath);
            paramList.AddInputParameter("@model_type", SqlDbType.VarChar, modelType);

            return base.Execute_Get("MlGetStorageUnitModel", paramList);
        }

        public DataSet GetAllModels(int serviceId)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@serviceId", SqlDbType.Int, serviceId);
            return DbHelper.ExecuteDataSet("MlGetAllStorageUnitModels", paramList);
        }

        /// <summary>
        /// Same filter as GetAllModels, but it calls a different procedure that only returns active
        /// models.
        /// </summary>
        public DataSet GetAllActiveModels(int serviceId)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@serviceId", SqlDbType.Int, serviceId);
            return DbHelper.ExecuteDataSet("MlGetAllActiveStorageUnitModels", paramList);
        }

        /// <summary>
        /// Inserts or updates many models in one table-valued call. The table's columns must line
        /// up in order with the server table type.
        /// </summary>
        public int CreateOrUpdateModels(DataTable models)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@data", SqlDbType.Structured, models);
            return Execute_StoredProcedure("MlSaveStorageUnitModels", paramList);
        }
    }
}
