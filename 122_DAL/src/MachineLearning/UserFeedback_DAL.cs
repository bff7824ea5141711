/*
 * Records user confirmations or rejections of machine-learning predictions through stored
 * procedures. Feedback on backup jobs can be saved one at a time, keyed by job time, target, level
 * and policy, or in bulk by backup id. Two further methods update a missed-backup prediction or a
 * storage-anomaly prediction. Every call carries the user's SID and runs through the inherited
 * Execute_StoredProcedure. The object is reached through the lazily created Instance property.
 */
using DAL.Core;
using Entities.MachineLearning;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DAL.MachineLearning
{
    public class UserFeedback_DAL : ItemDAO<UserFeedbackEntity, UserFeedbackMaterializator>
    {
        protected UserFeedback_DAL()
        {
        }

        public static UserFeedback_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UserFeedback_DAL();
                }
                return (UserFeedback_DAL)_instance;
            }
        }

        /// <summary>
        /// The single-row form identifies the job by its local time plus target, level and policy
        /// ids. ConfidenceLevel is sent as a bit, so true becomes 1 and false becomes 0.
        /// </summary>
        public int SaveUserFeedback(DateTime JobLocalDatetime, int TargetId, int LevelId, int BackupPolicyId, bool ConfidenceLevel, string type, string user_sid)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@joblocaldatetime", SqlDbType.DateTime, JobLocalDatetime);
            paramList.AddInputParameter("@target_id", SqlDbType.Int, TargetId);
            paramList.AddInputParameter("@level_id", SqlDbType.Int, LevelId);
            paramList.AddInputParameter("@backuppolicy_id", SqlDbType.Int, BackupPolicyId);
            paramList.AddInputParameter("@confidence_level", SqlDbType.Bit, ConfidenceLevel);
            paramList.AddInputParameter("@type", SqlDbType.VarChar, type);
            paramList.AddInputParameter("@user_sid", SqlDbType.VarChar, user_sid);
            return base.Execute_StoredProcedure("MlSaveUserFeedback", paramList);
        }

        /// <summary>
        /// Bulk form: each feedback becomes one row with its backup id and confidence flag. For
        /// example, two entities give a two-row table. An empty sequence still calls the procedure,
        /// with zero rows.
        /// </summary>
        public int SaveUserFeedback(IEnumerable<UserFeedbackEntity> feedbacks, string type, string user_sid)
        {
            DataTable dt = new DataTable();
            // Column order and types, Int64 then bool, must match the server table type, because
            // table-valued rows are matched by position.
            dt.Columns.Add(new DataColumn("backup_id", typeof(Int64)));
            dt.Columns.Add(new DataColumn("confidence_level", typeof(bool)));

            foreach (UserFeedbackEntity item in feedbacks)
            {
                dt.Rows.Add(item.BackupId, item.ConfidenceLevel);

            }
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@data", SqlDbType.Structured, dt);
            paramList.AddInputParameter("@type", SqlDbType.VarChar, type);
            paramList.AddInputParameter("@user_sid", SqlDbType.VarChar, user_sid);
            // The same type and SID apply to every row in the batch.
            return base.Execute_StoredProcedure("MlSaveUserFeedbacks", paramList);
        }

        /// <summary>
        /// Marks one missed-backup prediction, found by its 64-bit id, with the feedback time and
        /// the user who gave it.
        /// </summary>
        public void MlUpdateMissedBackupPrediction(long predictionId, DateTime feedbackDate, string userSid)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@prediction_id", SqlDbType.BigInt, predictionId);
            paramList.AddInputParameter("@feedbackdatetime", SqlDbType.DateTime, feedbackDate);
            paramList.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);

            Execute_StoredProcedure("MlUpdateMissedBackupPrediction", paramList);
        }

        /// <summary>
        /// The anomaly is found by server id, date and storage-unit name rather than by a
        /// prediction id. The parameters are added in a different order from the signature.
        /// </summary>
        public void MlUpdateStorageAnomalyPrediction(DateTime Date, int ServerId, string StorageUnit, bool confidence, string userSid)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@server_id", SqlDbType.Int, ServerId);
            paramList.AddInputParameter("@date", SqlDbType.DateTime, Date);
            paramList.AddInputParameter("@confidence_level", SqlDbType.Bit, confidence);
            paramList.AddInputParameter("@storageUnit", SqlDbType.VarChar, StorageUnit);
            paramList.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);


            Execute_StoredProcedure("MlUpdateStorageAnomalyPrediction", paramList);
        }
    }
}
