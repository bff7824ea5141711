/*
 * Reads and saves prediction models through stored procedures, reached through the lazily created
 * Instance property. The single-model lookups go through the inherited Execute_Get, which returns
 * a ModelEntity built by ModelMaterializator. GetAllModels returns an untyped DataSet, and saving
 * sends a whole table in one call.
 */
using DAL.Core;
using Entities.MachineLearning;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.MachineLearning
{
    public class ModelDAL : ItemDAO<ModelEntity, ModelMaterializator>
    {
        protected ModelDAL()
        {
        }

        public static ModelDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ModelDAL();
                }
                return (ModelDAL)_instance;
            }
        }

        /// <summary>
        /// Looks up a model by type alone. Which model counts as first is decided by the procedure.
        /// </summary>
        public ModelEntity GetFirstModel(string ModelType)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@model_type", SqlDbType.VarChar, ModelType);
            return base.Execute_Get("MlGetFirstModel", paramList);
        }

        public ModelEntity GetModel(int ClientId, int TargetId, int LevelId, int PolicyId, string ModelType)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@client_id", SqlDbType.Int, ClientId);
            paramList.AddInputParameter("@target_id", SqlDbType.Int, TargetId);
            paramList.AddInputParameter("@level_id", SqlDbType.Int, LevelId);
            paramList.AddInputParameter("@backuppolicy_id", SqlDbType.Int, PolicyId);
            paramList.AddInputParameter("@model_type", SqlDbType.VarChar, ModelType);

            return base.Execute_Get("MlGetModel", paramList);
        }

        public DataSet GetAllModels(int serviceId)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@serviceId", SqlDbType.Int, serviceId);
            return DbHelper.ExecuteDataSet("MlGetAllModels", paramList);
        }

        /// <summary>
        /// The whole table goes in as one table-valued parameter, so the procedure handles inserts
        /// and updates together. Its columns must match the server table type in order.
        /// </summary>
        public int CreateOrUpdateModels(DataTable models)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@data", SqlDbType.Structured, models);
            return Execute_StoredProcedure("MlSaveModels", paramList);
        }
    }
}
