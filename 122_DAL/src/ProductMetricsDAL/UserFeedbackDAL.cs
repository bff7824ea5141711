using Common;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL.ProductMetricsDAL
{
    /// <summary>
    /// Data access to user feedback about UMP performed through different modals.
    /// </summary>
    public class UserFeedbackDAL
    {
        /// <summary>
        /// Get the next prompt date of the user
        /// </summary>
        /// <param name="userSId">The user SID</param>
        /// <returns>The date after which the user can be requested feedback, if any</returns>
        public static DateTime? GetUserNextFeedbackDate(string userSId)
        {
            // Stays null when the user has no row or the lookup fails.
            DateTime? nextFeedbackDate = null;
            List<SqlParameter> paramsList = new List<SqlParameter>
            {
                new SqlParameter("@user_sid", userSId),
            };

            // The using block disposes the connection even when the catch below swallows the
            // error.
            using (SqlConnection cnn = DbHelper.GetConnection(null, "GetUserNextFeedbackDate"))
            {
                try
                {
                    using (DataReaderAdapter dr = DbHelper.ExecuteReaderEx(cnn, "UmpGetUserNextFeedbackDate", paramsList))
                    {
                        if (dr.Read())
                        {
                            nextFeedbackDate = dr.GetDateTime("next_feedback_date");
                        }
                    }
                }
                catch (Exception)
                {
                    Log.Warn($"CanRequestFeedback: No next prompt date was found for user with SID {userSId}");
                }
            }
            return nextFeedbackDate;
        }

        /// <summary>
        /// Update the next prompt date of a user who dismissed/cancelled a feedback modal
        /// </summary>
        /// <param name="userSId">The user SID</param>
        /// <param name="nextPromptDate">The new prompt date for the user</param>
        public static void UserDismissedFeedback(string userSId, DateTime nextPromptDate)
        {
            // ExecuteProcedure failures propagate; only a negative result is logged without
            // throwing.
            SqlConnection cnn = DbHelper.GetConnection(null, "UserDismissedFeedback");
            int result = -1;
            try
            {
                List<SqlParameter> paramsList = new List<SqlParameter>
                {
                    new SqlParameter("@user_sid", userSId),
                    new SqlParameter("@next_feedback_date", nextPromptDate)
                };

                result = DbHelper.ExecuteProcedure(cnn, "UmpUserDismissedFeedback", paramsList);
            }
            finally { cnn.Close(); }
            // A negative count means no row was affected, for example under SET NOCOUNT ON; this
            // is logged, not thrown.
            if (result < 0)
            {
                Log.Error($"UserDismissedFeedback: Failed to update next prompt date for user with SID: {userSId}");
            }
        }

        /// <summary>
        /// Log the user provided feedback and update the next prompt date
        /// </summary>
        /// <param name="userSId">The user SID</param>
        /// <param name="score">The user feedback score</param>
        /// <param name="feedback">The user additional feedback/comment</param>
        /// <param name="feedbackDate">The timestamp of the feedback submission</param>
        /// <param name="nextPromptDate">The new prompt date for the user</param>
        public static void UserProvidedFeedback(string userSId, int score, string feedback, DateTime feedbackDate, DateTime nextPromptDate)
        {
            // Records the score and comment and moves the next prompt date in one procedure call.
            SqlConnection cnn = DbHelper.GetConnection(null, "UserProvidedFeedback");
            int result = -1;
            try
            {
                List<SqlParameter> paramsList = new List<SqlParameter>
                {
                    new SqlParameter("@user_sid", userSId),
                    new SqlParameter("@score", score),
                    new SqlParameter("@feedback_time", feedbackDate),
                    new SqlParameter("@next_feedback_date", nextPromptDate),
                    new SqlParameter("@additional", feedback),
                };

                result = DbHelper.ExecuteProcedure(cnn, "UmpAddUserFeedback", paramsList);
            }
            finally { cnn.Close(); }
            // A negative result is logged only; the caller is not told of the failure.
            if (result < 0)
            {
                Log.Error($"UserProvidedFeedback: Failed to record user feedback and did not update next prompt date for user with SID: {userSId}");
            }
        }

        /// <summary>
        /// Records a help button click against the current report name; failures are logged as a
        /// warning only.
        /// </summary>
        public static void LogHelpButtonClick(string currentReport)
        {
            SqlConnection cnn = DbHelper.GetConnection(null, "LogHelpButtonClick");
            int result = -1;
            try
            {
                List<SqlParameter> paramsList = new List<SqlParameter>
                {
                    new SqlParameter("@current_report", currentReport)
                };

                result = DbHelper.ExecuteProcedure(cnn, "UmpAddHelpButtonFeedback", paramsList);
            }
            finally { cnn.Close(); }
            if (result < 0)
            {
                Log.Warn($"UmpAddHelpButtonFeedback: Failed to log help button click.");
            }
        }
    }
}
