using BLL.Group;
using BLL.Mailing;
using Common;
using Common.Enums;
using DAL.ProductMetricsDAL;
using System;
using System.Linq;

namespace BLL.ProductMetrics
{
    public class UserFeedbackBLL
    {
        /// <summary>
        /// Returns true only when feedback is enabled globally and a stored next-prompt date exists
        /// and has passed; a user with no stored date is never prompted.
        /// </summary>
        public static Boolean CanRequestFeedback(String userSId)
        {
            DateTime? nextRequestDate = UserFeedbackDAL.GetUserNextFeedbackDate(userSId);

            String feedback = ConfigParamBLL.GetConfigParam("FeedbackEnabledGlobal", false);
            // Boolean.Parse throws if the config value is missing or is not "true"/"false", so a
            // bad setting raises an exception instead of disabling prompts.
            Boolean feedbackEnabled = Boolean.Parse(feedback);
            if (!feedbackEnabled)
            {
                Log.Warn("CanRequestFeedback: Feedback prompt disabled.");
                return false;
            }

            // The comparison is in UTC, matching the UTC dates written by DetermineNextPromptDate.
            if (nextRequestDate.HasValue && DateTime.UtcNow > nextRequestDate)
            {
                return true;
            }

            return false;
        }

        public static void UserDismissedFeedback(String userSId, Boolean delayNextPrompt)
        {
            // Dismissing without providing feedback uses the extended or default delay, depending
            // on delayNextPrompt.
            DateTime newRequestDate = DetermineNextPromptDate(delayNextPrompt, userProvidedFeedback: false);
            UserFeedbackDAL.UserDismissedFeedback(userSId, newRequestDate);
        }

        public static void UserProvidedFeedback(String userSId, Int32 score, String feedback, Boolean delayNextPrompt)
        {
            DateTime newRequestDate = DetermineNextPromptDate(delayNextPrompt, userProvidedFeedback: true);
            // One timestamp is shared by the stored record and the email so both show the same
            // recorded time.
            DateTime recordedDate = DateTime.UtcNow;

            UserFeedbackDAL.UserProvidedFeedback(userSId, score, feedback, recordedDate, newRequestDate);

            // The email goes out only after the database write; if the user lookup fails, the
            // feedback stays saved and no email is sent.
            SubmitUserFeedback(userSId, score, feedback, recordedDate);
        }

        /// <summary>
        /// This helper method determines what the next date for a feedback prompt should be given
        /// </summary>
        /// <param name="delayNextPrompt">If the next feedback prompt is to be delayed more than the default</param>
        /// <param name="userProvidedFeedback">If the user provided feedback and has been prompted too recently as a result</param>
        /// <returns>Date for the next feedback prompt</returns>
        private static DateTime DetermineNextPromptDate(Boolean delayNextPrompt, Boolean userProvidedFeedback)
        {
            String delayTimeInDaysStr;
            DateTime nextPromptDate = DateTime.UtcNow;

            // Determine how many days to delay
            if (userProvidedFeedback)
            {
                delayTimeInDaysStr = ConfigParamBLL.GetConfigParam("FeedbackProvidedDelay", false);
            }
            else
            {
                if (delayNextPrompt)
                {
                    delayTimeInDaysStr = ConfigParamBLL.GetConfigParam("FeedbackExtendedDelay", false);
                }
                else
                {
                    delayTimeInDaysStr = ConfigParamBLL.GetConfigParam("FeedbackDefaultDelay", false);
                }
            }

            // Int32.Parse throws on a missing or non-numeric setting; a negative value gives a
            // date already in the past.
            Int32 delayInDays = Int32.Parse(delayTimeInDaysStr);
            nextPromptDate = nextPromptDate.AddDays(delayInDays);
            return nextPromptDate;
        }

        /// <summary>
        /// Email a summary of the user's feedback that just submitted, to the recipient configured by the FeedbackRecipientEmail config parameter
        /// (there should only be one recipient for this email type, at this time)
        /// </summary>
        /// <param name="userSId"></param>
        /// <param name="score"></param>
        /// <param name="feedback"></param>
        /// <param name="feedbackDate"></param>
        private static void SubmitUserFeedback(String userSId, Int32 score, String feedback, DateTime feedbackDate)
        {
            // Local Variables
            String username = "";
            String emailSubject = "NPS User Feedback";
            String emailBody;
            String dateTimeKind = "";
            
            // Attempt to Get Username
            var users = BLL.Group.GroupBLL.GetHistoricUsersBySids(new System.Collections.Generic.List<string> { userSId });

            // Without a resolvable user name no email is sent, but the feedback has already been
            // recorded.
            if (users.Count < 1)
            {
                // No User Found
                Log.Warn($"SubmitUserFeedback: No user found with SID: {userSId}. Feedback email will not be sent.");
                return;
            }

            try
            {
                username = users.First().Name;
            }
            catch (Exception)
            {
                // No User Found
                Log.Warn($"SubmitUserFeedback: Failed to get username for user with SID: {userSId}. Feedback email will not be sent.");
                return;
            }

            // Process Feedback
            if (!String.IsNullOrWhiteSpace(feedback))
            {
                // Prefixing a newline puts free-text feedback on its own line of the email; blank
                // feedback adds nothing.
                feedback = $"\nAdditional Feedback: {feedback}";
            }

            // The UTC label is only added for UTC-kind dates; the caller passes DateTime.UtcNow,
            // so it is normally present.
            if (feedbackDate.Kind == DateTimeKind.Utc)
            {
                dateTimeKind = "UTC";
            }

            // Add Fields
            emailBody = $"Username: {username}, Score: {score}, Time Recorded: {feedbackDate.ToString("MM/dd/yyyy HH:mm:ss")} {dateTimeKind} {feedback}";

            // Send Email
            String emailRecipient = ConfigParamBLL.GetConfigParam("FeedbackRecipientEmail", false);
            String[] emailRecipients = new String[] { emailRecipient };
            MailingBLL.MailMessage(emailSubject, emailBody, emailRecipients);
        }

        public static void LogHelpButtonClick(String currentReport)
        {
            UserFeedbackDAL.LogHelpButtonClick(currentReport);
        }
    }
}
