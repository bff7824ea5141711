/*
 * Carries outgoing mail settings to the API caller: server and port, anonymous or account sign-in,
 * sender identity, SSL and STARTTLS flags, an optional report URL and a test recipient. Every
 * property is a plain settable value.
 */
namespace Selrifen.WebApi.Dto
{
    public class EmailSettingsResponse
    {
        public string? Server { get; set; }
        public int Port { get; set; }
        public bool SendAnon { get; set; }
        public string? AccountName { get; set; }
        public string? Password { get; set; }
        public string? SenderEmail { get; set; }
        public string? SenderName { get; set; }
        public bool RequireSSL { get; set; }
        public bool UseStartTLS { get; set; }
        public bool UseReportUrl { get; set; }
        public string? ReportUrl { get; set; }
        public string? TestEmailRecipient { get; set; }
    }
}
