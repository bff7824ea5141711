/*
 * Fetches the backup jobs linked to one client's user feedback as an untyped DataSet through a
 * single stored procedure. Callers reach it through a lazily created shared instance, and the
 * materializator that maps one reader row to an entity is tied to the DAL through the generic base
 * type.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Entities.MachineLearning;
using Extensions;
using Common.Constants;
using Common.LogHelpers;

namespace DAL.MachineLearning
{
    public class BackupJobsFromUserFeedback_DAL : ItemDAO<BackupJobsFromUserFeedbackEntity, BackupJobsFromUserFeedbackMaterializator>
    {
        protected BackupJobsFromUserFeedback_DAL() : base() { }
        
        /// <summary>
        /// _instance is a static field of the generic base, so each closed ItemDAO type keeps its
        /// own copy, and the cast back to this class holds.
        /// </summary>
        public static new BackupJobsFromUserFeedback_DAL Instance
        {
            get
            {
                // If the variable holding the instance is null, create one
                if (_instance == null)
                {
                    _instance = new BackupJobsFromUserFeedback_DAL();
                }

                // Return the instance
                return _instance as BackupJobsFromUserFeedback_DAL;
            }
        }

        public DataSet GetUserFeedbackBackupJobsByClient(int client_id)
        {
            List<SqlParameter> paramsList = new List<SqlParameter>(); //parameter list
            paramsList.AddInputParameter("@client_id", SqlDbType.Int, client_id);
            return DbHelper.ExecuteDataSet("MlGetUserFeedbackBackupJobsByClient", paramsList);
        }
    }

    public class BackupJobsFromUserFeedbackMaterializator : MaterializatorBase<BackupJobsFromUserFeedbackEntity>
    {
        protected override BackupJobsFromUserFeedbackEntity ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<BackupJobsFromUserFeedbackEntity>();
        }

    }
}
