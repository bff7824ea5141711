/*
 * Plain settings bag for outgoing mail: server and port, an account or anonymous sending, sender
 * address and name, SSL and TLS flags, a report URL switch with its value, and a test recipient.
 * Authentication picks the sign-in method, and TenantId, ClientId and ClientSecret serve OAuth
 * sign-in.
 */
namespace BLL.Mailing
{
    public class EmailSettings
    {
        public string Server { get; set; }

        public int Port { get; set; }

        public bool SendAnon { get; set; }

        public string AccountName { get; set; }

        public string Password { get; set; }

        public string SenderEmail { get; set; }

        public string SenderName { get; set; }

        public bool UseSSL { get; set; }

        public bool UseTLS { get; set; }

        public bool UseReportUrl { get; set; }

        public string ReportUrl { get; set; }

        public string TestEmailRecipient { get; set; }

        public MailingBLL.MailAuthenticationType Authentication { get; set; }

        #region OAuth Support

        public string TenantId { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        #endregion
    }
}
