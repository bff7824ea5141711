/*
 * Models a support ticket together with the user, contact and account-user types used alongside
 * it. SupportTicket carries the ticket number, link, subject, issue type, severity and status,
 * description, file list and user sid. IssueStatus is a byte, the same underlying type as the
 * nested EnumIssueStatus. SalesforceAccountUsersInfo pairs a user list with an error message
 * string.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;

namespace Entities
{
    public class SupportTicket
    {
        [FieldNameAttribute("supportticket_id")]
        public int? Id { get; set; }

        [FieldNameAttribute("supportticket_number")]
        public string SupportTicketNumber { get; set; }

        [FieldNameAttribute("supportticket_link")]
        public string SupportTicketLink { get; set; }

        [FieldNameAttribute("subject")]
        public string Subject { get; set; }

        [FieldNameAttribute("issue_type")]
        public byte IssueType { get; set; }

        [FieldNameAttribute("issue_severity")]
        public byte IssueSeverity { get; set; }

        [FieldNameAttribute("issue_status")]
        public byte IssueStatus { get; set; }

        /// <summary>
        /// IssueDateString and IssueTimeString carry no FieldNameAttribute tag, unlike
        /// IssueDateTime, and nothing in this class links them to it.
        /// </summary>
        public string IssueDateString { get; set; }

        public string IssueTimeString { get; set; }

        /// <summary>
        /// IssueDateTime is nullable, so a ticket without an issue time holds null.
        /// </summary>
        [FieldNameAttribute("issue_datetime")]
        public DateTime? IssueDateTime { get; set; }

        [FieldNameAttribute("description")]
        public string Description { get; set; }

        [FieldNameAttribute("support_user_name")]
        public string SupportUserName { get; set; }

        [FieldNameAttribute("file_list")]
        public string FileList { get; set; }

        [FieldNameAttribute("user_sid")]
        public string UserSid { get; set; }

        /// <summary>
        /// Where the ticket's Salesforce case stands (IssueStatus), in the order the steps run; 0 is
        /// a ticket not yet sent.
        /// </summary>
        public enum EnumIssueStatus : byte
        {
            SalesforceCaseCreated = 1,
            SalesforceCaseCreationFailed = 2,
            SalesforceCaseEmailSent = 3,
            SalesforceCaseEmailFailed = 4,
            SalesforceUploadAttachments = 5,
            SalesforceUploadAttachmentsDone = 6,
            /// <summary>
            /// The members run from 1 to 7 with no gaps, so an IssueStatus byte above 7 matches no
            /// named member.
            /// </summary>
            SalesforceUploadAttachmentsFailed = 7,
        }
    }


    public class SalesforceUserInfo
    {
        public string Id { get; set; }
        public string Username { get; set; }
    }

    public class SalesforceContactInfo
    {
        public string ContactId { get; set; }
    }

    public class SalesforceAccountUsersInfo
    {
        /// <summary>
        /// Users is not initialised here, so it stays null until a caller assigns a list.
        /// </summary>
        public List<SalesforceUserInfo> Users { get; set; }
        public string ErrorMessage { get; set; }
    }
}
