/*
 * Wraps the stored procedures that keep a temporary per-service client list and fetch client and
 * target data for prediction runs. Callers reach it through the lazily created Instance property.
 * Each method builds a list of named SqlParameters and runs one procedure. Writes go through the
 * inherited Execute_StoredProcedure, and their results are discarded. Reads go through
 * DbHelper.ExecuteDataSet with a timeout chosen by the caller, and the raw DataSet comes back
 * without being mapped to entities.
 */
using DAL.Core;
using Entities.MachineLearning;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.MachineLearning
{
    public class CompactClientDAL : ItemDAO<CompactClientEntity, CompactClientbMaterializator>
    {
        /// <summary>
        /// The constructor is protected, so code outside this class hierarchy has to go through
        /// Instance.
        /// </summary>
        protected CompactClientDAL()
        {
        }

        public static CompactClientDAL Instance
        {
            get
            {
                // The object is created on first access and stored in the inherited _instance
                // field. Later calls return that same object.
                if (_instance == null)
                {
                    _instance = new CompactClientDAL();
                }
                // The cast is needed because the field is shared through the base type rather than
                // typed as this class.
                return (CompactClientDAL)_instance;
            }
        }

        /// <summary>
        /// Removes temporary client rows for one service. The age cut-off, expirationDays, is
        /// interpreted entirely by the procedure.
        /// </summary>
        public void DeleteTMPClients(int serviceId, int expirationDays)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@service_id", SqlDbType.Int, serviceId);
            paramList.AddInputParameter("@expirationDays", SqlDbType.Int, expirationDays);

            base.Execute_StoredProcedure("MlDeleteTMPClients", paramList);
        }

        /// <summary>
        /// Adds one client to a service's temporary list with an absolute expiry time.
        /// </summary>
        public void InsertTMPClient(int serviceId, int clientId, DateTime expirationTime)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@service_id", SqlDbType.Int, serviceId);
            paramList.AddInputParameter("@client_id", SqlDbType.Int, clientId);
            paramList.AddInputParameter("@expirationTime", SqlDbType.DateTime, expirationTime);


            base.Execute_StoredProcedure("MLInsertTMPClient", paramList);
        }

        public DataSet GetCompactClients(int serviceId, int inactiveDaysBack, int timeOut)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@service_Id", SqlDbType.Int, serviceId);
            paramList.AddInputParameter("@inactiveDaysBack", SqlDbType.Int, inactiveDaysBack);

            // A larger timeOut only lengthens how long the command may run. It does not change
            // which rows come back.
            return DbHelper.ExecuteDataSet("MlGetActiveClients", paramList, timeOut);
        }

        public DataSet GetMissedClientsForPrediction(int inactiveDaysBack, string modelType, int timeOut)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@inactiveDaysBack", SqlDbType.Int, inactiveDaysBack);
            paramList.AddInputParameter("@modelType", SqlDbType.VarChar, modelType);

            return DbHelper.ExecuteDataSet("MlGetMissedClientsForPrediction", paramList, timeOut);
        }


        public DataSet GetMissedTargetsForPrediction(string modelType, DateTime minJobDates, List<int> clientIds, int timeOut)
        {
            // A null or empty id list returns an empty DataSet without touching the database. For
            // example, [] gives a DataSet with no tables.
            if (clientIds == null || clientIds.Count == 0)
            {
                return new DataSet();
            }

            // The ids are sent as a one-column table-valued parameter. Each id becomes one row, so
            // [5, 9] gives two rows in the Id column.
            DataTable dt = new DataTable();
            dt.Columns.Add("Id", typeof(int));

            clientIds.ForEach(x =>
            {
                dt.Rows.Add(x);
            });

            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@modelType", SqlDbType.VarChar, modelType);
            paramList.AddInputParameter("@minJobDates", SqlDbType.DateTime, minJobDates);
            paramList.AddInputParameter("@clientIds", SqlDbType.Structured, dt);

            return DbHelper.ExecuteDataSet("MlGetMissedTargetsForPrediction", paramList, timeOut);
        }
    }
}
