/*
 * Passes machine-learning user feedback to the UserFeedback_DAL singleton, for a batch of entries,
 * one job's entry, a missed-backup prediction or a storage anomaly prediction. Each method wraps
 * its single DAL call in a try/catch that logs the exception message and swallows it, so callers
 * get no signal of failure. The methods share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using Common;
using Entities.MachineLearning;
using DAL.MachineLearning;

namespace BLL.MachineLearning
{
    public class UserFeedbackBLL
    {
        /// <summary>
        /// The type and user_sid apply to every entry in the batch and go unchanged to the DAL
        /// overload that takes the sequence.
        /// </summary>
        public static void SaveUserFeedbacks(IEnumerable<UserFeedbackEntity> feedbacks, string type, string user_sid)
        {
            try
            {
                UserFeedback_DAL.Instance.SaveUserFeedback(feedbacks, type, user_sid);
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace, and the exception is not
                // rethrown.
                Log.Error("UserFeedbackBLL->SaveUserFeedbacks failed to add user feedbacks with exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Calls the same-named DAL overload for one entry, identified by the job's local time,
        /// target, level and backup policy.
        /// </summary>
        public static void SaveUserFeedback(DateTime JobLocalDatetime, int TargetId, int LevelId, int BackupPolicyId, bool ConfidenceLevel, string type, string user_sid)
        {
            try
            {
                UserFeedback_DAL.Instance.SaveUserFeedback(JobLocalDatetime, TargetId, LevelId, BackupPolicyId, ConfidenceLevel, type, user_sid);
            }
            catch (Exception ex)
            {
                Log.Error("UserFeedbackBLL->SaveUserFeedback failed to add user feedback with exception: " + ex.Message);
            }
        }

        public static void UpdateMissedBackupPrediction(long predictionId, DateTime feedbackDate, string userSid)
        {
            try
            {
                // The prediction is found by its id and gets the feedback date and user sid.
                UserFeedback_DAL.Instance.MlUpdateMissedBackupPrediction(predictionId, feedbackDate, userSid);
            }
            catch (Exception ex)
            {
                Log.Error("UserFeedbackBLL->UpdateMissedBackupPrediction failed to update user feedback with exception: " + ex.Message);
            }
        }

        public static void UpdateStorageAnomalyPrediction(DateTime Date, int ServerId, string StorageUnit, bool confidence, string userSid)
        {
            try
            {
                // The anomaly is found by date, server id and storage unit together; confidence is
                // passed as given.
                UserFeedback_DAL.Instance.MlUpdateStorageAnomalyPrediction(Date, ServerId, StorageUnit, confidence, userSid);
            }
            catch (Exception ex)
            {
                Log.Error("UserFeedbackBLL->UpdateStorageAnomalyPrediction failed to update user feedback with exception: " + ex.Message);
            }
        }
    }
}
