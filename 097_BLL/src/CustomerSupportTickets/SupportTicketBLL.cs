/*
 * Runs the support ticket workflow. Tickets are loaded and saved through SupportTicketDAL, and the
 * Salesforce REST client lists account users, creates cases and uploads attachments; a separate
 * path sends the case as email instead. Each workflow step records its progress or failure in the
 * ticket's IssueStatus and saves it, and failures are rethrown as ApplicationException.
 * Attachments are local file paths joined by ';' in FileList; the upload and email paths try to
 * delete those files once they have finished, whether they succeeded or not.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;

using BLL.Config;
using BLL.Mailing;

using Selrifen.Reporting;

using BugUploader.SupportPortal.Services;

using Common;

using DAL;

using Entities;

namespace BLL.CustomerSupportTickets
{
    /// <summary>
    /// This class contains support ticket BLL fucntions
    /// </summary>
    public static class SupportTicketBLL
    {
        /// <summary>
        /// Never throws. On any failure Users is null and ErrorMessage holds the exception text; on
        /// an empty result Users is an empty list and ErrorMessage names the account id.
        /// </summary>
        public static SalesforceAccountUsersInfo GetAccountUsersInfo()
        {
            try
            {
                var salesforceConnectionDetails = SalesforceHelper.GetSalesforceConnectionDetails();
                var restApiClient = new SalesforceRestApiClient(salesforceConnectionDetails);
                var accountId = ConfigParamBLL.GetConfigParam("CustomerSupportAccountId");
                var getUsersResponse = restApiClient.GetAccountUsersResponse(accountId);
                // Users are sorted by Username, and ErrorMessage is empty only when at least one
                // user came back.
                return new SalesforceAccountUsersInfo
                {
                    Users = getUsersResponse.Records.OrderBy(x => x.Username).ToList(),
                    ErrorMessage = getUsersResponse.Records.Count > 0 ? "" : $"Could not find any users for given Selrifen Support Account Id: {accountId}."
                };
            }
            catch (Exception ex)
            {
                return new SalesforceAccountUsersInfo
                {
                    Users = null,
                    ErrorMessage = $"Could not get users for given Selrifen Support Account Id: {ex.Message}"
                };
            }
        }

        /// <summary>
        /// Create Support Ticket
        /// </summary>
        /// <param name="supportTicket"></param> 
        public static int Save(SupportTicket supportTicket)
        {
            return SupportTicketDAL.Instance.Save(supportTicket);
        }

        /// <summary>
        /// Creating the case returns only an Id, so the case is fetched again to get its
        /// CaseNumber. The Id is stored as SupportTicketLink, and
        /// UploadSupportTicketAttachmentsToSalesforce later uses it to attach files.
        /// </summary>
        public static void CreateCaseInSalesforce(int supportTicketId)
        {
            // Loaded outside the try, so a failure to load the ticket propagates without any
            // status change.
            var supportTicket = SupportTicketDAL.Instance.GetSupportTicketById(supportTicketId);
            try
            {
                var salesforceConnectionDetails = SalesforceHelper.GetSalesforceConnectionDetails();
                var restApiClient = new SalesforceRestApiClient(salesforceConnectionDetails);
                var createCaseResponse = restApiClient.CreateCase(supportTicket);
                var caseId = createCaseResponse.Id;
                var caseResponse = restApiClient.GetCaseById(caseId);
                var caseNumber = caseResponse.CaseNumber;
                supportTicket.IssueStatus = (byte)SupportTicket.EnumIssueStatus.SalesforceCaseCreated;
                supportTicket.SupportTicketLink = caseId;
                supportTicket.SupportTicketNumber = caseNumber;
                // The ticket is saved before the notification email; an exception from the email
                // still reaches the catch below, which sets SalesforceCaseCreationFailed.
                Save(supportTicket);

                var supportEmail = ConfigParamBLL.GetConfigParam("CustomerSupportEmail"); 
                var subject = $"New case {supportTicket.SupportTicketNumber} was created by {supportTicket.SupportUserName}, {restApiClient.GetAccountName()}";
                var description = $"Subject: {supportTicket.Subject}{Environment.NewLine}{Environment.NewLine}Description:{Environment.NewLine}{supportTicket.Description}";

                // The empty attachments string means the notification is sent with no attachments.
                SendEmail(supportEmail, subject, description, "");
            }
            catch (Exception ex)
            {
                supportTicket.IssueStatus = (byte)SupportTicket.EnumIssueStatus.SalesforceCaseCreationFailed;
                Save(supportTicket);
                var message = $"Could not create support case in Selrifen Customer Support Portal:{Environment.NewLine}{ex.Message}";
                Log.Error(message);
                // The original exception survives only as text in the message; it is not passed as
                // the inner exception.
                throw new ApplicationException(message);
            }
        }

        /// <summary>
        /// Uploads Support Ticket attachments from the list to the Salesforce site
        /// </summary>
        public static void UploadSupportTicketAttachmentsToSalesforce(int supportTicketId)
        {
            // Split runs before the try, so a null FileList throws here with no status change, and
            // no file deletion is attempted.
            var supportTicket = SupportTicketDAL.Instance.GetSupportTicketById(supportTicketId);
            var attachmentsList = supportTicket.FileList.Split(';');
            try
            {
                // The in-progress status is saved before connecting, so it shows in the stored
                // ticket while files upload.
                supportTicket.IssueStatus = (byte)SupportTicket.EnumIssueStatus.SalesforceUploadAttachments;
                Save(supportTicket);

                var salesforceConnectionDetails = SalesforceHelper.GetSalesforceConnectionDetails();
                var restApiClient = new SalesforceRestApiClient(salesforceConnectionDetails);

                // Files are uploaded one at a time; a missing file stops the loop, and files
                // uploaded before it stay attached to the case.
                foreach (var filePath in attachmentsList)
                {
                    var fileName = Path.GetFileName(filePath);
                    if (!File.Exists(filePath))
                    {
                        throw new ApplicationException($"Could not find file {filePath}");
                    }
                    var fileContent = File.ReadAllBytes(filePath);
                    var fileBase64Content = Convert.ToBase64String(fileContent); // base64 content
                    restApiClient.AddFileAttachment(supportTicket.SupportTicketLink, fileName, fileBase64Content);
                }
                // Clearing FileList on success means a later load of the ticket no longer points
                // at the deleted files.
                supportTicket.FileList = null;
                supportTicket.IssueStatus = (byte)SupportTicket.EnumIssueStatus.SalesforceUploadAttachmentsDone;
                Save(supportTicket);
            }
            catch (Exception ex)
            {
                supportTicket.IssueStatus = (byte)SupportTicket.EnumIssueStatus.SalesforceUploadAttachmentsFailed;
                Save(supportTicket);
                var message = $"Could not upload attachments to Selrifen Customer Support Portal:{Environment.NewLine}{ex.Message}";
                Log.Error(message);
                throw new ApplicationException(message);
            }
            finally
            {
                // Uses the list split before the try, so every listed file is deleted whether the
                // upload worked or not; each deletion error is only logged, so one failure does
                // not stop the rest.
                foreach (var filePath in attachmentsList)
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception ex)
                    {
                        Log.Warn($"Could not delete file {filePath}: {ex.ToString()}");
                    }
                }
            }
        }

        /// <summary>
        /// Sends the ticket by email instead of the REST case API. It first checks that the user
        /// name exists as a contact. It then mails the ticket to the email-to-case address and a
        /// notification to the support mailbox, with the same attachments on both. Finally it
        /// deletes the attachment files.
        /// </summary>
        public static void CreateCaseInSalesforceFromEmail(int supportTicketId)
        {
            var supportTicket = SupportTicketDAL.Instance.GetSupportTicketById(supportTicketId);

            try
            {
                // retrieve contacts with the username sent by customer
                var salesforceConnectionDetails = SalesforceHelper.GetSalesforceConnectionDetails();
                var restApiClient = new SalesforceRestApiClient(salesforceConnectionDetails);
                var getContactsResponse = restApiClient.GetContactByUserName(supportTicket.SupportUserName);

                // throw exception if we don't find the username in the contact list for the account as our support account
                if (getContactsResponse.Records.Count == 0)
                {
                    // The ApplicationException clause below rethrows this unchanged, so an unknown
                    // user leaves IssueStatus as it was.
                    throw new ApplicationException($"The user name '{supportTicket.SupportUserName}' is not a valid Support User. Please contact the Selrifen support team and ask for a valid support user in SalesForce.");
                }

                var renraVoEmail = ConfigParamBLL.GetConfigParam("CustomerSupportEmailToCase");
                var accountId = ConfigParamBLL.GetConfigParam("CustomerSupportAccountId");
                // accountInfo is used only in the subject of the second email.
                var accountInfo = SalesforceHelper.FormatAccountInfo(supportTicket.SupportUserName, accountId);

                var description = SalesforceHelper.FormatDescription(supportTicket.Description, supportTicket.SupportUserName, accountId);
                
                var subject = supportTicket.Subject;

                var descriptionExtra = Environment.NewLine;
                // IssueDateTime is appended only when present; type and severity are always
                // appended, as labels.
                if (supportTicket.IssueDateTime != null)
                {
                    descriptionExtra += $"When did the issue happen: {supportTicket.IssueDateTime.ToString()}{Environment.NewLine}";
                }
                // The type label is looked up from IssueType and the severity label from
                // IssueSeverity.
                descriptionExtra += $"Issue Type: {GetIssueTypeString(supportTicket.IssueType)}{Environment.NewLine}";
                descriptionExtra += $"Issue Severity: {GetIssueSeverityString(supportTicket.IssueSeverity)}{Environment.NewLine}";

                description += descriptionExtra;

                // Both emails attach the same files; a missing file throws ApplicationException
                // from SendEmail, which is rethrown without a status change.
                SendEmail(renraVoEmail, subject, description, supportTicket.FileList);

                renraVoEmail = ConfigParamBLL.GetConfigParam("CustomerSupportEmail");
                var newCaseSubject = $"New case was created by {accountInfo}";
                var newCaseDescription = $"Subject: {subject}{Environment.NewLine}{Environment.NewLine}Description:{Environment.NewLine}{description}";
                // If this second send fails after the first succeeded, the status is still set to
                // SalesforceCaseEmailFailed below.
                SendEmail(renraVoEmail, newCaseSubject, newCaseDescription, supportTicket.FileList);

                supportTicket.IssueStatus = (byte)SupportTicket.EnumIssueStatus.SalesforceCaseEmailSent;
                Save(supportTicket);
            }
            catch (ApplicationException)
            {
                // Rethrown as is so the messages built above reach the caller unwrapped and the
                // status is not overwritten.
                throw;
            }
            catch (Exception ex)
            {
                // Any other error, including the ArgumentException SendEmail raises for a missing
                // recipient address, marks the ticket failed and is wrapped.
                supportTicket.IssueStatus = (byte)SupportTicket.EnumIssueStatus.SalesforceCaseEmailFailed;
                Save(supportTicket);
                throw new ApplicationException($"Could not send email to Selrifen Customer Support Portal:{Environment.NewLine}{ex.Message}");
            }
            finally
            {
                // delete attachment files
                if (supportTicket.FileList != null && supportTicket.FileList != string.Empty)
                {
                    // Deletion runs only for a non-empty FileList, so tickets without attachments
                    // skip it; each deletion failure is logged as a warning.
                    var attachmentsList = supportTicket.FileList.Split(';');

                    foreach (var filePath in attachmentsList)
                    {
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch (Exception ex)
                        {
                            Log.Warn($"Could not delete file {filePath}: {ex.ToString()}");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get Support Ticket by Id
        /// </summary>
        /// <param name="supportTicketId"></param>
        /// <returns></returns>
        public static SupportTicket GetSupportTicketById(int supportTicketId)
        {
            return SupportTicketDAL.Instance.GetSupportTicketById(supportTicketId);
        }

        /// <summary>
        /// Maps severities 1 to 4 to labels; any other value gives "Unknown".
        /// </summary>
        private static String GetIssueSeverityString(int issueSeverity)
        {
            if (issueSeverity == 1) return "Critical";
            if (issueSeverity == 2) return "Significant (Severe)";
            if (issueSeverity == 3) return "Moderate (Medium)";
            if (issueSeverity == 4) return "Minor (Low)";
            return "Unknown";
        }
        /// <summary>
        /// Maps types 1 to 9 and 20 to labels; any other value also gives "Other".
        /// </summary>
        private static String GetIssueTypeString(int issueType)
        {
            if (issueType == 1) return "Data Collection";
            if (issueType == 2) return "Report Data";
            if (issueType == 3) return "Alerting";
            if (issueType == 4) return "Automated Ticketing";
            if (issueType == 5) return "Performance / Scalability";
            if (issueType == 6) return "User Interface / Behavior";
            if (issueType == 7) return "Question";
            if (issueType == 8) return "Feature Request";
            if (issueType == 9) return "Request for training / certification";
            if (issueType == 20) return "Other";
            return "Other";
        }

        /// <summary>
        /// Sends one UTF-8 message through MailingBLL, with attachments given as ';'-separated file
        /// paths. A missing recipient throws ArgumentException before the try, so it is not logged
        /// here. Any exception inside the try, such as a missing attachment file, is logged at Info
        /// level with both addresses and rethrown unchanged.
        /// </summary>
        private static void SendEmail(string toAddress, string subject, string body, string attachmentsList)
        {
            var fromAddress = ConfigParamBLL.GetConfigParam("EmailFromEmail");
            var displayName = ConfigParamBLL.GetConfigParam("EmailFromName");
            if (string.IsNullOrEmpty(toAddress))
            {
                var message = Resources.ErrorMessage_RFX_SavedReport_NoEmailAddress;
                throw new ArgumentException(message);
            }

            try
            {
                // An empty or malformed from address in the config makes this constructor throw,
                // and the catch below logs and rethrows it.
                var fromEmail = new MailAddress(fromAddress, displayName, System.Text.Encoding.UTF8);

                // Disposing the MailMessage also disposes its attachments, which releases the file
                // handles before the callers' finally blocks delete the files.
                using (var mailMessage = new MailMessage()
                {
                    From = fromEmail,
                })
                {
                    // To
                    mailMessage.To.Add(toAddress);

                    // Body
                    mailMessage.Body = body;
                    mailMessage.BodyEncoding = System.Text.Encoding.UTF8;

                    // Subject
                    mailMessage.Subject = subject;
                    mailMessage.SubjectEncoding = System.Text.Encoding.UTF8;

                    // Attachments, if any
                    if (!string.IsNullOrEmpty(attachmentsList))
                    {
                        var attachments = attachmentsList.Split(';');
                        foreach (var filePath in attachments)
                        {
                            if (!File.Exists(filePath))
                            {
                                throw new ApplicationException($"Could not find file {filePath}");
                            }
                            // Every file is checked before the send, so one missing path prevents
                            // the whole email from being sent.
                            mailMessage.Attachments.Add(new Attachment(filePath));
                        }
                    }

                    MailingBLL.SendEmail(mailMessage);
                }
            }
            catch (Exception ex)
            {
                Log.Info(String.Format("Emailing message Failed: From Email {0}, To Address {1}, Exception {2}", fromAddress, toAddress, ex));

                throw;
            }
        }
    }
}
